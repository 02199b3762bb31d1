/*
 * Inserts RTF text blocks into the mail open in the active inspector by routing them through the
 * clipboard, and applies the subject, attachments, recipients and sender from a text block's
 * companion .ini file to a mail. WriteRtfFileToMailEditor saves any RTF clipboard content, lets
 * WriteRtfFileToClipboard put the block on the clipboard as RTF or plain text to match the mail's
 * body format, pastes with PasteClipboardIntoMailWordEditor, passing the .ini or null, then
 * restores the saved clipboard. GetDefaultActionFileContent returns a commented template for that
 * .ini file.
 */
using EvviMex;
using EvviMex.OfficeTools.Outlook;
using EvviMex.OfficeTools.Word;
using Microsoft.Office.Interop.Outlook;
using OfficeTextExpress.Common.Helpers;
using OutlookExplorer.Properties;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace OutlookExplorer.Helpers
{
	public partial class MailHelper
	{
		/// <summary>
		/// Section and key names that AddAttachmentsToMail looks up in the .ini file.
		/// </summary>
		public const string csINISection_Subject = "Subject";
		public const string csINISection_Attachments = "Attachments";
		public const string csINISection_Receiver = "Recipients";
		public const string csINISection_MailAccount = "Account";


		public const string csINIKey_Subject = "Text";
		public const string csINIKey_Append = "Append";
		public const string csINIKey_To = "To";
		public const string csINIKey_Cc = "Cc";
		public const string csINIKey_Bcc = "Bcc";
		public const string csIniKey_File = "File";

		/// <summary>
		/// SMTPSender takes precedence; SentOnBehalfOfName is read only when SMTPSender is empty.
		/// </summary>
		public const string csINIKey_SMTPSender = "SMTPSender";

		public const string csINIKey_SentOnBehalfOfName = "SentOnBehalfOfName";

		/// <summary>
		/// Replaced on each WriteRtfFileToClipboard call; it parses the file and yields both its
		/// RTF and its plain text.
		/// </summary>
		RichTextBox _richTextBox = null;

		private IDataObject _clipBoardCurrentDataObject;

		private IDataObject ClipBoardCurrentDataObject
		{
			get
			{
				// Created on first read, so the getter never returns null; assigning null makes
				// the next read create a new empty DataObject.
				if (_clipBoardCurrentDataObject == null)
				{
					_clipBoardCurrentDataObject = new DataObject();
				}
				return _clipBoardCurrentDataObject;
			}
			set { _clipBoardCurrentDataObject = value; }
		}

		private TextHelper _textHelper = null;

		public MailHelper()
		{
			_textHelper = new TextHelper();
		}

		public void WriteRtfFileToMailEditor(string rtfFile)
		{
			// A missing file only shows a message; the clipboard is left untouched.
			if (!File.Exists(rtfFile))
			{
				MessageBox.Show(string.Format(Resources.txtErrorFileNotFound, rtfFile), Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			IDataObject _dataObject = null;

			try
			{
				// Only RTF clipboard content is saved; otherwise null is handed to
				// RestoreWordClipBoardData.
				if (Clipboard.ContainsData(DataFormats.Rtf))
				{
					_dataObject = WordBase.SaveWordClipBoardData();
				}

				WriteRtfFileToClipboard(rtfFile);
				// Same name with the extension swapped, e.g. "Greeting.rtf" gives "Greeting.ini".
				string iniFile = DVFile.ChangeFileExtension(rtfFile, ".ini");

				IniFile ini = null;
				try
				{
					ini = new IniFile(iniFile, true, IniFile.MultiLineType.ML_DELETE); // no exception handling inside, so add try catch.
				}
				catch (Exception)
				{
					// ini could not be read! so we write no confusing error message. Just ignore the ini file, if exists.
					ini = null;
				}
				PasteClipboardIntoMailWordEditor(ini);

				// Runs after the paste so the RTF clipboard content saved above is put back.
				WordBase.RestoreWordClipBoardData(_dataObject);

			}
			catch (Exception ex)
			{

				MessageBox.Show(ex.Message, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		private TextDataFormat GetCurrentDataFormat()
		{
			// HTML and RTF mails both get RTF; only a plain-text body switches to Text.
			TextDataFormat bodyType = TextDataFormat.Rtf;

			try
			{
				MailItem currentMailItem = MainHelper.myApp.ActiveInspector().CurrentItem as MailItem;

				if (currentMailItem.BodyFormat == OlBodyFormat.olFormatPlain)
				{
					bodyType = TextDataFormat.Text;
				}

				return bodyType;
			}
			catch (Exception)
			{
				// Used as a marker for "no current mail": no open inspector or an item that is not
				// a MailItem ends in a NullReferenceException here, and WriteRtfFileToClipboard
				// turns this value into an error.
				return TextDataFormat.CommaSeparatedValue;
			}
		}

		private string RemoveLastParagraph(string mailText)
		{
			string newMailText = mailText;
			try
			{
				//remove last paragraph!
				int index = mailText.LastIndexOf(@"\par");
				string part1 = mailText.Substring(0, index);
				string part2 = mailText.Substring(index + 4);
				newMailText = part1 + part2;
			}
			catch (Exception)
			{ }
			return newMailText;
		}

		public void WriteRtfFileToClipboard(string rtfFile)
		{
			string _selectedRtfText = "";
			bool addTrailingParagraph = true;

			try
			{
				_richTextBox = new RichTextBox();
				object content = IOHelper.ReadFile(rtfFile);
				// Setting Rtf makes the control parse the file, so the text taken next is the
				// control's own RTF rather than the raw file; invalid RTF throws and lands in the
				// catch.
				_richTextBox.Rtf = (string)content;
				_selectedRtfText = _richTextBox.Rtf;
				// A missing registry value counts as true, so the trailing paragraph is kept.
				addTrailingParagraph = DVRegistry.ReadBoolValue(@"HKCU\Software\EvviMex\OutlookTextExpress", @"InsertTextBlockWithTrailingPar", true);
				if (!addTrailingParagraph)
				{
					_selectedRtfText = RemoveLastParagraph(_selectedRtfText);
				}

				TextDataFormat itemTextFormat = GetCurrentDataFormat(); //this will tell us the current message format

				if (itemTextFormat == TextDataFormat.CommaSeparatedValue)
				{
					throw new Exception(Resources.txtEmailDataFormatException);
				}

				if (itemTextFormat == TextDataFormat.Text)
				{
					// For a plain-text mail the RTF is replaced by the control's plain text, and
					// the trailing paragraph becomes two line breaks.
					_selectedRtfText = _richTextBox.Text;
					if (addTrailingParagraph)
					{
						_selectedRtfText += "\r\n\r\n";
					}
				}

				// An empty string makes SetText throw, which also ends in the catch.
				Clipboard.SetText(_selectedRtfText, itemTextFormat);

			}
			catch (Exception ex)
			{
				// The exception is not rethrown, so WriteRtfFileToMailEditor still reads the .ini
				// and pastes afterwards.
				Clipboard.Clear();
				MessageBox.Show(ex.Message, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		public void WriteSelectedRtfToMailEditor(string selectedRtf)
		{
			// Unlike the file variant, nothing here catches exceptions; they reach the caller.
			IDataObject _dataObject = null;

			if (Clipboard.ContainsData(DataFormats.Rtf))
			{
				_dataObject = WordBase.SaveWordClipBoardData();
			}

			Clipboard.SetText(selectedRtf, TextDataFormat.Rtf);
			PasteClipboardIntoMailWordEditor(null);


			WordBase.RestoreWordClipBoardData(_dataObject);
		}

		public void AddAttachmentsToMail(MailItem myMail, IniFile ini)
		{
			// An empty .ini subject leaves the mail's subject alone; otherwise an empty mail
			// subject takes it, and a filled one is replaced or, with Append true, extended, e.g.
			// "Offer" and "No. 5" give "Offer No. 5".
			string subject = ini.ReadValue(csINISection_Subject, csINIKey_Subject, string.Empty);

			if (!string.IsNullOrEmpty(subject))
			{
				if (string.IsNullOrEmpty(myMail.Subject))
				{
					myMail.Subject = subject;
				}
				else if (ini.ReadBoolValue(csINISection_Subject, csINIKey_Append, false))
				{
					myMail.Subject = myMail.Subject + @" " + subject;
				}
				else
				{
					myMail.Subject = subject;
				}
			}

			// Reads File1 to File30 and stops at the first empty key, so with File1 and File3 only
			// File1 is seen; a path that does not exist is skipped without stopping the loop.
			for (int i = 1; i <= 30; i++)
			{
				string file = ini.ReadValue(csINISection_Attachments, csIniKey_File + i.ToString(), string.Empty).Trim();

				if (string.IsNullOrEmpty(file))
				{
					break;
				}

				if (File.Exists(file))
				{
					myMail.Attachments.Add(file);
				}
			}

			// add mail receivers
			string receiverMail = ini.ReadValue(csINISection_Receiver, csINIKey_To, string.Empty).Trim();

			if (!string.IsNullOrEmpty(receiverMail))
			{
				OutlookBase.AddReceiver(myMail, csINIKey_To, receiverMail);
			}

			receiverMail = ini.ReadValue(csINISection_Receiver, csINIKey_Cc, string.Empty).Trim();

			if (!string.IsNullOrEmpty(receiverMail))
			{
				OutlookBase.AddReceiver(myMail, "CC", receiverMail);
			}

			receiverMail = ini.ReadValue(csINISection_Receiver, csINIKey_Bcc, string.Empty).Trim();

			if (!string.IsNullOrEmpty(receiverMail))
			{
				OutlookBase.AddReceiver(myMail, "BCC", receiverMail);
			}

			// An SMTPSender that fails the e-mail check is ignored and does not fall back to
			// SentOnBehalfOfName, since that is read only when SMTPSender is empty.
			string mailAddress = ini.ReadValue(csINISection_MailAccount, csINIKey_SMTPSender, string.Empty).Trim();
			if (!string.IsNullOrEmpty(mailAddress))
			{
				if (EvviMex.StringTools.IsValidEmail(mailAddress))
				{
					OutlookBase.SetSendingAccountForMail(myMail, mailAddress);
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(mailAddress = ini.ReadValue(csINISection_MailAccount, csINIKey_SentOnBehalfOfName, string.Empty).Trim()))
				{
					OutlookBase.SetSentOnBehalfOfName(myMail, mailAddress);
				}
			}
		}

		public static string GetDefaultActionFileContent()
		{
			string newLine = "\r\n";
			StringBuilder buffer = new StringBuilder(10 * 1024);

			// Every setting line starts with ';', so the generated file activates nothing until
			// the user removes the semicolons.
			buffer.Append(";You can optionally create a *.ini file for each text module (*.rtf file).");
			buffer.Append(newLine);
			buffer.Append(";In this configuration file you can define actions which are executed automatically when the textblock is inserted into the mail.");
			buffer.Append(newLine);
			buffer.Append(";Text module and configuration file must have the same name except for the file extension.");
			buffer.Append(newLine);
			buffer.Append(";The file as well as all parameters are optional. Only create a configuration file for the text block file,");
			buffer.Append(newLine);
			buffer.Append(";where you also define at least 1 action in it. Below you find an example.");
			buffer.Append(newLine);
			buffer.Append(";The semicolon at the beginning of the line indicates comment. Remove it to activate lines.");
			buffer.Append(newLine);
			buffer.Append(newLine);
			buffer.Append(newLine);
			buffer.Append(newLine);

			buffer.Append("[Attachments]");
			buffer.Append(newLine);
			buffer.Append(";In this section you can define which files are automatically attached to the mail when the textblock is inserted.");
			buffer.Append(newLine);
			buffer.Append(";Always specify the complete path to the file.");
			buffer.Append(newLine);
			buffer.Append(";The key names are numbered consecutively from 'File1' on.");
			buffer.Append(newLine);
			buffer.Append(";Example:");
			buffer.Append(newLine);
			buffer.Append(";File1=c:\\temp\\example1.pdf");
			buffer.Append(newLine);
			buffer.Append(";File2=\\\\server\\share\\data\\picture.jpg");
			buffer.Append(newLine);
			buffer.Append(";File3=u:\\intern\\AGB\\ABG2019.pdf");
			buffer.Append(newLine);
			buffer.Append(newLine);
			buffer.Append(newLine);

			buffer.Append("[Subject]");
			buffer.Append(newLine);
			buffer.Append(";Here you can set the subject of the mail.");
			buffer.Append(newLine);
			buffer.Append(";If several textblocks contain this parameter, the last inserted block wins.");
			buffer.Append(newLine);
			buffer.Append(";However, you can use the Append switch to specify that this subject text is appended to the end of the current subject. Default is false.");
			buffer.Append(newLine);
			buffer.Append(";The software automatically inserts a space if Append is true.");
			buffer.Append(newLine);
			buffer.Append(";Example: ");
			buffer.Append(newLine);
			buffer.Append(";Text=Your mail subject");
			buffer.Append(newLine);
			buffer.Append(";Append=false");
			buffer.Append(newLine);
			buffer.Append(newLine);
			buffer.Append(newLine);

			buffer.Append("[Recipients]");
			buffer.Append(newLine);
			buffer.Append(";Define the mail recipients in this section. The mail recipients are always added to the existing recipients.");
			buffer.Append(newLine);
			buffer.Append(";You can include recipients in the TO, CC or BCC field.");
			buffer.Append(newLine);
			buffer.Append(";Separate several mail addresses with a semicolon.");
			buffer.Append(newLine);
			buffer.Append(";Example:");
			buffer.Append(newLine);
			buffer.Append(";TO=info@company.com");
			buffer.Append(newLine);
			buffer.Append(";CC=office@adventure.com; info@hotmail.com");
			buffer.Append(newLine);

			return buffer.ToString();
		}
	}
}
