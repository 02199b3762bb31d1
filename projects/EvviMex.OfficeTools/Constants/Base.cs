/*
 * Public string constants shared across the Office tools.
 */
namespace EvviMex.OfficeTools.Constants
{
	/// <summary>
	/// Constanten
	/// </summary>
	public class Base
	{
		#region Constanten
		/// <summary>
		/// These three constants hold the same string, so they always compare equal.
		/// </summary>
		public const string FormatStyle_LetterDate	= "dvLetterDate";
		public const string CCLetterDateControl		= "dvLetterDate";
		public const string DVLetterDateXMLBaseName		= "dvLetterDate";

		#endregion

		public Base()
		{
		}

		public static string OfficeKeyPW	= "<office-key-password>";
	}
}
