using EvviMex;
using Microsoft.Office.Interop.Outlook;
using OutlookExplorer.Properties;
using System.Windows.Forms;
using Document = Microsoft.Office.Interop.Word.Document;

namespace OutlookExplorer.Helpers
{
	public partial class MailHelper
	{
		/// <summary>
		/// Pastes the clipboard at the cursor of the open mail's Word editor, then applies the
		/// block's actions from its ini file (null: none) to the mail. Without an editable mail
		/// nothing is pasted and a message says why.
		/// </summary>
		private void PasteClipboardIntoMailWordEditor(IniFile ini)
		{
			Inspector inspector = MainHelper.myApp == null ? null : MainHelper.myApp.ActiveInspector();
			MailItem mail = inspector == null ? null : inspector.CurrentItem as MailItem;
			if (mail == null)
			{
				MessageBox.Show(Resources.txtNoCurrentOutlookInspector, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (mail.Sent)
			{
				MessageBox.Show(Resources.txtOpenedMailIsNotInEditMode, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			Document doc = inspector.WordEditor as Document;
			if (doc == null)
			{
				MessageBox.Show(Resources.txtWordEditorCouldNotBeLoaded, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			doc.Application.Selection.Paste();
			if (ini != null)
			{
				AddAttachmentsToMail(mail, ini);
			}
		}
	}
}
