/*
 * Loads the export choices from a shared ExportHelper into the controls and writes them back only
 * when OK succeeds, so cancelling leaves the helper unchanged. In file mode the folder is created
 * before anything is saved, and a failure keeps the dialog open.
 */
using EvviMex;
using LeavePlanner.Properties;
using System;
using System.IO;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Settings of the year overviews for all visible employees: one sheet each in a new workbook,
    /// or one file each in a folder, optionally with the personnel number. The choice is written
    /// to the ExportHelper.
    /// </summary>
    public partial class frmCalendar365 : Form
    {
        /// <summary>
        /// This is the caller's helper object. It is read in the constructor and written only in
        /// cmdOk_Click.
        /// </summary>
        private ExportHelper _exportHelper;

        public frmCalendar365(int countEmployees, ExportHelper exportHelper)
        {
            InitializeComponent();
            _exportHelper = exportHelper;
            InitLanguage();
            lblCountEmployees.Text = string.Format(Resources.frmCalendar365_lblCountEmployees, countEmployees);
            txtExportFolder.Text = _exportHelper.ExportPath;
            chkWithPersonalNr.Checked = _exportHelper.WithPersonalNr;
            optFile.Checked = _exportHelper.MakeFile;
            // The handler is called directly so the folder controls match the loaded choice, since
            // setting Checked to its current value raises no CheckedChanged event.
            optSheet_CheckedChanged(this, EventArgs.Empty);
        }

        private void InitLanguage()
        {
            Text = Resources.frmCalendar365;
            lblInfo.Text = MainHelper.GetMLText("frmCalendar365_lblInfo");
            lblCountInfoDuration.Text = Resources.frmCalendar365_lblCountInfoDuration;
            grpSettings.Text = Resources.frmCalendar365_grpSettings;
            optSheet.Text = Resources.frmCalendar365_optSheet;
            lblInfoOptSheet.Text = Resources.frmCalendar365_lblInfoOptSheet;
            optFile.Text = Resources.frmCalendar365_optFile;
            lblInfoOptFile.Text = Resources.frmCalendar365_lblInfoOptFile;
            lblExportFolder.Text = Resources.frmCalendar365_lblExportFolder;
            lblOpenFolder.Text = Resources.frmCalendar365_lblOpenFolder;
            lblShowFolder.Text = Resources.frnCalendar365_lblOpenFolder;
            chkWithPersonalNr.Text = Resources.frmCalendar365_chkWithPersonalNr;
            cmdOk.Text = Resources.cmdOk;
            cmdCancel.Text = Resources.cmdCancel;
        }

        private void optSheet_CheckedChanged(object sender, EventArgs e)
        {
            // The folder is needed only when files are written.
            txtExportFolder.Enabled = optFile.Checked;
            lblOpenFolder.Enabled = optFile.Checked;
            lblShowFolder.Enabled = optFile.Checked;
        }

        private void lblOpenFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // The dialog starts at the folder typed in the text box. If the dialog is
                // cancelled, the text is left as it was.
                dlg.SelectedPath = txtExportFolder.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtExportFolder.Text = dlg.SelectedPath;
                }
            }
        }

        private void lblShowFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // If the typed folder does not exist, the link does nothing.
            if (Directory.Exists(txtExportFolder.Text))
            {
                WinTools.OpenWindowsExplorer(txtExportFolder.Text);
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            if (optFile.Checked)
            {
                try
                {
                    // CreateDirectory also creates missing parent folders and does nothing if the
                    // folder already exists. An empty or invalid path throws an exception.
                    Directory.CreateDirectory(txtExportFolder.Text);
                }
                catch (Exception ex)
                {
                    WinTools.DisplayErrorMsg(ex, txtExportFolder.Text);
                    // Returning here keeps the dialog open and leaves the helper untouched, so the
                    // user can correct the path.
                    return;
                }
            }
            _exportHelper.MakeFile = optFile.Checked;
            _exportHelper.WithPersonalNr = chkWithPersonalNr.Checked;
            // The folder text is stored even in sheet mode, so it is kept for the next time the
            // dialog opens.
            _exportHelper.ExportPath = txtExportFolder.Text;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
