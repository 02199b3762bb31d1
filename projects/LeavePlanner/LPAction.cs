/*
 * Holds one action's display data (name, description, initial, background and foreground colors,
 * icon number) and offers a shallow clone, an emptiness test and a display string built from the
 * description or name plus the initial.
 */
using System;

using EvviMex;
namespace LeavePlanner
{
	public class LPAction
	{
		public int BGColor { get; set; }
		public int FGColor { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string Initial { get; set; }
		public int IconNr { get; set; }
		/// <summary>
		/// Both constructors set this to false and nothing in this class sets it to true.
		/// </summary>
		public bool ColorChanged { get; set; }
		// -------------------------------------------------------------------------------
		public LPAction() {
			// The other properties keep their defaults here: strings are null and colors and
			// IconNr are 0, so IsEmpty returns true for such an instance.
			ColorChanged = false;
		}
		// -------------------------------------------------------------------------------
		/// <summary>
		/// Aktion mit allen Werten erzeugen
		/// </summary>
		public LPAction(string name, string description, string initial, int bgColor, int fgColor, int iconNr) {
			this.Name = name;
			this.Description = description;
			this.Initial = initial;
			this.BGColor = bgColor;
			this.FGColor = fgColor;
			this.IconNr = iconNr;
			this.ColorChanged = false;
		}
		// -------------------------------------------------------------------------------
		/// <summary>
		/// nur flache Kopie!
		/// </summary>
		public LPAction clone() {
			// es sind alles C#-Primitiv-Types, keine Objekte!
			return (LPAction)this.MemberwiseClone();
		}
		// -------------------------------------------------------------------------------
		public bool IsEmpty() {
			// Only the three texts count; an action that has colors or an icon number but no texts
			// is still reported as empty.
			return string.IsNullOrEmpty(Name) && string.IsNullOrEmpty(Description) && string.IsNullOrEmpty(Initial);
		}
		// -------------------------------------------------------------------------------
		public override string ToString() {
			// Description wins over Name; Name is used only when Description is null or empty.
			string tmp = this.Description;
			if (string.IsNullOrEmpty(tmp)) {
				tmp = this.Name;
			}
			if (!string.IsNullOrEmpty(this.Initial)) {
				tmp += "  [" + this.Initial + "]";
			}
			// Example: Description null, Name "Ferien", Initial "F" gives "Ferien  [F]"; with Name
			// also null, the concatenation treats null as empty, so the result is "[F]" after
			// trimming, and with no texts at all the ?? turns null into "".
			return (tmp ?? string.Empty).Trim();
		}
	} // class
} // namespace
