/*
 * Each test drives the planner through Run commands on row 20, the first resource row, and then
 * reads the calendar cells back through Excel interop. Three jobs are covered: inserting a row,
 * deleting values on weekends and holidays, and hiding the formula rows. Every test logs in as
 * admin before it runs its job.
 */
using System;
using Xunit;

namespace Enterprise.Tests.LeavePlannerHost
{
    /// <summary>
    /// The jobs on the resource rows below the employees (row 20 of a new planner, under the legend).
    /// </summary>
    public class ResourcePlanningJobTests : PlannerTestBase
    {
        public ResourcePlanningJobTests(HostFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void ResourceRowIsInsertedWithoutTheCopiedCells()
        {
            LoginAsAdmin();
            Run("set Kalender!AE20 x");
            Calendar.Range["AE20"].Copy();
            Run("select Kalender!AE20", "click cmdAddResourceplanningRows");

            // After the insert, the copy marquee is cleared (CutCopyMode 0). The new empty row
            // takes row 20, which pushes the old "x" down to AE21, so nothing from the clipboard
            // is pasted into the new row.
            Assert.Equal(0, (int)Host.App.CutCopyMode);
            Assert.Equal(string.Empty, Calendar.Range["AE20"].Text);
            Assert.Equal("x", Calendar.Range["AE21"].Text);
        }

        [Fact]
        public void ValuesOnWeekendsAndHolidaysAreDeleted()
        {
            // the first day (AE, column 31) is made a holiday; its Saturday follows, then the Monday
            DateTime first = DateTime.FromOADate(Convert.ToDouble(Calendar.Range["AE9"].Value2));
            // Columns are counted from column 31, the first day. (6 - dayOfWeek + 7) % 7 is the
            // number of days to the next Saturday: for a Monday (1), this gives 5, so column 36,
            // and the Monday after is column 38. A first day that is itself a Saturday gives 0, so
            // the holiday and the Saturday would share a column.
            int saturday = 31 + (6 - (int)first.DayOfWeek + 7) % 7;
            // Text is the shown value, so a deleted cell reads as an empty string.
            string Cell(int column) => ((Microsoft.Office.Interop.Excel.Range)Calendar.Cells[20, column]).Text;
            LoginAsAdmin();
            Run("click cmdHolidayAssistant", "type chk1Januar true", "press cmdOk");
            foreach (int column in new[] { 31, saturday, saturday + 2 })
                ((Microsoft.Office.Interop.Excel.Range)Calendar.Cells[20, column]).Value2 = "x";
            Run("select Kalender!AE20", "click cmdDeleteFormulaSaSoF", "press Yes");

            Assert.Equal(string.Empty, Cell(31));
            Assert.Equal(string.Empty, Cell(saturday));
            Assert.Equal("x", Cell(saturday + 2));
        }

        [Fact]
        public void ResourceFormulaRowsAreHiddenAndShownFromTheMenu()
        {
            LoginAsAdmin();
            // The first click hides row 20, which now holds a formula, and the second click shows
            // it again, so the menu item is checked as a toggle both ways.
            Run("set Kalender!AE20 =DV_CountMatch(AE11:AE12,\"F\")", "click cmdShowHideResourceFormulaRows2");

            Assert.True((bool)Calendar.Range["A20"].EntireRow.Hidden);
            Run("click cmdShowHideResourceFormulaRows2");
            Assert.False((bool)Calendar.Range["A20"].EntireRow.Hidden);
        }
    }
}
