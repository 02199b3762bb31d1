/*
 * Static helpers on ExcelBase for reading and changing Excel interop ranges, defined names and A1
 * address strings. Range helpers read values either through the whole Value array in one call or
 * cell by cell, to collect chosen rows, unlocked cells and distinct strings, to transpose a block
 * in place and to turn date text into dates. Name lookups try the sheet first and the workbook
 * second, and give back null or a default instead of throwing. The same Names collections also
 * hold "variables": constants stored as name formulas by the Set methods, which the Get methods
 * read back by stripping the leading "=" and any quotes. Address functions split a string at "!"
 * into a sheet part and a cell part and build on one another, and the formatting helpers skip any
 * argument left at its sentinel value.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

using Office = Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Vbide = Microsoft.Vbe.Interop;
using System.Windows.Forms.VisualStyles;



namespace EvviMex.OfficeTools.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class ExcelBase
    {
        /// <summary>
        /// Returns worksheet row numbers, not row indices within the range, for every row below the
        /// header rows whose cell in column chooseColNr (counted within the range) is not empty.
        /// Example: for a range starting at row 5 with one header row, r starts at 2, and a filled
        /// cell at r = 3 gives 3 + 4 = 7.
        /// </summary>
        public static List<int> GetChoosenRowNumbers(Excel.Range chooseRange, int countHeaderRows = 0, int chooseColNr = 1)
        {
            List<int> list = new List<int>(20);
            // Offset that turns a 1-based row index within the range into a worksheet row number.
            int parentRowNr = chooseRange.Row - 1;

            int countRows = chooseRange.Rows.Count;
            for (int r = 1 + countHeaderRows; r <= countRows; r++)
            {
                // Value2 is passed through StringTools.NullStringToString before the comparison,
                // so an empty cell and an empty string are both skipped.
                if (StringTools.NullStringToString((chooseRange.Cells[r, chooseColNr] as Excel.Range).Value2) != string.Empty)
                {
                    list.Add(r + parentRowNr);
                }
            }

            return list;
        }


        /// <summary>
        /// Builds one Range from every unlocked cell of the UsedRange and returns null when there
        /// is none. A merged block is added only once, through its top-left cell. The loop makes
        /// several COM calls per cell, so its cost grows with rows times columns of the used area.
        /// </summary>
        public static Microsoft.Office.Interop.Excel.Range GetUnprotectedCells(Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            Microsoft.Office.Interop.Excel.Range totalRange = null;
            Microsoft.Office.Interop.Excel.Range uRange;
            bool emptyRange = true;
            // UsedRange need not start at A1, so the row and column offsets below turn loop
            // indices into absolute worksheet positions for the MergeArea comparison.
            Microsoft.Office.Interop.Excel.Range usedRange = ws.UsedRange;
            int numberOfRows = usedRange.Rows.Count;
            int rowOffset = ws.UsedRange.Row - 1;
            int numberOfColumns = usedRange.Columns.Count;
            int columnOffset = ws.UsedRange.Column - 1;


            for (int rowCounter = 1; rowCounter <= numberOfRows; rowCounter++)
            {
                for (int colCounter = 1; colCounter <= numberOfColumns; colCounter++)
                {
                    //cell müßte nicht geschlossen sein
                    if (!DVConvert.ToBoolean((usedRange.Cells[rowCounter, colCounter] as Excel.Range).Locked))
                    {
                        if (DVConvert.ToBoolean((usedRange.Cells[rowCounter, colCounter] as Excel.Range).MergeCells))
                        {
                            // A merged cell counts only when its MergeArea starts at this cell's
                            // absolute position. Example: with UsedRange at B3, rowOffset is 2 and
                            // columnOffset is 1, so loop cell (1,1) matches a MergeArea at row 3,
                            // column 2. The other cells of the same block fail this test and are
                            // skipped.
                            if ((usedRange.Cells[rowCounter, colCounter] as Excel.Range).MergeArea.Row == rowCounter + rowOffset && (usedRange.Cells[rowCounter, colCounter] as Excel.Range).MergeArea.Column == colCounter + columnOffset)
                            {
                                // Union cannot take a null first argument, so the first cell found
                                // becomes the seed and later cells are unioned onto it.
                                if (emptyRange)
                                {
                                    totalRange = usedRange.Cells[rowCounter, colCounter] as Excel.Range;
                                    emptyRange = false;
                                }
                                else
                                {
                                    totalRange = ws.Application.Union(totalRange, usedRange.Cells[rowCounter, colCounter] as Excel.Range,
                                    mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis,
                                    mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis);
                                }
                            }

                        }
                        else
                        {
                            // For a cell that is not merged, the same seed-or-union step runs
                            // without the top-left check.
                            if (emptyRange)
                            {
                                totalRange = usedRange.Cells[rowCounter, colCounter] as Excel.Range;
                                emptyRange = false;
                            }
                            else
                            {
                                totalRange = ws.Application.Union(totalRange, usedRange.Cells[rowCounter, colCounter] as Excel.Range,
                                mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis,
                                mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis);
                            }
                        }
                    }

                }
            }
            return totalRange;
        }


        /// <summary>
        /// Gibt den Range mit rangeName zurück wenn vorhanden, sonst null
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="rangeName"></param>
        /// <param name="showWarningIfMissing"></param>
        /// <returns></returns>
        public static Microsoft.Office.Interop.Excel.Range GetLocalRangeByName(Microsoft.Office.Interop.Excel.Worksheet ws, string rangeName, bool showWarningIfMissing = false)
        {

            // Stays null when the lookup throws. Worksheet.Range accepts any string Excel can
            // resolve on the sheet, so a plain address such as "A1" resolves as well as a
            // sheet-level name.
            Microsoft.Office.Interop.Excel.Range t = null;

            try
            {
                t = ws.get_Range(rangeName);
            }
            catch
            {
                // The message box shows only on request, so silent lookups, such as the first step
                // of GetLocalOrGlobalRangeByName, can probe without user interaction.
                if (showWarningIfMissing)
                {
                    MessageBox.Show(string.Format("Der lokale Range mit dem Namen {0} existiert nicht auf dem Blatt {1}!", rangeName, ws.Name), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            return t;
        }


        /// <summary>
        /// Gibt den Range mit rangeName auf wb zurück wenn vorhanden, sonst null
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="rangeName"></param>
        /// <param name="showWarningIfMissing"></param>
        /// <returns></returns>
        public static Excel.Range GetGlobalRangeByName(Excel.Workbook wb, string rangeName, bool showWarningIfMissing = false)
        {

            Excel.Range t = null;

            try
            {
                // Throws when no name exists, and also when the name holds a constant instead of a
                // range, since RefersToRange then fails. Either case leaves t null.
                t = wb.Names.Item(rangeName).RefersToRange;

            }
            catch
            {
                if (showWarningIfMissing)
                {
                    MessageBox.Show(string.Format("Der globale Range mit dem Namen {0} existiert nicht im File {1}!", rangeName, wb.Name), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }

            return t;
        }

        /// <summary>
        /// Gibt einen Range wb->Blatt bevorzugt -> Workbook (nur so tief falls im ws nichts gefunden wird) mit rangeName 
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="rangeName"></param>
        /// <param name="showWarningIfMissing"></param>
        /// <returns></returns>
        public static Excel.Range GetLocalOrGlobalRangeByName(Excel.Worksheet ws, string rangeName, bool showWarningIfMissing = false)
        {
            // The sheet lookup is always silent. A warning, if requested, can come only from the
            // workbook fallback, so the user sees at most one message.
            Excel.Range t = GetLocalRangeByName(ws, rangeName, false);

            if (t == null)
            {
                // The Parent of a worksheet is its workbook, which is where workbook-level names
                // are looked up.
                t = GetGlobalRangeByName((ws as Excel.Worksheet).Parent as Excel.Workbook, rangeName, showWarningIfMissing);
            }


            return t;
        }


        /// <summary>
        /// Gibt einen Wert wb->Blatt bevorzugt -> Workbook (nur so tief falls im ws nichts gefunden wird) mit rangeName 
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="wsName"></param>
        /// <param name="rangeName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T GetValueFromLocalOrGlobalRange<T>(Excel.Workbook wb, string wsName, string rangeName, T defaultValue)
        {
            // Each failure, whether a null workbook, a missing sheet or an unresolved name, ends
            // in defaultValue, so callers never get an exception from the lookup itself.
            if (wb == null)
            {
                return defaultValue;
            }

            if (WorksheetExists(wb, wsName) == false)
            {
                return defaultValue;
            }

            Excel.Range r = GetLocalOrGlobalRangeByName(wb.Worksheets[wsName] as Excel.Worksheet, rangeName, false);
            if (r == null)
            {
                return defaultValue;
            }
            else
            {
                // The range's Value is handed to CV together with the default for conversion to T.
                return CV(r.Value, defaultValue);
            }
        }

        /// <summary>
        /// Transponiert ein Range
        /// </summary>
        /// <param name="myRange"> Range </param>
        /// <param name="autoExpand">
        /// autoExpand = true => TRANSPONIERE das von Microsoft defunierte .CURRENTREGION
        /// autoExpand = false
        ///   Range muss eine NxM Matrix sein!
        /// </param>
        /// <returns></returns>
        public static bool TransponseRange(Excel.Range myRange, bool autoExpand)
        {
            // Moves the range's values into a colCount × rowCount block anchored at the same
            // top-left cell. Returns false and shows the error through WinTools when any interop
            // step throws.
            bool success = false;
            try
            {
                if (autoExpand)
                {
                    // With autoExpand, the whole contiguous block around the given cell is
                    // transposed, not just the given cells.
                    myRange = myRange.CurrentRegion;
                }
                // For a single cell, Value is not an object[,], so myArray is null and the
                // scalar value is copied into the transposed block directly.
                Object[,] myArray = myRange.Value as object[,];


                int rowCount = myRange.Rows.Count;
                int colCount = myRange.Columns.Count;
                // Rows and columns swap. Example: a 2 × 3 source becomes a 3 × 2 target.
                object[,] myTransponseArr = new object[colCount, rowCount];


                if (myArray != null)
                {
                    // Excel's Value arrays are 1-based, while this target array is 0-based, hence
                    // the -1 on both indices.
                    for (int r = 1; r <= rowCount; r++)
                    {
                        for (int c = 1; c <= colCount; c++)
                        {
                            myTransponseArr[c - 1, r - 1] = myArray[r, c];
                        }
                    }
                }
                else if (rowCount == 1 && colCount == 1)
                {
                    myTransponseArr[0, 0] = myRange.Value;
                }

                // Bottom-right corner of the target. Example: source A1:C2 (2 rows, 3 columns)
                // gives maxRow = 1 + 3 - 1 = 3 and maxCol = 1 + 2 - 1 = 2, so the target is A1:B3.
                int maxRow = myRange.Row + colCount - 1;
                int maxCol = myRange.Column + rowCount - 1;

                Excel.Range r2 = myRange.Worksheet.get_Range(myRange.get_Range("A1"), myRange.Worksheet.Cells[maxRow, maxCol]);

                // The source is cleared before the target is written, because the two blocks
                // overlap at the top-left. Writing first and clearing second would wipe part of
                // the result. Cells of the source outside the target, such as C1:C2 in the A1:C2
                // example, stay empty.
                myRange.Value = string.Empty;
                r2.Value = myTransponseArr;
                success = true;


            }
            catch (Exception ex)
            {
                WinTools.DisplayErrorMsg(ex);
            }

            return success;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="myRange"></param>
        /// <param name="notProtectedCell">
        /// if notProtectedCell Then gibt die erste Cell nach myRange zurück und überspringt wenn notwendig ein oder wenige Cells zur nächste ungeschützet Cell rechts vom myRange wenn notProtectedCell = true. 
        /// </param>
        /// <returns></returns>
        public static Excel.Range NextRangeH(Excel.Range myRange, bool notProtectedCell)
        {

            // Without the lock check the result is simply the cell one column to the right of the
            // range's top-left cell.
            if (notProtectedCell == false)
            {
                return myRange.get_Range("A1").get_Offset(0, 1);
            }
            else
            {
                Excel.Range r = myRange.get_Range("A1").get_Offset(0, 1);

                if (DVConvert.ToBoolean(r.Locked) == false)
                {
                    return r;
                }
                else
                {
                    // Locked cells are skipped by recursion, one call per locked cell, moving
                    // right along the same row until an unlocked cell is found.
                    return NextRangeH(r, true);
                }
            }
        }

        /// <summary>
        /// findet die spaltennummer einer spalte in myRange, die als erstes zeile in der Überschrift TITLE hat.
        /// Beispiel:
        /// =ExcelBase.GetColumnNrByHeaderLabel(m.Range("MyRange"), "Score");
        /// </summary>
        /// <param name="myRange"></param>
        /// <param name="columnTitle"></param>
        /// <returns></returns>
        public static int GetColumnNrByHeaderLabel(Excel.Range myRange, string columnTitle)
        {
            // The first row of the range is read as strings and searched case-insensitively. The
            // result is a 1-based column within the range, not a worksheet column. FindIndex
            // returns -1 when no header matches, so the method returns 0 in that case. Example:
            // headers "Name", "Score" and the title "score" give index 1, which returns 2.
            return ExcelRangeToList<string>(myRange.Rows[1] as Excel.Range).FindIndex(x => x.Equals(columnTitle, StringComparison.CurrentCultureIgnoreCase)) + 1;
        }


        /// <summary>
        /// Example: For values {"10-10-2007", "10-11-2007" <=> TT-MM-JJJJ}
        /// Input is mapped to  {{12/25/2021 12:00:00 AM}}
        /// </summary>
        /// <param name="myRange"></param>
        public static void ConvertToDateRange(Excel.Range myRange)
        {
            int rowCount = myRange.Rows.Count;
            int colCount = myRange.Columns.Count;
            DateTime d;
            bool valueHasChanged = false;

            // One cell has a scalar Value rather than an object[,], so it takes its own path.
            // There any non-null value is parsed through its ToString, and a failed parse leaves
            // the cell unchanged.
            if (rowCount == 1 && colCount == 1)
            {
                if ((object)myRange.Value != null && DateTime.TryParse((string)myRange.Value.ToString(), out d) == true)
                {
                    myRange.Value = d;
                    return;
                }
            }
            else
            {
                // In a multi-cell range only string entries are parsed. Numbers and values that
                // are already dates stay as they are.
                object[,] myArray = myRange.Value as object[,];

                for (int c = 1; c <= colCount; c++)
                {
                    for (int r = 1; r <= rowCount; r++)
                    {
                        if (myArray[r, c] != null && myArray[r, c].GetType() == typeof(string) && DateTime.TryParse(myArray[r, c].ToString(), out d) == true)
                        {
                            myArray[r, c] = d;
                            valueHasChanged = true;
                        }
                    }
                }

                // The array is written back only when an entry changed, because writing Value
                // replaces every formula in the range with its current value.
                if (valueHasChanged == true)
                {
                    myRange.Value = myArray;
                }
            }

        }


        /// <summary>
        /// hat eine Zeile in myRange eine True für  Eigenschaft Hidden!
        /// </summary>
        /// <param name="myRange"></param>
        /// <returns></returns>
        public static bool HasRangeHiddenRows(Excel.Range myRange)
        {
            // EntireRow widens the range to full rows, so each of its rows is tested once, and the
            // method returns true at the first hidden one.
            Excel.Range rAllRows = myRange.EntireRow;

            int rowCount = rAllRows.Rows.Count;
            for (int r = 1; r <= rowCount; r++)
            {
                if (DVConvert.ToBoolean(((Excel.Range)rAllRows.Rows[r, mis]).Hidden))
                {
                    rAllRows = null;
                    return true;
                }
            }

            rAllRows = null;
            return false;

        }

        /// <summary>
        /// testet ob Ranges innerhalb eines anderen Ranges liegen
        /// </summary>
        /// <param name="testRange"></param>
        /// <param name="parentRange"></param>
        /// <returns></returns>
        public static bool IsChildRange(Excel.Range testRange, Excel.Range parentRange)
        {
            // A null test range is reported as not contained. The test passes when the test range
            // fits wholly inside any one area of parentRange, so a range that straddles two
            // adjacent areas returns false.
            if (testRange == null)
            {
                return false;
            }

            for (int myArea = 1; myArea <= parentRange.Areas.Count; myArea++)
            {
                if (IsChildRangeIntern(testRange, parentRange.Areas[myArea]) == true)
                {
                    return true;
                }

            }

            return false;
        }
        /// <summary>
        /// Bounding-box test on rows and columns, where the last row is Row + Rows.Count - 1 and
        /// the last column is worked out the same way. Example: parent B2:D10 ends at row 2 + 9 - 1
        /// = 10, so test C5:C12, which ends at row 12, fails the second check.
        /// </summary>
        private static bool IsChildRangeIntern(Excel.Range testRange, Excel.Range parentRange)
        {
            if (testRange.Row < parentRange.Row)
            {
                return false;
            }

            if (testRange.Rows.Count + testRange.Row - 1 > parentRange.Rows.Count + parentRange.Row - 1)
            {
                return false;
            }

            if (testRange.Column < parentRange.Column)
            {
                return false;
            }

            if (testRange.Columns.Count + testRange.Column - 1 > parentRange.Columns.Count + parentRange.Column - 1)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns distinct cell values as strings, in order of first appearance, row by row. A
        /// null range gives an empty list. ignoreCase uses current-culture case-insensitive
        /// comparison. Example: "a", "A", "b" give ["a", "b"] with ignoreCase and all three without
        /// it.
        /// </summary>
        public static List<string> GetUniqueStringValues(Excel.Range r, bool allowEmpty, bool ignoreCase, bool applyTrim = false)
        {
            List<string> liste = new List<string>(50);
            bool emptyValueAlreadyBeenInTheListe = false;

            if (r == null)
            {
                return liste;
            }

            int rowCount = r.Rows.Count;
            int colCount = r.Columns.Count;
            object[,] arrValues = r.Value as object[,];

            // A single cell gives a scalar Value, which is returned as a one-element list without
            // trimming. An empty single cell gives [""] only when allowEmpty is set.
            if (arrValues == null)
            {
                if (r.Value != null)
                {
                    liste.Add(r.Value.ToString());
                }
                else if (allowEmpty)
                {
                    liste.Add(string.Empty);
                }

                return liste;
            }

            string s;
            bool addIt;
            for (int row = 1; row <= rowCount; row++)
            {
                for (int col = 1; col <= colCount; col++)
                {
                    // Empty cells add at most one empty string to the list, guarded by the flag,
                    // and nothing at all when allowEmpty is false.
                    if (arrValues[row, col] == null)
                    {
                        if (allowEmpty && emptyValueAlreadyBeenInTheListe == false)
                        {
                            liste.Add(string.Empty);
                            emptyValueAlreadyBeenInTheListe = true;
                        }
                    }
                    else
                    {
                        if (applyTrim == false)
                        {
                            s = arrValues[row, col].ToString();

                            // When ignoreCase is true the check ignores case, and when it is
                            // false it compares exactly.
                            if (ignoreCase)
                            {
                                addIt = liste.Contains(s, StringComparer.CurrentCultureIgnoreCase) == false;
                            }
                            else
                            {
                                addIt = liste.Contains(s) == false;
                            }
                        }
                        else
                        {
                            s = arrValues[row, col].ToString().Trim();

                            // With trimming, a whitespace-only cell becomes "" and shares the same
                            // once-only empty-string flag as truly empty cells.
                            if (allowEmpty && emptyValueAlreadyBeenInTheListe == false && s == string.Empty)
                            {
                                addIt = true;
                                emptyValueAlreadyBeenInTheListe = true;
                            }
                            else if (ignoreCase)
                            {
                                addIt = liste.Contains(s, StringComparer.CurrentCultureIgnoreCase) == false;
                            }
                            else
                            {
                                addIt = liste.Contains(s) == false;
                            }
                        }



                        if (addIt)
                        {
                            liste.Add(s);
                        }
                    }
                }
            }



            return liste;
        }

        #region TimeValues Functions

        /// <summary>
        /// Tests if Value is a TimeValue 
        /// </summary>
        /// <returns>
        /// true if 0 >= Value >= 1 
        /// </returns>
        public static bool IsTimeValue(double value)
        {
            // Time-of-day values in Excel are day fractions, so 0 is midnight and 0.5 is noon.
            // Both ends of the range are inclusive.
            return (value >= 0 && value <= 1);
        }

        /// <summary>
        /// Tests if Value is a TimeValue 
        /// </summary>
        /// <returns>
        /// true value can be converted to a TimeValues
        /// </returns>
        public static bool IsTimeValue(string value)
        {
            // -1 serves as the sentinel because every valid result is at least 0.
            return ExcelBase.GetTimeValue(value, -1) >= 0;
        }

        /// <summary>
        /// Tests if Value is a valid TimeValue 
        /// </summary>
        /// <returns>
        /// Original Value when it a TimeValue. 
        /// Otherwise defaultvalue
        /// </returns>
        public static double GetTimeValue(double value, double defaultValue)
        {
            // Values outside 0 to 1 give the default; the value itself is never clamped.
            if (value >= 0 && value <= 1)
            {
                return value;
            }

            return defaultValue;

        }

        /// <summary>
        /// Tests if Value is a TimeValue 
        /// </summary>
        /// <returns>
        /// Time Value when value can be converted to a DateTime Value. 
        /// Otherwise defaultvalue
        /// </returns>
        public static double GetTimeValue(string value, double defaultValue)
        {
            // Accepts a plain number from 0 to 1, "h:mm" or "h:mm:ss", and returns the matching
            // day fraction or defaultValue.
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            int countDoppelpunkte = value.Count(x => x == ':');

            // Without a colon the text must parse as a number, using the current culture. A number
            // within 0 to 1 is returned as it is. A number outside that range falls through to the
            // next check, which returns the default because the colon count is 0.
            if (countDoppelpunkte == 0)
            {
                double doubleValue;
                if (double.TryParse(value, out doubleValue))
                {
                    if (doubleValue >= 0 && doubleValue <= 1)
                    {
                        return doubleValue;
                    }
                }
                else
                {
                    return defaultValue;
                }
            }

            if (countDoppelpunkte <= 0 || countDoppelpunkte > 2)
            {
                return defaultValue;
            }

            int length = value.Length;

            if (countDoppelpunkte == 1)
            {
                // The length limits allow one- or two-digit hours with two-digit minutes: "9:05"
                // and "09:05" have 4 and 5 characters. With seconds, "9:05:00" and "09:05:00" have
                // 7 and 8.
                if (length < 4 || length > 5)
                {
                    return defaultValue;
                }
            }
            else
            {
                if (length < 7 || length > 8)
                {
                    return defaultValue;
                }

            }

            int sepPosition = value.IndexOf(':');
            // -1 marks a part that fails to convert, and the range check below rejects it.
            int hour = DVConvert.ToInt(StringTools.Left(value, sepPosition), -1);

            int minute = 0;
            int second = 0;

            if (countDoppelpunkte == 1)
            {
                minute = DVConvert.ToInt(value.Substring(sepPosition + 1), -1);
            }
            else
            {
                int sepPositionLast = value.LastIndexOf(':');
                // The minute text lies between the first and the last colon, so its length is the
                // gap between them minus 1.
                minute = DVConvert.ToInt(value.Substring(sepPosition + 1, sepPositionLast - sepPosition - 1), -1);
                second = DVConvert.ToInt(value.Substring(sepPositionLast + 1), -1);
            }


            if (hour < 0 || minute < 0 || second < 0)
            {
                return defaultValue;
            }

            // "24:00" and "12:60" are rejected, so every accepted result stays below 1.
            if (hour > 23 || minute > 59 || second > 59)
            {
                return defaultValue;
            }

            //1hour = 1/24 Value
            //1minuten = 1/60 hour = 1/24/60 values
            //1second = 1/60 minute = 1/24/60/60 value            
            return hour / 24.0 + minute / 24.0 / 60 + second / 24.0 / 60 / 60;
        }

        #endregion



        /// <summary>
        /// The range's NumberFormat is set to "#,##" followed by the adaptive format that
        /// StringTools builds from referenceValue, level0Value and the decimal limits. addInfo is
        /// appended after StringTools.StringToQuotedString2. In an Excel number format, text in
        /// double quotes is shown literally after the number.
        /// </summary>
        public static void FormatRangeAdaptiv(Excel.Range myRange, string addInfo, double referenceValue, long level0Value, int minKommastellen = 0, int maxKommastellen = 3)
        {
            string numberFormat = StringTools.GetNumberFormatAdaptiv(referenceValue, level0Value, minKommastellen, maxKommastellen);
            if (!string.IsNullOrEmpty(addInfo))
            {
                numberFormat = numberFormat + StringTools.StringToQuotedString2(addInfo);
            }

            myRange.NumberFormat = "#,##" + numberFormat;



        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="text"></param>
        /// <param name="fontname"></param>
        /// <param name="fontsize"></param>
        /// <param name="bold"></param>
        /// <param name="italic"></param>
        /// <param name="color">
        ///if Color > 0 Then Use Normal RGb-Value
        ///if Color = -1 Then &K00
        ///if Color = -2 Then &K01
        ///if Color = -3 Then &K02
        ///if Color = -4 Then &K03
        ///if Color = -5 Then &K04
        ///if Color = -6 Then &K05
        ///if Color = -7 Then &K06
        ///if Color = -8 Then &K07
        ///if Color = -9 Then &K08
        ///if Color = -10 Then &K09
        ///if Color = -11 Then &K10
        ///if Color = -12 Then &K11
        ///if Color = -13 Then &K12
        ///if Color = -14 Then &K13
        ///if Color = -15 Then &K14
        ///if Color = -16 Then &K15
        /// </param>
        /// <returns></returns>
        public static string FormatHeaderFooterText(string text, string fontname = "", int fontsize = 0, bool bold = false, bool italic = false, int color = 0)
        {
            // Builds Excel header and footer codes in front of text: &"font,style" sets font and
            // style, &nn the size, and &K the colour.
            string s = string.Empty;
            if ((!string.IsNullOrEmpty(fontname) | bold | italic))
            {
                s = "&\"";
                if (!string.IsNullOrEmpty(fontname))
                {
                    s += fontname;
                }

                s += ",";
                if (bold)
                {
                    s += "bold ";
                }

                if (italic)
                {
                    s += "italic";
                }

                // Trim removes the trailing space that "bold " leaves when italic is false.
                // Example: "Arial" with bold gives &"Arial,bold"; without a font name it gives
                // &",bold".
                s = s.Trim();
                s += "\"";
            }
            if (fontsize > 0)
            {
                // The size is padded to two digits, so 8 becomes "&08" and is not read together
                // with any digits that begin text.
                s = s + "&" + fontsize.ToString().PadLeft(2, '0');
            }

            // A colour of 0 adds no colour code. Positive values go through
            // DVConvert.OfficeColorToBGRHexColor after &K.
            if (color > 0)
            {
                s = s + "&K" + DVConvert.OfficeColorToBGRHexColor(color);
            }

            if (color < 0)
            {
                // Negative values pick a numbered colour code. Example: -3 gives (-3 + 1) × -1 =
                // 2, so "&K02+000"; -1 gives "&K00+000".
                s = s + "&K" + ((color + 1) * -1).ToString().PadLeft(2, '0') + "+000";
            }

            s = s + text;
            return s;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="foreColor">
        /// Wenn -1 dann wird keine Schriftfarbe gesetzt
        /// </param>
        /// <param name="backColor">Wenn -1 dann wird keine Hintergrundfarbe gesetzt
        /// </param>
        public static void FormatRange(Excel.Range myRange, string fontName = "", int fontSize = 0, int bold = -2, 
            int foreColor = -1, int backColor = -1, 
            HorizontalTextAlignment hAlign = HorizontalTextAlignment.Undefined, VerticalTextAlignment vAlign=VerticalTextAlignment.Undefined)
        {
            // Any argument left at its sentinel leaves that property untouched: empty font name,
            // size 0 or less, bold -2, colour -1, alignment Undefined. A null range is ignored.
            if (myRange == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(fontName))
            {
                myRange.Font.Name = fontName;
            }

            if (fontSize > 0)
            {
                myRange.Font.Size = fontSize;
            }

            if (bold != -2)
            {
                // bold works as a tri-state: 0 clears bold and any value other than -2 and 0 sets
                // it.
                if (bold == 0)
                {
                    myRange.Font.Bold = false;
                }
                else
                {
                    myRange.Font.Bold = true;
                }
            }

            // -1 is the "no change" sentinel, so 0 can still be passed as a real colour value.
            if (foreColor != -1)
            {
                myRange.Font.Color = foreColor;
                // TintAndShade is reset so the new colour shows unlightened and undarkened.
                myRange.Font.TintAndShade = 0;

            }



            if (backColor != -1)
            {
                myRange.Interior.Color = backColor;
                // A solid pattern is set so the interior colour is actually drawn.
                myRange.Interior.Pattern = Excel.XlPattern.xlPatternSolid;
                myRange.Interior.TintAndShade = 0;
            }

            if (hAlign != HorizontalTextAlignment.Undefined)
            {
                // The enum values are cast directly to the int that Excel's alignment properties
                // take.
                myRange.HorizontalAlignment = (int)hAlign;
            }

            if (vAlign != VerticalTextAlignment.Undefined)
            {
                myRange.VerticalAlignment = (int)vAlign;
            }

        }




        #region Address

        /// <summary>
        //'           MyTableName      [File1.xlsx]        File2.xlsx          'HTTPS://link..../..xlsx     [File2.xlsx]    [File2.xlsx]
        //'ADRESSPART [File1.xlsx]dd'2' [File1.xlsx]Tabelle2'!A1  'File2.xlsx'! 'https://link.../.. .xlsx'![FILE3.XLSX] [File2.xlsx]Tabelle2'!A1
        //'           MyTableName 
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string GetTableNameFromAddress(string address)
        {
            // Returns the text before the first "!", quotes and brackets included. Example:
            // "'Sheet 1'!A1" gives "'Sheet 1'". No "!", or a "!" at position 0, gives an empty
            // string.
            int s = address.IndexOf("!");

            if (s <= 0)
            {
                return string.Empty;
            }
            else
            {
                return StringTools.Left((address), s);
            }
        }

        /// <summary>
        /// TabellenName (Sheetname) von Range-Adresse anzeigen.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="OhneHochkomma"></param>
        /// <returns></returns>
        public static string GetOnlyTableNameFromAddress(string address, bool OhneHochkomma = false)
        {
            string s = ExcelBase.GetTableNameFromAddress(address);

            // Addresses without a sheet part give an empty string right away.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }

            //Externe Spreadsheets-Namen manchmal sieht man in eckigen Klammern: Name der Tabelle: [mappe3.xlsx][mappe.xlsx][mappe.xlsx]mappe
            int i = s.IndexOf(']');
            // Everything up to and including the first ']' is dropped. Example:
            // "'[Book1.xlsx]Sheet2'!A1" has the sheet part "'[Book1.xlsx]Sheet2'", which becomes
            // "Sheet2'".
            if (i > 0)
            {
                s = s.Substring(i + 1);
            }

            //Entsprechend für einen durch ' geschlossenen Namen (der meistens übern onlyN() kommt)
            if (StringTools.Right(s, 1) == "'" && (StringTools.Left(s, 1) != "'"))
            {
                // A leading quote that was cut away together with the bracket part is restored, so
                // "Sheet2'" becomes "'Sheet2'".
                s = "'" + s;
            }



            if (OhneHochkomma)
            {
                // Only a name wrapped in quotes on both sides is unquoted, by CutLR with 1 and 1,
                // giving "Sheet2" in the example.
                if ((StringTools.Left(s, 1) == "'") && (StringTools.Right(s, 1) == "'"))
                {
                    s = StringTools.CutLR(s, 1, 1);
                }
            }

            return s;
        }

        /// <summary>
        /// z.B. für =MyOutlookModule.GetOnlyAddress(MyExcelModule.CellAddress);
        /// 
        /// wenn mehrere zeichen vor dem letzen ist, dann wird entfernt und davo der letze zeichen weitergegeben
        /// zb aus 'Productes List (2)'!$A$1 wird $A$1 weitergegeben 
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string GetOnlyAddress(string address)
        {
            // Splits at the first "!", whereas OnlyRC splits at the last one. Text without "!" is
            // returned unchanged.
            int positionOfLastSign = address.IndexOf("!");

            if (positionOfLastSign < 0)
            {
                return address;
            }
            else
            {
                //return after position+1 to end
                return StringTools.CutLR(address, positionOfLastSign + 1, 0);
            }

        }

        /// <summary>
        /// z.B. für  = MyExcelModule.GetOnlyColumnLetter(@"WENN(AC26=0;""""; Tabelle1!$d$1024)");
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string GetOnlyColumnLetter(string address)
        {
            // Example: "'Sheet1'!$D$4:$D$952" gives "$D$4:$D$952" here, then "D4:D952" without
            // dollars, then "D4" before the colon, and finally "D" once the trailing digits are
            // removed. The letter case stays as it was given.
            string t = OnlyRC(address);  //aus 'Tabelle1'!$C$10 machen wir $C$10


            t = t.Replace("$", string.Empty);

            //aus $D4:$D952 machen wir $D4
            int i = t.IndexOf(':');
            if (i > 0)
            {
                t = StringTools.Left(t, i);
            }


            t = StringTools.RemoveNumbersRight(t);

            return t;
        }

        /// <summary>
        /// z.B. für = MyDataName.GetOnlyRowNumber(@"WENN(AC26=0;""""; Tabelle1!$d$102)"
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static int GetOnlyRowNumber(string address)
        {
            // Same steps as GetOnlyColumnLetter up to the colon, so "Sheet1!$D$4:$D$952" reaches
            // "D4". Only the digits are then kept, and "4" converts to 4.
            string t = ExcelBase.OnlyRC(address); //'aus Tabelle1!$d$199 machen wir $d$199
            t = t.Replace("$", string.Empty);



            int i = t.IndexOf(':');
            if (i > 0)
            {
                t = StringTools.Left(t, i);
            }


            //Nur ZIFFER rechts entnehmen -  Übergabe in int aus String = best method
            t = StringTools.OnlyNumbers(t);

            return DVConvert.ToInt(t);
        }


        /// <summary>
        /// Entnimmt Address aus String s nicht aber auch Tabellenname.
        /// Es kann anstehender Formelstring mitgegeben werden (dann wird der Tabellenname mit entnommen):
        /// z.B. OnlyRC("C7") -->Rückgabe OnlyRC= C7
        /// z.B. OnlyRC("'Report06_13'!B4") -->Rückgabe OnlyRC= B4
        /// z.B. OnlyRC("Sheet1!B4") -->Rückgabe OnlyRC= B4
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string OnlyRC(string s)
        {
            // The last "!" is used, so the cell part is found even when "!" also appears earlier
            // in the string.
            int i = s.LastIndexOf('!');
            if (i >= 0)
            {
                return s.Substring(i + 1);
            }
            else
            {
                return s;
            }
        }

        public static bool IsCellAddress(string s, Excel.Workbook wb)
        {

            // Multi-cell references with ":" are refused before Excel is asked.
            if (s.Contains(":"))
            {
                return false;
            }
            try
            {
                // Only wb.Application is used; Excel's Application.Range resolves the string. Any
                // text it accepts counts as a cell address, and any exception counts as a no.
                Excel.Range r = wb.Application.get_Range(s, Type.Missing);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A purely textual check without Excel: an optional sheet part, optional "$" signs, column
        /// letters and then row digits.
        /// </summary>
        public static bool IsSimpleCellAddress(string s)
        {
            if (s.Contains(":"))
            {
                return false;
            }

            int sepPosition = s.IndexOf('!');

            if (sepPosition > 0)
            {
                s = StringTools.Mid(s, sepPosition + 1, -1);
            }

            s = s.Replace("$", string.Empty);

            string colString = StringTools.NoNumbersLeft(s);
            string rowString = StringTools.GetNumbersFromRight(s);

            // Letters and digits must recombine to the whole string, so anything else mixed in
            // fails. Example: "Sheet1!$B$12" reduces to "B12" with column "B" and row "12".
            if (colString + rowString != s)
            {
                return false;
            }

            if (rowString == string.Empty || colString == string.Empty)
            {
                return false;
            }

            // 16384 columns (XFD) and 1,048,576 rows are the grid limits of current Excel
            // worksheets.
            if ((ExcelBase.CharToColumn(colString) <= 16384) && DVConvert.ToDouble(rowString) <= 1048576)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cellAddress"></param>
        /// <param name="changeColumn"></param>
        /// <param name="changeRow"></param>
        /// <returns></returns>
        public static string ConvertAddressAbsolutRelativ(string cellAddress, AbsolutRelativType changeColumn, AbsolutRelativType changeRow)
        {
            // Each part is changed only when its type is not undefined, and with both undefined
            // the input is returned unchanged. A range address containing ":" throws
            // ArgumentException.
            if (changeColumn == AbsolutRelativType.undefined && changeRow == AbsolutRelativType.undefined)
            {
                return cellAddress;
            }

            if (cellAddress.Contains(":"))
            {
                throw new ArgumentException("cellAddress is a Range and not a cellAddress!");
            }


            // The sheet part is split off here and put back with "!" at the end, so only the cell
            // part is edited.
            string address = ExcelBase.GetOnlyAddress(cellAddress);
            string tableName = ExcelBase.GetTableNameFromAddress(cellAddress);

            if (changeColumn == AbsolutRelativType.relativ && changeRow == AbsolutRelativType.relativ)
            {
                // Both relative is the short path: every "$" is removed.
                address = address.Replace("$", string.Empty);
            }
            else
            {
                //nur den Zeilenwert isolieren z.B A100 = 100
                string rowValue = StringTools.GetNumbersFromRight(address);

                //gibt es ein $ vor rowValue?
                int rowDollarSignPos = address.Length - (rowValue.Length + 1);
                // A "$" found just before the row digits is kept with the row part. That way
                // colValue holds only the column letters and their own "$".
                if (StringTools.Mid(address, rowDollarSignPos, 1) == "$")
                {
                    rowValue = "$" + rowValue;
                }

                //nun müßte in address nur noch das spaltenkennzeichen stehen also A
                string colValue = StringTools.Left(address, address.Length - rowValue.Length);

                switch (changeColumn)
                {
                    case AbsolutRelativType.relativ:
                        colValue = colValue.Replace("$", string.Empty);
                        break;
                    case AbsolutRelativType.absolut:
                        if (StringTools.Left(colValue, 1) != "$")
                        {
                            colValue = "$" + colValue;
                        }
                        break;
                    default:
                        break;
                }


                switch (changeRow)
                {
                    case AbsolutRelativType.relativ:
                        rowValue = rowValue.Replace("$", string.Empty);
                        break;
                    case AbsolutRelativType.absolut:
                        if (StringTools.Left(rowValue, 1) != "$")
                        {
                            rowValue = "$" + rowValue;
                        }
                        break;
                    default:
                        break;
                }

                // Example: "Sheet1!A$5" with a column change to absolut and a row change to
                // relativ gives "$A" and "5", so the result is "Sheet1!$A5".
                address = colValue + rowValue;

            }



            if (tableName == string.Empty)
            {
                return address;
            }
            else
            {
                return tableName + "!" + address;
            }

        }

        #endregion




        /// <summary>
        /// Worksheet.Names.Item throws for an unknown name, and that exception is the "not found"
        /// signal.
        /// </summary>
        public static bool LocalNameExists(Microsoft.Office.Interop.Excel.Worksheet ws, string name)
        {
            bool nameExists = false;

            try
            {
                ws.Names.Item(name, Type.Missing, Type.Missing);
                nameExists = true;
            }
            catch
            {
                //ignore
            }

            return nameExists;
        }

        /// <summary>
        /// Reads a sheet-level name that stores a constant and converts it to T. Any failure, a
        /// missing name included, returns defaultValue.
        /// </summary>
        public static T GetSheetVariable<T>(Microsoft.Office.Interop.Excel.Worksheet ws, string variableName, T defaultValue)
        {

            try
            {
                // Name.Value holds the formula text, such as "=42" or "=\"abc\"", so the leading
                // "=" is dropped first and surrounding quotes second. "=\"abc\"" becomes "abc".
                string obj = ws.Names.Item(variableName, Type.Missing, Type.Missing).Value.Substring(1);
                if (StringTools.Left(obj.ToString(), 1) == "\"")
                {
                    obj = StringTools.CutLR(obj.ToString(), 1, 1);
                }

                if (DVConvert.IsNumberType(typeof(T)) || typeof(T) == typeof(DateTime) || typeof(T).IsEnum)
                {
                    //wichtig bei Werten wie 1.1 kommat abfrage das Dezimaltrennzeichn des Englischen Strings nach Kulturabhängien Trenzeichen 
                    obj = obj.ToString().Replace(".", NumberTools.GetDecimalSeparator());
                }


                // Dates are stored as Excel serial numbers, so only numeric text is turned back
                // into a DateTime. Non-numeric text gives the default.
                if (typeof(T) == typeof(DateTime))
                {
                    if (StringTools.IsNumeric(obj))
                    {
                        return (T)Convert.ChangeType(DVConvert.FromExcelDate(DVConvert.ConvertVariable<double>(obj)), typeof(T));
                    }
                    else
                    {
                        return defaultValue;
                    }

                }
                else if (typeof(T).IsEnum)
                {
                    // Enum text is matched case-insensitively.
                    return (T)Enum.Parse(typeof(T), obj.ToString(), true);
                }
                else
                {
                    return CV<T>(obj);
                }

            }
            catch
            {
                return defaultValue;
            }
        }



        /// <summary>
        /// Stores value as the formula of a sheet-level name, creating or overwriting it. value
        /// must not be null, since GetType is called on it first.
        /// </summary>
        public static void SetSheetVariable(Microsoft.Office.Interop.Excel.Worksheet ws, string variableName, object value, bool visible = true)
        {
            // DateTime is converted to an Excel serial number before the string checks, so a date
            // is stored as a number.
            if (value.GetType() == typeof(DateTime))
            {
                value = DVConvert.ToExcelDate((DateTime)value);
            }

            // Empty text is stored as the formula ="" (an empty string). Text starting with "=" is
            // wrapped in quotes so it is kept as text rather than evaluated: "=A1" becomes ="=A1".
            if (value.ToString() == string.Empty)
            {
                value = "=\"\"";
            }
            else if (value.ToString()[0] == '=' && value.ToString() != "=\"\"")
            {
                value = "=\"" + value + "\"";
            }



            // The existence test reuses GetSheetVariable with a sentinel default: getting the
            // sentinel back means the lookup failed, so the name is added instead of updated.
            if (ExcelBase.GetSheetVariable(ws, variableName, "##!!$$") != "##!!$$")
            {
                ws.Names.Item(variableName, Type.Missing, Type.Missing).RefersTo = value;
                ws.Names.Item(variableName, Type.Missing, Type.Missing).Visible = visible;
            }
            else
            {
                ws.Names.Add(variableName, value, visible, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
        }




        /// <summary>
        /// Linear, case-insensitive search over the workbook's Names collection by 1-based index,
        /// with one COM call per entry.
        /// </summary>
        public static bool GlobalNameExists(Microsoft.Office.Interop.Excel.Workbook wb, string name)
        {
            int iCount = wb.Names.Count;
            for (int i = 1; i <= iCount; i++)
            {
                if (wb.Names.Item(i, Type.Missing, Type.Missing).Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same search as GlobalNameExists, but returns the Name object itself, or null when no
        /// entry matches. Several methods below rely on that null.
        /// </summary>
        public static Microsoft.Office.Interop.Excel.Name GetGlobalNameObject(Microsoft.Office.Interop.Excel.Workbook wb, string name)
        {
            int iCount = wb.Names.Count;
            for (int i = 1; i <= iCount; i++)
            {
                if (wb.Names.Item(i, Type.Missing, Type.Missing).Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return wb.Names.Item(i, Type.Missing, Type.Missing);
                }
            }

            return null;
        }


        public static bool WorkbookRangeExists(Microsoft.Office.Interop.Excel.Workbook wb, string name)
        {
            bool returnValue = false;
            Microsoft.Office.Interop.Excel.Name n = GetGlobalNameObject(wb, name);
            if (n != null)
            {
                // Heuristic: a value containing both "!" and "$", as in "=Sheet1!$B$2", counts as
                // a range reference. Anything else, such as "=42", counts as a variable.
                if (n.Value.Contains("!") && n.Value.Contains("$"))
                {
                    returnValue = true;
                }
                else
                {
                    returnValue = false;
                }
            }
            n = null;
            return returnValue;
        }


        public static bool WorkbookVariableExists(Microsoft.Office.Interop.Excel.Workbook wb, string variableName)
        {
            bool returnValue = false;
            Microsoft.Office.Interop.Excel.Name n = GetGlobalNameObject(wb, variableName);
            if (n != null)
            {
                // The exact opposite of WorkbookRangeExists for an existing name. A missing name
                // returns false in both methods.
                if (n.Value.Contains("!") && n.Value.Contains("$"))
                {
                    returnValue = false;
                }
                else
                {
                    returnValue = true;
                }
            }
            n = null;
            return returnValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="variableName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T GetWorkbookVariable<T>(Microsoft.Office.Interop.Excel.Workbook wb, string variableName, T defaultValue)
        {

            try
            {
                // Same reading and conversion as GetSheetVariable, except that a missing name is
                // found through the null from GetGlobalNameObject rather than through an
                // exception.
                Microsoft.Office.Interop.Excel.Name n = GetGlobalNameObject(wb, variableName);

                if (n == null)
                {
                    return defaultValue;
                }

                // The "=" and the quotes are stripped as in the sheet version: "=\"abc\"" becomes
                // "abc", and "=1.5" becomes "1.5" before the separator is swapped.
                string obj = n.Value.Substring(1);


                if (StringTools.Left(obj.ToString(), 1) == "\"")
                {
                    obj = StringTools.CutLR(obj.ToString(), 1, 1);
                }




                if (DVConvert.IsNumberType(typeof(T)) || typeof(T) == typeof(DateTime) || typeof(T).IsEnum)
                {
                    //wichtig bei Werten wie 1.1 kommat abfrage das Dezimaltrennzeichn des Englischen Strings nach Kulturabhängien Trenzeichen 
                    obj = obj.ToString().Replace(".", NumberTools.GetDecimalSeparator());
                }

                if (typeof(T) == typeof(DateTime))
                {
                    if (StringTools.IsNumeric(obj))
                    {
                        return (T)Convert.ChangeType(DVConvert.FromExcelDate(DVConvert.ConvertVariable<double>(obj)), typeof(T));
                    }
                    else
                    {
                        return defaultValue;
                    }

                }
                else if (typeof(T).IsEnum)
                {
                    return (T)Enum.Parse(typeof(T), obj.ToString(), true);
                }
                else
                {
                    return CV<T>(obj);
                }

            }
            catch
            {
                return defaultValue;
            }

        }



        /// <summary>
        /// Wenn variableName nicht exisitert, dann wird diese neu mit value angelegt. Wenn diese existiert wird ihr derint enthaltet Wert (zu value) überschrieben.
        /// </summary>
        /// <param name="variableName"></param>
        /// <param name="value"></param>
        /// <param name="visible"></param>
        public static void SetWorkbookVariable(Microsoft.Office.Interop.Excel.Workbook wb, string variableName, object value, bool visible = true)
        {
            // Same value normalisation as SetSheetVariable: dates become serial numbers, empty
            // text becomes ="", and text starting with "=" is quoted. value must not be null.
            if (value.GetType() == typeof(DateTime))
            {
                value = DVConvert.ToExcelDate((DateTime)value);
            }

            if (value.ToString() == string.Empty)
            {
                value = "=\"\"";
            }
            else if (value.ToString()[0] == '=' && value.ToString() != "=\"\"")
            {
                value = "=\"" + value + "\"";
            }

            // Updates the name when it exists and adds it otherwise, which is the documented
            // create-or-overwrite behaviour.
            Microsoft.Office.Interop.Excel.Name n = GetGlobalNameObject(wb, variableName);
            if (n == null)
            {
                wb.Names.Add(variableName, value, visible, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            else
            {
                n.RefersTo = value;
                n.Visible = visible;
            }

        }



        /// <summary>
        /// 
        /// </summary>
        /// <param name="variableName"></param>
        public static void DeleteWorkbookVariable(Microsoft.Office.Interop.Excel.Workbook wb, string variableName)
        {
            // A name with no match is ignored. Names that hold variables are deleted. Names that
            // look like range references are deleted only when they no longer resolve to a range.
            Microsoft.Office.Interop.Excel.Name n = GetGlobalNameObject(wb, variableName);
            if (n != null)
            {
                if (n.Value.Contains("!") && n.Value.Contains("$"))
                {
                    try
                    { 
                        // Resolving the address serves as a probe: when it succeeds, the name is
                        // left in place; when it throws, the name is deleted in the catch below.
                        // Errors from Delete are swallowed.
                        var address= n.RefersToRange.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing); }
                    catch { 
                        try
                        { n.Delete(); }
                        catch { }
                    
                    }
                }
                else
                {
                    try
                    { n.Delete(); }
                    catch { }
                }


                n = null;
            }
        }

    }

}
