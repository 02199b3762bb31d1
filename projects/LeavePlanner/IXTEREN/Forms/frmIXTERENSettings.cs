/*
 * Edits the IXTEREN options in two stores: SAP export values and calendar column widths go through
 * properties of the IXTEREN helper, while the workplace file and the SFTP connection are read and
 * written as cells of the admin sheet. Init fills the controls from both, and cmdOk_Click writes
 * every control back without validation; number boxes whose text does not convert fall back to
 * fixed defaults.
 */
using EvviMex;
using System;
using System.Windows.Forms;

namespace LeavePlanner.IXTEREN.Forms
{
    /// <summary>
    /// The IXTEREN settings on the admin sheet: SAP export (area, delimiter, days, header, export
    /// folder, reminder, qualification file, column widths) and the SFTP upload.
    /// </summary>
    public partial class frmIXTERENSettings : Form
    {
        private MainHelper _mainHelper;
        /// <summary>
        /// The main helper's IXTEREN helper, kept to shorten the many property accesses.
        /// </summary>
        private IXTERENHelper _helper;

        public frmIXTERENSettings(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            _helper = mainHelper.MyIXTERENHelper;
            Init();
        }

        private void Init()
        {
            txtBereich.Text = _helper.SAPBereich;
            txtDelimiter.Text = _helper.SAPExportDelimiter;
            txtCountExportDays.Text = _helper.SAPCountExportDays.ToString();
            txtExportPath.Text = _helper.SAPExportPath;
            txtReminderDelay.Text = _helper.SAPExportReminderDelay.ToString();
            txtArbeitsplatzfile.Text = GetText(LPConst.field_IXTERENArbeitsplatzfile);
            txtMinColumnWidth.Text = _helper.CalendarMinColumnWidth.ToString();
            txtMaxColumnWidth.Text = _helper.CalendarMaxColumnWidth.ToString();
            chkWithHeader.Checked = _helper.SAPExportWithHeader;
            chkSendCSVFile.Checked = _helper.SAPSendCSVFile;
            chkDeleteLocalCSVFile.Checked = _helper.SAPDeleteLocalCSVFile;
            txtHost.Text = GetText(LPConst.field_BLSFTPServer);
            // The port is the only admin cell read as a number; 22 is the value used when the cell
            // yields none.
            txtPort.Text = _mainHelper.EWSAdmin.GetCellValue<int>(LPConst.field_BLSFTPPort, 22).ToString();
            txtUser.Text = GetText(LPConst.field_BLSFTPUser);
            txtPassword.Text = GetText(LPConst.field_BLSFTPPassword);
            txtPath.Text = GetText(LPConst.field_BLSFTPPath);
            // txtFingerprint shows and saves the field_BLSFTPPassphrase cell.
            txtFingerprint.Text = GetText(LPConst.field_BLSFTPPassphrase);
            txtPrivateKey.Text = GetText(LPConst.field_BLSFTPPrivateKeyFile);
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Area, host, user, path, passphrase and workplace file are trimmed; delimiter, export
            // path, password and key file are stored as typed, so a space or tab delimiter
            // survives.
            _helper.SAPBereich = txtBereich.Text.Trim();
            _helper.SAPExportDelimiter = txtDelimiter.Text;
            // Fallbacks when the text does not convert: 30 export days, 30 reminder delay, column
            // widths 2 and 30, port 22; for example "abc" in the days box stores 30.
            _helper.SAPCountExportDays = DVConvert.ToInt(txtCountExportDays.Text, 30);
            _helper.SAPExportPath = txtExportPath.Text;
            _helper.SAPExportReminderDelay = DVConvert.ToInt(txtReminderDelay.Text, 30);
            _helper.CalendarMinColumnWidth = DVConvert.ToDouble(txtMinColumnWidth.Text, 2);
            _helper.CalendarMaxColumnWidth = DVConvert.ToDouble(txtMaxColumnWidth.Text, 30);
            _helper.SAPExportWithHeader = chkWithHeader.Checked;
            _helper.SAPSendCSVFile = chkSendCSVFile.Checked;
            _helper.SAPDeleteLocalCSVFile = chkDeleteLocalCSVFile.Checked;
            // These values are written straight into admin cells rather than through helper
            // properties.
            _mainHelper.EWSAdmin.SetCellValue(LPConst.field_IXTERENArbeitsplatzfile, txtArbeitsplatzfile.Text.Trim(), false);
            _mainHelper.EWSAdmin.SetCellValue(LPConst.field_BLSFTPServer, txtHost.Text.Trim(), false);
            _mainHelper.EWSAdmin.SetCellValue(LPConst.field_BLSFTPPort, DVConvert.ToInt(txtPort.Text, 22), false);
            _mainHelper.EWSAdmin.SetCellValue(LPConst.field_BLSFTPUser, txtUser.Text.Trim(), false);
            _mainHelper.EWSAdmin.SetCellValue(LPConst.field_BLSFTPPassword, txtPassword.Text, false);
            _mainHelper.EWSAdmin.SetCellValue(LPConst.field_BLSFTPPath, txtPath.Text.Trim(), false);
            _mainHelper.EWSAdmin.SetCellValue(LPConst.field_BLSFTPPassphrase, txtFingerprint.Text.Trim(), false);
            _mainHelper.EWSAdmin.SetCellValue(LPConst.field_BLSFTPPrivateKeyFile, txtPrivateKey.Text, false);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// a text cell of the admin sheet, empty when the cell is empty
        /// </summary>
        private string GetText(string address)
        {
            return _mainHelper.EWSAdmin.GetCellValue<string>(address, string.Empty);
        }
    }
}
