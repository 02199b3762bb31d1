/*
 * Shows the absence types in a grid where the user edits their texts and, by double-clicking the
 * two colour columns, picks background and text colours; the result is written back to MainHelper.
 * Init fills row i of the grid from _actions[i]. Every colour change goes to _actions first and is
 * then painted by ShowColors. Texts are read back from the grid only in cmdOk_Click, which also
 * refuses repeated background colours among non-empty types and stores the icon size in the
 * workbook's custom document properties.
 */
using LeavePlanner.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Edits the absence types (initial, name, description, background and text colour). On OK
    /// the helper gets the edited list as MyActions and the previous one as MyOldActions, with
    /// ColorChanged set where a colour differs, so ShowLegendDialog can recolour the calendar.
    /// </summary>
    public partial class frmLegende : Form
    {
        /// <summary>
        /// Grid column indexes. Column 0, added in InitLanguage as "Nr", holds the icon number and
        /// has no constant. These values must match the order of the Columns.Add calls in
        /// InitLanguage.
        /// </summary>
        private const int colInitial = 1;
        private const int colName = 2;
        private const int colDescription = 3;
        private const int colBGColor = 4;
        private const int colFGColor = 5;
        private MainHelper _mainHelper;
        /// <summary>
        /// Working list with one entry per grid row, filled in Init. Colour edits change it at
        /// once, but text edits reach it only in cmdOk_Click.
        /// </summary>
        private List<LPAction> _actions;

        public frmLegende(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            // InitLanguage creates the six columns, so it has to run before Init adds rows with
            // six values each.
            InitLanguage();
            Init();
        }

        private void InitLanguage()
        {
            Text = Resources.frmLegende;
            lblInfo.Text = MainHelper.GetMLText("frmLegende_lblInfo");
            grpAbsenzarten.Text = Resources.frmLegende_grpAbsenzarten;
            chkLargeIcons.Text = Resources.frmLegende_chkLargeIcons;
            cmdSetDefaultColor.Text = Resources.frmLegende_cmdSetDefaultColor;
            cmdOk.Text = Resources.cmdOk;
            cmdCancel.Text = Resources.cmdCancel;
            // The columns are created here rather than in the designer, and their order fixes the
            // index constants colInitial to colFGColor.
            dgvActions.Columns.Add("colNr", "Nr");
            dgvActions.Columns.Add("colInitial", Resources.frmLegende_lblShortName);
            dgvActions.Columns.Add("colName", Resources.frmLegende_lblMedName);
            dgvActions.Columns.Add("colDescription", Resources.frmLegende_lblLongName);
            // The two colour columns have no header text and show only a cell background. They are
            // read-only, so a colour can be changed only through the double-click dialog.
            dgvActions.Columns.Add("colBGColor", string.Empty);
            dgvActions.Columns.Add("colFGColor", string.Empty);
            dgvActions.Columns[0].Width = 36;
            dgvActions.Columns[colName].Width = 150;
            dgvActions.Columns[colDescription].Width = 220;
            dgvActions.Columns[colBGColor].Width = 40;
            dgvActions.Columns[colFGColor].Width = 40;
            dgvActions.Columns[0].ReadOnly = true;
            dgvActions.Columns[colBGColor].ReadOnly = true;
            dgvActions.Columns[colFGColor].ReadOnly = true;
        }

        private void Init()
        {
            // MyActions is read through clone(). The grid edits this list, and MyActions is
            // replaced by it only in cmdOk_Click.
            _actions = _mainHelper.MyActions.Select(a => a.clone()).ToList();
            for (int i = 0; i < _actions.Count; i++)
            {
                // The colour cells get empty text, and ShowColors paints them right after.
                dgvActions.Rows.Add(_actions[i].IconNr, _actions[i].Initial, _actions[i].Name, _actions[i].Description, string.Empty, string.Empty);
                ShowColors(i);
            }
            // Any icon size above 16 counts as large, and cmdOk_Click writes back either 32 or 16.
            chkLargeIcons.Checked = _mainHelper.IconSize > 16;
        }

        /// <summary>
        /// Excel colours are BGR numbers, which is the OLE colour form.
        /// </summary>
        private void ShowColors(int row)
        {
            DataGridViewCellCollection cells = dgvActions.Rows[row].Cells;
            cells[colInitial].Style.BackColor = ColorTranslator.FromOle(_actions[row].BGColor);
            cells[colInitial].Style.ForeColor = ColorTranslator.FromOle(_actions[row].FGColor);
            // The initial cell previews the type with both of its colours, while each colour cell
            // shows one of the two colours as its background.
            cells[colBGColor].Style.BackColor = cells[colInitial].Style.BackColor;
            cells[colFGColor].Style.BackColor = cells[colInitial].Style.ForeColor;
        }

        private void dgvActions_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicks on the header row (index -1) or on the text columns do nothing here.
            if (e.RowIndex < 0 || (e.ColumnIndex != colBGColor && e.ColumnIndex != colFGColor))
            {
                return;
            }
            LPAction action = _actions[e.RowIndex];
            using (ColorDialog dlg = new ColorDialog())
            {
                // The dialog opens on the current colour, converted from the stored OLE number.
                dlg.Color = ColorTranslator.FromOle(e.ColumnIndex == colBGColor ? action.BGColor : action.FGColor);
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    // Cancel keeps the stored colour and skips the repaint.
                    return;
                }
                if (e.ColumnIndex == colBGColor)
                {
                    // ToOle turns the picked colour back into the number form the action stores.
                    action.BGColor = ColorTranslator.ToOle(dlg.Color);
                }
                else
                {
                    action.FGColor = ColorTranslator.ToOle(dlg.Color);
                }
            }
            ShowColors(e.RowIndex);
        }

        private void cmdSetDefaultColor_Click(object sender, EventArgs e)
        {
            // Only the two colours are taken from the defaults; initials, names and descriptions
            // keep their edited values. One default entry is requested per row.
            List<LPAction> defaults = new LegendHelper().GetDefaultActions(_actions.Count);
            for (int i = 0; i < _actions.Count; i++)
            {
                _actions[i].BGColor = defaults[i].BGColor;
                _actions[i].FGColor = defaults[i].FGColor;
                ShowColors(i);
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // EndEdit commits a cell that is still in edit mode, so its value is in
            // Cells[...].Value before the loop reads it.
            dgvActions.EndEdit();
            for (int i = 0; i < _actions.Count; i++)
            {
                DataGridViewCellCollection cells = dgvActions.Rows[i].Cells;
                // A cell that was never filled has Value null, and Convert.ToString turns that
                // into an empty string.
                _actions[i].Initial = Convert.ToString(cells[colInitial].Value) ?? string.Empty;
                _actions[i].Name = Convert.ToString(cells[colName].Value) ?? string.Empty;
                _actions[i].Description = Convert.ToString(cells[colDescription].Value) ?? string.Empty;
            }
            // The statistic counts the cells by background colour, so every used type needs its
            // own colour.
            for (int i = 0; i < _actions.Count; i++)
            {
                // Each non-empty type is compared only with the non-empty types before it, so the
                // later of two duplicates is reported. For example, if types 0 and 3 share a
                // background colour, the check stops at row 3.
                if (!_actions[i].IsEmpty() && _actions.Take(i).Any(a => !a.IsEmpty() && a.BGColor == _actions[i].BGColor))
                {
                    MessageBox.Show(string.Format(MainHelper.GetMLText("frmLegende_msgColorNotAllowed"), _actions[i].ToString()), Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The focus moves to the repeated background cell, and the return skips every
                    // save below.
                    dgvActions.CurrentCell = dgvActions.Rows[i].Cells[colBGColor];
                    return;
                }
            }
            // oldActions[i] pairs with _actions[i] because both lists come from MyActions in the
            // same order.
            List<LPAction> oldActions = _mainHelper.MyActions.Select(a => a.clone()).ToList();
            for (int i = 0; i < _actions.Count; i++)
            {
                // ColorChanged is assigned for every type, so a type whose colours were set back
                // to the old ones ends up false.
                _actions[i].ColorChanged = _actions[i].BGColor != oldActions[i].BGColor || _actions[i].FGColor != oldActions[i].FGColor;
            }
            _mainHelper.MyOldActions = oldActions;
            _mainHelper.MyActions = _actions;
            // The checkbox maps to 32 or 16, which is stored in the workbook's custom document
            // properties rather than in MyActions.
            _mainHelper.EWA.CustomDocProperties.SetProperty(LPConst.PRG_IconSize, chkLargeIcons.Checked ? 32 : 16);
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
