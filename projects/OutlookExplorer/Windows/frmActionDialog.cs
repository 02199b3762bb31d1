/*
 * Loads a text block's action settings from an INI file into a form, lets the user edit the
 * subject, recipients, attachments and sender account, and writes them all back on OK. The
 * constructor reads the file through MailHelper's section and key names. OkButton_Click rewrites
 * every key, DeleteAllButton_Click removes the file and closes with Abort, and Cancel closes
 * without writing. The sender is stored in one of two keys, and the radio buttons choose which.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EvviMex;
using OutlookExplorer.Helpers;
using OutlookExplorer.Properties;

namespace OutlookExplorer.Windows
{
    /// <summary>
    /// Edits a text block's action file (.ini next to the .rtf): the attachments, the subject, the
    /// recipients and the sending account that MailHelper applies when the block is inserted.
    /// </summary>
    public class frmActionDialog : Form
    {
        /// <summary>
        /// Kept for OK and delete, which work on the file after the constructor has read it.
        /// </summary>
        private readonly string _iniPath;
        private TextBox SubjectTextBox;
        private CheckBox AppendCheckBox;
        private TextBox ToTextBox;
        private TextBox CcTextBox;
        private TextBox BccTextBox;
        private ListBox AttachmentsListBox;
        private Button AddAttachmentButton;
        private Button DeleteAttachmentButton;
        private RadioButton SenderNoneRadioButton;
        private RadioButton SenderMailboxRadioButton;
        private RadioButton SenderOnBehalfRadioButton;
        private TextBox SenderTextBox;
        private Button OkButton;
        private Button AbortButton;
        private Button DeleteAllButton;

        /// <summary>
        /// Reads the file at once; a file that is read-only can be viewed but not saved.
        /// </summary>
        public frmActionDialog(string iniPath)
        {
            _iniPath = iniPath;
            InitializeComponent();
            // A read failure is reported, but the dialog still opens with whatever fields were
            // filled before the error.
            try
            {
                IniFile ini = new IniFile(iniPath, true, IniFile.MultiLineType.ML_DELETE);
                SubjectTextBox.Text = ini.ReadValue(MailHelper.csINISection_Subject, MailHelper.csINIKey_Subject, string.Empty);
                AppendCheckBox.Checked = ini.ReadBoolValue(MailHelper.csINISection_Subject, MailHelper.csINIKey_Append, false);
                ToTextBox.Text = ini.ReadValue(MailHelper.csINISection_Receiver, MailHelper.csINIKey_To, string.Empty);
                CcTextBox.Text = ini.ReadValue(MailHelper.csINISection_Receiver, MailHelper.csINIKey_Cc, string.Empty);
                BccTextBox.Text = ini.ReadValue(MailHelper.csINISection_Receiver, MailHelper.csINIKey_Bcc, string.Empty);
                // The same rule as MailHelper: File1, File2, ... up to the first gap.
                for (int i = 1; i <= 30; i++)
                {
                    // Values are trimmed, so a key holding only spaces counts as a gap and ends
                    // the list. At most 30 files are read.
                    string file = ini.ReadValue(MailHelper.csINISection_Attachments, MailHelper.csIniKey_File + i, string.Empty).Trim();
                    if (string.IsNullOrEmpty(file))
                    {
                        break;
                    }
                    AttachmentsListBox.Items.Add(file);
                }
                SenderTextBox.Text = ini.ReadValue(MailHelper.csINISection_MailAccount, MailHelper.csINIKey_SMTPSender, string.Empty);
                // The mailbox sender wins when both keys are set; the on-behalf key is read only
                // when the mailbox key is empty.
                SenderMailboxRadioButton.Checked = SenderTextBox.Text != string.Empty;
                if (!SenderMailboxRadioButton.Checked)
                {
                    SenderTextBox.Text = ini.ReadValue(MailHelper.csINISection_MailAccount, MailHelper.csINIKey_SentOnBehalfOfName, string.Empty);
                    SenderOnBehalfRadioButton.Checked = SenderTextBox.Text != string.Empty;
                }
                // With both keys empty, None becomes checked, and its CheckedChanged handler then
                // disables the sender box.
                SenderNoneRadioButton.Checked = SenderTextBox.Text == string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.msgErrReadingFromActionFile + "\r\n" + ex.Message, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Checked after reading, so a read-only file still shows its values. A missing file
            // skips the check.
            if (File.Exists(iniPath) && new FileInfo(iniPath).IsReadOnly)
            {
                OkButton.Enabled = false;
                DeleteAllButton.Enabled = false;
                MessageBox.Show(Resources.msgInfoActionfileIsReadOnly, Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                IniFile ini = new IniFile(_iniPath, false, IniFile.MultiLineType.ML_DELETE);
                ini.WriteValue(MailHelper.csINISection_Subject, MailHelper.csINIKey_Subject, SubjectTextBox.Text.Trim());
                ini.WriteBoolValue(MailHelper.csINISection_Subject, MailHelper.csINIKey_Append, AppendCheckBox.Checked);
                ini.WriteValue(MailHelper.csINISection_Receiver, MailHelper.csINIKey_To, ToTextBox.Text.Trim());
                ini.WriteValue(MailHelper.csINISection_Receiver, MailHelper.csINIKey_Cc, CcTextBox.Text.Trim());
                ini.WriteValue(MailHelper.csINISection_Receiver, MailHelper.csINIKey_Bcc, BccTextBox.Text.Trim());
                // Dropping the section before rewriting renumbers the attachments from File1 with
                // no gaps. For example, removing the second of three writes File1 and File2, and
                // the old File3 is gone, which matches the reader's stop at the first gap.
                ini.DeleteSection(MailHelper.csINISection_Attachments);
                for (int i = 0; i < AttachmentsListBox.Items.Count; i++)
                {
                    ini.WriteValue(MailHelper.csINISection_Attachments, MailHelper.csIniKey_File + (i + 1), (string)AttachmentsListBox.Items[i]);
                }
                // Each sender key gets the text only when its own button is checked and is cleared
                // otherwise, so reading the file again restores the same choice. With None
                // checked, both keys are cleared.
                ini.WriteValue(MailHelper.csINISection_MailAccount, MailHelper.csINIKey_SMTPSender, SenderMailboxRadioButton.Checked ? SenderTextBox.Text.Trim() : string.Empty);
                ini.WriteValue(MailHelper.csINISection_MailAccount, MailHelper.csINIKey_SentOnBehalfOfName, SenderOnBehalfRadioButton.Checked ? SenderTextBox.Text.Trim() : string.Empty);
                ini.Save();
                // Reached only when Save succeeded. On an error the message is shown and the
                // dialog stays open.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes the whole action file after asking.
        /// </summary>
        private void DeleteAllButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.msgInfoDeleteAllActions, Resources.titDeleteAllActions, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DVFile.DeleteFile(_iniPath, true);
                // Abort lets the caller tell a deleted action file apart from OK and Cancel.
                DialogResult = DialogResult.Abort;
                Close();
            }
        }

        private void AddAttachmentButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = Resources.frmActionDialog_titAddAttachment, Multiselect = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The selected files are appended as full paths, and duplicates are not
                    // filtered out.
                    AttachmentsListBox.Items.AddRange(dialog.FileNames);
                }
            }
        }

        private void DeleteAttachmentButton_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the click then does nothing.
            if (AttachmentsListBox.SelectedIndex >= 0)
            {
                AttachmentsListBox.Items.RemoveAt(AttachmentsListBox.SelectedIndex);
            }
        }

        private void SenderRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Only None's event is wired. Switching to or from None always changes its state,
            // while switching between mailbox and on-behalf leaves the box enabled.
            SenderTextBox.Enabled = !SenderNoneRadioButton.Checked;
        }

        #region Component Designer generated code
        private static GroupBox NewGroup(string name, string text, int top, int height)
        {
            return new GroupBox { Name = name, Text = text, Location = new Point(12, top), Size = new Size(460, height) };
        }

        /// <summary>
        /// Places the label three pixels below the box's top so its text lines up with the box, and
        /// returns the box so it can be stored in its field.
        /// </summary>
        private static TextBox AddLabeledTextBox(GroupBox group, string name, string label, int top)
        {
            group.Controls.Add(new Label { AutoSize = true, Location = new Point(10, top + 3), Text = label });
            TextBox textBox = new TextBox { Name = name, Location = new Point(60, top), Size = new Size(390, 20) };
            group.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Cancel closes the form both through its DialogResult and through its Click handler.
        /// Escape triggers it as CancelButton, and Enter triggers OK as AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            GroupBox grpSubject = NewGroup("grpSubject", Resources.frmActionsDialog_grpSubject, 12, 75);
            this.SubjectTextBox = new TextBox { Name = "SubjectTextBox", Location = new Point(10, 20), Size = new Size(440, 20) };
            this.AppendCheckBox = new CheckBox { Name = "AppendCheckBox", AutoSize = true, Location = new Point(10, 47), Text = Resources.frmActionsDialog_chkSubjectAppend };
            grpSubject.Controls.AddRange(new Control[] { this.SubjectTextBox, this.AppendCheckBox });

            GroupBox grpReceiver = NewGroup("grpReceiver", Resources.frmActionsDialog_grpReceiver, 95, 100);
            this.ToTextBox = AddLabeledTextBox(grpReceiver, "ToTextBox", Resources.frmActionsDialog_lblTo, 18);
            this.CcTextBox = AddLabeledTextBox(grpReceiver, "CcTextBox", Resources.frmActionsDialog_lblCC, 44);
            this.BccTextBox = AddLabeledTextBox(grpReceiver, "BccTextBox", Resources.frmActionsDialog_lblBCC, 70);

            GroupBox grpAttachments = NewGroup("grpAttachments", Resources.frmActionsDialog_grpAttachments, 203, 110);
            this.AttachmentsListBox = new ListBox { Name = "AttachmentsListBox", Location = new Point(10, 20), Size = new Size(395, 80) };
            this.AddAttachmentButton = new Button { Name = "AddAttachmentButton", Location = new Point(412, 20), Size = new Size(38, 38), Image = Resources.AddAttachment_32x32 };
            this.DeleteAttachmentButton = new Button { Name = "DeleteAttachmentButton", Location = new Point(412, 62), Size = new Size(38, 38), Image = Resources.DeleteAttachment_32x32 };
            this.AddAttachmentButton.Click += new EventHandler(this.AddAttachmentButton_Click);
            this.DeleteAttachmentButton.Click += new EventHandler(this.DeleteAttachmentButton_Click);
            grpAttachments.Controls.AddRange(new Control[] { this.AttachmentsListBox, this.AddAttachmentButton, this.DeleteAttachmentButton });

            GroupBox grpSender = NewGroup("grpSender", Resources.frmActionDialog_grpSender, 321, 100);
            this.SenderNoneRadioButton = new RadioButton { Name = "SenderNoneRadioButton", AutoSize = true, Location = new Point(10, 20), Text = Resources.frmActionDialog_optSenderAccountNone };
            this.SenderMailboxRadioButton = new RadioButton { Name = "SenderMailboxRadioButton", AutoSize = true, Location = new Point(10, 44), Text = Resources.frmActionDialog_optSenderAccountMailbox };
            this.SenderOnBehalfRadioButton = new RadioButton { Name = "SenderOnBehalfRadioButton", AutoSize = true, Location = new Point(230, 44), Text = Resources.frmActionDialog_optSenderAccountSentOnBehalfOf };
            this.SenderTextBox = new TextBox { Name = "SenderTextBox", Location = new Point(10, 70), Size = new Size(440, 20) };
            this.SenderNoneRadioButton.CheckedChanged += new EventHandler(this.SenderRadioButton_CheckedChanged);
            grpSender.Controls.AddRange(new Control[] { this.SenderNoneRadioButton, this.SenderMailboxRadioButton, this.SenderOnBehalfRadioButton, this.SenderTextBox });

            this.DeleteAllButton = new Button { Name = "DeleteAllButton", Location = new Point(12, 432), Size = new Size(100, 25), Text = Resources.cmdDelete };
            this.OkButton = new Button { Name = "OkButton", Location = new Point(292, 432), Size = new Size(87, 25), Text = Resources.cmdOk };
            this.AbortButton = new Button { Name = "AbortButton", Location = new Point(385, 432), Size = new Size(87, 25), Text = Resources.cmdCancel, DialogResult = DialogResult.Cancel };
            this.DeleteAllButton.Click += new EventHandler(this.DeleteAllButton_Click);
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            this.AbortButton.Click += (sender, e) => Close();

            this.AcceptButton = this.OkButton;
            this.CancelButton = this.AbortButton;
            this.ClientSize = new Size(484, 469);
            this.Controls.AddRange(new Control[] { grpSubject, grpReceiver, grpAttachments, grpSender, this.DeleteAllButton, this.OkButton, this.AbortButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.frmActionDialog;
        }
        #endregion
    }
}
