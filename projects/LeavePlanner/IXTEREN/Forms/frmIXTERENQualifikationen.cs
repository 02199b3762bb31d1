/*
 * Lets the user tick qualifications for the employee in the selected calendar row and writes them
 * back. Init reads the row's current id list and the qualification list and pre-ticks the matches;
 * cmdOk_Click joins the ticked ids and overwrites the same cell.
 */
using EvviMex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LeavePlanner.IXTEREN.Forms
{
    /// <summary>
    /// Chooses the qualifications (from the workplace file) of the selected employee. They are
    /// kept as a comma list of SAP ids in the employee's field_Reserve1 cell, which the SAP
    /// export reads.
    /// </summary>
    public partial class frmIXTERENQualifikationen : Form
    {
        private MainHelper _mainHelper;
        /// <summary>
        /// Row of the selected employee and column of the Reserve1 field, fixed in Init and used
        /// again by cmdOk_Click to write the result.
        /// </summary>
        private int _rowNr;
        private int _colNr;

        public frmIXTERENQualifikationen(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            Init();
        }

        private void Init()
        {
            _rowNr = _mainHelper.EWA.GetSelectedRange().Row;
            _colNr = _mainHelper.EWSKalender.GetRangeByName(LPConst.field_Reserve + "1").Column;
            lblEmployee.Text = _mainHelper.GetUserNameFromThisRow(_rowNr, true);
            // Empty entries are dropped, so an empty cell gives no ids and nothing is pre-ticked.
            List<string> current = StringTools.StringToStringList(_mainHelper.EWSKalender.GetCellValue<string>(_rowNr, _colNr, string.Empty), LPConst.BLSAPDelimiterInCell1, StringSplitOptions.RemoveEmptyEntries, true);
            List<IXTERENQualifikationInfo> list = _mainHelper.MyIXTERENHelper.ReadQualifikationen() ?? new List<IXTERENQualifikationInfo>();
            foreach (IXTERENQualifikationInfo info in list)
            {
                info.Checked = current.Contains(info.SAPId);
                clbQualifikationen.Items.Add(info, info.Checked);
            }
            // With an empty qualification list OK stays disabled, so the cell cannot be
            // overwritten with an empty value.
            cmdOk.Enabled = list.Count > 0;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Only ticked entries of the list are written, so an id in the cell that the
            // qualification file no longer lists is removed on OK.
            string value = string.Join(LPConst.BLSAPDelimiterInCell1, clbQualifikationen.CheckedItems.Cast<IXTERENQualifikationInfo>().Select(x => x.SAPId));
            _mainHelper.EWSKalender.GetRange(_rowNr, _colNr).Value2 = value;
            DialogResult = DialogResult.OK;
        }
    }
}
