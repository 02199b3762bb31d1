/*
 * Exposes two Excel worksheet functions through Excel-DNA: one reports the add-in assembly
 * version, the other counts rows that satisfy text criteria across up to five parallel column
 * ranges. DV_CountMatch walks the rows once and passes each cell with its criterion to
 * DVMatchMain. DVMatchMain reads the criterion's leading operator and dispatches to DVMatchEQ,
 * DVMatchNotEQ, or a numeric or string ordering comparison. The helpers keep no shared state and
 * work only on their arguments.
 */
using EvviMex;
using ExcelDna.Integration;
using System;
using System.Linq;
using System.Reflection;

namespace EvviMexFormulas
{
    public static class DVUDF
    {
        [ExcelFunction(Description = "Returns the Libraryversion.", Category = "EvviMex")]
        public static string DV_FormulasVersion()
        {
            // Reads the version stamped into this add-in's assembly metadata, formatted by
            // Version.ToString.
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }


        /// <summary>
        /// A row counts as a match only if its cell in each supplied range passes that range's
        /// criterion. Only the first column of each range is read. In percentage mode the match
        /// count is divided by the size of the group selected through the group flags.
        /// </summary>
        [ExcelFunction(IsMacroType = false, Description = "Counts the lines that meet the criteria.", Category = "EvviMex")]
        public static object DV_CountMatch(
            [ExcelArgument("True:Result is absolut, false:The result is expressed as a percentage of the number of rows in the group.")] bool absolut,
            [ExcelArgument("True: First and last row from each searchrange are ignorede.")] bool ignoreFirstLastLine,
            [ExcelArgument("True: Alle checks are casesensitiv. eg. A <> a")] bool casesensitiv,
            [ExcelArgument("Search range1")] object searchRange1,
            [ExcelArgument("Criteria1 for searchRange1. Count if match")] string criteria1,
            [ExcelArgument("True: Criteria1 must match, so that this row belongs to the group.")] bool group1,
            object searchRange2 = null,
            string criteria2 = null,
            bool group2 = false,
            object searchRange3 = null,
            string criteria3 = null,
            bool group3 = false,
            object searchRange4 = null,
            string criteria4 = null,
            bool group4 = false,
            object searchRange5 = null,
            string criteria5 = null,
            bool group5 = false
            )
        {
            // nMatchs counts rows passing every supplied criterion; nGroupCount is the denominator
            // used when absolut is false.
            int nMatchs = 0;
            int nGroupCount = 0;

            int fromRow = 0;

            // Normalised views of the five arguments; a null entry means the argument was omitted
            // and that range takes no part.
            object[,] r1 = null;
            object[,] r2 = null;
            object[,] r3 = null;
            object[,] r4 = null;
            object[,] r5 = null;

            // Excel passes a multi-cell reference as object[,] and a single cell or literal as a
            // scalar, so a scalar is wrapped in a 1x1 array to let the loop index every range the
            // same way.
            if (searchRange1 != ExcelMissing.Value)
                if (searchRange1 is object[,])
                {
                    r1 = searchRange1 as object[,];
                }
                else
                {
                    r1 = new object[1, 1];
                    r1[0, 0] = searchRange1;
                }

            // Ranges 2 to 5 are normalised the same way; an argument Excel reports as ExcelMissing
            // stays null.
            if (searchRange2 != ExcelMissing.Value)
                if (searchRange2 is object[,])
                {
                    r2 = searchRange2 as object[,];
                }
                else
                {
                    r2 = new object[1, 1];
                    r2[0, 0] = searchRange2;
                }

            if (searchRange3 != ExcelMissing.Value)
                if (searchRange3 is object[,])
                {
                    r3 = searchRange3 as object[,];
                }
                else
                {
                    r3 = new object[1, 1];
                    r3[0, 0] = searchRange3;
                }

            if (searchRange4 != ExcelMissing.Value)
                if (searchRange4 is object[,])
                {
                    r4 = searchRange4 as object[,];
                }
                else
                {
                    r4 = new object[1, 1];
                    r4[0, 0] = searchRange4;
                }

            if (searchRange5 != ExcelMissing.Value)
                if (searchRange5 is object[,])
                {
                    r5 = searchRange5 as object[,];
                }
                else
                {
                    r5 = new object[1, 1];
                    r5[0, 0] = searchRange5;
                }

            //Zeilen zählen
            if (r1 == null) return ExcelError.ExcelErrorRef;
            // Every supplied range must have the same row count as the first so that index i
            // refers to the same row in each; any mismatch, or a missing first range, yields
            // #REF!.
            int rows = r1.GetLength(0);
            if (r2 != null)
                if (r2.GetLength(0) != rows) return ExcelError.ExcelErrorRef;
            if (r3 != null)
                if (r3.GetLength(0) != rows) return ExcelError.ExcelErrorRef;
            if (r4 != null)
                if (r4.GetLength(0) != rows) return ExcelError.ExcelErrorRef;
            if (r5 != null)
                if (r5.GetLength(0) != rows) return ExcelError.ExcelErrorRef;

            // Dropping the first and last row of 10 rows moves the bounds to fromRow 1 and rows 9,
            // so indices 1 to 8 are visited.
            if (ignoreFirstLastLine)
            {
                rows -= 1;
                fromRow = 1;
            }

            for (int i = fromRow; i < rows; i++)
            {
                // With group1 false every visited row belongs to the group, so the result becomes
                // matches divided by all visited rows.
                if (!group1) nGroupCount++;
                // Criteria are tested as a nested chain: range k is checked only if ranges 1 to
                // k-1 matched and range k is present. The first absent range ends the chain and
                // counts the row, so any range after a gap is never tested.
                if (DVMatchMain(r1[i, 0], criteria1, casesensitiv))
                {
                    // The group flags act as a run starting at group1. A row joins the group when
                    // it passes the criteria up to the last set flag. For example, with group1 and
                    // group2 set, rows passing criteria 1 and 2 form the denominator. If a flag is
                    // unset between set ones, no level's test is satisfied and the group stays
                    // empty.
                    if (group1)
                        if (!group2 && !group3 && !group4 && !group5)
                            nGroupCount++;

                    if (r2 != null)
                    {
                        if (DVMatchMain(r2[i, 0], criteria2, casesensitiv))
                        {
                            if (group1)
                                if (group2 && !group3 && !group4 && !group5)
                                    nGroupCount++;

                            if (r3 != null)
                            {
                                if (DVMatchMain(r3[i, 0], criteria3, casesensitiv))
                                {
                                    if (group1)
                                        if (group2)
                                            if (group3 && !group4 && !group5)
                                                nGroupCount++;

                                    if (r4 != null)
                                    {
                                        if (DVMatchMain(r4[i, 0], criteria4, casesensitiv))
                                        {
                                            if (group1)
                                                if (group2)
                                                    if (group3)
                                                        if (group4 && !group5)
                                                            nGroupCount++;

                                            if (r5 != null)
                                            {
                                                if (DVMatchMain(r5[i, 0], criteria5, casesensitiv))
                                                {
                                                    if (group1)
                                                        if (group2)
                                                            if (group3)
                                                                if (group4)
                                                                    if (group5)
                                                                        nGroupCount++;

                                                    // Reached only when all five ranges are present and
                                                    // all five criteria matched.
                                                    nMatchs++;

                                                }
                                            }
                                            else
                                                nMatchs++;
                                        }
                                    }
                                    else
                                        nMatchs++;
                                }
                            }
                            else
                                nMatchs++;
                        }
                    }
                    else
                        nMatchs++;
                }
            }

            // Absolute mode returns the integer count. Otherwise the result is a fraction, not a
            // value times 100: 3 matches in a group of 12 gives 0.25. An empty group returns 0
            // instead of dividing by zero.
            if (absolut)
                return nMatchs;
            else
            {
                if (nGroupCount > 0)
                    return (double)nMatchs / nGroupCount;
                else
                    return 0;
            }
        }

        /// <summary>
        /// The criterion in value2 may start with an operator: "&lt;&gt;" means not equal; "&gt;=",
        /// "&lt;=", "&gt;" and "&lt;" mean ordering; anything else means equality. A lone "*"
        /// matches every cell.
        /// </summary>
        private static bool DVMatchMain(object value1, object value2, bool casesensitiv)
        {
            string sValue1 = string.Empty;
            string sValue2 = string.Empty;

            // Missing or empty Excel cells compare as an empty string; the original objects are
            // also replaced so that the case-sensitive equality path sees an empty string too.
            if (value1 != ExcelMissing.Value && value1 != ExcelEmpty.Value)
                sValue1 = NullStringToString(value1);
            else
                value1 = string.Empty;
            if (value2 != ExcelMissing.Value && value2 != ExcelEmpty.Value)
                sValue2 = NullStringToString(value2);
            else
                value2 = string.Empty;

            // Case-insensitive mode lowers both strings with the current culture before any
            // comparison, including the operand of an ordering criterion.
            if (!casesensitiv)
            {
                sValue1 = sValue1.ToLower();
                sValue2 = sValue2.ToLower();
            }
            if (sValue2 == "*") return true;

            string sOperatorChar = StringTools.Left(sValue2, 1);
            // With no leading operator, the case-sensitive path compares the original objects,
            // which allows a reference match before falling back to their string forms.
            if (sOperatorChar != "<" && sOperatorChar != ">")
            {//EqualMatch
                if (casesensitiv)
                {
                    return DVMatchEQ(value1, value2);
                }
                else
                    return DVMatchEQ(sValue1, sValue2);
            }

            string sOperatorPair = StringTools.Left(sValue2, 2);
            // "<>" must be tested before the single "<" branch, or a not-equal criterion would be
            // read as less-than.
            if (StringTools.Left(sValue2, 2) == "<>")
            {//NotEqual
                return DVMatchNotEQ(sValue1, StringTools.CutLR(sValue2, 2, 0));
            }
            else
            {
                // The operand is taken with StringTools.Mid after the two-character operator. If
                // it parses as a double, both sides are compared numerically. For operand 10 and
                // cell 9, the numeric test 9 >= 10 is false, whereas String.Compare would place
                // "9" after "10".
                if (sOperatorPair == ">=" || sOperatorPair == "<=")
                {
                    string value = StringTools.Mid(sValue2, 2, -1);
                    if (IsNumeric(value))
                    {
                        if (sOperatorPair == ">=")
                            return DVConvert.ToDouble(sValue1) >= DVConvert.ToDouble(value);
                        else
                            return DVConvert.ToDouble(sValue1) <= DVConvert.ToDouble(value);
                    }
                    else
                    {
                        if (sOperatorPair == ">=")
                            return String.Compare(sValue1, value) >= 0;
                        else
                            return String.Compare(sValue1, value) <= 0;
                    }
                }
                else
                {
                    // Only single ">" or "<" reaches this branch. The operand starts after one
                    // character, with the same numeric-first rule as above.
                    string value = StringTools.Mid(sValue2, 1, -1);
                    if (IsNumeric(value))
                    {
                        if (sOperatorChar == ">")
                            return DVConvert.ToDouble(sValue1) > DVConvert.ToDouble(value);
                        else
                            return DVConvert.ToDouble(sValue1) < DVConvert.ToDouble(value);
                    }
                    else
                    {
                        if (sOperatorChar == ">")
                            return String.Compare(sValue1, value) > 0;
                        else
                            return String.Compare(sValue1, value) < 0;
                    }
                }
            }
        }


        /// <summary>
        /// Equality succeeds on the same reference (including both null), on equal string forms, or
        /// when either side is a ';'-separated list and the two share an element. For example,
        /// "a;b" against "b;c" matches on "b". List elements are compared exactly, without
        /// trimming.
        /// </summary>
        private static bool DVMatchEQ(object value1, object value2)
        {
            if (value1 == value2) return true;
            string sValue1 = NullStringToString(value1);
            string sValue2 = NullStringToString(value2);

            if (sValue1 == sValue2) return true;

            if (sValue1.Contains(";") || sValue2.Contains(";"))
            {
                string[] arValue1 = sValue1.Split(';');
                string[] arValue2 = sValue2.Split(';');
                for (int i = 0; i < arValue2.Length; i++)
                    for (int j = 0; j < arValue1.Length; j++)
                        if (arValue2[i] == arValue1[j]) return true;
            }

            return false;
        }

        /// <summary>
        /// The mirror of DVMatchEQ's list rule: when either side holds ';', the test fails if any
        /// element is shared. So "&lt;&gt;a;b" rejects a cell "b" and accepts "c".
        /// </summary>
        private static bool DVMatchNotEQ(string sValue1, string sValue2)
        {
            if (sValue1.Contains(";") || sValue2.Contains(";"))
            {
                string[] arValue1 = sValue1.Split(';');
                string[] arValue2 = sValue2.Split(';');
                for (int i = 0; i < arValue2.Length; i++)
                    for (int j = 0; j < arValue1.Length; j++)
                        if (arValue2[i] == arValue1[j]) return false;
                return true;
            }

            // Without a list, a plain string inequality decides.
            if (sValue1 != sValue2) return true;

            return false;
        }

        /// <summary>
        /// Lets Excel values of any type be compared as text, with null treated as an empty string.
        /// </summary>
        private static string NullStringToString(object s)
        {
            if (s == null)
                return string.Empty;
            else
                return s.ToString();
        }

        /// <summary>
        /// Parses with the current culture's number format, so a decimal separator that differs
        /// from the culture's makes the operand count as text.
        /// </summary>
        private static bool IsNumeric(string value)
        {
            double d;
            return Double.TryParse(value, out d);
        }
    }
}
