/*
 * Builds dynamic ribbon menu XML that lists stored folder locations ("places") for opening and
 * saving Office files, keeps those places in an in-memory list, and reads or writes that list as
 * one section of an XML settings file. GetMenuXML turns the list into buttons whose ids end in a
 * 1-based number. ShowAndExecuteOfficeFileOpenSaveDialog maps that number back to a list entry to
 * pick the starting folder. The edit, organize and import actions change the list and then call
 * UpdateRibbon, which invalidates the menu controls recorded by earlier GetMenuXML calls so Office
 * asks for fresh XML. Saved reports whether the list changed since it was last read or written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml.Linq;
using EvviMex.OfficeTools.Office.Forms;

namespace EvviMex.OfficeTools.Office
{
	/// <summary>
	/// ribbon tools for the open and save places of office.
	/// </summary>
	public class PlacesOpenSaveHelper
	{
		/// <summary>
		/// Control id prefixes and ids shared with the add-in's ribbon callback; the place buttons
		/// append a number to cmdPlacesOpen or cmdPlacesSave, so callers can tell actions apart by
		/// prefix.
		/// </summary>
		public const string cmdPlacesOpen = "cmdPlacesOpenAction";
		public const string cmdPlacesSave = "cmdPlacesSaveAction";
		public const string cmdPlacesOpenRename = "cmdPlacesOpenRename";
		public const string cmdPlacesSaveRename = "cmdPlacesSaveRename";
		public const string cmdPlacesOpenDelete = "cmdPlacesOpenDelete";
		public const string cmdPlacesSaveDelete = "cmdPlacesSaveDelete";
		public const string cmdAddNewOpenPlace = "cmdAddNewOpenPlace";
		public const string cmdAddNewSavePlace = "cmdAddNewSavePlace";
		public const string cmdPlacesOptions = "cmdPlacesOptions";
		public const string mnuVerwaltungOpen = "mnuPlacesAdminOpen";
		public const string mnuVerwaltungSave = "mnuPlacesAdminSave";
		public const string cmdImportPlacesOpen = "cmdImportPlacesOpen";
		public const string cmdImportPlacesSave = "cmdImportPlacesSave";
		public const string cmdExportPlacesOpen = "cmdExportPlacesOpen";
		public const string cmdExportPlacesSave = "cmdExportPlacesSave";
		public const string cmdOrganizePlacesOpen = "cmdOrganizePlacesOpen";
		public const string cmdOrganizePlacesSave = "cmdOrganizePlacesSave";
		public const string mnuPlacesOpen = "mnuPlacesOpen";
		public const string mnuPlacesSave = "mnuPlacesSave";

		/// <summary>
		/// Ribbon used only to invalidate the two menus; may be null, in which case UpdateRibbon
		/// does nothing.
		/// </summary>
		private Microsoft.Office.Core.IRibbonUI _ribbon;
		/// <summary>
		/// Places in menu order; the position in this list plus one is the number used in button
		/// ids.
		/// </summary>
		private List<NameIDItem> _myPlacesList = new List<NameIDItem>();
		/// <summary>
		/// Ribbon control ids of the dynamic menus, remembered by GetMenuXML so UpdateRibbon knows
		/// what to invalidate; until GetMenuXML has run with a name, nothing is refreshed.
		/// </summary>
		private string mnuOpenRibbonMenuName = string.Empty;
		private string mnuSaveRibbonMenuName = string.Empty;
		private const string QQ = "\"";

		/// <summary>
		/// Chooses between a split button with open, rename and delete entries for each place, and
		/// a single plain button for each place.
		/// </summary>
		private bool _menuWithSplitButton = true;
		/// <summary>
		/// True right after a read or write of the list, false after any change made through a
		/// dialog, import or organize.
		/// </summary>
		private bool _saved = true;

		private const string csConfig = "Config";
		private const string csOpenSavePlaces = @"OpenSavePlaces";
		private const string csPlace = @"Place";
		private const string csURL = @"URL";
		private const string csDisplayName = @"DisplayName";
		private const string csAttribut_Nr = @"Nr";
		private const string csAttribut_Name = @"Name";
		


		public PlacesOpenSaveHelper(Microsoft.Office.Core.IRibbonUI ribbon)
		{
			_ribbon = ribbon;
			Index = 0;
		}

		public bool Saved
		{
			get { return _saved; }
		}


		/// <summary>
		/// Default index can be used from propgetter.
		/// </summary>
		public int Index { get; set; }


		public bool MenuWithSplitButton
		{
			get { return _menuWithSplitButton; }
			set { _menuWithSplitButton = value; }
		}


		public List<NameIDItem> PlacesList
		{
			get { return _myPlacesList; }
		}

		#region Create Menu XML for ribbon

		/// <summary>
		/// The save flag picks the save-side ids and icons, and the menu name passed in is stored
		/// for later invalidation. Each id gets the same onAction macro, so the handler must branch
		/// on the control id.
		/// </summary>
		public string GetMenuXML(bool save, string macroname = "DoAction", string mnuName = "")
		{
			string res = string.Empty;

			var cmd = cmdPlacesOpen;
			var cmdadd = cmdAddNewOpenPlace;
			var cmdimport = cmdImportPlacesOpen;
			var cmdexport = cmdExportPlacesOpen;
			var cmdadmin = mnuVerwaltungOpen;
			var cmdorganize = cmdOrganizePlacesOpen;
			string img = "FileOpen";
			const string txt1 = "Neue Verknüpfung hinzufügen";
			const string tip1 = "Fügt eine neue Verknüpfung zu einem Speicherort hinzu, so dass schnell Datein von dort geöffnet/gespeichert werden können.";
			var sep1 = "sepPlacesOpenX1";
			var sep2 = "sepPlacesOpenX2";
			const string txt4 = "Standardverzeichnis";
			const string txt5 = "Verwalten";
			const string txt6 = "Importieren...";
			const string txt7 = "Exportieren...";
			const string txt8 = "Ablageorte organisieren...";


			if (save)
			{
				cmd = cmdPlacesSave;
				img = "FileSave";
				cmdadd = cmdAddNewSavePlace;
				sep1 = "sepPlacesSaveX1";
				sep2 = "sepPlacesSaveX2";
				cmdadmin = mnuVerwaltungSave;
				cmdimport = cmdImportPlacesSave;
				cmdexport = cmdExportPlacesSave;
				cmdorganize = cmdOrganizePlacesSave;
				mnuSaveRibbonMenuName = mnuName; 
			}
			else
			{
				mnuOpenRibbonMenuName = mnuName;
			}
			
			res += @"<menu xmlns='http://schemas.microsoft.com/office/2009/07/customui' itemSize='normal'> " + "\r\n";

			// An empty list yields one default button numbered 0, which
			// ShowAndExecuteOfficeFileOpenSaveDialog treats as "no place", so the dialog opens
			// without a preset folder.
			if (PlacesList.Count > 0)
			{
				for (int i = 0; i < PlacesList.Count; i++)
				{
					if (_menuWithSplitButton)
					{
						res += GetSplitButtonXML(save, macroname, i);
					}
					else
					{
						res += GetNormalButtonXML(save, macroname, i);
					}
				}
			}
			else
			{
				res += @"<button id=""" + cmd + @"0"" label=""" + txt4 + @""" onAction=""" + macroname + @""" imageMso=""" + img + @""" /> " + "\r\n";
			}

			// The add and administration entries follow the places in every case, so the menu is
			// never empty.
			res += @"<menuSeparator id=""" + sep1 + @""" /> " + "\r\n";
			res += @"<button id=""" + cmdadd + @""" label=""" + txt1 + @""" screentip=""" + tip1 + @""" onAction=""" + macroname + @""" imageMso=""StarRatedFull"" /> " + "\r\n";
			res += @"<menuSeparator id=""" + sep2 + @""" /> " + "\r\n";
			res += @"<menu id=""" + cmdadmin + @""" label=""" + txt5 + @""" > " + "\r\n";

			res += @"<button id=""" + cmdorganize + @""" label=""" + txt8 + @""" onAction=""" + macroname + @""" /> " + "\r\n";
			res += @"<button id=""" + cmdimport + @""" label=""" + txt6 + @""" onAction=""" + macroname + @""" /> " + "\r\n";
			res += @"<button id=""" + cmdexport + @""" label=""" + txt7 + @""" onAction=""" + macroname + @""" /> " + "\r\n";

			res += @"</menu> " + "\r\n";
			res += @"</menu> " + "\r\n";

			return res;

		}

		/// <summary>
		/// Returns the split button for list entry nr, with all ids numbered nr + 1. For example,
		/// index 0 on the save side gives "sptPlacesSave1", "cmdPlacesSaveAction1",
		/// "cmdPlacesSaveActionB1", "cmdPlacesSaveRename1" and "cmdPlacesSaveDelete1".
		/// </summary>
		private string GetSplitButtonXML(bool save, string macroname, int nr)
		{
			var txt2 = "Pfad";
			var txt3 = "Öffnen";
			var txt6 = "Ablageort umbenennen oder Pfad ändern";
			var txt7 = @"Verknüpfung zu diesem Ablageort löschen";
			var menu = @"sptPlacesOpen";
			var cmd = cmdPlacesOpen;
			var cmda = @"cmdPlacesOpenActionB";
			var cmdr = cmdPlacesOpenRename;
			var cmdd = cmdPlacesOpenDelete;
			var sep1 = @"sepOpen";
			var img = @"FileOpen";
			const string txt8 = "Umbenennen";
			const string txt9 = "Löschen";

			// Entries with an empty name or path produce no XML but keep their index, so numbering
			// can have gaps: with three places and the middle one empty, only ids 1 and 3 appear.
			if (PlacesList[nr].Displayname.Length == 0 || PlacesList[nr].Value.Length == 0)
			{
				return string.Empty;
			}

			if (save)
			{
				txt3 = "Speichern";
				cmd = cmdPlacesSave;
				cmda = @"cmdPlacesSaveActionB";
				menu = @"sptPlacesSave";
				cmdr = cmdPlacesSaveRename;
				cmdd = cmdPlacesSaveDelete;
				sep1 = @"sepSave";
				img = @"FileSave";
			}
			string tip = PlacesList[nr].Value;
			// Ampersands are removed from the tip. Labels are XML escaped, but tips are inserted
			// without escaping, so a quote or a '<' in a path breaks the ribbon XML.
			tip = tip.Replace("&", "");
			// The button and its "B" counterpart inside the menu both carry the place number, so
			// either one opens the same place.
			string res = @"<splitButton id=""" + menu + (nr + 1).ToString() + @""" > " + "\r\n";
			res += @"<button id=""" + cmd + (nr + 1).ToString() + @""" label=""" + System.Security.SecurityElement.Escape(PlacesList[nr].Displayname) + @""" screentip=""" + txt2 + @""" supertip=""" + tip + @""" onAction=""" + macroname + @""" imageMso=""" + img + @""" />" + "\r\n";
			res += @"<menu> " + "\r\n";
			res += @"<button id=""" + cmda + (nr + 1).ToString() + @""" label=""" + txt3 + @""" screentip=""" + txt2 + @""" supertip=""" + tip + @""" onAction=""" + macroname + @""" imageMso=""" + img + @""" />" + "\r\n";
			res += @"<menuSeparator id=""" + sep1 + (nr + 1).ToString() + @""" /> " + "\r\n";

			res += @"<button id=""" + cmdr + (nr + 1).ToString() + @""" label=""" + txt8 + @""" onAction=""" + macroname + @""" screentip=""" + txt6 + @""" /> " + "\r\n";
			res += @"<button id=""" + cmdd + (nr + 1).ToString() + @""" label=""" + txt9 + @""" onAction=""" + macroname + @""" screentip=""" + txt7 + @""" /> " + "\r\n";


			res += @"</menu> " + "\r\n";
			res += @"</splitButton> " + "\r\n";
			return res;
		}

		/// <summary>
		/// Same numbering and skip rule as the split button, but only the single action button is
		/// produced, without rename or delete entries.
		/// </summary>
		private string GetNormalButtonXML(bool save, string macroname, int nr)
		{
			var txt2 = "Pfad";
			var cmd = cmdPlacesOpen;
			var img = @"FileOpen";

			if (PlacesList[nr].Displayname.Length == 0 || PlacesList[nr].Value.Length == 0)
			{
				return string.Empty;
			}

			if (save)
			{
				cmd = cmdPlacesSave;
				img = @"FileSave";
			}
			string tip = PlacesList[nr].Value;
			tip = tip.Replace("&", "");

			return @"<button id=""" + cmd + (nr + 1).ToString() + @""" label=""" + System.Security.SecurityElement.Escape(PlacesList[nr].Displayname) + @""" screentip=""" + txt2 + @""" supertip=""" + tip + @""" onAction=""" + macroname + @""" imageMso=""" + img + @""" />" + "\r\n";
		}
		#endregion


		#region Call dialog from main add-in to add or modify places open save.

		/// <summary>
		/// The reference of the office Application has to be set by the add-in project that uses this dll, because we don´t got a office reference here.
		/// </summary>
		public bool ShowOpenSavePlacesDialog(dynamic officeApp, int nr)
		{
			// A negative nr asks the form for a new place; otherwise Index is set first, so the
			// form can read which entry to edit through this helper.
			bool isNew = false;
			if (nr < 0)
				isNew = true;
			else
				Index = nr;

			// Only an OK result counts as a change; cancelling leaves the ribbon and Saved
			// untouched.
			bool res = (new frmNewOpenSavePlace(officeApp, this, isNew)).ShowDialog() == DialogResult.OK;
			if (res)
			{
				UpdateRibbon();
				_saved = false;
			}
			return res;
		}


		#endregion


		#region Read and Write places setting from/to xml-file

		/// <summary>
		/// Read places from a xml-file and return the placev in a List.
		/// </summary>
		public List<NameIDItem> ReadOpenSavePlacesFromFile(string xmlFileName, string PlacesName = "")
		{
			// A missing file is not an error: the list becomes empty and counts as saved.
			if (!File.Exists(xmlFileName))
			{
				_myPlacesList = new List<NameIDItem>();
				_saved = true;
				return _myPlacesList;
			}
			else
			{
				// FileShare.ReadWrite lets the file be read while another handle has it open for
				// writing.
				using (FileStream fs = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					XDocument xdoc = XDocument.Load(fs);
					_myPlacesList = ReadOpenSavePlaces(xdoc.Root, PlacesName);
					_saved = true;
					return _myPlacesList;
				}
			}
		}

		public List<NameIDItem> ReadOpenSavePlaces(XElement xelement, string PlacesName = "")
		{
			// Replaces the current list even when no matching section is found, so a read always
			// discards earlier in-memory changes.
			_myPlacesList = new List<NameIDItem>(30);

			XElement xplaces;
			if (string.IsNullOrEmpty(PlacesName))
			{
				// Without a name, the first OpenSavePlaces element anywhere below the element is
				// used, whatever its Name attribute holds.
				xplaces = xelement.Descendants(csOpenSavePlaces).Select(item => item).FirstOrDefault();
			}
			else
			{
				xplaces = xelement.Descendants(csOpenSavePlaces).
							Where(item => item.Attribute(csAttribut_Name).Value == PlacesName).
							FirstOrDefault();
			}

			if (xplaces == null)
				return _myPlacesList;

			foreach (XElement xitem in xplaces.Elements())
			{
				// Order comes from the document order of the child elements; the Nr attribute
				// written by WriteOpenSavePlaces is not read back. Each child needs both
				// DisplayName and URL elements.
				_myPlacesList.Add(new NameIDItem(xitem.Element(csDisplayName).Value, xitem.Element(csURL).Value));
			}

			return _myPlacesList;

		}

		public void WriteOpenSavePlacesToFile(List<NameIDItem> myList, string xmlFileName, string PlacesName = "")
		{
			XDocument xdoc = null;
			XElement xelem;
			// Passing null writes the current in-memory list.
			if (myList == null)
				myList = _myPlacesList;

			if (!File.Exists(xmlFileName))
			{
				xdoc = new XDocument();
				XElement xconfig = new XElement(csConfig);
				xdoc.Add(xconfig);

				WriteOpenSavePlaces(myList, xconfig, PlacesName);

				// A new file gets a Config root holding only this section; Saved stays unchanged
				// if the directory cannot be created.
				if (DVFile.CreateDirectory(DVFile.GetDirectoryName(xmlFileName), false))
				{
					xdoc.Save(xmlFileName);
					_saved = true;
				}
			}
			else
			{
				// Other sections already in the file are kept: the document is loaded, one section
				// is replaced, and the stream is closed before the rewrite.
				using (FileStream fs = new FileStream(xmlFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
				{
					xdoc = XDocument.Load(fs);
					xelem = xdoc.Root;
					WriteOpenSavePlaces(myList, xelem, PlacesName);

				}
				// FileMode.Create truncates the old content before saving; Flush(true) pushes the
				// data through to disk before Saved is set.
				using (FileStream fs = new FileStream(xmlFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
				{
					xdoc.Save(fs);
					fs.Flush(true);
					_saved = true;
				}
			}



		}


		/// <summary>
		/// Replaces the section with the given name, or the first section if no name is given, with
		/// a freshly built one. The Name attribute is always written, holding an empty string when
		/// no name is given.
		/// </summary>
		public XElement WriteOpenSavePlaces(List<NameIDItem> myList, XElement xelement, string PlacesName = "")
		{
			XElement xplaces = null;
			XElement xp = null;
			if (myList == null)
				myList = _myPlacesList;

			if (!string.IsNullOrEmpty(PlacesName))
			{
				xplaces = xelement.Descendants(csOpenSavePlaces).Where(item => item.Attribute(csAttribut_Name).Value == PlacesName).FirstOrDefault();
			}
			else
			{
                xplaces = xelement.Descendants(csOpenSavePlaces).FirstOrDefault();
			}


			// The new section goes to the old section's parent, or to the given element if there
			// was none. Because it is appended, it ends up as the parent's last child.
			if (xplaces != null)
			{
				xp = xplaces.Parent;
				xplaces.Remove();
			}
			else
			{
				xp = xelement;
			}

			
			xplaces = new XElement(csOpenSavePlaces, new XAttribute(csAttribut_Name, PlacesName));
			
			for (int i = 0; i < myList.Count; i++)
			{
				// Nr counts from 1 in list order, e.g. the third entry gets Nr="3".
				XElement xitem = new XElement(csPlace, new XAttribute(csAttribut_Nr, i + 1));
				xitem.Add(new XElement(csURL, myList[i].Value));
				xitem.Add(new XElement(csDisplayName, myList[i].Displayname));
				xplaces.Add(xitem);
			}

			xp.Add(xplaces);

			return xplaces;

		}
		#endregion

		#region Call ShowAndExecuteOfficeFileOpenSaveDialog-Methode from main add-in to show dialog.

		/// <summary>
		/// The reference of the office Application has to be set by the add-in project that uses this dll, because we don´t got a office reference here.
		/// </summary>
		public bool ShowAndExecuteOfficeFileOpenSaveDialog(dynamic officeApp, bool save, string title, int nr)
		{

			string placeUrl = string.Empty;
			// nr is the number taken from the button id, so nr 2 selects PlacesList[1]; 0 means
			// the default button and leaves the path empty.
			if (nr > 0)
				placeUrl = PlacesList[nr - 1].Value;

			return OfficeBase.ShowAndExecuteOfficeFileOpenSaveDialog(officeApp, save, title, placeUrl);

		}


		#endregion

		/// <summary>
		/// Update the ribbon control
		/// </summary>
		private void UpdateRibbon()
		{
			// Invalidating makes Office request the dynamic menu content again, which calls
			// GetMenuXML with the current list.
			if (_ribbon != null)
			{
				if (!string.IsNullOrEmpty(mnuOpenRibbonMenuName))
				{
					_ribbon.InvalidateControl(mnuOpenRibbonMenuName);
				}
				if (!string.IsNullOrEmpty(mnuSaveRibbonMenuName))
				{
					_ribbon.InvalidateControl(mnuSaveRibbonMenuName);
				}
			}
		}


		public bool ExportToXMLFile()
		{
			// Export writes the in-memory list into the chosen file under an unnamed section,
			// keeping other sections if the file already exists.
			SaveFileDialog Svd = new SaveFileDialog();
			Svd.Filter = "*.xml|*.xml";
			Svd.FilterIndex = 0;
			Svd.OverwritePrompt = true;
			if (Svd.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			string xmlFileName = Svd.FileName;

			try
			{
				WriteOpenSavePlacesToFile(null, xmlFileName);
				return true;
			}
			catch (Exception ex)
			{
				WinTools.DisplayErrorMsg(ex);
				return false;
			}
		}

		public bool ImportFromXMLFile()
		{
			OpenFileDialog Opd = new OpenFileDialog();
			Opd.Filter = "*.xml|*.xml";
			Opd.FilterIndex = 0;
			Opd.CheckFileExists = true;

			if (Opd.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			string xmlFileName = Opd.FileName;

			try
			{
				// Import reads the first section of the chosen file and replaces the current list,
				// whatever that section's name is.
				ReadOpenSavePlacesFromFile(xmlFileName);
				UpdateRibbon();
				// Set after the read, which itself marks the list as saved; the imported list has
				// not yet been written to the add-in's own settings, so it counts as changed.
				_saved = false;
				return true;
			}
			catch (Exception ex)
			{
				WinTools.DisplayErrorMsg(ex);
				return false;
			}
		}

		public bool OrganizePlaces()
		{
			// The sort form works on this helper's list; an OK result refreshes the menus and
			// marks the list as changed.
			var F = new frmSortPlaces(this);
			var res = F.ShowDialog() == DialogResult.OK;

			if (res)
			{
				UpdateRibbon();
				_saved = false;
			}
			return res;
		}


	}
}
