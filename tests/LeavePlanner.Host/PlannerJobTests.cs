/*
 * Drives ribbon jobs of the add-in in a live host through the step script of Run, where each step
 * is a click, a typed value, a pressed button, a selection, a file choice or a dialog. The tests
 * then check the workbook, ribbon text, files and messages left behind. HostJobTests works without
 * a planner: start, template, developer tools and logging. PlannerJobTests works on a planner its
 * base class opens, often after LoginAsAdmin. Where a job needs rows, it adds two test employees
 * with debug mode switched on just around that command.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Enterprise.Tests.LeavePlannerHost
{
    /// <summary>
    /// The jobs that need no planner: start, template, logging.
    /// </summary>
    public class HostJobTests : HostTestBase
    {
        public HostJobTests(HostFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void StartCopiesTheDefaultSettingsAndHidesThePlannerTab()
        {
            // The first answer of "ribbon" is a text of the visible tabs and groups, such as
            // "tabDevelop: grpDebug", and the asserts search it as plain text.
            string ribbon = Run("ribbon")[0];

            // Starting the host alone must have placed Settings.xml in the settings subfolder
            // under the config folder.
            Assert.True(File.Exists(Path.Combine(Fixture.ConfigFolder, "EvviMex", "LeavePlanner", "Settings.xml")));
            Assert.Contains("tabDevelop: grpDebug", ribbon);
            Assert.DoesNotContain("tabDVLeavePlanner", ribbon);
            Assert.DoesNotContain("cmdCreateNewTemplate", ribbon);
        }

        [Fact]
        public void CreateTemplateBuildsACalendarFromTheBaseWorkbook()
        {
            string file = Path.Combine(Fixture.ConfigFolder, "Vorlage_A12.xltx");
            DebugMode(true);
            // Twelve legend entries are asked for, and the "file" step names where the template is
            // saved.
            Run("click cmdCreateNewTemplate", "type cboCountLegend 12", "press cmdOk", "file " + file);
            DebugMode(false);

            string text = File.ReadAllText(file);
            Assert.Contains("<prop n=\"dvTemplateType\" type=\"4\" t=\"String\" v=\"LeavePlanner\" />", text);
            Assert.Contains("codeName=\"Sheet_Admin\"", text);
            // The template's title carries the year after the current one.
            Assert.Contains("v=\"Absenzkalender " + (System.DateTime.Today.Year + 1) + "\"", text);
        }

        [Fact]
        public void AboutDialogSwitchesTheDeveloperTools()
        {
            DebugMode(true);
            string on = Run("ribbon")[0];
            DebugMode(false);

            Assert.Contains("cmdCreateNewTemplate", on);
            // The second read comes after debug mode is off and must no longer list the template
            // command.
            Assert.DoesNotContain("cmdCreateNewTemplate", Run("ribbon")[0]);
        }

        [Fact]
        public void LoggingOnWritesTheLogFileAndOffStopsIt()
        {
            string log = Path.Combine(Fixture.ConfigFolder, "EvviMex", "LeavePlanner", "Log.log");
            // The off click is still written to the log, so its action entry is there after
            // logging stops.
            Run("click cmdLoggingOn", "click cmdLoggingOff");

            Assert.Contains("Action: cmdLoggingOff", File.ReadAllText(log));
        }

        [Fact]
        public void SettingsFolderAndLogFileOpenOnTheDesktop()
        {
            string folder = Path.Combine(Fixture.ConfigFolder, "EvviMex", "LeavePlanner");
            DebugMode(true);
            // Opened returns the path the job hands to the desktop. A trailing slash on the folder
            // is trimmed before comparing.
            string settings = Opened("click cmdOpenSettingsFolder");
            DebugMode(false);

            Assert.Equal(folder, settings.TrimEnd('/'));
            // The log file is opened while logging is on, and logging is switched off again within
            // the same call.
            Assert.Equal(Path.Combine(folder, "Log.log"), Opened("click cmdLoggingOn", "click cmdOpenLogfile", "click cmdLoggingOff"));
        }
    }

    /// <summary>
    /// The jobs on a new planner, each from a click as the example gives it.
    /// </summary>
    public class PlannerJobTests : PlannerTestBase
    {
        public PlannerJobTests(HostFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void NewPlannerFromTheTemplateShowsThePlannerTabWithoutAValidLicence()
        {
            // StartAnswers holds the answers given while the planner opened. The first is the
            // licence dialog, and the third states how many employees the licence allows.
            Assert.StartsWith("LeavePlanner_Calendar_A12", Planner.Name);
            Assert.StartsWith("frmLZ3", StartAnswers[0]);
            Assert.Contains("die Lizenz erlaubt -1", StartAnswers[2]);
            Assert.Contains("tabDVLeavePlanner: grpAllgemein", Run("ribbon")[0]);
        }

        [Fact]
        public void NonAdminStartLeavesTheCalendarProtectedWithoutFormattingRights()
        {
            // No login happens here, so the protection seen is that of a non-admin start.
            Assert.True(Calendar.ProtectContents);
            Assert.False(Calendar.Protection.AllowFormattingCells);
            Assert.False(Calendar.Protection.AllowFormattingColumns);
            Assert.False(Calendar.Protection.AllowFormattingRows);
        }

        [Fact]
        public void AddUserIsRefusedWithoutALicence()
        {
            // Message returns the text of the message the steps raise. Row 11 is the first
            // employee row.
            Assert.Contains("gültige Lizenz", Message("select Kalender!A11", "click cmdAddUser"));
        }

        [Fact]
        public void AbsencesAreMarkedAndClearedOnlyWithALicence()
        {
            AddTestEmployees();
            LoginAsAdmin();

            // Columns P and Q lie left of the first day column AE, so marking there is refused as
            // outside the employee's days. Inside the days, the licence refuses instead.
            Assert.Contains("ausserhalb der Kalendertage der Mitarbeiter", Message("select Kalender!P11:Q11", "click cmdAction1"));
            Assert.Contains("gültige Lizenz", Message("select Kalender!AE11:AF11", "click cmdAction2"));
            Assert.Contains("gültige Lizenz", Message("click cmdActionClear"));
        }

        [Fact]
        public void TestEmployeesWithAbsencesAndTheirStatistic()
        {
            AddTestEmployees();
            Run("click spbUpdateStatistic__btn");

            // After the update, the first employee row has a last name, its first day cell has a
            // pattern set, and the statistic columns R to AC sum above zero, with empty cells
            // counted as 0.
            Assert.NotEqual(string.Empty, Calendar.Range["C11"].Text);
            Assert.NotEqual(-4142, (int)Calendar.Range["AE11"].Interior.Pattern);
            Assert.True(Calendar.Range["R11:AC11"].Cells.Cast<Microsoft.Office.Interop.Excel.Range>().Sum(c => Convert.ToDouble((object)c.Value2 ?? 0.0)) > 0);
        }

        [Fact]
        public void SelectionGuardKeepsAUserInTheirOwnRow()
        {
            AddTestEmployees();
            // Writing the current user name into the login column of row 11 makes that row the
            // user's own. The guard then pulls a selection in row 12 back to AE11.
            Calendar.Cells[11, Calendar.Range["field_Login"].Column].Value2 = Environment.UserName;

            Run("select Kalender!AE11", "select Kalender!AE12");

            Assert.Equal("$AE$11", ((Microsoft.Office.Interop.Excel.Range)Host.App.Selection).get_Address());
        }

        [Fact]
        public void DeleteUserAsksForEmployeeRows()
        {
            LoginAsAdmin();

            // No employees are added here, so the message names row 10 as the end, one above the
            // first employee row.
            Assert.Contains("Bitte Mitarbeiter zwischen Zeile 11 und 10 markieren", Message("select Kalender!A11", "click cmdDeleteUser"));
        }

        [Fact]
        public void SeriesOfAbsencesNeedEmployees()
        {
            LoginAsAdmin();

            Assert.Contains("noch keine Mitarbeiter", Message("click cmdCreateSerieAbsence"));
        }

        [Fact]
        public void LegendDialogRenamesAnAbsenceKindAndItsButton()
        {
            LoginAsAdmin();
            // The typed name renames the first absence kind. It must land in a document property
            // and in the label of the first action button.
            Run("click grpAbsence__btn", "type dgvActions[0,2] Urlaub", "press cmdOk");

            Assert.Equal("Urlaub", (string)Planner.CustomDocumentProperties["dvIcon1M"].Value);
            Assert.Equal("Urlaub", Control("cmdAction1").Label);
        }

        [Fact]
        public void HolidayAssistantMarksTheHolidays()
        {
            LoginAsAdmin();
            // Only New Year's Day is ticked. Row 5 is the holiday row, and its first day cell gets
            // "F".
            Run("click cmdHolidayAssistant", "type chk1Januar true", "press cmdOk");

            Assert.Equal("F", Calendar.Range["AE5"].Text);
        }

        [Fact]
        public void OptionsHideTheCalendarWeekRow()
        {
            LoginAsAdmin();
            Run("click cmdOptions", "type chkShowKWRow false", "press cmdOk");

            // Row 6 is the calendar week row, and the option hides the whole row.
            Assert.True((bool)Calendar.Range["A6"].EntireRow.Hidden);
        }

        [Fact]
        public void WeekendDaysAreHiddenAndShownAgain()
        {
            // the first day is in AE (column 31); its Saturday follows
            DateTime first = DateTime.FromOADate(Convert.ToDouble(Calendar.Range["AE9"].Value2));
            // Counts days to the first Saturday. A Wednesday start (3) gives (6 − 3 + 7) % 7 = 3,
            // so column 34. A Saturday start gives 0, so column 31.
            int saturday = 31 + (6 - (int)first.DayOfWeek + 7) % 7;
            bool Hidden(int column) => (bool)((Microsoft.Office.Interop.Excel.Range)Calendar.Cells[1, column]).EntireColumn.Hidden;
            Run("click cmdHideSaSo", "type optSaHide true", "type optSoHide true", "press cmdOk");

            // The weekend one week later is checked: its Saturday and Sunday are hidden, and the
            // following Monday is shown.
            Assert.True(Hidden(saturday + 7));
            Assert.True(Hidden(saturday + 8));
            Assert.False(Hidden(saturday + 9));
            Run("click cmdShowAllDays");
            Assert.False(Hidden(saturday + 7));
        }

        [Fact]
        public void CalendarWeekAndHolidayRowsToggle()
        {
            Run("click cmdShowHideKWRow", "click cmdShowHideHolidayRow");

            // Each toggle runs once, and rows 5 and 6 must both end hidden.
            Assert.True((bool)Calendar.Range["A5:A6"].EntireRow.Hidden);
        }

        [Fact]
        public void CommentOnTheSelectedCellIsWrittenShownAdjustedAndDeleted()
        {
            LoginAsAdmin();
            // The comment goes on AE11, the first day of the first employee row.
            Run("select Kalender!AE11", "click cmdEditComment", "type txtComment Arzt", "press cmdOk");

            Assert.Equal("Arzt", Calendar.Range["AE11"].Comment.Text());
            // cell holds the range, so its Left and Width are read again at the assert, after
            // adjusting.
            var cell = Calendar.Range["AE11"];
            Run("click cmdAdjustAllComments", "click cmdShowHideAllComments");
            // The display mode is read between the two toggles. The first toggle shows comments
            // fully, and the second goes back to indicators only.
            var shown = Host.App.DisplayCommentIndicator;
            Run("click cmdShowHideAllComments");
            Assert.Equal(Microsoft.Office.Interop.Excel.XlCommentDisplayMode.xlCommentAndIndicator, shown);
            Assert.Equal(Microsoft.Office.Interop.Excel.XlCommentDisplayMode.xlCommentIndicatorOnly, Host.App.DisplayCommentIndicator);
            // Adjusting puts each comment 8 points to the right of its cell's right edge.
            Assert.Equal(Convert.ToSingle(cell.Left) + Convert.ToSingle(cell.Width) + 8f, cell.Comment.Shape.Left);
            Run("click cmdDeleteComment");
            Assert.Null(Calendar.Range["AE11"].Comment);
        }

        [Fact]
        public void ViewsAndFrozenHeaderRows()
        {
            // FreezePanes is read before the toggle, so the assert shows a flip whatever the start
            // state.
            bool frozen = Host.App.ActiveWindow.FreezePanes;
            Run("click cmdViewPagebreak", "click cmdFixHeaderRowsOnOff");

            Assert.Equal(Microsoft.Office.Interop.Excel.XlWindowView.xlPageBreakPreview, Host.App.ActiveWindow.View);
            Assert.NotEqual(frozen, Host.App.ActiveWindow.FreezePanes);
        }

        [Fact]
        public void GoToTodayTellsWhenTodayIsOutsideTheCalendar()
        {
            Assert.Contains("ausserhalb des Kalenders", Message("click cmdGotoToday"));
        }

        [Fact]
        public void ColumnWidthOfTheDays()
        {
            // A width of 2 applies to the day columns from AE onward. AD, the last column before
            // the days, keeps its width.
            Run("select Kalender!AE11", "click cmdChangeColumnWidths", "type txtInput 2", "press cmdOk");

            Assert.NotEqual(Calendar.Range["AD1"].ColumnWidth, Calendar.Range["AE1"].ColumnWidth);
        }

        [Fact]
        public void AutoFilterWithoutSavedSettingsAndOnOff()
        {
            // The start mode is read first because the command toggles.
            bool on = Calendar.AutoFilterMode;

            Assert.Contains("keine Filtereinstellungen", Message("click cmdApplyAutoFilterSettings"));
            Run("click cmdAutoFilterOnOff");
            Assert.NotEqual(on, Calendar.AutoFilterMode);
        }

        [Fact]
        public void MailMergeSourceNamesTheCalendarData()
        {
            Run("click cmdPrepareForMailMerge", "press OK");

            Assert.NotNull(Planner.Names.Item("KalenderDaten"));
        }

        [Fact]
        public void RepairRangeNamesFindsNoFaults()
        {
            LoginAsAdmin();

            Assert.Contains("keine Fehler", Message("click cmdRepairRangeNames"));
        }

        [Fact]
        public void PrepareForNextYearSavesACopyAndMovesTheCalendar()
        {
            // The copy is named for two years after the current one, the year the planner moves
            // to.
            string copy = Path.Combine(Fixture.ConfigFolder, "Planer " + (DateTime.Today.Year + 2) + ".xltx");
            LoginAsAdmin();

            Run("click cmdPrepareForNextYear", "press cmdOk", "file " + copy, "press cmdOk");

            Assert.True(File.Exists(copy));
            // A7 holds the calendar title, which must now carry the new year.
            Assert.Equal("Absenzkalender " + (DateTime.Today.Year + 2), Calendar.Range["A7"].Text);
        }

        [Fact]
        public void AdminPasswordChangeIsStoredEncrypted()
        {
            LoginAsAdmin();
            Run("click cmdChangePassword", "type txt0 <default-admin-password>", "type txt1 Neu-1", "type txt2 Neu-1", "press cmdOk");

            // B4 of the admin sheet holds the stored password. It must be filled and must differ
            // from the typed text.
            string stored = Admin.Range["B4"].Text;
            Assert.NotEqual(string.Empty, stored);
            Assert.NotEqual("Neu-1", stored);
        }

        [Fact]
        public void LicenceAndFileInfoDialogs()
        {
            // Each dialog's answer starts with its form name, and cancel or OK closes it again.
            Assert.StartsWith("frmLZ3", Run("click cmdShowLZ", "dialog", "press btnCancel")[0]);
            Assert.StartsWith("frmFileInfo", Run("click cmdAboutPlannerFile", "dialog", "press cmdOk")[0]);
        }

        [Fact]
        public void LanguageSwitch()
        {
            // The thread's UI culture is saved and put back after both clicks, so the language
            // switch does not carry into later tests on this thread.
            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            Run("click cmdEnglish");
            // Read right after the English click, before the auto click changes the setting.
            string english = LeavePlanner.MyGlobals.Instance.UILanguage;
            Run("click cmdLanguageAuto");
            System.Threading.Thread.CurrentThread.CurrentUICulture = culture;

            Assert.Equal("en", english);
            Assert.True(LeavePlanner.MyGlobals.Instance.AutoLanguage);
        }

        [Fact]
        public void ResourceRowsNeedAResourceRow()
        {
            LoginAsAdmin();

            Assert.Contains("nicht in einer Ressourcenzeile", Message("click cmdAddResourceplanningRows"));
        }

        [Fact]
        public void CalendarSheetAsPdf()
        {
            string pdf = Path.Combine(Path.GetTempPath(), Planner.Name + " Kalender.pdf");
            // File.Delete does nothing when the file is missing. Deleting first stops a file from
            // an earlier run from passing the test.
            File.Delete(pdf);
            Run("click cmdSaveAsPDF");

            // A PDF begins with "%PDF", so the start of the text shows that the job wrote one.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
        }

        [Fact]
        public void SpecialStatisticCountsTheChosenPeriod()
        {
            AddTestEmployees();
            // The period is January of Year, typed as year-month-day.
            Run("click cmdUpdateStatisticSpecial", "type dtStartDate " + Year + "-01-01", "type dtEndDate " + Year + "-01-31", "press cmdOk");

            Assert.True(Calendar.Range["R11:AC11"].Cells.Cast<Microsoft.Office.Interop.Excel.Range>().Sum(c => Convert.ToDouble((object)c.Value2 ?? 0.0)) > 0);
        }

        [Fact]
        public void AllLegendsAreDeleted()
        {
            LoginAsAdmin();
            // The cell is read before the job, to show it held a mark that the deletion then
            // clears.
            string before = Calendar.Range["AE13"].Text;
            Run("click cmdDeleteAllLegends", "press Yes");

            Assert.Equal("F", before);
            Assert.Equal(string.Empty, Calendar.Range["AE13"].Text);
        }

        [Fact]
        public void Calendar365WritesOneWorkbookPerEmployee()
        {
            // A unique folder keeps files from earlier runs out of the count.
            string folder = Path.Combine(Fixture.ConfigFolder, "Jahresübersichten-" + Guid.NewGuid().ToString("N"));
            AddTestEmployees();
            LoginAsAdmin();
            Run("click cmdMakeCalendar365ForVisibleUsers", "type optFile true", "type txtExportFolder " + folder, "press cmdOk", "press No");

            // Two test employees must give two workbooks whose names start with the year and a
            // space.
            Assert.Equal(2, Directory.GetFiles(folder, Year + " *.xlsx").Length);
        }

        [Fact]
        public void PlannerTabComesBackAfterThe365Overview()
        {
            AddTestEmployees();
            LoginAsAdmin();
            // With the sheet option, the overview opens as its own workbook. "close" shuts it, and
            // the planner must be active again.
            Run("click cmdMakeCalendar365ForVisibleUsers", "type optSheet true", "press cmdOk", "press OK");
            string overview = Run("ribbon")[0];
            Run("close");

            Assert.DoesNotContain("tabDVLeavePlanner", overview);
            Assert.Equal(Planner, Host.App.ActiveWorkbook);
            Assert.Contains("tabDVLeavePlanner", Run("ribbon")[0]);
        }

        [Fact]
        public void PrintingPutsTheLicenceFooterOnTheCalendar()
        {
            // "print" answers with a text starting "printed". The footer is checked after
            // printing.
            Assert.StartsWith("printed", Run("print")[0]);
            Assert.StartsWith("&8Nicht lizenziert:", (string)Calendar.PageSetup.RightFooter);
        }

        [Fact]
        public void EmployeeColumnsAreShownAndHidden()
        {
            LoginAsAdmin();
            // Column B is checked as shown first, so its hiding is the dialog's doing. Unticking
            // "Team" hides B and leaves C shown.
            bool shownAtStart = !(bool)Calendar.Range["B1"].EntireColumn.Hidden;
            Run("click cmdShowHideEmpColumns", "type clbColumns Team=false", "press cmdOk");

            Assert.True(shownAtStart);
            Assert.True((bool)Calendar.Range["B1"].EntireColumn.Hidden);
            Assert.False((bool)Calendar.Range["C1"].EntireColumn.Hidden);
        }

        [Fact]
        public void LegendIsInsertedBelowTheEmployeesAndHiddenOrShown()
        {
            LoginAsAdmin();
            // AH12 is too close to the employee rows and is refused. AH20 is accepted and receives
            // the mark.
            string tooHigh = Message("select Kalender!AH12", "click cmdInsertLegend");
            Run("select Kalender!AH20", "click cmdInsertLegend", "click cmdShowHideLegend");

            Assert.Contains("zwei Zeilen unter dem letzten Mitarbeiter", tooHigh);
            Assert.Equal("F", Calendar.Range["AH20"].Text);
            // The first toggle hides the row of the legend already in AE13, and the second shows
            // it again.
            Assert.True((bool)Calendar.Range["AE13"].EntireRow.Hidden);
            Run("click cmdShowHideLegend");
            Assert.False((bool)Calendar.Range["AE13"].EntireRow.Hidden);
        }

        [Fact]
        public void SundayBorderIsDrawnAfterEachSunday()
        {
            Run("click cmdSetSundayBorder");

            // the thick line follows each Sunday of the dates row (row 9, first day in AE = column 31)
            DateTime first = DateTime.FromOADate(Convert.ToDouble(Calendar.Range["AE9"].Value2));
            // Counts days to the first Sunday. A Wednesday start gives (7 − 3) % 7 = 4, so column
            // 35. A Sunday start gives 31. The next Sunday, seven columns on, must carry the
            // expected weight, and the Saturday before it must not.
            int sunday = 31 + (7 - (int)first.DayOfWeek) % 7;
            Assert.Equal(-4138, (int)((Microsoft.Office.Interop.Excel.Range)Calendar.Cells[9, sunday + 7]).Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].Weight);
            Assert.NotEqual(-4138, (int)((Microsoft.Office.Interop.Excel.Range)Calendar.Cells[9, sunday + 6]).Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].Weight);
        }

        [Fact]
        public void AutoFilterSettingsAreSavedAppliedAndDeleted()
        {
            AddTestEmployees();
            // The command toggles, so it is clicked only when the filter is off.
            if (!Calendar.AutoFilterMode)
                Run("click cmdAutoFilterOnOff");
            string lastname = Calendar.Range["C11"].Text;
            // Filtering the last-name column on row 11's name hides row 12, the other employee.
            Calendar.AutoFilter.Range.AutoFilter(3, lastname);
            Run("click sbnSaveAutoFilterSettings__btn", "click cmdClearAutoFilter");
            // Row 12 is read after clearing to show the clear worked. Applying the saved settings
            // must then hide it again.
            bool hiddenAfterClear = (bool)Calendar.Range["A12"].EntireRow.Hidden;
            Run("click cmdApplyAutoFilterSettings");

            Assert.True(File.Exists(LeavePlanner.MyGlobals.Instance.AutoFilterFilename));
            Assert.False(hiddenAfterClear);
            Assert.True((bool)Calendar.Range["A12"].EntireRow.Hidden);
            Run("click cmdDeleteAutoFilterSettings");
            Assert.False(File.Exists(LeavePlanner.MyGlobals.Instance.AutoFilterFilename));
        }

        [Fact]
        public void SeriesOfAbsencesForAnEmployeeNeedALicence()
        {
            AddTestEmployees();
            LoginAsAdmin();

            // AE20 is below the two employee rows, so the job asks for a row between 11 and 12.
            Assert.Contains("zwischen Zeile 11 und 12", Message("select Kalender!AE20", "click cmdCreateSerieAbsence"));
            // From AE11 the steps go through the series dialog. The licence refusal is looked for
            // among all the answers rather than at a fixed place.
            var weekly = Run("select Kalender!AE11", "click cmdCreateSerieAbsence", "press cmdOk", "dialog", "press OK", "press cmdCancel");
            Assert.Contains(weekly, a => a.Contains("gültige Lizenz"));
        }

        [Fact]
        public void HelpOpensTheHelpFileBesideTheAddIn()
        {
            Assert.Equal(Path.Combine(global::EvviMex.DVFile.GetExePath(), "Help.txt"), Opened("click cmdHelp"));
        }

        [Fact]
        public void MondayBorderOfAPlannerWithTwoCellsADayIsThick()
        {
            // B24 makes a planner with two cells a day. It becomes the active workbook and is
            // closed after the weights are read.
            Run("click cmdCreateNewPlanner_B24", "press btnCancel", "press OK");
            var twoCells = Host.App.ActiveWorkbook;
            var sheet = (Microsoft.Office.Interop.Excel.Worksheet)twoCells.Worksheets["Kalender"];
            Run("click cmdSetMondayBorder");
            // the first day's morning is AQ (column 43): a Monday's afternoon half gets the line
            DateTime first = DateTime.FromOADate(Convert.ToDouble(sheet.Range["AQ9"].Value2));
            // Finds Monday's afternoon cell. A Wednesday start gives (8 − 3) % 7 = 5 days on, so
            // 44 + 10 = column 54, with its morning in 53. A Monday start gives 44.
            int afternoon = 44 + 2 * ((8 - (int)first.DayOfWeek) % 7);
            var right = Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight;
            int thick = (int)((Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, afternoon]).Borders[right].Weight;
            int morning = (int)((Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, afternoon - 1]).Borders[right].Weight;
            Run("close " + twoCells.Name);

            Assert.Equal(4, thick);
            Assert.NotEqual(4, morning);
        }

        [Fact]
        public void StatisticColumnsAreHidden()
        {
            LoginAsAdmin();
            Run("click cmdShowHideStatColumns", "type clbColumns Saldo=false", "press cmdOk");

            // Unticking "Saldo" hides column Q, while P beside it stays shown.
            Assert.True((bool)Calendar.Range["Q1"].EntireColumn.Hidden);
            Assert.False((bool)Calendar.Range["P1"].EntireColumn.Hidden);
        }

        [Fact]
        public void StatisticUntilTodayBeforeTheCalendarKeepsTheColumnAfterTheTotals()
        {
            AddTestEmployees();
            // AD lies between the last statistic column and the first day. The "x" written there
            // must survive the update.
            Calendar.Range["AD11"].Value2 = "x";
            Run("click cmdUpdateStatisticStartToNow");

            // The last statistic cell of row 11 must read zero after counting up to today.
            Assert.Equal(0.0, Convert.ToDouble((object)Calendar.Range["AC11"].Value2));
            Assert.Equal("x", Calendar.Range["AD11"].Text);
        }

        [Fact]
        public void PrintPreparationNeedsALicence()
        {
            Assert.Contains("gültige Lizenz", Message("click cmdPrepareForPrint"));
        }

        [Fact]
        public void ResourcePlanningWritesTheInitialIntoEachAbsence()
        {
            AddTestEmployees();
            LoginAsAdmin();
            // AE to OF spans columns 31 to 396, which is 366 day cells of row 11.
            var row = Calendar.Range["AE11:OF11"].Cells.Cast<Microsoft.Office.Interop.Excel.Range>().ToList();
            // Cells whose interior colour is not 16777215 count as filled.
            var filled = row.Where(c => (int)c.Interior.Color != 16777215).ToList();
            bool textBefore = filled.All(c => c.Text != string.Empty);
            // the warning on initials of more than one letter is answered "go on"
            Run("click cmdPrepareCalendarForResourceplanning", "press Yes", "press No");

            Assert.NotEmpty(filled);
            // Before the job, at least one filled cell had no text. Afterwards, every one must
            // have text.
            Assert.False(textBefore);
            Assert.All(filled, c => Assert.NotEqual(string.Empty, c.Text));
        }

        /// <summary>
        /// Adds two employees who start on the first day. Debug mode is on only for this command,
        /// and the final press answers the closing message.
        /// </summary>
        private void AddTestEmployees()
        {
            DebugMode(true);
            Run("click cmdAddTestEmployees", "type numCountUser 2", "type chkStartOnFirstDay true", "press cmdOk", "press OK");
            DebugMode(false);
        }
    }
}
