/*
 * Calls the worksheet function DV_CountMatch directly, with ranges built as one-column object
 * arrays, so Excel does not have to run. Count fills only the first two of the five criterion
 * slots and passes ExcelMissing and empty criteria for the rest. Its first flag chooses between a
 * count and a share. The theories cover the criteria forms: wildcard, exact text, alternatives
 * split by semicolons, negation with <>, and comparisons on both text and numbers.
 */
using ExcelDna.Integration;
using EvviMexFormulas;
using Xunit;

namespace Enterprise.Tests.EvviMexFormulas
{
    /// <summary>
    /// The worksheet functions called as Excel-DNA calls them: ranges as 0-based object[,],
    /// left-out arguments as ExcelMissing.
    /// </summary>
    public class DVUDFTests
    {
        /// <summary>
        /// ExcelMissing.Value is what Excel-DNA passes for an argument that is left out.
        /// </summary>
        private static readonly object M = ExcelMissing.Value;

        /// <summary>
        /// Builds a 0-based array with values.Length rows and one column, the shape Excel-DNA
        /// passes for a single column.
        /// </summary>
        private static object[,] Column(params object[] values)
        {
            object[,] range = new object[values.Length, 1];
            for (int i = 0; i < values.Length; i++)
                range[i, 0] = values[i];
            return range;
        }

        private static object Count(bool absolut, object range1, string criteria1, bool group1, object range2 = null, string criteria2 = "", bool group2 = false)
        {
            return DVUDF.DV_CountMatch(absolut, false, false, range1, criteria1, group1, range2 ?? M, criteria2, group2, M, "", false, M, "", false, M, "", false);
        }

        [Fact]
        public void FormulasVersionIsTheAssemblyVersion()
        {
            // The version string must match the version of the assembly that defines DVUDF.
            Assert.Equal(typeof(DVUDF).Assembly.GetName().Version.ToString(), DVUDF.DV_FormulasVersion());
        }

        [Fact]
        public void CountMatchCountsRowsWhereEveryCriterionMatches()
        {
            // The last city cell is ExcelEmpty, so both columns have five rows.
            object[,] city = Column("Bern", "Zug", "bern", "Basel", ExcelEmpty.Value);
            object[,] age = Column(25.0, 41.0, 19.0, 33.0, 50.0);

            // Matching ignores case, so Bern and bern both match BERN.
            Assert.Equal(2, Count(true, city, "BERN", false));
            // Only the first row, Bern aged 25, meets both criteria; bern aged 19 fails >20.
            Assert.Equal(1, Count(true, city, "bern", false, age, ">20"));
            // With the third flag set, only one of the two bern rows matches.
            Assert.Equal(1, DVUDF.DV_CountMatch(true, false, true, city, "bern", false, M, "", false, M, "", false, M, "", false, M, "", false));
            Assert.Equal(1, DVUDF.DV_CountMatch(true, true, false, age, ">35", false, M, "", false, M, "", false, M, "", false, M, "", false));
        }

        [Fact]
        public void CountMatchGivesTheShareOfTheGroup()
        {
            object[,] city = Column("Bern", "Zug", "Bern", "Bern");
            object[,] age = Column(25.0, 41.0, 19.0, 33.0);

            // With grouping on the city, the share is taken among the three Bern rows: two of them
            // (25 and 33) are over 20, giving 2/3.
            Assert.Equal(2.0 / 3.0, (double)Count(false, city, "bern", true, age, ">20"), 10);
            // Without grouping, the share is taken over all four rows: one Zug row gives 0.25.
            Assert.Equal(0.25, (double)Count(false, city, "zug", false));
        }

        [Theory]
        [InlineData("*", 5)]
        [InlineData("b", 1)]
        [InlineData("b;d", 2)]
        [InlineData("<>b", 4)]
        [InlineData("<>b;c", 3)]
        [InlineData("<c", 2)]
        [InlineData(">c", 2)]
        [InlineData("<=c", 3)]
        [InlineData(">=c", 3)]
        public void CountMatchReadsTheCriteriaForms(string criteria, int expected)
        {
            // Against a to e, <>b;c leaves out both b and c, leaving 3, and <=c takes a, b and c.
            Assert.Equal(expected, Count(true, Column("a", "b", "c", "d", "e"), criteria, false));
        }

        [Theory]
        [InlineData(">20", 3)]
        [InlineData("<20", 1)]
        [InlineData(">=33", 2)]
        [InlineData("<=33", 3)]
        public void CountMatchComparesNumbersAsNumbers(string criteria, int expected)
        {
            // Compared as text, 100 would sort below 20, so >20 counting three rows (25, 100 and
            // 33) shows the comparison is numeric.
            Assert.Equal(expected, Count(true, Column(25.0, 100.0, 9.0, 33.0), criteria, false));
        }

        [Fact]
        public void CountMatchGivesRefWhenRowCountsDiffer()
        {
            // Ranges of 3 and 2 rows give the #REF! error value instead of a count.
            Assert.Equal(ExcelError.ExcelErrorRef, Count(true, Column("a", "b", "c"), "a", false, Column("x", "y"), "x"));
        }
    }
}
