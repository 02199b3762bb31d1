/*
 * Builds yearly absence overviews in Excel from one employee row of the calendar sheet, either for
 * the selected employee or for every visible employee row. MainCreateCalendar365 collects the rows
 * and the export options, refreshes the absences and calls CreateCalendar365 once per employee.
 * Each sheet gets its styles (DefineStyles365), column widths, a title, one month table per month
 * (CreateMonthTable365), the copied absence cells (FillCalendar365OneMonth), a statistics block
 * (MakeStatistikCalendar365) and a print layout (MakePageSetupCalendar365). With MakeFile set,
 * each employee gets a workbook saved as its own .xlsx file; otherwise all employees become sheets
 * of one new workbook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using EvviMex.OfficeTools.Excel;
using System.Windows.Forms;
using EvviMex;
using System.IO;
using Calendar365 = LeavePlanner.Properties.Resources;




namespace LeavePlanner
{

    /// <summary>
    /// Holds the export options that the frmCalendar365 dialog works with. All calendar data, dates
    /// and the template type come from the MainHelper passed to the constructor.
    /// </summary>
    public class ExportHelper
    {

        /// <summary>
        /// Source of the calendar sheet, the Excel application, the calendar dates, the actions and
        /// the admin settings used by every method here.
        /// </summary>
        private MainHelper _mainHelper;
        /// <summary>
        /// When true, screen updating stays on while a single overview is built.
        /// </summary>
        bool bDevelop = false;
        /// <summary>
        /// When true, CreateCalendar365 stops filling months and returns before the statistics and
        /// the page setup.
        /// </summary>
        bool bCancel = false;
        public ExportHelper(MainHelper mainHelper)
        {
            _mainHelper = mainHelper;
        }
        /// <summary>
        /// True writes one file per employee into ExportPath. False appends one sheet per employee
        /// to a single new workbook. The value is read after the options dialog closes.
        /// </summary>
        public bool MakeFile { get; set; }
        /// <summary>
        /// When true and the personal-number field exists, the number is added in brackets to the
        /// sheet name and to the file name.
        /// </summary>
        public bool WithPersonalNr { get; set; }
        /// <summary>
        /// Preset to the default export folder before the options dialog opens, and read back
        /// afterwards as the folder for the files.
        /// </summary>
        public string ExportPath { get; set; }
        public MainHelper MyMainHelper { get { return _mainHelper; } }


        #region Calendar365
        /// <summary>
        /// Erstellung einer Jahresübersicht für alle Mitarbeiter, die nicht versteckt sind.
        /// Diese Exportvariante kann für jeden Mitarbeiter eine eigene Excel-Datei erstellen.
        /// Als Dateiname wird "Jahr Nachname Vorname.xlsx" verwendet. Existiert diese Datei bereits, wird diese überschrieben.
        /// Auch die Verwendung des Personal-Nr wird unterstützt.
        /// Wenn allEmp = false ist, wird nur die Jahresübersicht des aktuell ausgewählten Mitarbeiters in einer neuen Excel-Arbeitsmappe erstellt.
        /// </summary>
        /// <param name="allEmp"></param>
        /// <returns></returns>
        public bool MainCreateCalendar365(bool allEmp)
        {

            // Receives the overview sheets. It stays null until a workbook is added. In MakeFile
            // mode it is replaced by a new workbook for each employee.
            Workbook wbNew = null;
            String sVornameNachname;
            String sNachnameVorname = String.Empty;
            String sPersonalNr = String.Empty;
            // Column numbers of the named name fields on the calendar sheet, used with each
            // employee row number to read the names.
            int iColStartFirstname = _mainHelper.EWSKalender.GetRangeByName("field_Firstname", true).Column;
            int iColStartLastname = _mainHelper.EWSKalender.GetRangeByName("field_Lastname", true).Column;
            // Admin setting that adds a calendar-week row to every month table and moves the month
            // rows down by one.
            bool withKW=_mainHelper.MyAdminSettings.YearOverviewWithKW;

            
            int iRowEmp;
            // Each SetSpeedMode below is paired with a RestoreOldMode, including on the paths that
            // leave the employee loop with break.
            ApplicationControl AppCtrl = new ApplicationControl(_mainHelper.EWA.WB.Application);
            // Set to false only when saving a file fails. It decides whether the final prompt to
            // open the folder is shown.
            bool bSuccess = true;
            try
            {
                // Single-employee path: it builds the overview of the selected row in a new
                // workbook and never writes a file.
                if (!allEmp)
                {
                    // Stops when no employee row is selected; the selected cell's row is taken as
                    // the employee row.
                    if (!_mainHelper.IsUserSelected(true)) return false;
                    iRowEmp = _mainHelper.EWA.GetSelectedRange().Row;
                    // First name before last name for the title. Trim removes the leading space
                    // when the first name cell is empty.
                    sVornameNachname = _mainHelper.EWSKalender.GetCellValue<String>(iRowEmp, iColStartFirstname) + " " + _mainHelper.EWSKalender.GetCellValue<String>(iRowEmp, iColStartLastname);
                    sVornameNachname = sVornameNachname.Trim();
                    // Only Yes continues; No and Cancel both end the method with false.
                    if (MessageBox.Show(String.Format(Calendar365.msgCalendar365_AskForOneUser, sVornameNachname),
                        Calendar365.titCalendar365, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return false;
                    }
                    // Last name before first name, used for the sheet name (and the file name in
                    // the all-employees path).
                    sNachnameVorname = _mainHelper.EWSKalender.GetCellValue<String>(iRowEmp, iColStartLastname) + " " + _mainHelper.EWSKalender.GetCellValue<String>(iRowEmp, iColStartFirstname);
                    sNachnameVorname = sNachnameVorname.Trim();

                    AppCtrl.SetSpeedMode(true, true, false);
                    if (bDevelop) AppCtrl.Application.ScreenUpdating = true;


                    // Abwesenheiten aktualisieren:
                    _mainHelper.UpdateAbwesenheitenInRow(iRowEmp);

                    // Arbeitsmappe erstellen
                    wbNew = _mainHelper.EWA.WB.Application.Workbooks.Add();

                    // bNewSheet false makes CreateCalendar365 reuse the first sheet of the new
                    // workbook and delete any others. sPersonalNr is still empty here, so the
                    // sheet name carries no number.
                    CreateCalendar365(wbNew, false, iRowEmp, sVornameNachname, sPersonalNr, sNachnameVorname, withKW);

                    AppCtrl.RestoreOldMode();
                }
                else
                {
                    // Exporting all employees needs the admin check to pass.
                    if (!_mainHelper.CheckIsCalendarAdmin()) return false;

                    // Eine Liste erstellen mit den Zeilen, die nicht versteckt sind.
                    List<int> al = new List<int>(200);
                    // The loop starts at the second row of the employee range, so the range's
                    // first row is never exported. Hidden rows (for example, filtered out) are
                    // skipped, and the sheet row numbers of the rest are kept.
                    Range rEmpAll = _mainHelper.GetEmpDataRange(true);
                    for (int i = 2; i <= rEmpAll.Rows.Count; i++)
                    {
                        if (!((object)(rEmpAll.Rows[i] as Range).Hidden).ToBoolean())
                        {
                            al.Add((rEmpAll.Rows[i] as Range).Row);
                        }
                    }
                    // Default target is the workbook's folder plus the subfolder name from the
                    // resources. It is put in ExportPath so the dialog starts with it.
                    String Target = _mainHelper.WB.Path.PathAddBackslashEx() + Calendar365.frmCalendar365_SubFolder;
                    ExportPath = Target;
                    // The dialog gets the number of visible employees and this instance. Target is
                    // reread from ExportPath after OK because the folder may have been changed
                    // there.
                    Forms.frmCalendar365 frm = new Forms.frmCalendar365(al.Count, this);
                    if (frm.ShowDialog() != DialogResult.OK) return false;

                    // Wurde eine andere Export-Pfad vorgegeben....
                    Target = ExportPath;
                    // Stays 0 unless the personal number is wanted. The per-employee check below
                    // relies on that.
                    int iColStartPersNo = 0;
                    if (WithPersonalNr)
                    {
                        iColStartPersNo = _mainHelper.EWSKalender.GetRangeByName("field_PersNo", true).Column;
                    }

                    // Year of the first calendar date; it becomes the prefix of every file name.
                    string sYear = _mainHelper.GetFirstCalendarDate().Year.ToString();

                    // Abwesenheiten aktualisieren:
                    AppCtrl.SetSpeedMode(false, true, false);
                    // With the auto filter off, all absences are refreshed in one call. With a
                    // filter active, only the visible rows collected above are refreshed, one by
                    // one.
                    if (_mainHelper.CheckIsAutoFilterOff(false))
                    {
                        _mainHelper.UpdateAbwesenheiten();
                    }
                    else
                    {
                        for (int i = 0; i < al.Count; i++)
                        {
                            _mainHelper.UpdateAbwesenheitenInRow(al[i]);
                        }
                    }
                    AppCtrl.RestoreOldMode();
                    // Shared-workbook mode creates the workbook once. Each employee sheet is then
                    // appended after its existing sheets.
                    if (!MakeFile)
                    {
                        AppCtrl.SetSpeedMode(false, true, true);
                        // Arbeitsmappe erstellen
                        wbNew = _mainHelper.EWA.WB.Application.Workbooks.Add();

                        AppCtrl.RestoreOldMode();
                    }
                    // Schleife zum Ausführen der Aktion für alle Mitarbeiter
                    EvviMex.WinTools.ShowPleaseWaitDialog(true, Calendar365.msgPleaseWait, null, _mainHelper.ExcelRectangle);
                    for (int jj = 0; jj < al.Count; jj++)
                    {
                        iRowEmp = al[jj];
                        sVornameNachname = _mainHelper.EWSKalender.GetCellValue<String>(iRowEmp, iColStartFirstname) + " " + _mainHelper.EWSKalender.GetCellValue<String>(iRowEmp, iColStartLastname);
                        sVornameNachname = sVornameNachname.Trim();
                        sNachnameVorname = _mainHelper.EWSKalender.GetCellValue<String>(iRowEmp, iColStartLastname) + " " + _mainHelper.EWSKalender.GetCellValue<String>(iRowEmp, iColStartFirstname);
                        sNachnameVorname = sNachnameVorname.Trim();
                        // Progress in the status bar, e.g. the third of 20 employees passes 3 and
                        // 20 into the resource format.
                        _mainHelper.EWA.WB.Application.StatusBar = String.Format(Calendar365.msgCalendar365_CreateOverviewForEmployee, jj + 1, al.Count);


                        AppCtrl.SetSpeedMode(true, true, true);
                        // File mode starts a fresh workbook for every employee.
                        if (MakeFile)
                        {
                            // Arbeitsmappe erstellen
                            wbNew = _mainHelper.EWA.WB.Application.Workbooks.Add();
                        }

                        // The number is read only when the option is on and the field column was
                        // found. Otherwise it is reset so a previous employee's number is not
                        // reused.
                        if (WithPersonalNr && iColStartPersNo > 0)
                        {
                            sPersonalNr = _mainHelper.EWSKalender.GetCellValue<String>(iRowEmp, iColStartPersNo);
                        }
                        else
                        {
                            sPersonalNr = String.Empty;
                        }

                        
                        // !MakeFile makes CreateCalendar365 append a new sheet in shared mode. In
                        // file mode it reuses the first sheet of the fresh workbook.
                        CreateCalendar365(wbNew, !MakeFile, al[jj], sVornameNachname, sPersonalNr, sNachnameVorname, withKW);

                        if (MakeFile)
                        {

                            string Filename;
                            // Default Dateiname ist Nachname Vorname.xlsx
                            if (sPersonalNr != String.Empty)
                            {
                                Filename = sNachnameVorname + " (" + sPersonalNr + ").xlsx";
                            }
                            else
                            {
                                Filename = sNachnameVorname + ".xlsx";

                            }
                            // Hier den Dateinamen noch anpassen:
                            sVornameNachname = sYear + " " + Filename.RemoveInvalidCharsInFilename();
                            Filename = Path.Combine(Target, sVornameNachname);
                            // Paths starting with "http" (case-insensitive) skip the existence
                            // check and the deletion; only other paths have an existing file
                            // deleted so SaveAs can write it.
                            if (!Filename.StartsWith("http", StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (Filename.FileExistsEx())
                                {
                                    // If the old file cannot be deleted, the wait dialog is
                                    // closed, the error is shown, the speed mode is restored and
                                    // the loop ends. Remaining employees are not exported.
                                    if (!Filename.DeleteFile())
                                    {
                                        WinTools.ShowPleaseWaitDialog(false);
                                        MessageBox.Show(String.Format(Calendar365.msgErrorCreateFile, Filename),
                                          Calendar365.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        AppCtrl.RestoreOldMode();
                                        break;
                                    }
                                }
                            }


                            // Datei speichern
                            try
                            {
                                // Saves as an .xlsx workbook without adding it to the recent-files
                                // list, then closes it without saving again.
                                wbNew.SaveAs(Filename, XlFileFormat.xlOpenXMLWorkbook, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing);
                                wbNew.Close(false, Type.Missing, Type.Missing);
                            }
                            catch (Exception)
                            {
                                WinTools.ShowPleaseWaitDialog(false);
                                // A failed save marks the run as unsuccessful, shows the target
                                // folder in the message and stops the loop.
                                bSuccess = false;

                                MessageBox.Show(String.Format(Calendar365.msgErrorSaveCalendar365, Target),
                                    String.Format(Calendar365.titErrorSaveCalendar365, sVornameNachname),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                AppCtrl.RestoreOldMode();
                                break;
                            }
                            
                        }
                        AppCtrl.RestoreOldMode();
                    }
                    // In shared mode the new workbook's first sheet was there before the employee
                    // sheets were appended after it. It is deleted with alerts off, so Excel asks
                    // for no confirmation.
                    if (!MakeFile)
                    {
                        _mainHelper.EWA.WB.Application.DisplayAlerts = false;
                        (wbNew.Worksheets[1] as Worksheet).Delete();
                        _mainHelper.EWA.WB.Application.DisplayAlerts = true;
                    }
                    _mainHelper.EWA.WB.Application.StatusBar = String.Empty;
                    WinTools.ShowPleaseWaitDialog(false);

                    // Shared mode only reports that the overviews exist. File mode offers to open
                    // the folder only if every save succeeded.
                    if (allEmp)
                    {
                        if (!MakeFile)
                        {
                            MessageBox.Show(Calendar365.msgCalendar365_OverviewsCreated, Calendar365.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // Soll der Speicherort der Dateien geöffnet werden?
                            if (bSuccess)
                            {
                                if (MessageBox.Show(Calendar365.msgCalendar365_FileOverviewsCreated, Calendar365.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                {
                                    WinTools.OpenWindowsExplorer(Target);
                                }
                            }
                        }
                    }
                }
                // Applies to both paths and uses the current MakeFile value. File mode
                // re-registers workbook events via AddWorkbookEvents(false) and returns false;
                // every other normal end returns true.
                if (MakeFile)
                {
                    _mainHelper.AddWorkbookEvents(false);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // RestoreOldMode is not called here. Events, automatic calculation and screen
                // updating are switched back on directly before the error is shown, and the method
                // returns true.
                WinTools.ShowPleaseWaitDialog(false);

                _mainHelper.EWA.WB.Application.EnableEvents = true;
                _mainHelper.EWA.WB.Application.Calculation = XlCalculation.xlCalculationAutomatic;
                _mainHelper.EWA.WB.Application.ScreenUpdating = true;

                ex.DisplayErrorMsg();
                return true;
            }

        }

        /// <summary>
        /// Diese Methode erstellt in wb eine neue Tabelle, erstellt die Monatsvorlagen und trägt aus der Zeile userRow
        /// die Abwesenheiten für die aktuelle Periode ein.
        /// Falls bNewSheet = false, werden alle weiteren Tabellen gelöscht und die erste Tabelle verwendet.
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="bNewSheet"></param>
        /// <param name="userRow"></param>
        /// <param name="sVornameNachname"></param>
        /// <param name="sPersonalNr"></param>
        /// <param name="sNameVorname"></param>
        public void CreateCalendar365(Workbook wb, bool bNewSheet, int userRow, String sVornameNachname, String sPersonalNr, String sNameVorname, bool withKW=false)
        {

            // Errors are shown and swallowed here, so the caller's employee loop continues with
            // the next employee.
            try
            {
                Worksheet wsTarget;
                String sSheetName = sNameVorname;
                // Sheet name is "last first", plus " (number)" when a personal number is given,
                // cleaned of characters Excel forbids in sheet names.
                if (!String.IsNullOrWhiteSpace(sPersonalNr)) sSheetName += " (" + sPersonalNr + ")";
                sSheetName = ExcelBase.RemoveInvalidSheetnameCharacters(sSheetName);
                if (bNewSheet)
                {
                    // Neues Datenblatt nach dem letzten einfügen
                    wsTarget = wb.Worksheets.Add(Type.Missing, wb.Worksheets[wb.Worksheets.Count]) as Worksheet;

                    // Excel rejects duplicate sheet names and names longer than 31 characters. The
                    // exception is ignored and the sheet keeps its default name.
                    try { wsTarget.Name = sSheetName; }
                    catch { }
                }
                else
                {
                    // Alle weiteren Datenblätter löschen
                    for (int i = wb.Worksheets.Count; i > 1; i--)
                    {
                        wb.Application.DisplayAlerts = false;
                        (wb.Worksheets[i] as Worksheet).Delete();
                    }

                    wb.Application.DisplayAlerts = true;
                    wsTarget = wb.Worksheets[1] as Worksheet;
                    try { wsTarget.Name = sSheetName; }
                    catch { }
                }





                // Styles must exist before any cell below is given one by name.
                DefineStyles365(wb, withKW);
                // B3 is the layout anchor. Column A becomes a narrow separator, the title goes two
                // rows up at B1, and month tables start at row 3.
                Range rPosCal = wsTarget.Cells[3, 2] as Range;
                PrepareColumnWidth365(rPosCal);

                // Titelzeile erstellen
                MakeTitleRowCalendar365(rPosCal.Offset[-2, 0], sVornameNachname);

                DateTime StartDate = _mainHelper.GetFirstCalendarDate();
                DateTime LastDate = _mainHelper.GetLastCalendarDate(StartDate);


                // If the period does not start on the first of a month, it covers 13 calendar
                // months: a partial first month, eleven full months and a partial last month.
                // Example: a start on the 15th of April yields tables from April to the April of
                // the next year.
                DateTime MonthEntry = new DateTime(StartDate.Year, StartDate.Month, 1);
                int iCount = 12;
                if (StartDate.Day != 1) iCount = 13;

                // The int value of the template type is used throughout as the number of
                // calendar-sheet columns per day.
                int iTemplateType = (int)_mainHelper.MyTemplateType;

                String sMonthHeaderStyleName;
                // Only a period starting on January 1 stays within one year, so only then is the
                // month name shown without the year.
                if (StartDate.Day == 1 && StartDate.Month == 1)
                {
                    sMonthHeaderStyleName = "DV365MonthHeader";
                }
                else
                {
                    sMonthHeaderStyleName = "DV365MonthHeaderWithYear";
                }
                

                   
                // Monatsüberschriften und Monatsvorlage erstellen
                int iUpShiftRow=2;
                // iOffSetRow is the block height per month: header, day row, absence row and a
                // spacer. iUpShiftRow is the distance from the header to the absence row. The
                // calendar-week row adds one to each.
                int iOffSetRow=4;
                if(withKW)
                {
                    iOffSetRow++;
                    iUpShiftRow++;
                }
                for (int jj = 1; jj <= iCount; jj++)
                {
                    if (bCancel) break;

                    // Header row of month jj, e.g. without calendar weeks month 3 starts at row 3
                    // + 2·4 = 11.
                    rPosCal = wsTarget.Cells[3 + (jj - 1) * iOffSetRow, 2] as Range;
                    CreateMonthTable365(rPosCal, MonthEntry, sMonthHeaderStyleName, withKW);


                    // Eintragen:
                    int iCol1, iCol2, iCol4;
                    if (iCount == 13)
                    {
                        if (jj == 1 || jj == 13)
                        {
                            if (jj == 1)
                            {
                                // Partial first month: the source runs from StartDate to the month
                                // end, and the target starts at that day's position. Example:
                                // start on the 15th of a 30-day month with 2 columns per day gives
                                // addDay 15 and iCol2 = iCol1 + 31 (16 days, 32 columns). iCol4 =
                                // 2 + 14·2 = 30, the column of day 15 in the month table.
                                iCol1 = _mainHelper.GetColNrByDate(StartDate);
                                int addDay = ((StartDate.LastDayOfMonth() - StartDate).Days);
                                iCol2 = iCol1 + addDay * iTemplateType;
                                if (iTemplateType == 2) iCol2++;
                                iCol4 = 2 + (StartDate - MonthEntry).Days * iTemplateType;
                            }
                            else
                            {
                                iCol2 = _mainHelper.GetColNrByDate(LastDate);
                                int addDay = (LastDate - LastDate.FirstDayOfMonth()).Days;
                                iCol1 = iCol2 - addDay * iTemplateType;
                                // For the last partial month the source range runs from the first
                                // of the month up to LastDate. iCol2 is then widened by
                                // iTemplateType - 1 columns to cover the rest of the last day.
                                if (iTemplateType > 1) iCol2 += iTemplateType - 1;
                                iCol4 = 2;
                            }

                        }
                        else
                        {
                            // Full month: 31 days with 2 columns per day give iCol2 = iCol1 + 61,
                            // i.e. 62 columns. With 1 column per day it is iCol1 + 30.
                            iCol1 = _mainHelper.GetColNrByDate(MonthEntry);
                            int addDay = (MonthEntry.LastDayOfMonth()-MonthEntry).Days;
                            iCol2 = iCol1 + addDay * iTemplateType;
                            if (iTemplateType == 2) iCol2++;
                            iCol4 = 2;
                        }
                    }
                    else
                    {
                        iCol1 = _mainHelper.GetColNrByDate(MonthEntry);
                        int addDay = (MonthEntry.LastDayOfMonth() - MonthEntry).Days;
                        iCol2 = iCol1 + addDay * iTemplateType;
                        if (iTemplateType == 2) iCol2++;
                        iCol4 = 2;
                    }

                    // One row of the employee on the calendar sheet. The target is made exactly as
                    // wide (iCol5 − iCol4 = iCol2 − iCol1) on the month's absence row.
                    Range rSource = _mainHelper.EWSKalender.GetRange(userRow, iCol1, userRow, iCol2);
                    int iCol5 = iCol4 + (iCol2 - iCol1);

                    Range rTarget = wsTarget.Range[wsTarget.Cells[rPosCal.Row + iUpShiftRow, iCol4], wsTarget.Cells[rPosCal.Row + iUpShiftRow, iCol5]];
                    if (!bCancel) FillCalendar365OneMonth(rSource, rTarget);

                    // Advances to the first day of the next month for the next table.
                    MonthEntry = MonthEntry.AddMonths(1);

                }
                if (bCancel) return;
                // Statistik erstellen
                if (iCount == 12)
                {
                    // rPosCal still points at the last month's header. Example without calendar
                    // weeks: 12 months put the last header at row 47 and the statistics at row 53;
                    // 13 months put the last header at row 51 and the statistics at row 56.
                    rPosCal = rPosCal.Offset[iOffSetRow+2, 0];
                }
                else
                {

                    rPosCal = rPosCal.Offset[iOffSetRow+1, 0];
                }

                // The returned last used row becomes the bottom of the print area.
                int lastRow = MakeStatistikCalendar365(rPosCal, userRow);


                // Seite einrichten
                int printRangeCol2 = 31 * iTemplateType + 2;


                MakePageSetupCalendar365(wsTarget, lastRow, printRangeCol2);

            }
            catch (Exception ex)
            {
                ex.DisplayErrorMsg();
            }
        }


        private void MakeTitleRowCalendar365(Range rPos, String empName)
        {
            // Writes the period and the employee name, in the resource's format, into the title
            // cell.
            String sCalPeriode = _mainHelper.GetCalendarPeriode();
            rPos.Value = String.Format(Calendar365.Calendar365_MainTitle, sCalPeriode, empName);
            rPos.Style = "DV365Title";
        }

        private void PrepareColumnWidth365(Range rStartPos)
        {
            double dbWidth;
            // Four-halves templates use a slightly narrower width. Every template sets 34 days'
            // worth of columns starting at the anchor column.
            if (_mainHelper.MyTemplateType == TemplateType.ttFourHalfs)
            {
                dbWidth = 2.1;
            }
            else
            {
                dbWidth = 2.14;
            }

            int iTemplatTypeFactor = (int)_mainHelper.MyTemplateType;
            // The factor multiplies the column count, e.g. 2 columns per day set 68 columns from
            // column B onward.
            rStartPos.Resize[1, 34 * iTemplatTypeFactor].EntireColumn.ColumnWidth = dbWidth;

            // Leere Trennspalte für Monatsübergreifenden Block
            (rStartPos.Offset[0, -1].Columns[1] as Range).ColumnWidth = 0.42;
        }
        
        
        
        private void MakePageSetupCalendar365(Worksheet ws, int printRangeRow2, int printRangeCol2)
        {


            // PrintCommunication is off while the page properties are set and switched back on at
            // the end, which makes Excel apply them together.
            ws.Application.ActiveWindow.DisplayGridlines = false;
            ws.Application.PrintCommunication = false;


            XlPageOrientation ot;
            double dbLeftMargin; ;
            double dbRightMargin;
            double dbTopMargin; ;
            double dbBottonMargin;
            int iZoom;

            // Four-halves templates print portrait; other templates print landscape with tighter
            // margins.
            if (_mainHelper.MyTemplateType == TemplateType.ttFourHalfs)
            {
                ot = XlPageOrientation.xlPortrait;
                dbLeftMargin = ws.Application.CentimetersToPoints(2.3);
                dbRightMargin = ws.Application.CentimetersToPoints(1.0);
                dbTopMargin = ws.Application.CentimetersToPoints(1.5);
                dbBottonMargin = ws.Application.CentimetersToPoints(1.2);
                
                iZoom = 100;

            }
            else
            {
                ot = XlPageOrientation.xlLandscape;
                dbLeftMargin = ws.Application.CentimetersToPoints(1.7);
                dbRightMargin = ws.Application.CentimetersToPoints(1.1);
                dbTopMargin = ws.Application.CentimetersToPoints(1.2);
                dbBottonMargin = ws.Application.CentimetersToPoints(1.2);
                if (_mainHelper.MyAdminSettings.YearOverviewWithSaldo)
                {
                    // More than 12 actions with the balance block select 80 instead of 83. Zoom is
                    // later set to false, so the 1×1 page fitting decides the final scale.
                    if (_mainHelper.MyActions.Count > 12)
                    {
                        iZoom = 80;
                    }
                    else
                    {
                        iZoom = 83;
                    }
                }
                else
                {
                    iZoom = 83;
                }
                
            }


            ws.PageSetup.Orientation = ot;

            ws.PageSetup.LeftMargin = dbLeftMargin;
            ws.PageSetup.RightMargin = dbRightMargin;
            ws.PageSetup.TopMargin = dbTopMargin;
            ws.PageSetup.BottomMargin = dbBottonMargin;
            ws.PageSetup.FooterMargin = ws.Application.CentimetersToPoints(0.9);
            ws.PageSetup.HeaderMargin = ws.Application.CentimetersToPoints(0.9);
            ws.PageSetup.Zoom = iZoom;
            ws.PageSetup.ScaleWithDocHeaderFooter = true;
            ws.PageSetup.AlignMarginsHeaderFooter = true;
            // Print area runs from A1 to the column and the last row passed in by
            // CreateCalendar365.
            ws.PageSetup.PrintArea = "A1:" + ExcelBase.ColumnToChar(printRangeCol2) + printRangeRow2.ToString();
            // Zoom false makes Excel use FitToPagesTall and FitToPagesWide, so the overview prints
            // on a single page.
            ws.PageSetup.Zoom = false;
            ws.PageSetup.FitToPagesTall = 1;
            ws.PageSetup.FitToPagesWide = 1;

            ws.Application.PrintCommunication = true;
        }
        
        /// <summary>
        /// Styles are looked up by name and overwritten if they already exist, so repeated calls on
        /// the same workbook give the same formatting. Changing "Normal" affects every cell based
        /// on it.
        /// </summary>
        private void DefineStyles365(Workbook wb, bool withKW=false)
        {

            // Calendar Styles
            Style s = GetOrCreateStyle(wb, "Normal");
            s.Font.Size = LPConst.DefaultfontSize365;
            s.Font.Name = "Arial";
            s.Font.Bold = false;
            s.Borders.ColorIndex = XlColorIndex.xlColorIndexNone;



            s = GetOrCreateStyle(wb, "DV365MonthHeader");
            s.Font.Size = 9;
            s.Font.Name = "Arial";
            s.Font.Bold = true;
            // "MMMM" shows the month name of the date written into the header cell; the other
            // header style also shows the year.
            s.NumberFormat = "MMMM";
            s.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            if (withKW) { 
                s.Interior.Color = LPConst.color365_BGMonth;
            }
            else
            {
                s.Interior.Color = 13027014;
            }


            s = GetOrCreateStyle(wb, "DV365MonthHeaderWithYear");
            s.Font.Size = 9;
            s.Font.Name = "Arial";
            s.Font.Bold = true;
            s.NumberFormat = "MMMM yyyy";
            s.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            if (withKW)
            {
                s.Interior.Color = LPConst.color365_BGMonth;
            }
            else
            {
                s.Interior.Color = 13027014;
            }

            s = GetOrCreateStyle(wb, "DV365Day");
            s.Font.Size = 9;
            s.Font.Name = "Arial";
            s.Font.Bold = false;
            // Day cells hold full dates; the "D" format shows only the day number.
            s.NumberFormat = "D";
            s.Interior.Color = LPConst.color365_BGDay;
            s.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            // Border indexes 1 to 4 are cast to XlBordersIndex and get thin continuous lines.
            for (int jj = 1; jj <= 4; jj++)
            {
                s.Borders[(XlBordersIndex)jj].LineStyle = XlLineStyle.xlContinuous;
                s.Borders[(XlBordersIndex)jj].Weight = XlBorderWeight.xlThin;
            }

            s = GetOrCreateStyle(wb, "DV365Title");
            s.Font.Size = LPConst.TitleFontSize365;
            s.Font.Name = "Arial";
            s.Font.Bold = true;

            s = GetOrCreateStyle(wb, "DV365Statistic");
            s.Font.Size = LPConst.StatisticTitleFontSize365;
            s.Font.Name = "Arial";
            s.Font.Bold = true;

            s = GetOrCreateStyle(wb, "DV365KW");
            s.Font.Size = 9;
            s.Font.Name = "Arial";
            s.Font.Bold = true;
            s.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            for (int jj = 1; jj <= 4; jj++)
            {
                s.Borders[(XlBordersIndex)jj].LineStyle = XlLineStyle.xlContinuous;
                s.Borders[(XlBordersIndex)jj].Weight = XlBorderWeight.xlThin;
            }
            s = null;
        }
        /// <summary>
        /// Any exception from the style lookup, such as a missing name, leads to a new style with
        /// that name.
        /// </summary>
        private Style GetOrCreateStyle(Workbook wb, String styleName)
        {
            try
            {
                return wb.Styles[styleName];
            }
            catch
            {
                return wb.Styles.Add(styleName);
            }
        }

        /// <summary>
        /// Erstellt eine Monatstabelle beginnend von rStartPos. Die oberste Zeile von rStartPos enthält den Monatsnamen, die folgende Zeile die Tage des aktuellen Monats.
        /// Die Formatierung geht bis zum Monatsende.
        /// </summary>
        /// <param name="rStartPos"></param>
        private void CreateMonthTable365(Range rStartPos, DateTime firstDateInMonth, String headerStyle = "", bool withKW=false)
        {
            // The header row, an optional calendar-week row, the day row and the absence row are
            // built downward from rStartPos.
            Worksheet ws = rStartPos.Worksheet;
            int startCol = rStartPos.Column;
            int startRow = rStartPos.Row;
            int iMaxDays = firstDateInMonth.LastDayOfMonth().Day;
            int iEndCol;
            int iTemplateType = (int)_mainHelper.MyTemplateType;

            // Four-halves tables use one column per day. Other templates use (days − 1)·type + 1
            // columns beyond the start, e.g. 31 days with 2 columns per day end 61 columns after
            // the start.
            if (_mainHelper.MyTemplateType == TemplateType.ttFourHalfs)
            {
                iEndCol = startCol + iMaxDays - 1;
            }
            else
            {
                iEndCol = startCol + (iMaxDays - 1) * iTemplateType + 1;
            }


            (ws.Cells[startRow, startCol+14*iTemplateType]as Range).Value=firstDateInMonth;
            ws.Range[ws.Cells[startRow, startCol+14*iTemplateType], ws.Cells[startRow, startCol+27*iTemplateType]].Merge();			

            Range r = ws.Range[ws.Cells[startRow, startCol], ws.Cells[startRow, iEndCol]];
            if (String.IsNullOrEmpty(headerStyle))
            {
                r.Style = "DV365MonthHeader";
            }
            else
            {
                r.Style = headerStyle;
            }
            r.BorderAround2(XlLineStyle.xlContinuous, XlBorderWeight.xlThin);
            startRow++;
            // The calendar-week row, when present, sits between the header and the day row.
            if (withKW) startRow++;

            int iNextStartCol = startCol;

            // Calendar-sheet column of the first day. A value of 0 or less is treated as not
            // found, which happens when the month starts before the period.
            int iColNrInCalendarTemplate=_mainHelper.GetColNrByDate(firstDateInMonth);

            ws.Range[ws.Cells[startRow, startCol], ws.Cells[startRow, iEndCol]].Style = "DV365Day";
            DateTime dbCurrDate;
            for (int i = 1; i <= iMaxDays; i++)
            {
                // Two columns per day are merged into one day cell; otherwise a single cell is
                // used.
                if (iTemplateType == 2)
                {
                    r = ws.Range[ws.Cells[startRow, iNextStartCol], ws.Cells[startRow, iNextStartCol + 1]];
                    r.Merge();
                }
                else
                {
                    r = ws.Cells[startRow, iNextStartCol] as Range;
                }
                dbCurrDate = firstDateInMonth.AddDays(i-1); 
                r.Value = dbCurrDate;
                // A day is colored as free when its calendar column is free. For two columns per
                // day, the second half is checked too, so a free half colors the whole day.
                if(_mainHelper.IsFreeDay(dbCurrDate, iColNrInCalendarTemplate))
                {
                    r.Interior.Color = LPConst.color_FormatConditionFeiertag;
                }
                else if(iTemplateType == 2)
                {
                    if (_mainHelper.IsFreeDay(dbCurrDate, iColNrInCalendarTemplate+1))
                    {
                        r.Interior.Color = LPConst.color_FormatConditionFeiertag;
                    }
                }
                iNextStartCol += iTemplateType;
                // A found column is advanced by one day's width. Otherwise the next day is looked
                // up again until the period starts.
                if (iColNrInCalendarTemplate>0)
                {
                    iColNrInCalendarTemplate += iTemplateType;
                }
                else
                {
                    iColNrInCalendarTemplate = _mainHelper.GetColNrByDate(dbCurrDate.AddDays(1));
                }
                
            }

            // KW eintragen
            if (withKW)
            {
                startRow--;
                iNextStartCol = startCol;
                
                r = ws.Range[ws.Cells[startRow, startCol], ws.Cells[startRow, iEndCol]];
                r.Style = "DV365KW";


                while (iNextStartCol <= iEndCol)
                {
                    r = ws.Cells[startRow, iNextStartCol] as Range;
                    // Excel's WEEKNUM with return type 21 gives the ISO week number of the date in
                    // the day row below.
                    r.FormulaR1C1 = "=WEEKNUM(R[1]C,21)";

                    int iWeekNum = EvviMex.DVConvert.ToInt(r.Value);

                    DateTime dbDayInWeek = r.Offset[1, 0].Value;
                    // DayOfWeek maps Sunday to 0; it is changed to 7 so Monday is 1, and iAdd
                    // counts the days left until Sunday.
                    int weekday = (int)dbDayInWeek.DayOfWeek;
                    if (weekday == 0) weekday = 7;
                    int iAdd = 7 - weekday;
                    
                    // Example: a month starting on a Thursday with 2 columns per day gives iAdd 3
                    // and a span of 3·2 + 1 columns beyond the start (Thursday to Sunday). Each
                    // span is cut at the month's end, and the next span starts on the Monday.
                    int iSwapEndCol = iNextStartCol + iAdd * iTemplateType;
                    if (iTemplateType > 1) iSwapEndCol++;
                    if (iSwapEndCol>iEndCol)iSwapEndCol=iEndCol;

                  
                 

                    Range rangeKW = ws.Range[ws.Cells[startRow, iNextStartCol], ws.Cells[startRow, iSwapEndCol]];

                    // Merging keeps the upper-left cell, which holds the formula. Even and odd
                    // weeks get alternating colors.
                    rangeKW.Merge();
                    if (iWeekNum % 2 == 0)
                    {
                        rangeKW.Interior.Color = LPConst.color365_BGKW2;
                    }
                    else
                    {
                        rangeKW.Interior.Color = LPConst.color365_BGKW1;
                    }
                    iNextStartCol = iSwapEndCol + 1;
                }
                startRow++;
            }
            // Moves to the absence row that FillCalendar365OneMonth fills; this matches
            // iUpShiftRow in CreateCalendar365.
            startRow++;
            r = ws.Range[ws.Cells[startRow, startCol], ws.Cells[startRow, iEndCol]];
            
            
            if (iTemplateType > 1)
            {
                // Hairlines separate the halves of a day. The loop draws thin left edges every
                // iTemplateType columns from the third column on, marking each day boundary up to
                // the right end of the last day.
                r.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
                r.Borders[XlBordersIndex.xlInsideVertical].Weight = XlBorderWeight.xlHairline;


                for (int i = 2; i <= iMaxDays * iTemplateType; i += iTemplateType)
                {
                    r.Offset[0, i].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                    r.Offset[0, i].Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlThin;
                }
            }
            else
            {
                r.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
                r.Borders[XlBordersIndex.xlInsideVertical].Weight = XlBorderWeight.xlThin;
            }
            

            r.BorderAround2(XlLineStyle.xlContinuous, XlBorderWeight.xlThin);
        }

        /// <summary>
        /// Kopiert die Abwesenheiten eines Monats aus rSource nach rTarget. Von der Quelle werden nur die Felder kopiert, die ausgefüllt sind.
        /// </summary>
        /// <param name="rSource"></param>
        /// <param name="rTarget"></param>
        public void FillCalendar365OneMonth(Range rSource, Range rTarget)
        {
            // Source and target are single rows, so the row index stays 1 and only the column
            // varies.
            int iColNr = 1;
            
            Range rSCell =null;
            try
            {
                // SpecialCells throws when the range has no comments. The null result then skips
                // all comment copying.
                rSCell = rSource.SpecialCells(XlCellType.xlCellTypeComments);
            }
            catch
            {
                rSCell = null;
            }

            int iMaxCol = rSource.Columns.Count;

            Range rCell = null;
            for (int jj = 1; jj <= iMaxCol; jj++)
            {
                rCell = rSource.Cells[iColNr, jj] as Range;
                // Only filled cells overwrite the target value and font color, so empty source
                // cells leave the target untouched.
                if (rCell.Value != null)
                {
                    (rTarget.Cells[iColNr, jj] as Range).Value = rCell.Value;
                    (rTarget.Cells[iColNr, jj] as Range).Font.Color = rCell.Font.Color;
                }

                // The fill color is copied only when the source cell has a fill. Cells without
                // fill keep the target's formatting.
                if (((object)rCell.Interior.ColorIndex).ToInt() != XlColorIndex.xlColorIndexNone.ToInt())
                {
                    (rTarget.Cells[iColNr, jj] as Range).Interior.Color = rCell.Interior.Color;
                }
                if (rSCell != null)
                {
                    String s = string.Empty;
                    try
                    {
                        // Cells without a comment, or a target that already has one, throw here;
                        // the exception is ignored and the column is skipped for comments only.
                        s = rCell.Comment.Text();
                        (rTarget.Cells[iColNr, jj]as Range).AddComment(s);
                    }
                    catch
                    {
                    }

                }
                    

            }
        }
        

        /// <summary>
        /// Erstellt die Statistikübersicht für die Jahresübersicht im Kalender. Rückgabewert ist der Zeilenindex, der als Endzeile gilt.
        /// </summary>
        /// <param name="rStartPos"></param>
        /// <returns></returns>
        private int MakeStatistikCalendar365(Range rStartPos, int iMitarbeiterRow)
        {
            int iEndRow;

            Worksheet ws = rStartPos.Worksheet;
            Range r = null;
            // First statistics column of the calendar sheet. Action i reads its value from this
            // column + i, counting empty actions too, so columns follow the action index.
            int iColUrlaubTitle = _mainHelper.GetStatisticSumDataRange(true).Column;
            int iActionCount = _mainHelper.MyActions.Count(x => !x.IsEmpty());

            int i;
            // Pro Aktion benötigt man 2 Spalten
            // Spalten pro Aktion
            int iVCount, iFreeCol, iEndCol;
            // Boxes per row and column spacing: four-halves templates use 3 boxes 11 columns
            // apart; others use 6 boxes 10 columns apart (columns 2, 12, 22, …).
            if (_mainHelper.MyTemplateType == TemplateType.ttFourHalfs)
            {
                iVCount = 3;
                iFreeCol = 11;
                iEndCol = 11;
            }
            else
            {
                iVCount = 6;
                iFreeCol = 10;
                iEndCol = 20;
               
            }


            
            // The creation-date title goes in the row above the first box.
            rStartPos.Offset[-1, 0].Value = String.Format(Calendar365.titCaleandar365_OverviewCreatedAt, DateTime.Today.ToShortDateString());
            rStartPos.Offset[-1, 0].Style = "DV365Statistic";


            int iStartRow = rStartPos.Row;
            iEndRow = iStartRow;


            int iStartCol = rStartPos.Column;
            int vCount = 0;
            for (i = 0; i < _mainHelper.MyActions.Count; i++)
            {
                if (!_mainHelper.MyActions[i].IsEmpty())
                {

                    // Only non-empty actions take a slot. After iVCount boxes the next box wraps
                    // to the start of the next row.
                    iStartCol = rStartPos.Column + vCount * iFreeCol;
                    r = ws.Range[ws.Cells[iStartRow, iStartCol], ws.Cells[iStartRow, iStartCol + 1]];
                    r.Merge();


                    r.Value = _mainHelper.EWSKalender.GetCell(iMitarbeiterRow, iColUrlaubTitle + i).Value;
                    r.Interior.Color = _mainHelper.MyActions[i].BGColor;
                    r.Font.Color = _mainHelper.MyActions[i].FGColor;
                    r.BorderAround2(XlLineStyle.xlContinuous, XlBorderWeight.xlThin);

                    r.Offset[0, 2].Value = _mainHelper.MyActions[i].Description;
                    // Remembers the row of the last placed box. With no non-empty actions it stays
                    // at the start row.
                    iEndRow = iStartRow;
                    vCount++;
                    if (vCount >= iVCount)
                    {
                        vCount = 0;
                        iStartRow++;
                    }
                }
            }


            // Jahressaldo-Block erstellen
            if (_mainHelper.MyAdminSettings.YearOverviewWithSaldo)
            {
                // Balance block: a 5-point spacer row, then three boxes on the following row.
                iStartRow = iEndRow;

                iStartRow++;
                (ws.Rows[iStartRow, Type.Missing] as Range).RowHeight = 5;
                iStartRow++;

                // rStartPos is a single cell, so Count is 1 and the block starts at column 2.
                iStartCol = rStartPos.Count + 1;
                // The three values come from the first statistics column and the columns 2 and 3
                // after it; the column in between is not shown.
                iColUrlaubTitle = _mainHelper.GetFirstStatCol();
                List<String> aDescript = new List<string>();
                aDescript.Add(Calendar365.msgCalendar365_CreditPreviousYear);
                aDescript.Add(String.Format(Calendar365.msgCalendar365_CreditBeginningOfYear, _mainHelper.GetFirstCalendarDate().ToShortDateString()));
                aDescript.Add(String.Format(Calendar365.msgCalendar365_CreditEndOfYear, _mainHelper.GetLastCalendarDate().ToShortDateString()));

                for (i = 0; i < 3; i++)
                {
                    r = ws.Range[ws.Cells[iStartRow, iStartCol], ws.Cells[iStartRow, iStartCol + 1]];
                    r.Merge();

                    switch (i)
                    {
                        case 0:
                            r.Value = _mainHelper.EWSKalender.GetCell(iMitarbeiterRow, iColUrlaubTitle).Value;
                            break;
                        case 1:
                            r.Value = _mainHelper.EWSKalender.GetCell(iMitarbeiterRow, iColUrlaubTitle + 2).Value;
                            break;
                        case 2:
                            r.Value = _mainHelper.EWSKalender.GetCell(iMitarbeiterRow, iColUrlaubTitle + 3).Value;
                            break;
                    }



                    // All three balance boxes use the colors of the first action.
                    r.Interior.Color = _mainHelper.MyActions[0].BGColor;
                    r.Font.Color = _mainHelper.MyActions[0].FGColor;
                    r.BorderAround2(XlLineStyle.xlContinuous, XlBorderWeight.xlThin);

                    r.Offset[0, 2].Value = aDescript[i];

                    // The boxes are spaced iEndCol columns apart (11 or 20).
                    iStartCol += iEndCol;
                }
                iEndRow = iStartRow;
            }
            // The last row used by the boxes; CreateCalendar365 uses it as the bottom of the print
            // area.
            return iEndRow;
        }
        #endregion
    }
}
