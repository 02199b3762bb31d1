/*
 * Saves a planner with two test employees and one changed option under the given sheet version,
 * imports it into a new planner, and checks that the option arrives but the licence keeps the
 * employee out.
 */
using System;
using System.IO;
using Xunit;

namespace Enterprise.Tests.LeavePlannerHost
{
    /// <summary>
    /// The import of a planner the add-in saved, its sheets protected as the add-in leaves them.
    /// </summary>
    public class ImportJobTests : PlannerTestBase
    {
        public ImportJobTests(HostFixture fixture) : base(fixture)
        {
        }

        [Theory]
        [InlineData("7.8")]
        [InlineData("8.0")]
        public void ImportOfASavedPlannerTakesItsSettingsButNoMoreEmployeesThanTheLicenceAllows(string sheetVersion)
        {
            // A fresh name per run keeps this source apart from earlier runs and from the other
            // sheet version of the theory.
            string old = Path.Combine(Fixture.ConfigFolder, "Alt-" + Guid.NewGuid().ToString("N") + ".xlsx");
            DebugMode(true);
            Run("click cmdAddTestEmployees", "type numCountUser 2", "type chkStartOnFirstDay true", "press cmdOk", "press OK");
            DebugMode(false);
            LoginAsAdmin();
            Planner.CustomDocumentProperties["Prg_SheetVersion"].Value = sheetVersion;
            Run("click cmdOptions", "type chkMarkWithHolidayCheck true", "press cmdOk", "save " + old, "close");
            Run("click cmdCreateNewPlanner_A12", "press btnCancel", "press OK");
            var target = Host.App.ActiveWorkbook;
            LoginAsAdmin();
            // Each "dialog" step is answered with OK. The collected answers carry both the licence
            // warning and the closing message.
            var answers = Run("click cmdImport", "press Yes", "file " + old, "dialog", "press OK", "dialog", "press OK", "dialog", "press OK");
            string setting = ((Microsoft.Office.Interop.Excel.Worksheet)target.Worksheets["Admin_ns"]).Range["B8"].Text;
            // Both cells are read before the target closes. An empty name in the first employee
            // row shows that no employee was taken.
            string employee = ((Microsoft.Office.Interop.Excel.Worksheet)target.Worksheets["Kalender"]).Range["C11"].Text;
            Run("close " + target.Name);

            Assert.Contains(answers, a => a.Contains("mehr Mitarbeiter als Lizenzen"));
            Assert.Contains(answers, a => a.Contains("Der Import ist abgeschlossen."));
            Assert.Equal("TRUE", setting);
            Assert.Equal(string.Empty, employee);
        }
    }
}
