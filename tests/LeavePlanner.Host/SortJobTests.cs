/*
 * Eight test employees are added in debug mode, and rows 11 to 18 are fingerprinted. The sort
 * dialog is then run, and the test checks two things: that each row is ordered against the next,
 * and that the same set of rows remains, each with its text and fill colour.
 */
using System;
using System.Linq;
using Xunit;

namespace Enterprise.Tests.LeavePlannerHost
{
    /// <summary>
    /// Sorting the employees: the sort dialog is confirmed as it opens.
    /// </summary>
    public class SortJobTests : PlannerTestBase
    {
        public SortJobTests(HostFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void SortDialogOrdersTheEmployeeRowsByOETeamRankAndName()
        {
            DebugMode(true);
            Run("click cmdAddTestEmployees", "type numCountUser 8", "type chkStartOnFirstDay true", "press cmdOk", "press OK");
            DebugMode(false);
            LoginAsAdmin();
            int width = Calendar.UsedRange.Column + Calendar.UsedRange.Columns.Count - 1;
            // A row's fingerprint joins the text and the interior colour of every used column. A
            // sort that moved only some of a row's cells, or lost their colour, would change the
            // set.
            string Row(int r) => string.Join("|", Enumerable.Range(1, width).Select(c => Calendar.Cells[r, c].Text + "/" + Calendar.Cells[r, c].Interior.Color));
            // The fingerprints are sorted so that the check at the end compares content, not
            // position.
            var before = Enumerable.Range(11, 8).Select(Row).OrderBy(s => s).ToList();

            Run("select Kalender!A11", "click cmdShowSortDialog");

            var keys = Enumerable.Range(11, 8).Select(r => new[] { 1, 2, 6, 3, 4 }.Select(c => (string)Calendar.Cells[r, c].Text).ToArray()).ToList();
            // Columns 1, 2, 6, 3 and 4 are compared in that order. The third key, column 6, is
            // numeric and descending because y is compared to x, so "10" sorts before "2". The
            // other keys are case-insensitive and ascending. FirstOrDefault yields 0 when all keys
            // are equal.
            int Compare(string[] x, string[] y) => Enumerable.Range(0, 5).Select(i => i == 2 ? double.Parse(y[i]).CompareTo(double.Parse(x[i]))
                : string.Compare(x[i], y[i], StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault(d => d != 0);
            Assert.All(Enumerable.Range(1, 7), i => Assert.True(Compare(keys[i - 1], keys[i]) <= 0, "row " + (11 + i) + " is out of order"));
            Assert.Equal(before, Enumerable.Range(11, 8).Select(Row).OrderBy(s => s).ToList());
        }
    }
}
