using System;
using System.Windows.Forms;

namespace EvviMex.OfficeTools.Excel.Forms
{
    /// <summary>
    /// Creates range names from the texts of the selected cells (see
    /// ExcelWorksheetAdapter.CreateRangeNamesFromSelection): each text names the cell at the
    /// given offset from it
    /// </summary>
    public partial class frmCreateRangeNames : Form
    {
        private ExcelWorksheetAdapter _ews;

        /// <summary>
        /// Result of the last run: count of created names, negative if it stopped on an error
        /// </summary>
        public int CreatedCount { get; private set; }

        public frmCreateRangeNames(ExcelWorksheetAdapter ews)
        {
            InitializeComponent();
            _ews = ews;
            Text = "Namen aus Markierung erstellen - " + ews.WS.Name;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            CreatedCount = _ews.CreateRangeNamesFromSelection(null, chkGlobal.Checked, (int)numRowOffset.Value, (int)numColOffset.Value,
                chkOverwrite.Checked, (int)numCutLeft.Value, (int)numCutRight.Value, txtPrefix.Text, txtPostfix.Text);
            if (CreatedCount > 0)
                DialogResult = DialogResult.OK;
        }
    }
}
