/*
 * Saves text from the Word editor of the mail in the active Outlook inspector as RTF text-block
 * files, inserts such files back into the mail through MailHelper, and sets the spell-checking
 * language of the selection. SaveTextBlock runs the save in this order: content check, licence
 * limit, optional language dialog that proposes the file name, and a save dialog whose start
 * folder comes from the registry value LastSavePath. It then calls SaveMailContentAsRtf, which
 * either saves the whole document with SaveAs2 or copies the selection through the clipboard. The
 * spell-checker methods share the 1-based slot list in MyGlobals.
 */
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;
using OfficeTextExpress.Common.Helpers;
using OfficeTextExpress.Common.Tools;
using OutlookExplorer.Helpers;
using OutlookExplorer.Windows;
using System;
using System.IO;
using System.Windows.Forms;
using EvviMex;
using EvviMex.Log;
using EvviMex.OfficeTools.Word;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;
using Document = Microsoft.Office.Interop.Word.Document;
using Selection = Microsoft.Office.Interop.Word.Selection;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using EvviMex.OfficeTools.Outlook;

namespace OutlookTextExpress.Helpers
{
	public class TextBlockHelper
	{
		/// <summary>
		/// Created in the constructor and used only to write a favourite RTF file into the mail
		/// editor.
		/// </summary>
		private MailHelper _mailHelper;

		public TextBlockHelper()
		{
			_mailHelper = new MailHelper();
		}

		public void InsertFavouritTextBlockIntoMail(string rtfFileName)
		{
			_mailHelper.WriteRtfFileToMailEditor(rtfFileName);
		}

		/// <summary>
		/// Returns true only when the save dialog was confirmed and SaveMailContentAsRtf reported
		/// success. Empty content, the licence limit or an exception return false after a message.
		/// Cancelling either dialog returns false without one.
		/// </summary>
		public bool SaveTextBlock(bool onlySelectedText)
		{
			bool result = false;

			try
			{
				// Checked before any dialog opens, so an empty mail or selection never reaches the
				// licence check or the file dialogs.
				if (!HasMailContentToSave(onlySelectedText))
				{
					MessageBox.Show(OutlookTextExpress.Properties.Resources.txtNoTextblockText, OutlookTextExpress.Properties.Resources.txtUsage, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				DialogResult dialogResult = DialogResult.OK;
				SelectLanguageDialog selectLanguageDialog = new SelectLanguageDialog();
				string fName = string.Empty;
				// Read from the language dialog even when it is never shown, so the save dialog
				// gets the same extension and filter either way.
				string fileExtension = selectLanguageDialog.FileExtension;
				string fileFilter = selectLanguageDialog.FileFilter;

				// With a count of 50 and a maximum of 50 the save is refused. The maximum fills
				// both slots of the localized message format.
				if (LicenceHelper.TextBlockCount >= LicenceHelper.MaxTBcount)
				{
					MessageBox.Show(
						string.Format(ApplicationHelper.GetLocalizedFileLimitMessage(), LicenceHelper.MaxTBcount, LicenceHelper.MaxTBcount),
						OutlookTextExpress.Properties.Resources.txtOTEerror, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				// If language identification is off, dialogResult stays OK and fName stays empty,
				// so the save dialog opens without a proposed name. Cancelling the language dialog
				// skips saving.
				if (SettingsHelper.WithLanguageIdentification())
				{
					selectLanguageDialog.StartPosition = FormStartPosition.CenterParent;
					dialogResult = selectLanguageDialog.ShowDialog();
					if (dialogResult == DialogResult.OK)
					{
						fName = selectLanguageDialog.FileName + fileExtension;
					}
				}

				if (dialogResult == DialogResult.OK)
				{
					System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
					saveFileDialog1.FileName = fName;
					saveFileDialog1.Title = OutlookTextExpress.Properties.Resources.dlgSaveFileDialogTitle;
					saveFileDialog1.Filter = fileFilter;

					// letztes bzw. als Entsprechung aktueller Repository-Pfad
					string lastSavePath = DVRegistry.ReadStringValue(@"HKCU\Software\EvviMex\OutlookTextExpress", "LastSavePath", string.Empty);
					// An empty stored value sends this through GetInitialSavePath. Since that
					// re-reads the same empty value, it returns the PrivateFolder root here.
					if (lastSavePath == string.Empty)
					{
						lastSavePath = GetInitialSavePath();
					}

					saveFileDialog1.InitialDirectory = lastSavePath;
					if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						result = SaveMailContentAsRtf(saveFileDialog1.FileName, onlySelectedText);

						// Only the directory of the chosen file is stored, and only after a
						// reported success, so a failed save keeps the previous folder.
						if (result)
							DVRegistry.WriteStringValue(@"HKCU\Software\EvviMex\OutlookTextExpress", "LastSavePath", DVFile.GetDirectoryName(saveFileDialog1.FileName));
					}
				}
			}
			catch (Exception ex1)
			{
				MessageBox.Show(ex1.Message, OutlookTextExpress.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return result;
		}

		/// <summary>
		/// Keeps the stored folder only if it exists and starts, ignoring case, with one of the
		/// three repository roots. For example, "D:\Repo\Priv\Letters" with PrivateFolder
		/// "d:\repo\priv" gives IndexOf 0 and is returned. Any other path falls back to the
		/// PrivateFolder root.
		/// </summary>
		private string GetInitialSavePath()
		{
			string lastSavePath = DVRegistry.ReadStringValue(@"HKCU\Software\EvviMex\OutlookTextExpress", "LastSavePath", string.Empty);
			string repositoryBasePath = RegistryHelper.Instance.RepositoryPaths["PrivateFolder"];
			if (!string.IsNullOrEmpty(lastSavePath) && System.IO.Directory.Exists(lastSavePath))
			{
				if (lastSavePath.IndexOf(repositoryBasePath, StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					return lastSavePath;
				}

				string oeFolderPath = RegistryHelper.Instance.RepositoryPaths["OeFolder"];
				// The empty check matters because IndexOf with an empty string returns 0, which
				// would accept any folder.
				if (!string.IsNullOrEmpty(oeFolderPath) && lastSavePath.IndexOf(oeFolderPath, StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					return lastSavePath;
				}

				string companyFolderPath = RegistryHelper.Instance.RepositoryPaths["CompanyFolder"];
				if (!string.IsNullOrEmpty(companyFolderPath) && lastSavePath.IndexOf(companyFolderPath, StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					return lastSavePath;
				}
			}

			return repositoryBasePath;
		}

		/// <summary>
		/// A text length of one or less counts as nothing to save, so a lone character such as the
		/// paragraph mark of an empty document is rejected. Any exception inside the try also
		/// returns false.
		/// </summary>
		private bool HasMailContentToSave(bool onlySelectedText)
		{
			Document doc = (ApplicationHelper.myApp.ActiveInspector().CurrentItem as MailItem).GetInspector.WordEditor as Document;
			Selection currentSelection;
			try
			{
				if (onlySelectedText)
				{
					currentSelection = doc.Application.Selection;
					return currentSelection.Text.Length > 1;
				}
				else
				{
					return doc.Content.Text.Length > 1;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true once SaveOnlySelectedText or SaveAllText has run. Those helpers catch and
		/// report their own errors, so true does not prove that a file was written. SaveTextBlock
		/// then stores the folder in the registry.
		/// </summary>
		private bool SaveMailContentAsRtf(string fName, bool onlySelectedText)
		{
			Application outlookApp = null;
			MailItem activeMail;
			Document activeDoc;

			outlookApp = ApplicationHelper.myApp;
			try
			{
				activeMail = outlookApp.ActiveInspector().CurrentItem as MailItem;
				try
				{
					// A separate catch tells a mail without a usable Word editor apart from the
					// missing-mail case handled by the outer catch.
					activeDoc = activeMail.GetInspector.WordEditor as Document;
				}
				catch
				{
					MessageBox.Show(OutlookTextExpress.Properties.Resources.txtCantUseWordEditorToSaveMailText, OutlookTextExpress.Properties.Resources.txtSystemError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				//Save data
				if (onlySelectedText)
				{
					SaveOnlySelectedText(activeDoc, fName);
				}
				else
				{
					SaveAllText(activeDoc, fName);
				}
			}
			catch (System.Exception)
			{
				// Reached when there is no active inspector or the current item is not a MailItem,
				// because the as-cast then yields null.
				MessageBox.Show(OutlookTextExpress.Properties.Resources.txtNoOpenedMail,
								OutlookTextExpress.Properties.Resources.txtUsageError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Copies the selection to the clipboard, which replaces the user's clipboard contents, and
		/// writes its RTF form as the file text.
		/// </summary>
		private void SaveOnlySelectedText(Document doc, string fName)
		{
			string rtfText = string.Empty;
			try
			{
				doc.Application.Selection.Copy();

				if (Clipboard.ContainsText())
				{
					DVLogger.Instance.WriteLogEntry(@"OutlookTextExpress.TextBlockHelper.SaveOnlySelectedText - Zwischenablage enthaelt TEXT",
												LogEntryType.Info);
					// Text on the clipboard without an RTF form leaves rtfText empty, and this is
					// only logged.
					if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Rtf))
					{
						rtfText = (string)Clipboard.GetData(DataFormats.Rtf);
					}
					else
					{
						DVLogger.Instance.WriteLogEntry("OutlookTextExpress.TextBlockHelper.SaveOnlySelectedText: Clipboard beinhaltet Text, dieser kann aber nicht als RTF gespeichert werden",
													LogEntryType.Info);
					}
				}
				else
				{
					DVLogger.Instance.WriteLogEntry("OutlookTextExpress.TextBlockHelper.SaveOnlySelectedText: Clipboardinhalt kann nicht als RTF-Text interpretiert werden.",
												LogEntryType.Info);
					MessageBox.Show(string.Format(OutlookTextExpress.Properties.Resources.txtSavingRtfFileFailed, fName),
						OutlookTextExpress.Properties.Resources.txtUsageError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				// Runs in every branch, so without RTF data on the clipboard the file is created
				// with empty contents.
				try
				{
					File.WriteAllText(fName, rtfText);
				}
				catch (Exception ex1)
				{
					// Hier ist die Ablage der Textvariation fehlgeschlagen:
					DVLogger.Instance.WriteError("OutlookTextExpress.TextBlockHelper.SaveOnlySelectedText: Fehler beim Erstellen des RTF-Files. " + ex1.Message);
					MessageBox.Show(string.Format(OutlookTextExpress.Properties.Resources.txtSavingRtfFileFailed, fName),
						OutlookTextExpress.Properties.Resources.txtUsageError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex2)
			{
				DVLogger.Instance.WriteError("OutlookTextExpress.TextBlockHelper.SaveOnlySelectedText: Unerwarteter Fehler beim Speichern der Markierung als Textbaustein. " + ex2.Message);
				WinTools.DisplayErrorMsg(ex2, OutlookTextExpress.Properties.Resources.msgErrSavingTextModule);
			}
		}

		private void SaveAllText(Document doc, string fName)
		{
			try
			{
				// The interop SaveAs2 takes every argument as ref object. Passing Type.Missing for
				// the optional ones leaves them at Word's defaults, and wdFormatRTF makes Word
				// write RTF.
				object writeFormat = WdSaveFormat.wdFormatRTF;
				object fileName;
				fileName = fName;

				object format;
				format = writeFormat;

				object missingValue = Type.Missing;

				doc.SaveAs2(ref fileName,
					ref format,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue,
					ref missingValue);
			}
			catch (System.Exception)
			{
				MessageBox.Show(OutlookTextExpress.Properties.Resources.txtFailedToSaveMailText, OutlookTextExpress.Properties.Resources.txtSystemError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Dialog wird aufgerufen, um die Betochungssprache auszuwðhlen
		/// </summary>
		/// <param name="languageNr"></param>
		/// <returns></returns>
		public bool ShowDialogSpellCheckerDialect(int languageNr)
		{
			int Nr = OfficeTextExpress.Common.Tools.MyGlobals.Instance.SpellCheckerLanguageList[languageNr - 1];
			Document doc = OutlookBase.GetActiveMailAsWordDocument(OfficeTextExpress.Common.Tools.MyGlobals.Instance.OutlookApp);

			if (doc == null)
			{
				return false;
			}

			EvviMex.OfficeTools.Office.Forms.frmChooseLanguageDialect languageDialect = new EvviMex.OfficeTools.Office.Forms.frmChooseLanguageDialect(
				new WordAdapter(doc.Application).ReadAllSpellCheckerLanguages(false), Nr);
			if (languageDialect.ShowDialog() == DialogResult.OK)
			{
				// On OK the chosen spell-checker id replaces the slot and the settings are
				// persisted at once.
				OfficeTextExpress.Common.Tools.MyGlobals.Instance.SpellCheckerLanguageList[languageNr - 1] = languageDialect.SelectedSpellChecker.Id;
				OfficeTextExpress.Common.Tools.MyGlobals.Instance.SaveSettings();
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>Wird die Textsprache von außen gesetzt  - als aktuell gültige setzen</summary>
		public void SetSelectedTextLanguage(int languageNr)
		{
			int id;
			Document doc = OutlookBase.GetActiveMailAsWordDocument(OfficeTextExpress.Common.Tools.MyGlobals.Instance.OutlookApp);

			if (doc == null)
			{
				return;
			}

			// Same 1-based slot lookup as in ShowDialogSpellCheckerDialect.
			id = OfficeTextExpress.Common.Tools.MyGlobals.Instance.SpellCheckerLanguageList[languageNr - 1];
			try
			{
				if (id > 0)
				{
					doc.Application.Selection.Range.LanguageID = (WdLanguageID)id;
					doc.Application.Selection.Range.NoProofing = 0;
				}
				else
				{
					doc.Application.Selection.Range.NoProofing = 1;
				}
			}
			catch (Exception e1)
			{
				WinTools.DisplayErrorMsg(e1, OutlookTextExpress.Properties.Resources.msgErrSetLanguageForSelectedText);
			}
		}

		#region Private Methods
		/// <summary>
		/// Returns the Word document of the active mail, or null after a message when the editor is
		/// unavailable. When there is no active inspector or no mail item, the outer catch also
		/// leaves activeDoc null.
		/// </summary>
		private Document GetActiveMailAsDoc()
		{
			MailItem activeMail;
			Document activeDoc = null;

			try
			{
				activeMail = OfficeTextExpress.Common.Tools.MyGlobals.Instance.OutlookApp.ActiveInspector().CurrentItem as MailItem;
				try
				{
					activeDoc = activeMail.GetInspector.WordEditor as Document;
				}
				catch
				{
					MessageBox.Show(OutlookTextExpress.Properties.Resources.txtCantUseWordEditorToSaveMailText, OutlookTextExpress.Properties.Resources.txtSystemError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
			}
			catch
			{
				MessageBox.Show(OutlookTextExpress.Properties.Resources.txtNoOpenedMail,
								OutlookTextExpress.Properties.Resources.txtUsageError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return activeDoc;
		}
		#endregion Private Methods
	}
}
