/*
 * Lets the user toggle the visibility of two blocks of calendar columns, each spanning two named
 * ranges, with one checked list per block. Both lists are filled and applied through the static
 * helpers of frmShowHideColumns. The total block passes the prefix "Total", so its setting names
 * are built from that prefix and the column's position. The ranges are looked up again on OK, and
 * the settings are saved once after both blocks are applied.
 */
using LeavePlanner.Properties;
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Shows or hides the statistic columns (field_Stat_Start to field_FE_Saldo) and the total
    /// columns of the absence types (field_Summary_Start to field_Summary_End, stored as Total1,
    /// Total2, ... like MainHelper reads them).
    /// </summary>
    public partial class frmShowHideStatColumns : System.Windows.Forms.Form
    {
        private MainHelper _mainHelper;

        public frmShowHideStatColumns(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            InitLanguage();
            frmShowHideColumns.FillList(clbColumns, _mainHelper, GetColumns(LPConst.field_Stat_Start, LPConst.field_FE_Saldo), null);
            // Example: the third column of this block gets the ID Total3, so its setting is
            // LPConst.ShowColumn followed by Total3.
            frmShowHideColumns.FillList(clbTotalColumns, _mainHelper, GetColumns(LPConst.field_Summary_Start, LPConst.field_Summary_End), "Total");
        }

        private void InitLanguage()
        {
            Text = Resources.frmShowHideStatColumns;
            lblInfoColumns.Text = Resources.frmShowHideStatColumns_lblInfoColumns;
            lblTotalColumns.Text = Resources.frmShowHideStatColumns_lblTotalColumns;
            lblAllOn.Text = Resources.frmShowHideColumns_lblAllOn;
            lblAllOff.Text = Resources.frmShowHideColumns_lblAllOff;
            cmdOk.Text = Resources.cmdOk;
            cmdCancel.Text = Resources.cmdCancel;
        }

        private Range GetColumns(string fromName, string toName)
        {
            Worksheet ws = _mainHelper.EWSKalender.WS;
            // Worksheet.Range with two cells spans the rectangle between them, so every column
            // from fromName to toName is included; FillList and ApplyList read only its first row.
            return ws.Range[_mainHelper.EWSKalender.GetRangeByName(fromName), _mainHelper.EWSKalender.GetRangeByName(toName)] as Range;
        }

        private void lblAllOn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmShowHideColumns.CheckAll(this, true);
        }

        private void lblAllOff_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmShowHideColumns.CheckAll(this, false);
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // ApplyList pairs list item i with column i+1 of the range, so it relies on the block
            // having the same columns as when the lists were filled.
            frmShowHideColumns.ApplyList(clbColumns, GetColumns(LPConst.field_Stat_Start, LPConst.field_FE_Saldo));
            frmShowHideColumns.ApplyList(clbTotalColumns, GetColumns(LPConst.field_Summary_Start, LPConst.field_Summary_End));
            MyGlobals.Instance.MySettings.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
