using System;
using System.Windows.Forms;

namespace EvviMex.OfficeTools.Excel.Forms
{
    /// <summary>
    /// Replaces whole cell contents of the sheet or of the selection (see
    /// ExcelWorksheetAdapter.SearchAndReplace). Entries, options and the window position are
    /// kept under the registry path.
    /// </summary>
    public partial class frmSearchAndReplace : Form
    {
        private ExcelWorksheetAdapter _ews;
        private string _regPath;

        /// <summary>
        /// Count of cells replaced by the last click on Replace
        /// </summary>
        public long ReplacedCount { get; private set; }

        public frmSearchAndReplace(ExcelWorksheetAdapter ews, bool onlySelection, string regPath)
        {
            InitializeComponent();
            _ews = ews;
            _regPath = regPath;
            Text = "Suchen und Ersetzen - " + ews.WS.Name;
            DVRegistry.LoadFormDefaultValues(Controls, _regPath, true);
            chkOnlySelection.Checked = onlySelection;
            WinTools.LoadWindowPos(this, _regPath);
        }

        private void cmdReplace_Click(object sender, EventArgs e)
        {
            if (txtSearch.Text == string.Empty)
            {
                txtSearch.Focus();
                return;
            }
            ReplacedCount = _ews.SearchAndReplace(chkOnlySelection.Checked ? _ews.GetSelectedRange() : null, txtSearch.Text, txtReplace.Text, chkCaseSensitive.Checked, chkWildCards.Checked);
            lblResult.Text = string.Format("{0} Zellen ersetzt.", ReplacedCount);
        }

        private void frmSearchAndReplace_FormClosing(object sender, FormClosingEventArgs e)
        {
            DVRegistry.SaveFormDefaultValues(Controls, _regPath, true);
            WinTools.SaveWindowPos(this, _regPath);
        }
    }
}
