/*
 * Shows the sheet-scoped names of the active worksheet in a task pane and lets the user jump to,
 * edit, rename, delete and create them, or add sheet constants. A sheet activation sets _ws, then
 * UpdateListe builds an ExcelWorksheetAdapter for that sheet and fills the sorted list box with
 * the filtered local names. Most actions go through GetListItem, which turns the selected list
 * text back into an Excel Name object by adding a sheet prefix. They then change that name through
 * interop and call UpdateListe again, so the list always shows the workbook's current state. Every
 * action except the Manager button reads _ws, so a worksheet must be active before the first
 * click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using EvviMex.OfficeTools.Excel.Forms;
namespace EvviMex.OfficeTools.Excel.CTP
{
    public partial class ctpRangenames : System.Windows.Forms.UserControl
    {
        public ctpRangenames(Microsoft.Office.Interop.Excel.Application app)
        {
            _app = app;
            // The designer controls must exist before Init runs, because Init may work with them.
            InitializeComponent();
            
            Init();
        }
        private Microsoft.Office.Interop.Excel.Application _app;
        private Workbook _wb;
        private Worksheet _ws;
        private ExcelWorksheetAdapter _ews;
        /// <summary>
        /// Same filtered, unsorted name strings that UpdateListe last loaded into the list box; the
        /// list box sorts its own copy.
        /// </summary>
        private System.Collections.Generic.List<string> _myRangenames;

        public Workbook WB
        {
            get { return _wb; }
        }
        private void InitLanguage()
        {
            //	ToolTips
            fraFilter.Text = Properties.Resources.ctpRangenames_fraFilter;
            // The tooltip is set again here because SetToolTip replaces the German text that the
            // designer assigned.
            toolTip1.SetToolTip(this.txtFilter, Properties.Resources.ctpRangenames_toolTipFilter);

            chkUnhide.Text = Properties.Resources.ctpRangenames_chkUnhide;
            cmdUpdate.Text = Properties.Resources.ctpRangenames_cmdUpdate;
            cmdNew.Text = Properties.Resources.ctpRangenames_cmdNew;
            cmdNewConstant.Text = Properties.Resources.ctpRangenames_cmdNewConstant;
            cmdManager.Text = Properties.Resources.ctpRangenames_cmdManager;
        }

        /// <summary>
        /// Sh is typed as object because a workbook can also hold sheets that are not worksheets;
        /// for those the cast gives null and the pane is cleared and disabled.
        /// </summary>
        private void _wb_SheetActivate(object Sh)
        {
            _ws = Sh as Worksheet;
            if(_ws == null)
            {
                EnableDisableListe(false);
                return;
            }
            EnableDisableListe(true);
            UpdateListe();
        }

        private void cmdUpdate_Click(object sender, System.EventArgs e)
        {
            UpdateListe();
        }

        /// <summary>
        /// The adapter is cached and rebuilt only when _ws has changed since the last call, so
        /// repeated refreshes on the same sheet reuse it.
        /// </summary>
        private void UpdateListe()
        {
            if (_ews != null)
            {
                if (_ews.WS != _ws)
                {
                    _ews = new ExcelWorksheetAdapter(_ws);
                }
            }
            else
            {
                _ews = new ExcelWorksheetAdapter(_ws);
            }
            lstRangenames.Items.Clear();
            // _myRangenames holds the same filtered list that is shown.
            _myRangenames = _ews.GetAllLocalRangeNames(true, txtFilter.Text, false);
            lstRangenames.Items.AddRange(_myRangenames.ToArray());
        }

        private void lstRangenames_Click(object sender, System.EventArgs e)
        {
            SelectRange();
        }

        /// <summary>
        /// Selects the cells behind the chosen name; constants are skipped because their RefersTo
        /// text has no sheet-qualified address.
        /// </summary>
        private void SelectRange()
        {
            Name myName = GetListItem();
            if(myName == null)
            {
                return;
            }
            string myAddress = myName.RefersTo.ToString();
            if(myAddress.Contains("!"))
            {
                // A name whose target was deleted refers to #REF, which Goto cannot resolve, so
                // this case is caught before any cell access.
                if (myAddress.IndexOf("#REF", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    MessageBox.Show(string.Format(Properties.Resources.msgErrorInvalidRangeAddress, myAddress), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                if(chkUnhide.Checked)
                {
                    // Only the first row and first column of the range are tested; if one of them
                    // is hidden, the whole row or column span of the range is unhidden, e.g. B3:D7
                    // with row 3 hidden unhides rows "3:7".
                    RangeCoordinates rngCoordinates = new RangeCoordinates(_ws.Range[myAddress]);
                    if(DVConvert.ToBoolean(_ws.Range[rngCoordinates.TopRow + ":" + rngCoordinates.TopRow].EntireRow.Hidden))
                    {
                        _ws.Range[rngCoordinates.TopRow + ":" + rngCoordinates.BottomRow].EntireRow.Hidden = false;
                    }
                    if(DVConvert.ToBoolean(_ws.Range[rngCoordinates.LeftColLetter + ":" + rngCoordinates.LeftColLetter].EntireColumn.Hidden))
                    {
                        _ws.Range[rngCoordinates.LeftColLetter + ":" + rngCoordinates.RightColLetter].EntireColumn.Hidden = false;
                    }
                }
                try
                {
                    // Goto can still fail for addresses that the earlier checks let through, so
                    // any exception ends in the same invalid-address message.
                    _app.Goto(_ws.Range[myAddress],System.Type.Missing);
                }
                catch 
                {
                    MessageBox.Show(string.Format(Properties.Resources.msgErrorInvalidRangeAddress, myAddress), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            return;
        }
        /// <summary>
        /// Handles cell references and constants in separate branches, told apart by the "!" in
        /// RefersTo, and refreshes the list only after a successful change.
        /// </summary>
        private void EditRangeReference()
        {
            Name myName = GetListItem();
            if(myName == null)
            {
                return;
            }
            string oldAddress = myName.RefersTo.ToString();
            string rangeName = ExcelBase.GetOnlyAddress(myName.Name);
            if(oldAddress.Contains("!"))
            {
                string adr = ExcelBase.GetOnlyAddress(oldAddress);
                // delete these from address
                adr = adr.Replace("$", "");
                adr = Interaction.InputBox(string.Format(Properties.Resources.msgInputChangeNamedRange, rangeName), Properties.Resources.titInputChangeNamedRange, adr, -1, -1);
                // Interaction.InputBox returns an empty string on Cancel, so an empty answer is
                // treated as abort.
                if(adr == string.Empty)
                {
                    return;
                }
                try
                {
                    // An address typed without a sheet part gets the sheet from the old RefersTo,
                    // e.g. "B2:C4" becomes "Sheet1!B2:C4", so the name stays bound to its original
                    // sheet.
                    if(!adr.Contains("!"))
                    {
                        adr = adr.Replace("=", "");
                        // compose RefersTo appropriate
                        adr = ExcelBase.GetTableNameFromAddress(myName.RefersTo.ToString()) + "!" + adr;
                    }
                    myName.RefersTo = _ws.Range[adr];
                }catch
                {
                    MessageBox.Show(Properties.Resources.msgErrorUpdateRangename, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            else
            {		// constant
                // Substring(1) removes the leading "=" that RefersTo always carries, leaving the
                // stored constant text for the prompt.
                string value = StringTools.QuotedStringToString(oldAddress.Substring(1));
				value = Interaction.InputBox(string.Format(Properties.Resources.msgInputChangeConst, rangeName), Properties.Resources.titInputChangeConst, value, -1, -1);
                if(value == string.Empty)
                {
                    return;
                }
                try
                {
                    _ews.SetSheetVariable(rangeName, value, true);
                }catch
                {
                    MessageBox.Show(Properties.Resources.msgErrorUpdateConst, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            UpdateListe();
        }

        /// <summary>
        /// The confirmation has three buttons, but only Yes deletes; No and Cancel both leave the
        /// name unchanged. With no selection nothing happens.
        /// </summary>
        private void DeleteRange()
        {
            if(lstRangenames.SelectedItems.Count == 1)
            {
                Name selName = GetListItem();
                if(selName == null)
                {
                    return;
                }
                if(MessageBox.Show(string.Format(Properties.Resources.msgDeleteRangename, ExcelBase.GetOnlyAddress(selName.Name)), Properties.Resources.titDeleteRangename, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    selName.Delete();
                    UpdateListe();
                }
            }
            else
            {
                if (lstRangenames.SelectedItems.Count > 1)
                {
                    DeleteMultiRange();
                }
            }
        }

        /// <summary>
        /// Works on the displayed name texts instead of Name objects, because GetListItem only
        /// resolves the first selected entry.
        /// </summary>
        private void DeleteMultiRange()
        {
            List<string> rangeNames = new List<string>(30);
            for(int i = 0;i < lstRangenames.SelectedItems.Count;i++)
            {
                rangeNames.Add(lstRangenames.SelectedItems[i].ToString());
            }
            if(rangeNames.Count == 0)
            {
                return;
            }
            if(_ws.Names.Count == 0)
            {
                return;
            }
            if(MessageBox.Show(string.Format(Properties.Resources.msgDeleteRangename,rangeNames.Count), Properties.Resources.titDeleteRangename, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation)
                != DialogResult.Yes)
            {
                return;
            }
			// Excel stores local names as "Sheet!name"; the sheet prefix is taken from the first
			// entry in the sheet's Names collection (index 1, since COM collections start at 1).
			var name1 = _ws.Names.Item(1, Type.Missing, Type.Missing);
            string adr = ExcelBase.GetTableNameFromAddress(name1.Name) + "!";
            for(int i = 0;i < rangeNames.Count;i++)
            {
                try
                {
                    // A failure on one name is ignored so the rest of the selected names are still
                    // deleted.
                    _ws.Names.Item(adr + rangeNames[i], System.Type.Missing, System.Type.Missing).Delete();
                }catch
                {
                }
            }
            UpdateListe();
        }

        private void lstRangenames_DoubleClick(object sender, System.EventArgs e)
        {
            EditRangeReference();

        }

        private void txtFilter_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                UpdateListe();
            }
        }

        private void cmdManager_Click(object sender, System.EventArgs e)
        {
            // Dialog.Show has thirty optional COM parameters, each passed as Type.Missing so the
            // Name Manager opens with its defaults.
            _app.Dialogs[XlBuiltInDialog.xlDialogNameManager].Show(System.Type.Missing, 
                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
        }

        private void mnuDeleteRange_Click(object sender, System.EventArgs e)
        {
            DeleteRange();
        }

        /// <summary>
        /// Renames the selected name after three checks: the input is not empty, it differs from
        /// the old name beyond letter case, and the adapter finds no range under the new name.
        /// </summary>
        private void RenameRange()
        {
            Name mySelName = GetListItem();
            if(mySelName == null)
            {
                return;
            }
            string rangeName = ExcelBase.GetOnlyAddress(mySelName.Name);
            string inputName = Interaction.InputBox(string.Format(Properties.Resources.msgRenameRangename, rangeName), Properties.Resources.titRenameRangename, rangeName, -1, -1);
            if(inputName == string.Empty)
            {
                return;
            }
            if (rangeName.ToLower() == inputName.ToLower())
            {
                return;
            }
            string adress = ExcelBase.GetTableNameFromAddress(mySelName.Name);
            if(_ews.GetRangeByName(inputName, false, false, false) != null)
            {
                MessageBox.Show(string.Format(Properties.Resources.msgErrorRangenameExists, inputName), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            try
            {
                // Assigning Name renames the existing Name object in place, so its reference stays
                // the same.
                mySelName.Name = inputName;
                UpdateListe();
            }catch
            {
                MessageBox.Show(Properties.Resources.msgErrorRenameRange, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void mnuRenameRange_Click(object sender, System.EventArgs e)
        {
            RenameRange();
        }

        private void mnuEditRange_Click(object sender, System.EventArgs e)
        {
			EditRangeReference();
        }

        private void NewRange()
        {
			// Selection can be a shape or chart element instead of cells; then the cast yields
			// null and nothing is created.
			Range r = _app.Selection as Range;
			if(r == null)
			{
			    return;
			}
			if(ExcelBase.IsOnlyOneCell(r))
			{
				// Range.Range is relative to r, so "A1" here means the top-left cell of r, not
				// cell A1 of the sheet.
				r = r.get_Range("A1", Type.Missing);
			}
			    string myRangename = ExcelBase.GetOnlyAddress(r.get_Address(false, false, XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
			string rangeMame = Interaction.InputBox(string.Format(Properties.Resources.msgNameForNewRange,myRangename), Properties.Resources.titNameForNewLocalRange, string.Empty, -1, -1);
			if(rangeMame == string.Empty)
			{
			    return;
			}
			// Both checks compare without regard to case, matching Excel, and the empty filter
			// means all local names are tested, not just the ones shown.
			if(_ews.GetAllLocalRangeNames(true, String.Empty, false).Contains(rangeMame, StringComparer.CurrentCultureIgnoreCase))
			{
			    MessageBox.Show(string.Format(Properties.Resources.msgErrorRangenameExists, rangeMame), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			    return;
			}
			if(_ews.GetAllGlobalRangeNames(String.Empty, false).Contains(rangeMame, StringComparer.CurrentCultureIgnoreCase))
			{
				MessageBox.Show(Properties.Resources.msgErrorNameExistAsGlobalName2, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			    return;
			}
			
			
			try
			{
				// Adding through the worksheet's Names collection makes the new name local to that
				// sheet.
				_ws.Names.Add(rangeMame, r, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
			}catch
			{
				MessageBox.Show(Properties.Resources.msgErrorCreateNewRangename, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			UpdateListe();
        }

        private void cmdNew_Click(object sender, System.EventArgs e)
        {
            NewRange();
        }

        private void lstRangenames_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    EditRangeReference();
                    break;
                case Keys.Delete:
                    DeleteRange();
                    break;
            }
        }

        /// <summary>
        /// Disabling also clears the list so that no names from a previous sheet stay visible.
        /// </summary>
        private void EnableDisableListe(bool enable)
        {
            if(!enable)
            {
                lstRangenames.Items.Clear();
            }
            fraRangenames.Enabled = enable;
            cmdUpdate.Enabled = enable;
            cmdNew.Enabled = enable;
            cmdManager.Enabled = enable;
            this.cmdNewConstant.Enabled = enable;
        }

        /// <summary>
        /// Returns the Excel Name for the first selected list entry, or null when nothing is
        /// selected, the sheet has no names or the lookup fails.
        /// </summary>
        private Name GetListItem()
        {
            int sel = lstRangenames.SelectedIndex;
            if(sel < 0)
            {
                return null;
            }
            if(_ws.Names.Count == 0)
            {
                return null;
            }
			var name1 = _ws.Names.Item(1, Type.Missing, Type.Missing);
            string adr = ExcelBase.GetTableNameFromAddress(name1.Name) + "!";
            Name myName = null;
            try
            {
                // The lookup key is the sheet prefix plus the displayed text, e.g. "Sheet1!" +
                // "Total" gives "Sheet1!Total".
                myName = _ws.Names.Item(adr + lstRangenames.Items[sel].ToString(), System.Type.Missing, System.Type.Missing);
            }catch
            {
                // An entry whose name no longer exists in Excel is removed from the list so it
                // cannot be chosen again.
                lstRangenames.Items.RemoveAt(sel);
                return null;
            }
            return myName;
        }

        private void chkMultiSelect_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void contextMenu1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Edit and Rename work on a single name, so they are enabled only when exactly one
            // entry is selected; Delete also handles several.
            switch (lstRangenames.SelectedItems.Count)
            {
                case 0:
                    mnuDeleteRange.Enabled = false;
                    mnuEditRange.Enabled = false;
                    mnuRenameRange.Enabled = false;
                    break;
                case 1:
                    mnuDeleteRange.Enabled = true;
                    mnuEditRange.Enabled = true;
                    mnuRenameRange.Enabled = true;
                    break;
                default:
                    mnuDeleteRange.Enabled = true;
                    mnuEditRange.Enabled = false;
                    mnuRenameRange.Enabled = false;
                    break;
            }
        }

        private void cmdNewConstant_Click(object sender, System.EventArgs e)
        {
            // The form gets the cached adapter together with an empty name and an empty value, and
            // the list is refreshed only when the dialog ends with OK.
            frmWorkbookConstant myForm = new frmWorkbookConstant(_ews, "", "");
            if (myForm.ShowDialog() == DialogResult.OK)
            {
                UpdateListe();
            }
        }
    }
}
