/*
 * Runs DVUDF's worksheet functions outside Excel and prints each formula beside the value its call
 * returned. Every DV_CountMatch call takes three leading flags, then five groups of range,
 * criteria text and flag. The groups a formula leaves out are filled with ExcelMissing, an empty
 * criteria and false, so each call lines up with the formula printed beside it.
 */
using System;
using ExcelDna.Integration;

namespace EvviMexFormulas.Example
{
    /// <summary>
    /// Plays Excel's and Excel-DNA's part: a worksheet range reaches a function as a 0-based
    /// object[,] (numbers as double, empty cells as ExcelEmpty), arguments left out of the
    /// formula as ExcelMissing, and a returned ExcelError shows as an error value in the cell.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Stands for a range argument left out of the formula; every unused group gets it.
        /// </summary>
        private static readonly object M = ExcelMissing.Value;

        // A2:A7 (department), B2:B7 (city), C2:C7 (age)
        private static readonly object[,] Dept = { { "Sales" }, { "IT" }, { "sales" }, { "HR" }, { "IT" }, { ExcelEmpty.Value } };
        /// <summary>
        /// Three of the six cities are Bern, so the "&lt;&gt;bern" criteria below is tested against
        /// the other three rows.
        /// </summary>
        private static readonly object[,] City = { { "Bern" }, { "Zug" }, { "Basel" }, { "Bern" }, { "Bern" }, { "Zug" } };
        /// <summary>
        /// Ages are doubles. With "&gt;=33", four cells qualify (41, 33, 58, 47), and with
        /// "&lt;40", three (25, 33, 19).
        /// </summary>
        private static readonly object[,] Age = { { 25.0 }, { 41.0 }, { 33.0 }, { 58.0 }, { 19.0 }, { 47.0 } };

        private static void Main()
        {
            Console.WriteLine("=DV_FormulasVersion()  -> " + DVUDF.DV_FormulasVersion());

            Show("=DV_CountMatch(TRUE,FALSE,FALSE,A2:A7,\"sales\",FALSE)",
                DVUDF.DV_CountMatch(true, false, false, Dept, "sales", false, M, "", false, M, "", false, M, "", false, M, "", false));
            Show("=DV_CountMatch(TRUE,FALSE,TRUE,A2:A7,\"sales\",FALSE)",
                DVUDF.DV_CountMatch(true, false, true, Dept, "sales", false, M, "", false, M, "", false, M, "", false, M, "", false));
            Show("=DV_CountMatch(TRUE,FALSE,FALSE,A2:A7,\"it;hr\",FALSE)",
                DVUDF.DV_CountMatch(true, false, false, Dept, "it;hr", false, M, "", false, M, "", false, M, "", false, M, "", false));
            Show("=DV_CountMatch(TRUE,FALSE,FALSE,B2:B7,\"<>bern\",FALSE)",
                DVUDF.DV_CountMatch(true, false, false, City, "<>bern", false, M, "", false, M, "", false, M, "", false, M, "", false));
            Show("=DV_CountMatch(TRUE,FALSE,FALSE,C2:C7,\">=33\",FALSE)",
                DVUDF.DV_CountMatch(true, false, false, Age, ">=33", false, M, "", false, M, "", false, M, "", false, M, "", false));
            Show("=DV_CountMatch(TRUE,TRUE,FALSE,C2:C7,\"<40\",FALSE)",
                DVUDF.DV_CountMatch(true, true, false, Age, "<40", false, M, "", false, M, "", false, M, "", false, M, "", false));
            Show("=DV_CountMatch(FALSE,FALSE,FALSE,B2:B7,\"bern\",TRUE,C2:C7,\">20\",FALSE)",
                DVUDF.DV_CountMatch(false, false, false, City, "bern", true, Age, ">20", false, M, "", false, M, "", false, M, "", false));
            // The second range is a three-row literal against A2:A7's six rows; it is the only
            // call whose ranges differ in height.
            Show("=DV_CountMatch(TRUE,FALSE,FALSE,A2:A7,\"*\",FALSE,B2:B4,\"bern\",FALSE)",
                DVUDF.DV_CountMatch(true, false, false, Dept, "*", false, new object[,] { { "Bern" }, { "Zug" }, { "Basel" } }, "bern", false, M, "", false, M, "", false, M, "", false));
        }

        private static void Show(string formula, object result)
        {
            // A returned ExcelError arrives boxed. #REF! is written as Excel shows it, while any
            // other value goes through Convert.ToString, so a different error prints as its enum
            // member name.
            Console.WriteLine(formula + "  -> " + (result is ExcelError error && error == ExcelError.ExcelErrorRef ? "#REF!" : Convert.ToString(result)));
        }
    }
}
