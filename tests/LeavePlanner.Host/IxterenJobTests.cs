/*
 * Runs the IXTEREN features of the planner add-in in the shared Excel host, scripting ribbon
 * clicks and dialog input as command lines. The constructor turns debug mode on and creates an
 * IXTEREN template in the config folder. It opens a planner from the template, answering the
 * licence dialogs, adds two test employees, and turns debug mode off again. Dispose closes the
 * planner after each test. The SFTP tests point the export at SshdFixture's server and look for
 * the uploaded file in its remote folder; the other tests read back hidden columns, hidden rows,
 * widths and sheet values.
 */
using System;
using System.IO;
using System.Linq;
using Enterprise.Tests.DorraTra;
using Xunit;
using XL = Microsoft.Office.Interop.Excel;

namespace Enterprise.Tests.LeavePlannerHost
{
    /// <summary>
    /// The IXTEREN jobs on a planner made from an IXTEREN template (with two test employees);
    /// the SAP export goes by SFTP to a local sshd.
    /// </summary>
    public class IxterenJobTests : HostTestBase, IClassFixture<SshdFixture>, IDisposable
    {
        private readonly SshdFixture _sshd;
        private readonly string _planner;

        public IxterenJobTests(HostFixture fixture, SshdFixture sshd) : base(fixture)
        {
            _sshd = sshd;
            // A GUID in the file name keeps each test's template apart within the shared config
            // folder.
            _planner = Path.Combine(Fixture.ConfigFolder, "Ixteren-" + Guid.NewGuid().ToString("N") + ".xltx");
            // Debug mode is on only for these set-up steps and is off again before any test body
            // runs.
            DebugMode(true);
            Run("click cmdCreateNewTemplate", "type cboCountLegend 12", "type chkIXTEREN true", "press cmdOk", "file " + _planner);
            // Opening the template cancels the licence dialog and then confirms the warning that
            // follows.
            Run("open " + _planner, "press btnCancel", "press OK");
            Run("click cmdAddTestEmployees", "type numCountUser 2", "type chkStartOnFirstDay true", "press cmdOk", "press OK");
            DebugMode(false);
        }

        /// <summary>
        /// Reads the active workbook on each use, so it refers to whichever planner is open at the
        /// time.
        /// </summary>
        private XL.Worksheet Calendar => (XL.Worksheet)Host.App.ActiveWorkbook.Worksheets["Kalender"];

        /// <summary>
        /// Whether the column of the calendar's day (0 = first day) is hidden.
        /// </summary>
        private bool DayHidden(int day)
        {
            // Offsetting field_FirstDay by day columns reaches the column of that day.
            return (bool)Calendar.Range["field_FirstDay"].Offset[0, day].EntireColumn.Hidden;
        }

        public void Dispose()
        {
            Run("close");
        }

        [Fact]
        public void SapExportIsUploadedToTheSftpServer()
        {
            // The ribbon text is captured first, so the test can check that the IXTEREN group
            // appears for a planner made from this template.
            string ribbon = Run("ribbon")[0];
            Run("click grpIXTEREN__btn", "type txtBereich B1", "type txtHost " + _sshd.Host, "type txtPort " + _sshd.Port, "type txtUser " + SshdFixture.User,
                "type txtPassword " + SshdFixture.Password, "type txtPath " + _sshd.Remote, "type chkSendCSVFile true", "press cmdOk");
            Run("click cmdSAPExportDialog", "type txtStartDate " + Year + "-01-04", "type txtEndDate " + Year + "-01-31", "press cmdOk");

            Assert.Contains("grpIXTEREN", ribbon);
            // Exactly one CSV file for area B1 must arrive in the server's remote folder.
            Assert.Single(Directory.GetFiles(_sshd.Remote, "Planung_B1_*.csv"));
        }

        [Fact]
        public void SapExportIsUploadedWithAKeyFileAndItsPassphrase()
        {
            string key = Path.Combine(Fixture.ConfigFolder, "sap_key");
            File.Copy(_sshd.KeyFile, key, true);
            // ssh-keygen re-encrypts the copied key in PEM format with a new passphrase, which
            // then goes into txtFingerprint; the password field is wrong, so the upload has to use
            // the key.
            System.Diagnostics.Process.Start("ssh-keygen", "-q -p -P \"\" -N Schluessel-7 -m PEM -f " + key).WaitForExit();
            Run("click grpIXTEREN__btn", "type txtBereich B2", "type txtHost " + _sshd.Host, "type txtPort " + _sshd.Port, "type txtUser " + SshdFixture.User,
                "type txtPassword falsch", "type txtPrivateKey " + key, "type txtFingerprint Schluessel-7", "type txtPath " + _sshd.Remote, "type chkSendCSVFile true", "press cmdOk");
            Run("click cmdSAPExportDialog", "type txtStartDate " + Year + "-01-04", "type txtEndDate " + Year + "-01-31", "press cmdOk");

            Assert.Single(Directory.GetFiles(_sshd.Remote, "Planung_B2_*.csv"));
        }

        [Fact]
        public void TheExportFilesAreShownInTheExportFolder()
        {
            // A fresh export folder, so the paths handed to the desktop can be compared with it.
            string folder = Path.Combine(Fixture.ConfigFolder, "SAP-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Run("click grpIXTEREN__btn", "type txtBereich B3", "type txtExportPath " + folder, "press cmdOk");
            Run("click cmdSAPExportDialog", "type txtStartDate " + Year + "-01-04", "type txtEndDate " + Year + "-01-31", "press cmdOk");
            DebugMode(true);
            // Opened returns the path passed to xdg-open; both buttons must open the export
            // folder, and a trailing slash is allowed.
            string planning = Opened("click cmdSAPBLSShowExportFileInExplorer");
            string workplaces = Opened("click cmdSAPBLSShowQFileInExplorer");
            DebugMode(false);

            Assert.Equal(folder, planning.TrimEnd('/'));
            Assert.Equal(folder, workplaces.TrimEnd('/'));
        }

        [Fact]
        public void WeekPdfBesideThePlanner()
        {
            // The prompt is answered with No, and the PDF is expected next to the template, named
            // after it with " Kalender" added.
            Run("click cmdPDFWeek1", "press No");

            Assert.True(File.Exists(Path.ChangeExtension(_planner, null) + " Kalender.pdf"));
        }
    
        [Fact]
        public void WeekViewShowsThisAndNextWeek()
        {
            // DayOfWeek counts Sunday as 0, so (d + 6) % 7 gives the days since Monday; for
            // example, Wednesday (3) gives 2.
            DateTime monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            DebugMode(true);
            Run("click cmdSetCalendarDate", "type dtStartDate " + monday.ToString("yyyy-MM-dd"), "press cmdOk");
            DebugMode(false);
            // In the two-week view, days 0 to 13 stay visible and day 14 is hidden.
            Run("click spbWeek2__btn");

            Assert.False(DayHidden(0));
            Assert.False(DayHidden(13));
            Assert.True(DayHidden(14));
        }

        [Fact]
        public void WeekViewOfAChosenCalendarWeek()
        {
            DateTime first = DateTime.FromOADate((double)Calendar.Range["field_FirstDay"].Value2);
            // Finds the Monday of the week that contains first + 14: for example, if first is a
            // Wednesday, this gives 14 - 2 = 12 days later.
            DateTime week = first.AddDays(14 - (((int)first.DayOfWeek + 6) % 7));
            // The week number uses the first-four-day-week rule with weeks starting on Monday, and
            // together with that day's year it forms the combo text.
            int nr = System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(first.AddDays(14), System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            Run("click cmdWeek1ChooseKW", "type cboWeeks KW" + nr + " (" + first.AddDays(14).Year + ")", "press cmdOk");

            // Only the seven columns of the chosen week are visible; the day before and the day
            // after are hidden.
            int day = (week - first).Days;
            Assert.True(DayHidden(day - 1));
            Assert.False(DayHidden(day));
            Assert.False(DayHidden(day + 6));
            Assert.True(DayHidden(day + 7));
        }

        [Fact]
        public void WeekSettingsAreStoredOnTheHiddenStoreSheet()
        {
            Run("click cmdDefineWeekSettings2", "type numSheetZoom 80", "type chkHideLegend true", "press cmdOk");

            var store = (XL.Worksheet)Host.App.ActiveWorkbook.Worksheets["StoreVisibleColumns"];
            // The store sheet must be very hidden, and the calendar must be the active sheet again
            // after the dialog.
            Assert.Equal(XL.XlSheetVisibility.xlSheetVeryHidden, store.Visible);
            Assert.Equal("Kalender", ((XL.Worksheet)Host.App.ActiveSheet).Name);
            // Cells I1:J5 are joined as text so that the setting names and their stored values can
            // be found.
            string slot = string.Join(" ", store.Range["I1:J5"].Cells.Cast<XL.Range>().Select(c => c.Text));
            Assert.Contains("SheetZoom 80", slot);
            Assert.Contains("HideLegend TRUE", slot);
        }

        [Fact]
        public void QualificationIsStoredInTheReserve1Column()
        {
            string file = Path.Combine(Fixture.ConfigFolder, "AP.csv");
            // The workplace file holds code;name lines, and choosing Lager [W2] must write W2 one
            // row below the field_Reserve1 cell.
            File.WriteAllText(file, "W1;Werkstatt\nW2;Lager\n");
            Run("click grpIXTEREN__btn", "type txtBereich B1", "type txtArbeitsplatzfile " + file, "press cmdOk");
            Run("click cmdLoginAsAdmin", "type txt0 <default-admin-password>", "press cmdOk");
            Run("select Kalender!B11", "click cmdShowFormQualifikationen", "type clbQualifikationen Lager  [W2]=true", "press cmdOk");

            Assert.Equal("W2", Calendar.Range["field_Reserve1"].Offset[1, 0].Text);
        }

        [Fact]
        public void ColumnWidthSwitchesBetweenMinimumAndMaximum()
        {
            // The first click sets the minimum width of 2 on the day columns; the second sets the
            // maximum of 30, checked on a column 300 days further on.
            Run("click cmdSwitchCalendarColumnWidth");
            double first = (double)Calendar.Range["field_FirstDay"].ColumnWidth;
            Run("click cmdSwitchCalendarColumnWidth");

            Assert.Equal(2, first);
            Assert.Equal(30, (double)Calendar.Range["field_FirstDay"].Offset[0, 300].ColumnWidth);
        }

        [Fact]
        public void CommentRowsAreHiddenAndShownAgain()
        {
            Run("click cmdLoginAsAdmin", "type txt0 <default-admin-password>", "press cmdOk");
            // As admin, after text is written to K10 and K12, the toggle must hide row 12; a
            // second toggle shows it again, and row 11 is visible after it.
            Run("set Kalender!K10 Kommentarzeile", "set Kalender!K12 x", "click cmdShowHideCommentRows");
            bool hidden = (bool)Calendar.Range["A12"].EntireRow.Hidden;
            Run("click cmdShowHideCommentRows");

            Assert.True(hidden);
            Assert.False((bool)Calendar.Range["A11"].EntireRow.Hidden);
            Assert.False((bool)Calendar.Range["A12"].EntireRow.Hidden);
        }
    
        [Fact]
        public void ShowingTodaysWorkplaceFileSaysWhenItIsMissing()
        {
            DebugMode(true);
            string message = Message("click cmdSAPBLSShowQFileInExplorer");
            DebugMode(false);

            // The message says the file is missing and names today's workplace file, AP__ followed
            // by the date as yyyyMMdd, in the temp folder.
            Assert.Contains("Das File ist nicht vorhanden.", message);
            Assert.Contains(Path.Combine(Path.GetTempPath(), "AP__" + DateTime.Today.ToString("yyyyMMdd") + ".csv"), message);
        }
    }
}
