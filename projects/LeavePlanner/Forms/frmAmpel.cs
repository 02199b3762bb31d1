/*
 * Builds a traffic-light count row in the calendar sheet from the dialog's inputs. The constructor
 * fills the controls and records the active row. On OK, the limits are read and checked, then one
 * R1C1 formula string is assembled and written across the chosen date columns of that row. After
 * that, the existing conditional formats are replaced by up to three cell-value rules. The row and
 * column bounds all come from MainHelper, which also supplies the Excel objects.
 */
using EvviMex;
using LeavePlanner.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Writes a resource row into the active row: in every date column a DV_CountMatch formula
    /// (EvviMexFormulas add-in) counts the employees whose cell holds one of the given initials,
    /// optionally only those of one group (employee column and value) and as a share of it. A
    /// traffic light colours the result: green below "from", yellow up to "to", red above.
    /// </summary>
    public partial class frmAmpel : System.Windows.Forms.Form
    {
        /// <summary>
        /// Excel colours (BGR): green, yellow, red.
        /// </summary>
        private static readonly int[] _lightColors = { 0x50B000, 0x00C0FF, 0x0000FF };
        private MainHelper _mainHelper;
        /// <summary>
        /// Row taken from the active cell when the dialog opens, so later selection changes in
        /// Excel do not move the target row.
        /// </summary>
        private int _rowNr;

        public frmAmpel(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            // Labels are set before Init fills the lists and defaults.
            InitLanguage();
            Init();
        }

        private void InitLanguage()
        {
            Text = Resources.frmAmpel;
            grpFormula.Text = Resources.frmAmpel_grpFormula;
            lblCriteria.Text = Resources.frmAmpel_lblCriteria;
            chkPercent.Text = Resources.frmAmpel_chkPercent;
            grpFormulaRange.Text = Resources.frmAmpel_grpFormulaRange;
            lblCriteriaColumn.Text = Resources.frmAmpel_lblCriteriaColumn;
            chkGroup.Text = Resources.frmAmpel_chkGroup;
            grpDate.Text = Resources.frmAmpel_grpDate;
            optFullYear.Text = Resources.frmAmpel_optFullYear;
            optOnlyTimeRange.Text = Resources.frmAmpel_optOnlyTimeRange;
            lblDateFrom.Text = Resources.frmAmpel_lblFrom;
            lblDateTo.Text = Resources.frmAmpel_lblTo;
            lblDateColDescription.Text = MainHelper.GetMLText("frmAmpel_DateColDescription");
            grpIconSet.Text = Resources.frmAmpel_grpIconSet;
            chkWithIconSet.Text = Resources.frmAmpel_chkWithIconSet;
            lblIconFrom.Text = Resources.frmAmpel_lblFrom;
            lblIconTo.Text = Resources.frmAmpel_lblTo;
            chkOnlyIconSetVisible.Text = Resources.frmAmpel_chkOnlyIconSetVisible;
            chkReverseOrder.Text = Resources.frmAmpel_chkReverseOrder;
            cmdHelp.Text = Resources.frmAmpel_cmdHelp;
            cmdOk.Text = Resources.cmdOk;
            cmdCancel.Text = Resources.cmdCancel;
        }

        private void Init()
        {
            _rowNr = _mainHelper.EWA.ActiveCell.Row;
            // The empty first entry means "no group filter"; cmdOk_Click tests for its empty ID.
            cboCriteriaColumn.Items.Add(new NameIDItem(string.Empty, string.Empty));
            int headerRow = _mainHelper.GetHeaderRow();
            foreach (KeyValuePair<string, int> column in _mainHelper.GetKnownEmpColumns())
            {
                // Columns with a position of zero or less are left out of the list. Each entry
                // shows the header text as its name and keeps the column key as its ID.
                if (column.Value > 0)
                {
                    cboCriteriaColumn.Items.Add(new NameIDItem(_mainHelper.EWSKalender.GetCellValue<string>(headerRow, column.Value, column.Key), column.Key));
                }
            }
            cboCriteriaColumn.SelectedIndex = 0;
            DateTime first = _mainHelper.GetFirstCalendarDate();
            DateTime last = _mainHelper.GetLastCalendarDate(first);
            // Bounding both pickers to the calendar's first and last date keeps any chosen date
            // inside the sheet.
            dtFrom.MinDate = first;
            dtFrom.MaxDate = last;
            dtTo.MinDate = first;
            dtTo.MaxDate = last;
            dtFrom.Value = first;
            dtTo.Value = last;
            optFullYear.Checked = true;
            txtIconFrom.Text = "1";
            txtIconTo.Text = "2";
        }

        /// <summary>
        /// Reads a limit of the traffic light; in percent mode 0 to 100, returned as a share.
        /// </summary>
        private bool ReadLimit(TextBox box, out double value)
        {
            // Clears an earlier error on the box first, so a corrected value leaves no stale
            // marker.
            errorProvider1.SetError(box, string.Empty);
            if (!double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                errorProvider1.SetError(box, Resources.frmAmpel_msgErrorNoNumber);
                return false;
            }
            if (chkPercent.Checked)
            {
                if (value < 0 || value > 100)
                {
                    errorProvider1.SetError(box, Resources.frmAmpel_msgErrorNoPercentNumber);
                    return false;
                }
                // For example, "25" becomes 0.25, matching a cell value shown as 25% under the
                // "0%" number format.
                value /= 100;
            }
            return true;
        }

        private static string Quote(string text)
        {
            // Embedded quotes are doubled for an Excel string literal: a"b becomes "a""b".
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            double from = 0, to = 0;
            // The limits are checked only when the light is wanted. Otherwise from and to stay 0
            // and are never used.
            if (chkWithIconSet.Checked && (!ReadLimit(txtIconFrom, out from) || !ReadLimit(txtIconTo, out to)))
            {
                return;
            }
            // Rows are absolute, the column relative, so one R1C1 formula serves every date column.
            int firstRow = _mainHelper.GetHeaderRow() + 1;
            int lastRow = _mainHelper.GetLastDataRow();
            string absolut = chkPercent.Checked ? "FALSE" : "TRUE";
            // Example with first row 5, last row 40 and criteria U: R5C:R40C,"U".
            string countPart = "R" + firstRow + "C:R" + lastRow + "C," + Quote(txtCriteria.Text.Trim());
            // This gives =DV_CountMatch(TRUE,FALSE,FALSE,R5C:R40C,"U",FALSE). The first argument
            // is FALSE in percent mode.
            string formula = "=DV_CountMatch(" + absolut + ",FALSE,FALSE," + countPart + ",FALSE)";
            NameIDItem column = cboCriteriaColumn.SelectedItem as NameIDItem;
            // The group form replaces the plain formula only when both a column and a value are
            // given. A column chosen without a value is ignored.
            if (column != null && column.ID != string.Empty && txtCriteriaValue.Text.Trim() != string.Empty)
            {
                // The group column is fixed by number. For column 3 this gives
                // R5C3:R40C3,"Team",FALSE before the count part.
                int groupCol = _mainHelper.EWSKalender.GetRangeByName(column.ID).Column;
                formula = "=DV_CountMatch(" + absolut + ",FALSE,FALSE,R" + firstRow + "C" + groupCol + ":R" + lastRow + "C" + groupCol + ","
                    + Quote(txtCriteriaValue.Text.Trim()) + "," + (chkGroup.Checked ? "TRUE" : "FALSE") + "," + countPart + ",FALSE)";
            }

            int firstCol = _mainHelper.GetFirstDateCol();
            int lastCol = _mainHelper.GetLastDateCol();
            if (optOnlyTimeRange.Checked)
            {
                firstCol = _mainHelper.GetColNrByDate(dtFrom.Value.Date);
                // In the two-cells-per-day template, one more column is added so the end day's
                // second cell is also covered.
                lastCol = _mainHelper.GetColNrByDate(dtTo.Value.Date) + (_mainHelper.MyTemplateType == TemplateType.TwoCellsPerDay ? 1 : 0);
            }
            try
            {
                Range target = _mainHelper.EWSKalender.GetRange(_rowNr, firstCol, _rowNr, lastCol);
                // A single assignment fills the whole range. The relative C in the formula makes
                // each cell count its own column.
                target.FormulaR1C1 = formula;
                target.NumberFormat = chkPercent.Checked ? "0%" : "0";
                // Old rules are removed first, so running the dialog again on the same row does
                // not stack conditions. With the light switched off, the row keeps no colours.
                target.FormatConditions.Delete();
                if (chkWithIconSet.Checked)
                {
                    // Invariant culture gives a point as the decimal separator whatever the user's
                    // locale, so 0.25 is never written as "0,25".
                    string invFrom = from.ToString(CultureInfo.InvariantCulture);
                    string invTo = to.ToString(CultureInfo.InvariantCulture);
                    // The rules do not overlap: below from, from to to inclusive, and above to.
                    // Reverse order swaps only the outer colours, so yellow stays in the middle.
                    AddLight(target, XlFormatConditionOperator.xlLess, "=" + invFrom, null, chkReverseOrder.Checked ? 2 : 0);
                    AddLight(target, XlFormatConditionOperator.xlBetween, "=" + invFrom, "=" + invTo, 1);
                    AddLight(target, XlFormatConditionOperator.xlGreater, "=" + invTo, null, chkReverseOrder.Checked ? 0 : 2);
                }
            }
            catch (Exception ex)
            {
                // On failure the form stays open for another attempt. Anything written before the
                // error stays in the sheet.
                MessageBox.Show(string.Format(MainHelper.GetMLText("frmAmpel_msgErrorInsertFormula"), ex.Message), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Close();
        }

        private void AddLight(Range target, XlFormatConditionOperator op, string formula1, string formula2, int colorIndex)
        {
            // The four-argument Add is needed only for xlBetween. The other two operators take a
            // single bound.
            FormatCondition condition = (formula2 == null ? target.FormatConditions.Add(XlFormatConditionType.xlCellValue, op, formula1) : target.FormatConditions.Add(XlFormatConditionType.xlCellValue, op, formula1, formula2)) as FormatCondition;
            // The colour index is 0, 1 or 2 into the table of light colours. With the visibility
            // option off, the text is set to black (0).
            condition.Interior.Color = _lightColors[colorIndex];
            // Text in the fill colour leaves only the colour visible.
            condition.Font.Color = chkOnlyIconSetVisible.Checked ? _lightColors[colorIndex] : 0;
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            _mainHelper.ShowHelpFile();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
