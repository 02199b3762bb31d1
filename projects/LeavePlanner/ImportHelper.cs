/*
 * Imports a leave calendar from another workbook into the open one. ImportDataMain lets the user
 * pick a file and opens it read-only with events off. It accepts sheet versions 6, 7 or 8, then
 * checks cells per day, date overlap and action count before handing off to StartImport.
 * StartImport runs the steps in a fixed chain: employees, action list, holidays, absences,
 * settings. Each step shows its own error and returns false, which stops the chain. The steps
 * share state in fields: the source adapters, the source and target date ranges, the column window
 * from CalculateStartStopColumns and the source row range from GetEmpDataRangeInSource.
 */
using EvviMex;
using EvviMex.OfficeTools.Excel;
using EvviMex.OfficeTools.Office;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LeavePlanner
{
    public class ImportHelper
    {
        /// <summary>
        /// Gives access to the target workbook, its calendar and admin sheets, actions and template
        /// type.
        /// </summary>
        private MainHelper _mainHelper = null;
        /// <summary>
        /// Stays 0 when the source is refused or the user declines; 6, 7 or 8 otherwise. Checked at
        /// the end to decide whether the finish message is shown.
        /// </summary>
        private int sourceVersion = 0;
        private ExcelWorksheetAdapter ewsImport = null;
        /// <summary>
        /// Created per import and disposed and set to null at the end of ImportDataMain.
        /// </summary>
        private ExcelWorkbookAdapter ewaImport = null;
        /// <summary>
        /// 1 or 2 cells per calendar day in the source, read from PRG_CellsPerDay with 1 as
        /// default.
        /// </summary>
        private int cellsPerDaySource = 0;
        private DateTime startDateSource;
        private DateTime endDateSource;
        private DateTime startDateTarget;
        private DateTime endDateTarget;
        /// <summary>
        /// Column window of the day cells to copy, filled by CalculateStartStopColumns; a day spans
        /// cellsPerDaySource source columns.
        /// </summary>
        private int colStartSource = 0;
        private int colStartTarget = 0;
        private int colEndSource = 0;
        private int colEndTarget = 0;
        /// <summary>
        /// Source employee rows without header, set as a side effect of GetEmpDataRangeInSource and
        /// read by ImportAbsenzen.
        /// </summary>
        private int rowStartSource = 0;
        private int rowEndSource = 0;
        /// <summary>
        /// Set when the source and target date ranges do not overlap; then only employees and
        /// possibly actions are imported.
        /// </summary>
        private bool bImportOnlyEmp = false;
        /// <summary>
        /// Number of actions the source defines: 12, 24 or 36.
        /// </summary>
        private int MaxActionSource = 0;
        /// <summary>
        /// Cleared when an employee-only import meets more source actions than the target holds, so
        /// the action list is skipped.
        /// </summary>
        private bool bImportActionSet = false;

        public ImportHelper(MainHelper mainHelper)
        {
            _mainHelper = mainHelper;
        }

        public void ImportDataMain()
        {
            Workbook oImportWB = null;
            Worksheet oImportWS = null;
            bool bSuccess = true;

            // Reset on every run, because a previous employee-only import may have cleared it.
            this.bImportActionSet = true;
            // Any answer but Yes ends the import before anything changes.
            var iResult = MessageBox.Show(Properties.Resources.frmImport_MsgStartImport, Properties.Resources.frmImport_Tit_StartImport, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (iResult != DialogResult.Yes)
                return;

            var filterList = OfficeBase.GetDocumentFilterForFileChooseDialog(OfficeBase.OfficeDocType.Excel);
            // Starts in the current workbook's folder and is passed a registry key and value name
            // along with the file filter.
            var sFile = OfficeBase.ShowOfficeFileChoose(_mainHelper.EWA.WB.Application, filterList, Properties.Resources.frmImport_ChooseCalendarFile, _mainHelper.EWA.Path,
                "HKCU\\Software\\EvviMex\\LeavePlanner", "DefaultImportPath");
            if (string.IsNullOrEmpty(sFile))
                return;

            // Compares file names only, ignoring case, so a file of the same name in another
            // folder is refused too; Excel cannot hold two open workbooks with one name.
            if (Path.GetFileName(sFile).ToLower() == _mainHelper.EWA.WB.Name.ToLower()) {
                MessageBox.Show(Properties.Resources.Import_msgSameFile, Properties.Resources.Import_titError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // An already open source is refused rather than reused.
            if (ExcelBase.IsWorkbookOpen(_mainHelper.EWA.WB.Application, sFile, false) == true) {
                MessageBox.Show(Properties.Resources.Import_msgImportFileAlreadyOpen, Properties.Resources.Import_titError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Events stay off until the end, so opening and changing the source does not run
            // workbook event handlers.
            _mainHelper.EWA.WB.Application.EnableEvents = false;

            try {
                // Positional arguments: UpdateLinks false and ReadOnly true; AddToMru false keeps
                // the file out of the recent list.
                oImportWB = _mainHelper.EWA.WB.Application.Workbooks.Open(sFile, false, true, AddToMru: false);
            }
            catch (Exception ex) {
                EvviMex.WinTools.DisplayErrorMsg(ex);
                // The closing code below is not reached on this path, so events are switched back
                // on here.
                _mainHelper.EWA.WB.Application.EnableEvents = true;
                return;
            }

            this.ewaImport = new ExcelWorkbookAdapter(oImportWB);
            // Version 6 files carry PRG_Version as a number. The default 0 means the property is
            // absent, and the string property Prg_SheetVersion is checked instead. Example: 6.5
            // gives 6; 5.2 shows the old-version message and leaves 0.
            double dVersion = this.ewaImport.CustomDocProperties.GetProperty("PRG_Version", 0d);
            this.sourceVersion = 0;
            if (dVersion > 0) {
                if (dVersion >= 6 && dVersion <= 6.99)
                    this.sourceVersion = 6;
                else
                    MessageBox.Show(string.Format(Properties.Resources.frmImport_msgErrorOldImportVersion, dVersion), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else {
                // A missing property parses from "0" to major 0 and gets the no-calendar message.
                // Example: "8.1" gives 8; "9.0" gets the too-new message.
                Version vers = StringTools.ConvertStringToVersion(this.ewaImport.CustomDocProperties.GetProperty("Prg_SheetVersion", "0"));
                if (vers.Major == 7 || vers.Major == 8)
                    this.sourceVersion = vers.Major;
                else if (vers.Major < 7)
                    MessageBox.Show(Properties.Resources.frmImport_msgErrorNoCalendarfile, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show(Properties.Resources.frmImport_msgErrorToNewCalendarfile, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try {
                // Every version accepted above, 6, 7 or 8, is imported here. A refused file left
                // sourceVersion at 0 and skips the import.
                if (sourceVersion >= 6 && sourceVersion <= 8) {
                    //check if CellsPerDay are OK
                    cellsPerDaySource = this.ewaImport.CustomDocProperties.GetProperty("PRG_CellsPerDay", 1);
                    // Two cells per day cannot fit a one-cell template. One source cell per day
                    // into a two-cell template is allowed; the holiday and absence steps double
                    // each day.
                    if (cellsPerDaySource == 2 && _mainHelper.MyTemplateType == TemplateType.OneCellPerDay) {
                        MessageBox.Show(Properties.Resources.frmImport_msgErrorWrongCellsPerDay, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bSuccess = false;
                    }
                    else {
                        // Sheets are looked up by code name, so a renamed tab is still found.
                        if (this.sourceVersion == 6)
                            oImportWS = this.ewaImport.GetWorksheetByCodeName("Q1");
                        if (this.sourceVersion >= 7)
                            oImportWS = this.ewaImport.GetWorksheetByCodeName("Sheet_Calendar");
                        this.ewsImport = new ExcelWorksheetAdapter(oImportWS);

                        this.startDateSource = Convert.ToDateTime(this.ewsImport.GetRange("field_FirstDay").Value);
                        this.startDateTarget = _mainHelper.GetFirstCalendarDate();
                        // The source end date is derived from the source's first day, the target's
                        // from its own calendar.
                        this.endDateSource = _mainHelper.GetLastCalendarDate(this.startDateSource);
                        this.endDateTarget = _mainHelper.GetLastCalendarDate();

                        // False means the date ranges do not overlap; the column window is then
                        // not computed.
                        this.bImportOnlyEmp = !CalculateStartStopColumns();
                        if (this.bImportOnlyEmp) {
                            if (MessageBox.Show(Properties.Resources.frmImport_msgWarningWrongYear, Properties.Resources.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) {
                                // Declining sets 0, which skips the import and the finish message.
                                this.sourceVersion = 0;
                            }
                        }

                        //check if number of actions is OK
                        if (this.sourceVersion > 0) {
                            // Example: if both the 24 and 36 icon background properties exist, the
                            // later check wins and gives 36.
                            this.MaxActionSource = 12;
                            if (this.ewaImport.CustomDocProperties.GetProperty("dvIcon" + 24.ToString() + "BGColor", string.Empty) != string.Empty)
                                this.MaxActionSource = 24;
                            if (this.ewaImport.CustomDocProperties.GetProperty("dvIcon" + 36.ToString() + "BGColor", string.Empty) != string.Empty)
                                this.MaxActionSource = 36;
                            // A full import with too many actions is refused. An employee-only
                            // import goes on without the action list.
                            if (this.MaxActionSource > _mainHelper.MyActions.Count) {
                                if (!this.bImportOnlyEmp) {
                                    MessageBox.Show(Properties.Resources.frmImport_msgWrongActionsCount, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    this.sourceVersion = 0;
                                }
                                else
                                    this.bImportActionSet = false;
                            }
                            if (this.sourceVersion > 0)
                                bSuccess = this.StartImport();
                        }
                    }
                }
            }
            catch (Exception ex) {
                EvviMex.WinTools.DisplayErrorMsg(ex);
                bSuccess = false;
            }

            // Runs after the catch, so the adapter is disposed whether the import succeeded or
            // threw.
            this.ewaImport?.Dispose();
            this.ewaImport = null;

            // Close(false) discards changes made to the source, such as the unprotect in
            // StartImport.
            if (oImportWB != null)
                oImportWB.Close(false);

            _mainHelper.EWA.WB.Application.EnableEvents = true;
            // Clears the progress texts the steps wrote.
            _mainHelper.EWA.WB.Application.StatusBar = string.Empty;
            // No message when the import was refused or declined; errors were already shown by the
            // failing step.
            if (this.sourceVersion > 0) {
                if (bSuccess == true)
                    MessageBox.Show(Properties.Resources.Import_msgFinish, Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            //clean it
            oImportWB = null;
            oImportWS = null;
            // Prompts collection after the COM references above were dropped.
            GC.Collect();
        }

        /// <summary>
        /// Runs the import steps in order and returns false at the first failed step; later steps
        /// are skipped.
        /// </summary>
        private bool StartImport()
        {
            //unprotect source worksheet
            this.ewsImport.WS.Unprotect("<CALENDAR_SHEET_PASSWORD>");

            // The wait dialog stays up across all steps and is hidden at the end.
            WinTools.ShowPleaseWaitDialog(true, string.Empty, null, this._mainHelper.ExcelRectangle);

            // Employees go first: GetEmpDataRangeInSource, called there, sets the source rows that
            // ImportAbsenzen reads.
            bool bSuccess = this.ImportEmployees();
            if (bSuccess) {
                if (this.bImportActionSet)
                    bSuccess = this.ImportActionList();

                // Holidays, absences and settings depend on the column window, which exists only
                // when the dates overlap.
                if (bSuccess && !bImportOnlyEmp) {
                    bSuccess = this.ImportFeiertage();
                    if (bSuccess) {
                        bSuccess = this.ImportAbsenzen();
                        if (bSuccess) {
                            bSuccess = this.ImportSettings();
                            // Absences are recalculated only after every step succeeded.
                            if (bSuccess)
                                _mainHelper.UpdateAbwesenheiten(-1, -1, false);
                        }
                    }
                }
            }

            //hide please wait
            WinTools.ShowPleaseWaitDialog(false, string.Empty, null);

            return bSuccess;
        }


        /// <summary>
        /// Replaces all target employee rows with the source's employees, copies the named fields,
        /// then the leave entitlement columns.
        /// </summary>
        private bool ImportEmployees()
        {
            Range rTarget = null;
            Range rSource = null;
            Range erstJahresurlaubSource = null;
            Range erstJahresurlaubTarget = null;
            Range erstJahresurlaubTarget1 = null;
            Range erstJahresurlaubSource2 = null;
            bool result = true;

            this._mainHelper.EWA.WB.Application.StatusBar = Properties.Resources.Import_msgStatusImportEmployees;
            try {
                rSource = this.GetEmpDataRangeInSource();
                // The region includes the header row. Example: a 9-row region gives 8 employees.
                int iEmpCount = rSource.Rows.Count - 1;
                if (iEmpCount <= 0) {
                    MessageBox.Show(Properties.Resources.Import_msgNoEmpInSource, Properties.Resources.Import_titError, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }

                //check licence
                if (iEmpCount > _mainHelper.LZLicenseCount) {
                    MessageBox.Show(Properties.Resources.Import_msgToManyEmp, Properties.Resources.Import_titLicenseCheck, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    // Target rows are created only for the capped count, and the entitlement
                    // ranges below use it too.
                    iEmpCount = _mainHelper.LZLicenseCount;
                }

                //remove autofilter
                _mainHelper.ClearAutoFilter();
                // Filters on both sheets are cleared, so every row is visible before rows are
                // deleted and copied.
                this.ewsImport.AutoFilterClear(rSource);

                //remove old emplyee data
                rTarget = _mainHelper.GetEmpDataRange(false);
                // Null when the target holds no employee rows; nothing is deleted then.
                if (rTarget != null)
                    rTarget.EntireRow.Delete();
                //add rows
                _mainHelper.AddUser(_mainHelper.GetEmpDataRange().Offset[1, 0].Resize[iEmpCount, 1]);

                // Read again after AddUser, so the range covers the new rows.
                rTarget = _mainHelper.GetEmpDataRange();
                // A field the source lacks is skipped silently and its column is left as AddUser
                // created it.
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_OE", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_Team", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_Lastname", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_Firstname", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_Login", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_PersNo", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_Pensum", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_Rank", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_Reserve1", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_Reserve2", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_Reserve3", this.sourceVersion);
                this.CopySourceRangeToTargetRange(rSource, rTarget, "field_Admin", this.sourceVersion);

                // Plus one skips the header in both sheets. Example: source header row 5 with 3
                // employees gives source rows 6 to 8.
                int iStartSource = rSource.Row + 1;
                int iStartTarget = rTarget.Row + 1;
                int iEndSource = iStartSource + iEmpCount - 1;
                int iEndTarget = iStartTarget + iEmpCount - 1;

                int iActYear = this._mainHelper.EWSKalender.GetRangeByName("field_FE_ActYear", true).Column;
                int iPreYear = this._mainHelper.EWSKalender.GetRangeByName("field_FE_PreYear", true).Column;
                erstJahresurlaubTarget = this._mainHelper.EWSKalender.GetRange(iStartTarget, iActYear, iEndTarget, iActYear);
                erstJahresurlaubTarget1 = this._mainHelper.EWSKalender.GetRange(iStartTarget, iPreYear, iEndTarget, iPreYear);
                // Version 6 has one entitlement column, copied into the current-year column; the
                // previous-year column is not written. Versions 7 and 8 copy both.
                if (this.sourceVersion == 6) {
                    int iFE_Start = this.ewsImport.GetRangeByName("field_FE_Start").Column;
                    erstJahresurlaubSource = this.ewsImport.GetRange(iStartSource, iFE_Start, iEndSource, iFE_Start);
                    erstJahresurlaubTarget.Value = erstJahresurlaubSource.Value;
                }
                else {
                    int iFE_ActYear = this.ewsImport.GetRangeByName("field_FE_ActYear").Column;
                    int iFE_PreYear = this.ewsImport.GetRangeByName("field_FE_PreYear").Column;
                    erstJahresurlaubSource = this.ewsImport.GetRange(iStartSource, iFE_ActYear, iEndSource, iFE_ActYear);
                    erstJahresurlaubSource2 = this.ewsImport.GetRange(iStartSource, iFE_PreYear, iEndSource, iFE_PreYear);
                    erstJahresurlaubTarget.Value = erstJahresurlaubSource.Value;
                    erstJahresurlaubTarget1.Value = erstJahresurlaubSource2.Value;
                }
            }
            catch (Exception ex) {
                // The wait dialog is hidden before the error message is shown.
                result = false;
                //hide please wait
                WinTools.ShowPleaseWaitDialog(false, string.Empty, null);
                WinTools.DisplayErrorMsg(ex);
            }
            finally {
                // Runs on the early return as well and drops every COM reference.
                rSource = null;
                rTarget = null;
                erstJahresurlaubSource = null;
                erstJahresurlaubTarget = null;
                erstJahresurlaubTarget1 = null;
                erstJahresurlaubSource2 = null;
            }

            return result;
        }

        /// <summary>
        /// fieldNameTarget names the column on the target sheet. For sources before version 7, the
        /// source column is found under an older name.
        /// </summary>
        private void CopySourceRangeToTargetRange(Range rSource, Range rTarget, string fieldNameTarget, int iVersionSource)
        {
            string fieldname = fieldNameTarget;
            // Only these four fields changed name; every other name is looked up unchanged in the
            // source.
            if (iVersionSource < 7) {
                //convert all Fields with: Lastname-> Nachname
                switch (fieldNameTarget) {
                    case "field_Lastname":
                        fieldname = "field_Nachname";
                        break;
                    case "field_Firstname":
                        fieldname = "field_Vorname";
                        break;
                    case "field_Rank":
                        fieldname = "field_Rang";
                        break;
                    case "field_PersNo":
                        fieldname = "field_PersonalNr";
                        break;
                }
            }

            int iStart = 0;
            int iTarget = 0;

            try {
                // Each name's sheet column number is used as the column index within rSource and
                // rTarget, and that column's values are assigned as one block.
                iStart = ((Worksheet)rSource.Worksheet).get_Range(fieldname).Column;
                iTarget = ((Worksheet)rTarget.Worksheet).get_Range(fieldNameTarget).Column;
                (rTarget.Columns[iTarget] as Range).Value = (rSource.Columns[iStart] as Range).Value;
            }
            catch { }
        }

        /// <summary>
        /// Besides returning the range, it stores the first and last employee rows in
        /// rowStartSource and rowEndSource.
        /// </summary>
        public Range GetEmpDataRangeInSource(bool withHeader = true)
        {
            var oHeaderCell = this.ewsImport.GetRangeByName("field_StartHeader", true);
            // CurrentRegion grows to the block bounded by blank rows and columns, so a blank row
            // inside the list ends it there.
            oHeaderCell = oHeaderCell.CurrentRegion;
            // Example: a region of rows 5 to 12 gives rowStartSource 6 and rowEndSource 12.
            this.rowStartSource = oHeaderCell.Row + 1;
            this.rowEndSource = (oHeaderCell.Rows[oHeaderCell.Rows.Count, System.Type.Missing] as Range).Row;

            if (withHeader)
                return oHeaderCell;
            else {
                int iRows = oHeaderCell.Rows.Count;
                int iCols = oHeaderCell.Columns.Count;
                // Shifts one row down and drops one row, so only data rows are returned.
                return oHeaderCell.Offset[1, 0].Resize[iRows - 1, iCols];
            }
        }

        /// <summary>
        /// Replaces the target's actions with the source's, keeping target entries beyond the ones
        /// read, then recolours the statistics.
        /// </summary>
        private bool ImportActionList()
        {
            try {
                _mainHelper.WB.Application.StatusBar = Properties.Resources.Import_msgStatusAbsenceDefinitions;

                // Clones of the current actions are kept, so UpdateStatisticColors can map old
                // colours to new ones.
                this._mainHelper.MyOldActions = new List<LPAction>(this._mainHelper.MyActions.Count);
                for (int x = 0; x < this._mainHelper.MyActions.Count; x++)
                    this._mainHelper.MyOldActions.Add(this._mainHelper.MyActions[x].clone());

                List<LPAction> updated;
                // Reads at most MaxActionSource actions from the source workbook.
                updated = _mainHelper.MyLegendHelper.ReadActions(ewaImport, this.MaxActionSource);
                // Example: 12 read into a target with 24 overwrites entries 1 to 12 and keeps 13
                // to 24. Otherwise the whole list is replaced.
                if (updated.Count < this._mainHelper.MyActions.Count) {
                    for (int x = 0; x < updated.Count; x++)
                        this._mainHelper.MyActions[x] = updated[x].clone();
                }
                else
                    this._mainHelper.MyActions = updated;

                // Writes the resulting list back into the target workbook.
                this._mainHelper.MyLegendHelper.SaveActions(this._mainHelper.EWA, this._mainHelper.MyActions);

                //update the statistic colors
                this._mainHelper.UpdateStatisticColors(this._mainHelper.MyOldActions, this._mainHelper.MyActions);
                return true;
            }
            catch (Exception ex) {
                //hide please wait
                WinTools.ShowPleaseWaitDialog(false, string.Empty, null);
                WinTools.DisplayErrorMsg(ex);
                return false;
            }
        }

        /// <summary>
        /// Copies the holiday row for the overlapping days only, doubling cells when the target
        /// uses two cells per day.
        /// </summary>
        private bool ImportFeiertage()
        {
            bool bSuccess = true;
            var appControl = new ApplicationControl(this._mainHelper.WB.Application);
            this._mainHelper.WB.Application.StatusBar = Properties.Resources.Import_msgStatusHoliday;
            // Speed mode is restored in the finally block, also after an error.
            appControl.SetSpeedMode(true, true, true);

            try {
                int iRowTarget = this._mainHelper.GetHolidayRow();
                int iRowSource = this.ewsImport.GetRangeByName("range_Feiertage", false).Row;

                // Example: source columns 10 to 12 and colStartTarget 20 fill target pairs 20-21,
                // 22-23 and 24-25.
                if (this.cellsPerDaySource == 1 && this._mainHelper.MyTemplateType == TemplateType.TwoCellsPerDay) {
                    int iTarget = this.colStartTarget;
                    for (int i = this.colStartSource; i <= this.colEndSource; i++) {
                        this._mainHelper.EWSKalender.GetRange(iRowTarget, iTarget, iRowTarget, iTarget + 1).Value = this.ewsImport.GetRange(iRowSource, i).Value;
                        //next day
                        iTarget += 2;
                    }
                }
                else {
                    // Both sides use the same cells per day here, because a two-cell source into a
                    // one-cell template was refused earlier; the row is copied as one block.
                    var sheetRange = this.ewsImport.GetRange(iRowSource, this.colStartSource, iRowSource, this.colEndSource);
                    this._mainHelper.EWSKalender.GetRange(iRowTarget, this.colStartTarget, iRowTarget, this.colEndTarget).Value = sheetRange.Value;
                    sheetRange = null;
                }
            }
            catch (Exception ex) {
                bSuccess = false;
                //hide please wait
                WinTools.ShowPleaseWaitDialog(false, string.Empty, null);
                WinTools.DisplayErrorMsg(ex);
            }
            finally {
                appControl.RestoreOldMode();
            }

            return bSuccess;
        }

        /// <summary>
        /// Maps the overlapping days to source and target columns and returns true, or returns
        /// false without touching the fields when there is no overlap.
        /// </summary>
        private bool CalculateStartStopColumns()
        {
            // Strict comparisons: ranges that only touch at a single end date count as no overlap.
            if (this.startDateTarget < this.endDateSource && this.endDateTarget > this.startDateSource) {
                int iStartCol = this.ewsImport.GetRange("field_FirstDay").Column;
                if (this.startDateTarget >= this.startDateSource) {
                    // Example: source first-day column 5, target starting 30 days later, 2 cells
                    // per day gives column 5 + 60 = 65.
                    this.colStartSource = iStartCol + (this.startDateTarget - this.startDateSource).Days * this.cellsPerDaySource;
                    this.colStartTarget = this._mainHelper.GetColNrByDate(this.startDateTarget);

                    this.colEndSource = iStartCol + (this.endDateSource - this.startDateSource).Days * this.cellsPerDaySource;
                    // Plus one takes in the second cell of the last day. Example: 364 days, 2
                    // cells per day gives 5 + 728 + 1 = 734.
                    if (this.cellsPerDaySource == 2)
                        this.colEndSource += 1;

                    // The target window ends at the column of the source's last date, plus one for
                    // a two-cell template.
                    this.colEndTarget = this._mainHelper.GetColNrByDate(this.endDateSource);
                    if (this._mainHelper.MyTemplateType == TemplateType.TwoCellsPerDay)
                        this.colEndTarget += 1;
                }
                else {
                    // The target starts earlier: copying begins at the source's first day and ends
                    // at the target's last date.
                    this.colStartSource = iStartCol;
                    this.colStartTarget = this._mainHelper.GetColNrByDate(this.startDateSource);
                    this.colEndSource = iStartCol + (this.endDateTarget - this.startDateSource).Days * this.cellsPerDaySource;
                    if (this.cellsPerDaySource == 2)
                        this.colEndSource += 1;
                    this.colEndTarget = this._mainHelper.GetLastDateCol2();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies value, font colour, comment and fill of each day cell, row by row, into the
        /// target rows below the header.
        /// </summary>
        public bool ImportAbsenzen()
        {
            bool bSuccess = true;
            Range rowFromSource = null;
            bool cpd = false;
            // When set, one source column fills two target columns.
            if (this.cellsPerDaySource == 1 && this._mainHelper.MyTemplateType == TemplateType.TwoCellsPerDay)
                cpd = true;

            //check for comments
            bool bSourceHasComments = false;
            try {
                // SpecialCells raises an error when no cell matches, so the empty catch means no
                // comments.
                if (this.ewsImport.GetRange(this.rowStartSource, this.colStartSource, this.rowEndSource, this.colEndSource).SpecialCells(XlCellType.xlCellTypeComments) != null)
                    bSourceHasComments = true;
            }
            catch { }
            // The target is unprotected only when comments must be added and is protected again in
            // the finally block.
            if (bSourceHasComments)
                this._mainHelper.UnprotectSheet(this._mainHelper.EWSKalender.WS);

            // Source rows map in order onto the target rows below the header, the rows
            // ImportEmployees just wrote.
            int iRowTarget = this._mainHelper.GetHeaderRow() + 1;
            int iColTarget = this.colStartTarget;
            var appControl = new ApplicationControl(this._mainHelper.EWA.WB.Application);
            try {
                for (int rowSource = this.rowStartSource; rowSource <= this.rowEndSource; rowSource++) {
                    // The status text is written between leaving and re-entering speed mode; the
                    // row number shown starts at 1.
                    appControl.RestoreOldMode();
                    this._mainHelper.EWA.WB.Application.StatusBar = string.Format(Properties.Resources.Import_msgStatusImportRowNr, (rowSource - this.rowStartSource + 1));
                    appControl.SetSpeedMode(true, true, true);

                    //check for comments by row
                    bool bRowHasComments = false;
                    if (bSourceHasComments) {
                        try {
                            // A second check per row limits comment reads to rows that have any.
                            if (this.ewsImport.GetRange(rowSource, this.colStartSource, rowSource, this.colEndSource).SpecialCells(XlCellType.xlCellTypeComments) != null)
                                bRowHasComments = true;
                        }
                        catch { }
                    }

                    iColTarget = this.colStartTarget;
                    for (int colSource = this.colStartSource; colSource <= this.colEndSource; colSource++) {
                        rowFromSource = this.ewsImport.WS.Cells[rowSource, colSource] as Range;
                        object oCellValue = rowFromSource.Value;
                        // Empty source cells write nothing and leave the target cell as it was.
                        if (oCellValue != null) {
                            (this._mainHelper.EWSKalender.WS.Cells[iRowTarget, iColTarget] as Range).Value = oCellValue;
                            (this._mainHelper.EWSKalender.WS.Cells[iRowTarget, iColTarget] as Range).Font.Color = rowFromSource.Font.Color;
                            if (cpd) {
                                // A single space is copied into the second cell of the doubled day
                                // as well; other values go only to the first cell.
                                if (oCellValue.ToString() == " ")
                                    (this._mainHelper.EWSKalender.WS.Cells[iRowTarget, iColTarget + 1] as Range).Value = " ";
                            }
                        }

                        if (bRowHasComments) {
                            string comment = string.Empty;
                            try {
                                // A cell without a comment makes this throw, and the comment stays
                                // empty.
                                comment = rowFromSource.Comment.Text();
                            }
                            catch { }
                            if (comment != string.Empty)
                                this._mainHelper.EWSKalender.GetRange(iRowTarget, iColTarget).AddComment(comment);
                        }

                        // Cells without fill are skipped; a filled cell's colour goes to both
                        // target cells when days are doubled.
                        int iColorIndex = Convert.ToInt32(rowFromSource.Interior.ColorIndex);
                        if (iColorIndex != (int)Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone) {
                            if (cpd)
                                this._mainHelper.EWSKalender.GetRange(iRowTarget, iColTarget, iRowTarget, iColTarget + 1).Interior.Color = rowFromSource.Interior.Color;
                            else
                                this._mainHelper.EWSKalender.GetRange(iRowTarget, iColTarget).Interior.Color = rowFromSource.Interior.Color;
                        }

                        rowFromSource = null;

                        //next cell
                        iColTarget += 1;
                        // Example: when doubling, source columns 10 and 11 land on target columns
                        // 20 and 22.
                        if (cpd)
                            iColTarget += 1;
                    }
                    iRowTarget += 1;
                }
            }
            catch (Exception ex) {
                bSuccess = false;
                //hide please wait
                WinTools.ShowPleaseWaitDialog(false, string.Empty, null);
                WinTools.DisplayErrorMsg(ex);
            }
            finally {
                // Protection is restored only if it was lifted above.
                if (bSourceHasComments)
                    this._mainHelper.Protect_CalendarSheet();
                rowFromSource = null;
                appControl.RestoreOldMode();
            }

            return bSuccess;
        }

        /// <summary>
        /// Copies admin cells from the source sheet Admin_ns. Version 6 used a different layout, so
        /// cells are mapped by address. Versions 7 and 8 map each cell to the same address. The L cells
        /// are copied only for the IXTEREN template. A missing sheet returns false without a message.
        /// </summary>
        private bool ImportSettings()
        {
            bool bSuccess = true;
            bool ixterenTemplate = _mainHelper.IsIXTERENTemplate;
            this._mainHelper.WB.Application.StatusBar = Properties.Resources.Import_msgStatusProgramSettings;

            // Found by tab name here, unlike the calendar sheet, which is found by code name.
            Worksheet oSourceWS = this.ewaImport.GetWorksheetByName("Admin_ns");
            if (oSourceWS == null)
                return false;

            // Keys are target cells on the admin sheet, values are source cells; for version 6,
            // target B8 takes source E5.
            Dictionary<string, string> dicRanges = new Dictionary<string, string>(20);
            if (this.sourceVersion == 6) {
                // from V6
                dicRanges.Add("B4", "B4");
                dicRanges.Add("B5", "B5");
                dicRanges.Add("B6", "B6");
                dicRanges.Add("B8", "E5");
                dicRanges.Add("B9", "E7");
                dicRanges.Add("B12", "E8");
                dicRanges.Add("B13", "E4");

                if (ixterenTemplate) {
                    dicRanges.Add("L4", "H4");
                    dicRanges.Add("L5", "H5");
                    dicRanges.Add("L6", "H6");
                    dicRanges.Add("L7", "H7");
                    dicRanges.Add("L8", "H8");
                    dicRanges.Add("L9", "H9");
                    dicRanges.Add("L10", "H10");
                    dicRanges.Add("L11", "H11");
                    dicRanges.Add("L14", "H14");
                    dicRanges.Add("L15", "H15");
                    dicRanges.Add("L16", "H16");
                    dicRanges.Add("L18", "H18");
                    dicRanges.Add("L19", "H19");
                    dicRanges.Add("L20", "H20");
                    dicRanges.Add("L21", "H21");
                }
            }
            // Versions 7 and 8 also carry B10 to B15 and L22 to L28.
            if (this.sourceVersion >= 7) {
                // V7
                dicRanges.Add("B4", "B4");
                dicRanges.Add("B5", "B5");
                dicRanges.Add("B6", "B6");
                dicRanges.Add("B8", "B8");
                dicRanges.Add("B9", "B9");
                dicRanges.Add("B10", "B10");
                dicRanges.Add("B11", "B11");
                dicRanges.Add("B12", "B12");
                dicRanges.Add("B13", "B13");
                dicRanges.Add("B14", "B14");
                dicRanges.Add("B15", "B15");

                if (ixterenTemplate) {
                    dicRanges.Add("L4", "L4");
                    dicRanges.Add("L5", "L5");
                    dicRanges.Add("L6", "L6");
                    dicRanges.Add("L7", "L7");
                    dicRanges.Add("L8", "L8");
                    dicRanges.Add("L9", "L9");
                    dicRanges.Add("L10", "L10");
                    dicRanges.Add("L11", "L11");
                    dicRanges.Add("L14", "L14");
                    dicRanges.Add("L15", "L15");
                    dicRanges.Add("L16", "L16");
                    dicRanges.Add("L18", "L18");
                    dicRanges.Add("L19", "L19");
                    dicRanges.Add("L20", "L20");
                    dicRanges.Add("L21", "L21");
                    dicRanges.Add("L22", "L22");
                    dicRanges.Add("L23", "L23");
                    dicRanges.Add("L24", "L24");
                    dicRanges.Add("L25", "L25");
                    dicRanges.Add("L26", "L26");
                    dicRanges.Add("L28", "L28");
                }
            }

            try {
                // After all cells are written, the admin settings are reloaded from the sheet so
                // they match the imported values.
                foreach (KeyValuePair<string, string> oPair in dicRanges) {
                    // For version 6, B4 is turned into a string, null giving a string too, and
                    // passed through StringTools.EncryptMessage before it is stored; every other
                    // cell is copied as is.
                    if (this.sourceVersion == 6 && oPair.Key == "B4") {
                        string sWert = StringTools.EncryptMessage(StringTools.NullStringToString(oSourceWS.get_Range(oPair.Value).Value), "ENCRYPTION_KEY_PLACEHOLDER");
                        this._mainHelper.EWSAdmin.GetCell(oPair.Key).Value = sWert;
                    }
                    else {
                        this._mainHelper.EWSAdmin.GetCell(oPair.Key).Value = oSourceWS.get_Range(oPair.Value).Value;
                    }
                }
                //reload settings
                this._mainHelper.MyAdminSettings.LoadSettings(this._mainHelper.EWSAdmin);
            }
            catch (Exception ex) {
                // A failure here stops StartImport before absences are recalculated, and no finish
                // message is shown.
                bSuccess = false;
                //hide please wait
                WinTools.ShowPleaseWaitDialog(false, string.Empty, null);
                WinTools.DisplayErrorMsg(ex);
            }
            finally {
                oSourceWS = null;
            }

            return bSuccess;
        }
    }
}
