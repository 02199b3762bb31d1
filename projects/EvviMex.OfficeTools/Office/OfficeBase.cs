using EvviMex.Collections;
using EvviMex.OfficeTools.Office;
using EvviMex.OfficeTools.Office.Forms;
using EvviMex.OfficeTools.Office.Properties;
using EvviMex.Tools;
using DSOFile;
using Microsoft.Office.Core;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace EvviMex.OfficeTools.Office
{
	public class OfficeBase
	{

		#region Constanten

		public const int MaxCustomPropertyLength = 255;
		public const string OfficePropertyCollectionModeKey = "DVOfficePropertyCollectionMode";
		public const string ExtendedModePrefix = "_##@@!";
		public const string MulitLineFieldId = "$!MULTILINEFIELD@#";
		public const string FormFieldUniqueIDPrefix = "__";
		public const string CompanyLogoName = "CompanyLogo";
		public const string LogoColor = "Color";
		public const string LogoBlackWhite = "BW";

		#endregion

		#region Enums

		public enum OfficeDocType
		{
			Unknown,
			Word,
			Excel,
			Powerpoint,
			Access
		}

		#endregion

		#region Hilfsmethoden

		#region Method GetOfficeApplication

		/// <summary>
		/// gibt die OfficeType des Namens zurück
		/// </summary>
		/// <param name="appName"></param>
		/// <returns></returns>
		public OfficeDocType GetOfficeApplication( String appName )
		{
			if ( appName == "Microsoft Word" )
				return OfficeDocType.Word;

			if ( appName == "Microsoft Excel" )
				return OfficeDocType.Excel;

			if ( appName == "Microsoft PowerPoint" )
				return OfficeDocType.Powerpoint;

			if ( appName == "Microsoft Access" )
				return OfficeDocType.Access;

			return OfficeDocType.Unknown;
		}

		#endregion

		#region Method GetOfficeTypeByFilename

		/// <summary>
		/// gibt anhand vorne Filenamen ( oder einer Extensions ) den OfficeType zurück
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static OfficeDocType GetOfficeTypeByFilename( String filename )
		{
			// A name without a dot, such as "docx", has no extension, so the whole name is
			// compared instead; "docx" without a leading dot does not match any case and yields
			// Unknown.
			String ext = Path.GetExtension( filename ).ToLower();
			if ( ext == String.Empty )			// ohne Extension ermitteln
				ext = filename.ToLower( );

			switch ( ext )
			{
				case ".doc":
				case ".dot":
				case ".docx":
				case ".docm":
				case ".dotx":
				case ".dotm":
					return OfficeDocType.Word;
				case ".xls":
				case ".xlt":
				case ".xla":
				case ".xlsx":
				case ".xlsm":
				case ".xltx":
				case ".xltm":
				case ".xam":
				case ".xlsb":   // Binärformat
					return OfficeDocType.Excel;
				case ".ppt":
				case ".pot":
				case ".pps":
				case ".pptx":
				case ".pptm":
				case ".potx":
				case ".potm":
				case ".ppsm":
					return OfficeDocType.Powerpoint;
				case ".mdb":
				case ".mde":
				case ".accdb":
					return OfficeDocType.Access;
				default:
					return OfficeDocType.Unknown;
			}
		}

		#endregion

		#region Method GetAddInStartupFolder

		/// <summary>
		/// Ermittelt die StartupFolder eines Add-Ins
		/// </summary>
		/// <param name="docType"></param>
		/// <param name="forCurrentUser"></param>
		/// <param name="officeVersion"></param>
		/// <returns></returns>
		public static string GetAddInStartupFolder( OfficeDocType docType, bool forCurrentUser, String officeVersion )
		{
			String folder = string.Empty;

			switch ( docType )
			{
				case OfficeDocType.Word:
					if ( forCurrentUser )
					{
						// The per-user Word startup path is taken from the registry for the given
						// Office version and falls back to the roaming AppData folder when no
						// value is stored.
						folder = DVRegistry.ReadStringValue( @"HKCU\Software\Microsoft\Office\" + officeVersion + @"\Word\Options", "STARTUP-PATH", string.Empty );
						if ( folder == string.Empty )			// einen Pfad hat Word nicht hinterlegt
							folder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), "Microsoft\\Word\\Startup" );
					}
					else
						folder = DVRegistry.ReadStringValue( @"HKLM\SOFTWARE\Microsoft\Office\" + officeVersion + @"\Word\InstallRoot", "Path", string.Empty ) + "STARTUP";

					break;
				case OfficeDocType.Excel:
					if ( forCurrentUser )
						folder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), "Microsoft\\Excel\\XLStart" );
					else
						folder = DVRegistry.ReadStringValue( @"HKLM\SOFTWARE\Microsoft\Office\" + officeVersion + @"\Excel\InstallRoot", "Path", string.Empty ) + "XLSTART";

					break;
			}

			// Types other than Word and Excel return an empty string.
			return folder;
		}

		#endregion

		#region Method GetOfficeAppByDocument

		/// <summary>
		/// ermitteln der zum Dokument gehörigen Anwendung ( derzeit nur für Word getestet )
		/// </summary>
		/// <param name="officeDoc"></param>
		/// <returns></returns>
		public static object GetOfficeAppByDocument( object officeDoc )
		{
			if ( officeDoc == null )
				return null;

			try
			{
				// Reads the document's Application property through late binding; any failure,
				// including a missing property, returns null.
				return officeDoc.GetType( ).InvokeMember( "Application", BindingFlags.GetProperty, null, officeDoc, new object[]{ } ); // geht nur für Word
			}
			catch
			{
				return null;
			}
		}

		#endregion

		#region Method GetFormFieldMainName

		/// <summary>
		/// bei Formularen gibt es in Word nur eindeutige FormFieldNamen. Um einem Feldnamen herauszubekommen, der an
		/// mehreren Stellen vorhanden ist, gibt es einen Zusatz, der hier wieder abgeschnitten wird.
		/// </summary>
		/// <param name="formFieldName"></param>
		/// <returns></returns>
		public static String GetFormFieldMainName(String formFieldName)
		{
			// Only cuts when "__" is found after the first character; a name starting with "__" or
			// without it is returned unchanged. Example: "Name__3" gives "Name".
			int pos = formFieldName.IndexOf(FormFieldUniqueIDPrefix);
			if (pos > 0)
			{
				return formFieldName.Substring(0, pos);
			}
			return formFieldName;
		}

		#endregion

		#region Method GetOfficeUILanguageID

		/// <summary>
		/// Die DefaultLanguageID beschreibt die "Office Application - UI Spracheinstellung"
		/// Länderspezifische Einstellungen fürs Office haben daher nach diesem Aufruf noch keine Wirkung,
		/// diese Konvertieren der DefaultLanguageID erfolgt mit LanguageIDToLanguageName.
		/// </summary>
		/// <returns></returns>
		public static int GetOfficeUILanguageID(object officeApp)
		{
			try
			{
				// Returns 0 when the Language property cannot be read.
				return Convert.ToInt32(officeApp.GetType().InvokeMember("Language", BindingFlags.GetProperty, null, officeApp, new object[] { }));
			}
			catch
			{
				return 0;
			}
		}

		#endregion

		#region Method GetOfficeUILanguage

		/// <summary>
		/// ermittelt den UILanguage beim Start der gegebenen Office-Application,
		/// nicht wenn in der Application ein Sprachwechsel stattfindet
		/// </summary>
		/// <param name="officeApp"></param>
		/// <returns></returns>
		public static string GetOfficeUILanguage(dynamic officeApp)
		{
			try
			{
				// The registry keys use the major version in the form "16.0", derived from the
				// application's version string.
				String version = (String)OfficeBase.GetOfficeMainVersion(officeApp.Version);

				// Abfrage 1: in der Registry kann ein Sprachname gespeichert sein
				String office_lang = DVRegistry.ReadValue<String>("HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\" + version + "\\Common\\LanguageResources", "UILanguageTag", string.Empty);
				// The language tag is preferred; the numeric UILanguage value is only used when no
				// tag is stored, and a value of 0 leaves the result empty.
				if (office_lang == string.Empty)
				{    // es ist kein Sprachname in der Registry hinterlegt, nun den LCDI-Code auslesen
					int office_languageID = DVRegistry.ReadValue<int>("HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\" + version + "\\Common\\LanguageResources", "UILanguage", 0);
					if (office_languageID > 0)
					{
						office_languageID = DVLanguage.GetPrimaryLanguageFromDialekt(office_languageID);
						office_lang = DVLanguage.LanguageIDToLanguageName(office_languageID);
					}
				}
				else
					office_lang = DVLanguage.GetPrimaryLanguageFromDialekt(office_lang);   // selbst die Sprachinfos haben manchmal den Länder-Suffix

				return office_lang;
			}
			catch ( Exception )
			{
				return String.Empty;
			}
		}

		#endregion

		#region Method GetOfficeMainVersion

		public static String GetOfficeMainVersion(String officeVersion)
		{
			// Only the major version is kept and ".0" is appended; for example "16.0.1234" becomes
			// "16.0".
			return StringTools.ExtractMajorVersionFromAppVersionString(officeVersion).ToString() + ".0";
		}

		#endregion

		#region Method ShowTemplateInfoDialog

		/// <summary>
		/// zeigt den Dialog für die TemplateInfo an
		/// </summary>
		/// <param name="vc"></param>
		/// <param name="bEdit"></param>
		/// <returns></returns>
		public static DialogResult ShowTemplateInfoDialog(IVariableCollection vc, bool bEdit = false)
		{
			frmTemplateVersion frm = new frmTemplateVersion(vc, bEdit);
			return frm.ShowDialog();
		}

		#endregion

		#region Method Is32or64BitOffice

		/// <summary>
		/// ermittelt, ob das Produkt 32 Bit oder 64 bit ist
		/// </summary>
		/// <param name="productCode"></param>
		/// <returns></returns>
		public static int Is32or64BitOffice(String productCode)
		{
			// Expects a braced GUID with five dash-separated groups; the first character of the
			// fourth group decides the bitness. Returns 0 for any other form.
			if (StringTools.Left(productCode, 1) == "{" && StringTools.Right(productCode, 1) == "}")
			{
				String[] tmp = productCode.Split(new char[] { '-' });
				if (tmp.Length == 5)
				{
					switch (StringTools.Left(tmp[3], 1))
					{
						case "0":
							return 32;
						case "1":
							return 64;
						default:
							return 0;
					}
				}
			}
			return 0;
		}

		#endregion

		#region Method GetOfficeTemplateFilter

		/// <summary>
		/// ermittelt den Filter zur Anzeige der für eine Office-Anwendung verwendeten Templatedateien
		/// </summary>
		/// <param name="docType"></param>
		/// <param name="withLeadingDot"></param>
		/// <param name="FilterName"></param>
		/// <returns></returns>
		public static String GetOfficeTemplateFilter(OfficeDocType docType, bool withLeadingDot = false, bool FilterName = false)
		{
			String ltrStr = String.Empty;
			if (withLeadingDot)
				ltrStr = ".";

			if (!FilterName)
			{
				switch (docType)
				{
					case OfficeDocType.Unknown: return ltrStr + "*";
					case OfficeDocType.Word: return ltrStr + "dot*";
					case OfficeDocType.Excel: return ltrStr + "xlt*";
					case OfficeDocType.Powerpoint: return ltrStr + "pot*";
				}
			}
			else
			{
				switch (docType)
				{
					case OfficeDocType.Unknown: return Resources.FileDialogFilterName_AllFiles;
					case OfficeDocType.Word: return Resources.FileDialogFilterName_Templates;
					case OfficeDocType.Excel: return Resources.FileDialogFilterName_Templates;
					case OfficeDocType.Powerpoint: return Resources.FileDialogFilterName_Templates;
				}
			}

			new InvalidOperationException("Der übergebene docType kennt keine Vorlagen!");
			return ltrStr;
		}


		#endregion

		#region Method GetOfficeDocumentFilter

		/// <summary>
		/// ermittelt den Filter zur Anzeige der von einer Office-Anwendung verwendeten Dokumentdateien
		/// </summary>
		/// <param name="docType"></param>
		/// <param name="withLeadingDot"></param>
		/// <param name="FilterName"></param>
		/// <returns></returns>
		public static String GetOfficeDocumentFilter(OfficeDocType docType, bool withLeadingDot = false, bool FilterName = false)
		{
			String ltrStr = string.Empty;
			if (withLeadingDot)
				ltrStr = ".";

			if (!FilterName)
			{
				switch (docType)
				{
					case OfficeDocType.Unknown: return ltrStr + "*";
					case OfficeDocType.Word: return ltrStr + "doc*";
					case OfficeDocType.Excel: return ltrStr + "xls*";
					case OfficeDocType.Powerpoint: return ltrStr + "ppt*";
					case OfficeDocType.Access: return ltrStr + "accdb";
				}
			}
			else
			{
				switch (docType)
				{
					case OfficeDocType.Unknown: return Resources.FileDialogFilterName_AllFiles;
					case OfficeDocType.Word: return Resources.FileDialogFilterName_Documents;
					case OfficeDocType.Excel: return Resources.FileDialogFilterName_Workbooks;
					case OfficeDocType.Powerpoint: return Resources.FileDialogFilterName_Presentations;
					case OfficeDocType.Access: return Resources.FileDialogFilterName_Database;
				}
			}

			new InvalidOperationException("Der übergebene docType kennt keine Dokumente!");
			return ltrStr;

		}

		#endregion

		#region Method GetFilterIndexForXLSM

		/// <summary>
		/// ermittelt den FilterIndex für xlsm Dateien
		/// </summary>
		/// <param name="fd"></param>
		/// <param name="ApplyIfFound"></param>
		/// <returns></returns>
		public static long GetFilterIndexForXLSM(Microsoft.Office.Core.FileDialog fd, bool ApplyIfFound = true)
		{
			// Office filter indices are 1-based; -1 means no filter with that exact extension
			// exists.
			for (int i = 1; i <= fd.Filters.Count; i++)
			{
				if (fd.Filters.Item(i).Extensions.ToLower() == "*.xlsm")
				{
					if (ApplyIfFound)
						fd.FilterIndex = i;

					return i;
				}
			}

			return -1;
		}

		#endregion

		#region Method GetFilterIndexForPDF

		/// <summary>
		/// ermittelt den FilterIndex für PDF Dateien
		/// </summary>
		/// <param name="fd"></param>
		/// <param name="ApplyIfFound"></param>
		/// <returns></returns>
		public static long GetFilterIndexForPDF(Microsoft.Office.Core.FileDialog fd, bool ApplyIfFound = true)
		{
			for (int i = 1; i <= fd.Filters.Count; i++)
			{
				if (fd.Filters.Item(i).Extensions.ToLower() == "*.pdf")
				{
					if (ApplyIfFound)
						fd.FilterIndex = i;

					return i;
				}
			}

			return -1;
		}

		#endregion

		#region Method GetDocumentFilterForFileChooseDialog

		/// <summary>
		/// ermittelt den Filter für den FileChooser-Dialog
		/// </summary>
		/// <param name="appType"></param>
		/// <returns></returns>
		public static List<NameIDItem> GetDocumentFilterForFileChooseDialog(OfficeDocType appType)
		{
			List<NameIDItem> filter = new List<NameIDItem>();

			switch (appType)
			{
				case OfficeDocType.Word:
					filter.Add(new NameIDItem("Word " + Resources.FileDialogFilterName_Documents, "*.docx;*.docm"));
					break;
				case OfficeDocType.Excel:
					filter.Add(new NameIDItem("Excel " + Resources.FileDialogFilterName_Workbooks, "*.xlsx;*.xlsm"));
					break;
				case OfficeDocType.Powerpoint:
					filter.Add(new NameIDItem("PowerPoint " + Resources.FileDialogFilterName_Presentations, "*.pptx;*.pptm"));
					break;
				default:
					filter.Add(new NameIDItem(Resources.FileDialogFilterName_AllFiles, "*.*"));
					break;
			}

			return filter;
		}


		#endregion

		#region Method ShowOfficeFileChoose

		/// <summary>
		/// zeigt den FilePath Chooser Dialog an
		/// </summary>
		/// <param name="officeApp"></param>
		/// <param name="filterDisplay"></param>
		/// <param name="filterExt"></param>
		/// <param name="title"></param>
		/// <param name="initialPath"></param>
		/// <param name="RegPath_InitialPath"></param>
		/// <param name="RegKey_InitialPath"></param>
		/// <returns></returns>
		public static String ShowOfficeFileChoose(dynamic officeApp, String filterDisplay, String filterExt, String title = "", String initialPath = "", String RegPath_InitialPath = null, String RegKey_InitialPath = null)
		{
			List<NameIDItem> filter = new List<NameIDItem>(1);
			filter.Add(new NameIDItem(filterDisplay, filterExt));

			return ShowOfficeFileChoose(officeApp, filter, title, initialPath, RegPath_InitialPath, RegKey_InitialPath);
		}

		/// <summary>
		/// zeigt den FilePath Chooser Dialog an
		/// </summary>
		/// <param name="officeApp"></param>
		/// <param name="filter"></param>
		/// <param name="title"></param>
		/// <param name="initialPath"></param>
		/// <param name="RegPath_InitialPath"></param>
		/// <param name="RegKey_InitialPath"></param>
		/// <returns></returns>
		public static String ShowOfficeFileChoose(dynamic officeApp, List<NameIDItem> filter = null, String title = "", String initialPath = "", String RegPath_InitialPath = null, String RegKey_InitialPath = null)
		{
			Boolean regControlled = false;

			Microsoft.Office.Core.FileDialog fd = officeApp.FileDialog[Microsoft.Office.Core.MsoFileDialogType.msoFileDialogFilePicker];

			if (!string.IsNullOrEmpty(title))
				fd.Title = title;

			if (!string.IsNullOrEmpty(initialPath))
			{
				// A path ending in a separator is taken as a folder; otherwise its directory is
				// used, so the dialog opens in that folder.
				if (StringTools.Right(initialPath, 1) == "\\" || StringTools.Right(initialPath, 1) == "/")
					fd.InitialFileName = initialPath;
				else
				{
					String d = DVFile.GetDirectoryName(initialPath);
					fd.InitialFileName = DVFile.PathAddBackslash(d);
				}
			}

			if (!string.IsNullOrEmpty(RegPath_InitialPath) && !string.IsNullOrEmpty(RegKey_InitialPath))
			{
				// A registry-stored folder overrides initialPath, which is only the default when
				// the registry value is missing.
				fd.InitialFileName = DVFile.PathAddBackslashEx(DVRegistry.ReadValue<String>(RegPath_InitialPath, RegKey_InitialPath, initialPath));

				regControlled = true;
			}

			fd.AllowMultiSelect = false;
			fd.Filters.Clear();

			if (filter == null)
				filter = new List<NameIDItem>(1);

			// The dialog always receives at least one filter, since an empty filter list would
			// leave it without any.
			if (filter.Count == 0)
				filter.Add(new NameIDItem("Alle Files", "*.*"));

			for (int i = 0; i < filter.Count; i++)
				fd.Filters.Add(filter[i].Displayname, filter[i].Value, Type.Missing);

			fd.FilterIndex = 1;

			// Show returns -1 when the user confirms; anything else counts as cancel and yields an
			// empty string.
			if ( fd.Show( ) == -1 )
			{
				if ( regControlled )
				{
					// After a confirmed pick, the chosen file's folder is written back so the next
					// call starts there.
					String p = System.IO.Path.GetDirectoryName( fd.SelectedItems.Item( 1 ) );
					DVRegistry.WriteValue<String>( RegPath_InitialPath, RegKey_InitialPath, p );
				}

				return fd.SelectedItems.Item(1);
			}
			return String.Empty;
		}

		#endregion

		#region Method ShowOfficeFolderChoose

		public static string ShowOfficeFolderChoose(dynamic officeApp, String title = "", String initialPath = "")
		{
			Microsoft.Office.Core.FileDialog fd = officeApp.FileDialog[Microsoft.Office.Core.MsoFileDialogType.msoFileDialogFolderPicker];

			fd.AllowMultiSelect = false;

			if (!string.IsNullOrEmpty(title))
				fd.Title = title;

			if (!String.IsNullOrEmpty(initialPath)) 
				fd.InitialFileName = DVFile.PathAddBackslashEx(initialPath);

			if ( fd.Show() == -1)
				return fd.SelectedItems.Item(1);
			return String.Empty;
		}

		#endregion

		#region Method ShowOfficeFileSave

		/// <summary>
		/// zeigt den File Save Dialog an
		/// </summary>
		/// <param name="officeApp"></param>
		/// <param name="fileExtension"></param>
		/// <param name="title"></param>
		/// <param name="initialPath"></param>
		/// <param name="initialFilename"></param>
		/// <returns></returns>
		public static String ShowOfficeFileSave(dynamic officeApp, String fileExtension = "", String title = "", String initialPath = "", String initialFilename = "")
		{
			Microsoft.Office.Core.FileDialog fd = officeApp.FileDialog[Microsoft.Office.Core.MsoFileDialogType.msoFileDialogSaveAs];

			if (!string.IsNullOrEmpty(title))
				fd.Title = title;

			if (!string.IsNullOrEmpty(initialPath))
			{
				String d = DVFile.GetDirectoryName(initialPath);
				fd.InitialFileName = DVFile.PathAddBackslash(d);
			}

			if (!string.IsNullOrEmpty(initialFilename))
			{
				String filename = Path.GetFileName(initialFilename);
				// A given file name is put after the folder set just before, if one was given.
				fd.InitialFileName = string.IsNullOrEmpty(initialPath) ? filename : fd.InitialFileName + filename;
			}

			if (!string.IsNullOrEmpty(fileExtension))
			{
				// Normalises the extension to a leading dot, so "*.pdf", "pdf" and ".pdf" all
				// select the PDF filter.
				if (StringTools.Left(fileExtension, 1) == "*")
					fileExtension = StringTools.CutLR(fileExtension, 1, 0);    // falls ein "*" vorne ist, dieses wegnehmen
				if (StringTools.Left(fileExtension, 1) != ".")
					fileExtension = "." + fileExtension;
			}

			switch (fileExtension)
			{
				case ".pdf":
					GetFilterIndexForPDF(fd, true);			// den FilterIndex auf pdf setzen
					break;
				case ".xlsm":
					GetFilterIndexForXLSM(fd, true);		// den FilterIndex auf xlsm setzen
					break;
			}

			if (fd.Show() == -1)
				return fd.SelectedItems.Item(1);

			return String.Empty;
		}

		#endregion

		#region Method ShowAndExecuteOfficeFileOpenSaveDialog

		/// <summary>
		/// zeigt den Dateiauswahldialog für OfficeSpeparates Speichern bzw. Öffnen.
		/// Der Dialog ist aufrufendes Objekt zugeordnet und gilt nur für dessen Pfad
		/// </summary>
		/// <param name="officeApp"></param>
		/// <param name="save"></param>
		/// <param name="title"></param>
		/// <param name="initialPath"></param>
		/// <param name="RegPath_InitialPath"></param>
		/// <param name="RegKey_InitialPath"></param>
		/// <returns></returns>
		public static Boolean ShowAndExecuteOfficeFileOpenSaveDialog(dynamic officeApp, bool save = false, String title = "", String initialPath = "", String RegPath_InitialPath = null, String RegKey_InitialPath = null)
		{
			Microsoft.Office.Core.FileDialog fd = null;
			Boolean result = false;
			Boolean regControlled=false;

			if (save)
			{
				fd = officeApp.FileDialog[Microsoft.Office.Core.MsoFileDialogType.msoFileDialogSaveAs];
			}
			else
			{
				fd = officeApp.FileDialog[Microsoft.Office.Core.MsoFileDialogType.msoFileDialogOpen];

				fd.AllowMultiSelect = false;
				// The open dialog starts on its second filter entry.
				fd.FilterIndex = 2;
			}

			if (!String.IsNullOrEmpty(title))
				fd.Title = title;

			if (!String.IsNullOrEmpty(initialPath))
				fd.InitialFileName = DVFile.PathAddBackslash(initialPath);

			if (!String.IsNullOrEmpty(RegPath_InitialPath) && !String.IsNullOrEmpty(RegKey_InitialPath))
			{
				fd.InitialFileName = DVFile.PathAddBackslashEx(DVRegistry.ReadValue<String>(RegPath_InitialPath, RegKey_InitialPath, initialPath));

				regControlled = true;
			}

			if (fd.Show() == -1)
			{
				if (regControlled)
				{
					String p=System.IO.Path.GetDirectoryName(fd.SelectedItems.Item(1));
					DVRegistry.WriteValue<String>(RegPath_InitialPath, RegKey_InitialPath, p);
				}

				if (save)
					DVFile.DeleteFile(fd.SelectedItems.Item(1), false);

				// Execute carries out Office's own open or save action on the selected file.
				fd.Execute();
				result = true;
			}

			return result;
		}

		#endregion

		#region Method IsExcelTemplate

		/// <summary>
		/// prüft den Dateinamen auf eine für ein Excel-Template gültige Extension
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static Boolean IsExcelTemplate(string filename)
		{
			String ext = Path.GetExtension(filename);
			if (String.IsNullOrEmpty(ext))
				return false;

			String ext2 = ext.ToLower();
			if (ext2 == ".xltm" || ext2 == ".xlts" || ext2 == ".xlt")
				return true;

			return false;
		}

		#endregion

		#region Method IsExcelWorkbook

		/// <summary>
		/// prüft den Dateinamen auf eine für ein Excel-Workbook gültige Extension
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static Boolean IsExcelWorkbook(string filename)
		{
			String ext = Path.GetExtension(filename);
			if (String.IsNullOrEmpty(ext))
				return false;

			String ext2 = ext.ToLower();
			if (ext2 == ".xlsm" || ext2 == ".xlsx" || ext2 == ".xlsb" || ext2 == ".xls")
				return true;

			return false;
		}

		#endregion

		#region Method IsWordTemplate

		/// <summary>
		/// prüft den Dateinamen auf eine für ein Word-Template gültige Extension
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static Boolean IsWordTemplate(string filename)
		{
			String ext = Path.GetExtension(filename);
			if (String.IsNullOrEmpty(ext))
				return false;

			String ext2 = ext.ToLower();
			if (ext2 == ".dotm" || ext2 == ".dotx" || ext2 == ".dot")
				return true;

			return false;
		}

		#endregion

		#region Method IsWordDocument

		/// <summary>
		/// prüft den Dateinamen auf eine für ein Word-Document gültige Extension
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static Boolean IsWordDocument(string filename)
		{
			String ext = Path.GetExtension(filename);
			if (String.IsNullOrEmpty(ext))
				return false;

			String ext2 = ext.ToLower();
			if (ext2 == ".docm" || ext2 == ".docx" || ext2 == ".doc")
				return true;

			return false;
		}

		#endregion

		#region Method IsPowerPointTemplate

		/// <summary>
		/// prüft den Dateinamen auf eine für ein PowerPoint-Template gültige Extension
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static Boolean IsPowerPointTemplate(string filename)
		{
			String ext = Path.GetExtension(filename);
			if (String.IsNullOrEmpty(ext))
				return false;

			String ext2 = ext.ToLower();
			if (ext2 == ".potm" || ext2 == ".potx" || ext2 == ".pot")
				return true;

			return false;
		}

		#endregion

		#region Method IsPowerPointPresentation

		/// <summary>
		/// prüft den Dateinamen auf eine für ein PowerPoint-Presentation gültige Extension
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static Boolean IsPowerPointPresentation(string filename)
		{
			String ext = Path.GetExtension(filename);
			if (String.IsNullOrEmpty(ext))
				return false;

			String ext2 = ext.ToLower();
			if (ext2 == ".pptm" || ext2 == ".pptx" || ext2 == ".ppt")
				return true;

			return false;
		}

		#endregion

		#region Method GetVSTOFileFromRegistry

		/// <summary>
		/// ermittelt für ein VSTO-Addin den in der Registry hinterlegten Manifestfile.
		/// Dieser kann den Pfadeintrag "vstolocal" enthalten, welcher entfernt wird
		/// </summary>
		/// <param name="officeType"></param>
		/// <param name="addInName"></param>
		/// <returns></returns>
		public static String GetVSTOFileFromRegistry(OfficeBase.OfficeDocType officeType, String addInName)
		{
			String manifest = DVRegistry.ReadValue<String>("HKCU\\Software\\Microsoft\\Office\\" + officeType.ToString() + "\\Addins\\" + addInName, "Manifest", String.Empty);
			if ( string.IsNullOrEmpty( manifest ) )
			{
				manifest = DVRegistry.ReadValue<String>("HKLM\\Software\\Microsoft\\Office\\" + officeType.ToString() + "\\Addins\\" + addInName, "Manifest", String.Empty);
				if ( string.IsNullOrEmpty( manifest ) )
				{
					// auf x64-Systemen wird beim Excel- Zusatzprogramm (ExcelGeneric) das Manifest im Wow6432Node-Teil der Registry gespeichert, wenn das VSTO als x86 erstellt ist
					// obwohl keine dll registriert ist , wird das geöffnete Dokument auf das VSTO geprüft ( in Ermangelung anderer Zuordnungsmöglichkeiten )
					manifest = DVRegistry.ReadValue<String>("HKLM\\Software\\Wow6432Node\\Microsoft\\Office\\" + officeType.ToString() + "\\Addins\\" + addInName, "Manifest", String.Empty);
				}
			}
			if ( !string.IsNullOrEmpty( manifest ) )
			{
				// A trailing "|vstolocal" is removed case-insensitively before the value is parsed
				// as a URI, so the result is a local file path.
				int i = "|vstolocal".Length;
				if ( StringTools.Right( manifest, i ).ToLower() == "|vstolocal" )	// das VSTO wird bei installiertem Addin auch gelistet, daher den Zusatz vstolocal entfernen, falls vorhanden
					manifest = StringTools.CutLR( manifest, 0, i );
				
				// The manifest value must be a valid URI; otherwise the Uri constructor throws to
				// the caller.
				Uri manifestPath = new Uri(manifest);
				manifest = manifestPath.LocalPath;
			}
			return manifest;
		}

		#endregion

		#region Method GetOfficeCommandBar

		public static CommandBar GetOfficeCommandBar(object officeApp, String commandbarName)
		{
			try
			{
				// Passing the name as index reads one bar from the CommandBars collection; any
				// failure returns null.
				return (CommandBar)officeApp.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, officeApp, new Object[] { commandbarName });	// falls nicht vorhanden, wird das einfach erzeugt
			}
			catch
			{
				return null;    // Invalid Call, da kann man nicht mehr viel machen, dies wird als reine Funktion zum Ermitteln verwendet,
									 // falls ein Rechteproblem in Word 2003 vorliegt
			}
		}

		#endregion

		#region Method AddOfficeCommandBar

		public static CommandBar AddOfficeCommandBar(object officeApp, String commandbarName, MsoBarPosition position)
		{
			try
			{
				object obj = officeApp.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, officeApp, new Object[] { });

				// Adds a bar with the given position, MenuBar false and Temporary true.
				return (CommandBar)obj.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, obj, new Object[] { commandbarName, position, false, true });
			}
			catch
			{
				return null;    // Invalid Call, da kann man nicht mehr viel machen, dies wird als reine Funktion zum Ermitteln verwendet,
								// falls ein Rechteproblem in Word 2003 vorliegt
			}
		}

		#endregion

		#region Method DeleteOfficeCommandBar

		public static void DeleteOfficeCommandBar(object officeApp, String commandbarName)
		{
			CommandBar cb = GetOfficeCommandBar(officeApp, commandbarName);
			if (cb != null)
				cb.Delete();
		}

		#endregion

		#region Method GetActiveDoc

		public static object GetActiveDoc(object officeApp)
		{
			if ( officeApp == null )
				return null;

			try
			{
				Type t = officeApp.GetType( );
				String oa = t.InvokeMember( "Name", BindingFlags.GetProperty, null, officeApp, new object[ ] { } ).ToString( );
				String doc = null;
				// Only Word, Excel and PowerPoint are recognised; any other application or failure
				// returns null.
				switch ( oa )
				{
					case "Microsoft Word":
						doc = "ActiveDocument";
						break;
					case "Microsoft Excel":
						doc = "ActiveWorkbook";
						break;
					case "Microsoft PowerPoint":
						doc = "ActivePresentation";
						break;
					default:
						return null;
				}

				return t.InvokeMember( doc, BindingFlags.GetProperty, null, officeApp, new object[ ] { } );
			}
			catch
			{
				return null;
			}
		}

		#endregion

		#region Method GetActiveOPC

		public static OfficePropertiesCollection GetActiveOPC(object officeApp)
		{
			object doc = GetActiveDoc(officeApp);
			if (doc == null)
				return null;

			return new OfficePropertiesCollection(doc);
		}


		#endregion

		#region Method GetActiveDocProperty

		public static string GetDocProperty(object doc, object index, String defaultValue)
		{
			try
			{
				object cdps = doc.GetType().InvokeMember("CustomDocumentProperties", BindingFlags.GetProperty, null, doc, new object[] { });
				object cdp = cdps.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, cdps, new object[] { index });
				// Returns defaultValue when the collection, the item or its value cannot be read,
				// including a null value.
				return cdp.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, cdp, new object[] { }).ToString();
			}
			catch
			{
				return defaultValue;
			}
		}
		#endregion

		#region Method SplitToFitOfficeDocumentProperty

		public static List<String> SplitToFitOfficeDocumentProperty(String s)
		{
			int i = 0;
			List<String> l = new List<string>();
			// Splits a string into chunks of at most MaxCustomPropertyLength (255) characters, in
			// order. Example: a 600-character string gives chunks of 255, 255 and 90; exactly 510
			// characters gives two chunks of 255 and no empty tail. An empty string gives an empty
			// list.
			for (; i <= s.Length - OfficeBase.MaxCustomPropertyLength; i += OfficeBase.MaxCustomPropertyLength)
				l.Add(s.Substring(i, OfficeBase.MaxCustomPropertyLength));

			// After the loop, i points past the last full chunk; the remainder is shorter than 255
			// and is only added when non-empty.
			int rest = s.Length - i;
			if (rest > 0)
				l.Add(s.Substring(i, rest));
			return l;
		}

		#endregion

		#region Method GetOfficeDocumentPropertyType

		public static Microsoft.Office.Core.MsoDocProperties GetOfficeDocumentPropertyType(object value)
		{
			// Maps a .NET value to the Office custom property type. Order matters: Int64 and
			// floating-point values are checked for range or precision before being given a
			// numeric type.
			if (value is string)
				return MsoDocProperties.msoPropertyTypeString;
			else if (value is bool)
				return MsoDocProperties.msoPropertyTypeBoolean;
			else if (value is byte || value is Int16 || value is Int32)					// einzige Ausnahme von Byte-Array, alle anderen auf BLOB, double fehlt, hatte Probleme bei Zuweisung
				return MsoDocProperties.msoPropertyTypeNumber;
			else if (value is Int64)
			{
				// Int64 values only fit the Number type within the Int32 range; for example
				// 3000000000 is stored as String.
				if ((Int64)value <= Int32.MaxValue && (Int64)value >= Int32.MinValue)
					return MsoDocProperties.msoPropertyTypeNumber;
				else
					return MsoDocProperties.msoPropertyTypeString;     // ist der Zahlenbereich zu gross, dann String
			}
			else if (value is Single)
				return MsoDocProperties.msoPropertyTypeFloat;
			else if (value is double || value is Decimal)
			{
				Single d;
				// double and Decimal become Float only when converting to Single and back gives
				// the same text; for example 0.5 stays Float, while 0.123456789 turns into String.
				if (Single.TryParse(value.ToString(), out d))
				{
					if (d.ToString() == value.ToString())
						return MsoDocProperties.msoPropertyTypeFloat;
					else
						return MsoDocProperties.msoPropertyTypeString;		// Single konnte den Wert nicht darstellen, also String
				}
				else
					return MsoDocProperties.msoPropertyTypeString;     // Single konnte den Wert nicht darstellen, also String
			}
			else if (value is DateTime)
				return MsoDocProperties.msoPropertyTypeDate;
			else if (value.GetType().IsEnum) // Enumerationen als NUMBER speichern
			{
				Int64 l = Convert.ToInt64(value);

				if (l <= Int32.MaxValue || l >= Int32.MinValue)
					return MsoDocProperties.msoPropertyTypeNumber;
				else
					throw new ArgumentOutOfRangeException("Der Enum ist zu gross oder zu klein!");
			}

			// Any other type, such as arrays or objects, is rejected with an ArgumentException; a
			// null value throws on GetType.
			throw new ArgumentException(String.Format("Der Type {0} wird nicht unterstützt. Nur primitive Datentypen sind erlaubt", value.GetType()));
		}

		#endregion

		#region Method ShowOfficeShortcutDialog

		/// <summary>
		/// zeigt den Dialog zum Ändern der Office-ShortCuts
		/// </summary>
		/// <param name="officeShortcutInfos"></param>
		/// <returns></returns>
		public static Boolean ShowOfficeShortcutDialog(List<OfficeShortCutInfo> officeShortcutInfos, OfficeDocType officetype)
		{
			OfficeTools.Office.MacroShortCuts.frmMacroShortcuts frm = new OfficeTools.Office.MacroShortCuts.frmMacroShortcuts(officetype);
			frm.OfficeShortCutInfos = officeShortcutInfos;
			return frm.ShowDialog() == DialogResult.OK;
		}

		#endregion

		#region Method ConvertBoolToTriStateBool

		public static Microsoft.Office.Core.MsoTriState ConvertBoolToTriStateBool(bool value)
		{
			return value == true ? MsoTriState.msoTrue : MsoTriState.msoFalse;
		}

		#endregion

		#region Method ConvertTrieStateBoolToBool

		public static bool ConvertTrieStateBoolToBool(Microsoft.Office.Core.MsoTriState value)
		{
			switch (value)
			{
				// msoCTrue also counts as true; every value other than msoTrue and msoCTrue gives
				// false.
				case MsoTriState.msoTrue: 
				case MsoTriState.msoCTrue:
					return true;
				case MsoTriState.msoFalse: 
					return false;
				default: 
					return false;
			}
		}

		#endregion

		#region Method ReadOfficeCustomProperties

		public static IVariableCollection ReadOfficeCustomProperties(String filename)
		{
			return ReadOfficeCustomProperties(filename, OfficePropertiesCollectionMode.Transparent, false);
		}

		public static IVariableCollection ReadOfficeCustomProperties(String filename, OfficePropertiesCollectionMode mode)
		{
			return ReadOfficeCustomProperties(filename, mode, false);
		}

		public static IVariableCollection ReadOfficeCustomProperties(String filename, OfficePropertiesCollectionMode mode, bool forceMode)
		{
			OleDocumentPropertiesClass dso = null;
			try
			{
				dso = new OleDocumentPropertiesClass();
			}
			catch
			{
				MessageBox.Show(Resources.msgErrorMissingDSOFileDLL, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			VariableCollection result;

			OfficePropertiesCollectionMode readMode = mode;

			try
			{
				dso.Open(filename, true, dsoFileOpenOptions.dsoOptionUseMBCStringsForNewSets);

				result = new VariableCollection(false, dso.CustomProperties.Count);
				foreach (CustomProperty cp in dso.CustomProperties)
					result.Add(cp.Name, cp.Value);
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				throw new MSOfficeException(String.Format(Resources.msgErrorReadingCustomDocProperties, filename), ex);
			}
			finally
			{
				// Close runs even when reading fails, so the file is not left open by DSOFile.
				dso.Close(false);
			}

			// A mode stored in the file itself overrides the requested mode unless forceMode is
			// set, so files written in Extended mode are re-joined correctly even when the caller
			// passes Transparent.
			if (!forceMode && result.Contains(OfficePropertyCollectionModeKey))
				readMode = result.GetVariable<OfficePropertiesCollectionMode>(OfficePropertyCollectionModeKey);

			if (readMode == OfficePropertiesCollectionMode.Simple || readMode == OfficePropertiesCollectionMode.Extended)
			{
				String modePrefix = "";
				String sResult = "";
				if (readMode == OfficePropertiesCollectionMode.Extended)
					modePrefix = OfficeBase.ExtendedModePrefix;

				// Split values are stored as key + prefix + 1, key + prefix + 2, and so on; only
				// the part ending in "1" starts a reassembly. In Simple mode the prefix is empty,
				// so a key like "Title1" is treated as the first part of "Title".
				String searchToken = modePrefix + "1";
				foreach ( String st in result.Keys )
				{
					if (st.EndsWith(searchToken) && result[st].GetType() == typeof(string))
					{
						String st2 = st.Substring(0, st.Length - searchToken.Length);
						// Parts are only joined when the base key is present and either empty or
						// starts with MulitLineFieldId; otherwise a key that merely ends in "1" is
						// left untouched.
						if (result.GetVariable<String>(st2) == String.Empty
							|| result.GetVariable<String>(st2).StartsWith(OfficeBase.MulitLineFieldId) )
						{
							int j = 1;
							sResult = string.Empty;

							do
							{
								// Parts are appended in numeric order and removed as they are
								// consumed; the loop stops at the first missing index, so a gap
								// leaves later parts as separate entries.
								sResult += result.GetVariable<String>( st2 + modePrefix + j.ToString( ) );

								result.Remove( st2 + modePrefix + j.ToString( ) );
								j += 1;
							} while ( result.Contains( st2 + modePrefix + j.ToString( ) ) );

							// The joined text replaces the base key's value, so any
							// MulitLineFieldId marker on the base value is lost here.
							result.SetVariable<String>( st2, sResult );
						}
					}
				}
			}

			return result;
		}

		#endregion

		#region Method WriteOfficeCustomProperties

		public static void WriteOfficeCustomProperties(String filename, IVariableCollection vc)
		{
			OleDocumentPropertiesClass dso = null;
			try
			{
				dso = new OleDocumentPropertiesClass();
			}
			catch
			{
				// A failure to create the DSOFile object in a non-32-bit process gets its own
				// message, since that component can only be loaded in 32-bit processes.
				if (OSVersionInfo.ProgramBits != OSVersionInfo.SoftwareArchitecture.Bits32)
					MessageBox.Show(string.Format("Diese DLL\r{0}\rverwendet die Hilfskomponente DSOFile.dll um CustomDocumentProperties von Officedokumenten zu lesen. DSOFile.dll kann jedoch nur in 32Bit Prozessen verwendet werden. Das aktuelle Programm läuft aber als 64Bit Prozess!", System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name), "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					MessageBox.Show(Resources.msgErrorMissingDSOFileDLL, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

				return;
			}

			try
			{
				OfficePropertiesCollectionMode mode;
				// The mode key is written back into the collection, so it is also saved as a
				// custom property and ReadOfficeCustomProperties can pick the matching reassembly
				// mode later.
				if (vc.Contains(OfficePropertyCollectionModeKey))
					mode = vc.GetVariable<OfficePropertiesCollectionMode>(OfficePropertyCollectionModeKey);
				else
				{
					mode = OfficePropertiesCollectionMode.TransparentWithLenghCheck;
					foreach (KeyValuePair<String, object> item in vc)
					{
						if (item.Value is string && item.Value.ToString().Length > OfficeBase.MaxCustomPropertyLength)
						{
							mode = OfficePropertiesCollectionMode.Extended;
							break;
						}
					}

					vc.SetVariable(OfficePropertyCollectionModeKey, mode);
				}

				// Opened with write access; if the file can only be opened read-only, nothing is
				// changed and a FileLoadException is raised instead.
				dso.Open(filename, false, dsoFileOpenOptions.dsoOptionUseMBCStringsForNewSets);

				if (dso.IsReadOnly)
					throw new FileLoadException(String.Format(Resources.msgErrorOpenFilewithWriteAccess, filename));

				// All existing custom properties are removed before writing, so the file
				// afterwards holds exactly the entries of vc. Removal runs backwards so indices
				// stay valid while the collection shrinks.
				for (int i = dso.CustomProperties.Count - 1; i >= 0; i--)
					dso.CustomProperties[i].Remove();

				if (mode == OfficePropertiesCollectionMode.Extended)
				{
					foreach (KeyValuePair<String, object> item in vc)
					{
						bool bigProperty = false;
						// Only strings longer than 255 characters are split; a 600-character value
						// becomes key + ExtendedModePrefix + "1" to "3". Shorter values keep their
						// plain key.
						if (item.Value.GetType() == typeof(string) && item.Value.ToString().Length > OfficeBase.MaxCustomPropertyLength)
							bigProperty = true;

						if (bigProperty)
						{
							List<String> splits = OfficeBase.SplitToFitOfficeDocumentProperty(item.Value.ToString());

							for (int i = 1; i <= splits.Count; i++)
							{
								Object o = splits[i - 1];
								dso.CustomProperties.Add(item.Key + OfficeBase.ExtendedModePrefix + i.ToString(), ref o);
							}
						}
						else
						{
							Object o = item.Value;
							dso.CustomProperties.Add(item.Key, ref o);
						}
					}
				}
				else
				{
					foreach (KeyValuePair<String, object> item in vc)
					{
						Object o = item.Value;
						dso.CustomProperties.Add(item.Key, ref o);
					}
				}

				dso.Save();
			}
			finally
			{
				dso.Close(false);
			}
		}

		#endregion

		#region Method SearchFilesWithThisCustomProperty

		/// <summary>
		/// durchsucht ein Verzeichnis nach einem OfficeFile, das einen eine CustomDocumentProperty
		/// mit einem gegebenen KeyNamen und Syntaxanforderungen hat
		/// </summary>
		/// <param name="path"></param>
		/// <param name="searchPattern"></param>
		/// <param name="searchOption"></param>
		/// <param name="searchKey"></param>
		/// <param name="searchValue"></param>
		/// <returns>Liste mit den Dateien, die die gesuchte CustomProperty besitzen</returns>
		public static List<String> SearchFilesWithThisCustomProperty(String path,
																	 String searchPattern,
																	 System.IO.SearchOption searchOption,
																	 String searchKey,
																	 String searchValue)
		{
			String resultPropertyValue;
			List<String> result = new List<string>();

			OleDocumentPropertiesClass dso = null;
			try
			{
				dso = new OleDocumentPropertiesClass();
			}
			catch
			{
				MessageBox.Show(Resources.msgErrorMissingDSOFileDLL, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return result;
			}

			String[] files = Directory.GetFiles(path, searchPattern, searchOption); // alle gewünschten Dateien

			foreach(String file in files)
			{
				try
				{
					dso.Open(file, true, dsoFileOpenOptions.dsoOptionUseMBCStringsForNewSets);

					resultPropertyValue = string.Empty;
					// Files without the key or that cannot be opened throw and are skipped by the
					// catch below.
					resultPropertyValue = dso.CustomProperties[searchKey].Value.ToString();

					if (searchValue == resultPropertyValue)
					{
						result.Add(file);
					}

				}
				catch
				{
					;	// illegale Dateien, also mit nachstem weiter, kein Code nötig
				}
				finally
				{
					// The same DSOFile object is reused for every file, so it must be closed after
					// each one.
					dso.Close(false);
				}
			}
			return result;
		}

		#endregion
		
		#region Method GetMLText

		// in VB-Code wurden MLText genannt

		#region G e t T e x t

		/// <summary>
		/// holt die KeyName aus der Resources.resx für die gewählte, ansonsten für die Standardsprache
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="language"></param>
		/// <returns></returns>
		public static String GetMLText(String keyName, String language = "")
		{
			String result;

			if (string.IsNullOrEmpty(language))
			{
				result = Resources.ResourceManager.GetString(keyName);
			}
			else
			{
				// The language must be a valid culture name or the CultureInfo constructor throws;
				// missing keys fall back to the neutral resources.
				result = Resources.ResourceManager.GetString(keyName, new System.Globalization.CultureInfo(language));
			}

			return result;
		}
		#endregion

		#endregion

		#endregion

	}
}
