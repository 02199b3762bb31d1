using System;
using System.Collections.Generic;
using System.Linq;
using EvviMex.OfficeTools.Office;
using Microsoft.Office.Interop.Excel;

namespace EvviMex.OfficeTools.Excel
{
    public partial class ExcelBase
    {
        /// <summary>
        /// Wirft eine ArgumentException, wenn der Bereich nicht eindimensional ist
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string[] Range1DToStringArray(Range r)
        {
            int rows = r.Rows.Count;
            int cols = r.Columns.Count;
            string[] res;

            // A single cell counts as one-dimensional here; only a range wider and taller than one
            // throws.
            if (rows == 1 || cols == 1)
            {
                // For one cell Value2 is a scalar, not an object[,], so it is handled apart from
                // the array path.
                if (rows == 1 && cols == 1)
                {
                    res = new string[1];

                    if (r.Value2 == null) res[0] = string.Empty;
                    else res[0] = r.Value2.ToString();

                    return res;
                }
                else
                {

                    // Value2 of a multi-cell range is a 1-based object[,], hence indexes from 1.
                    object[,] array = r.Value2 as object[,];

                    if (rows == 1)
                    {
                        //horizontaler Bereich
                        res = new string[cols];
                        for (int i = 1; i <= cols; i++)
                        {
                            if (array[1, i] == null) res[i - 1] = string.Empty;
                            else res[i - 1] = array[1, i].ToString();
                        }
                    }
                    else
                    {
                        //vertikaler Bereich
                        res = new string[rows];
                        for (int i = 1; i <= rows; i++)
                        {
                            if (array[i, 1] == null) res[i - 1] = string.Empty;
                            else res[i - 1] = array[i, 1].ToString();
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentException("Dies ist kein eindimensionaler Range!");
            }
            return res;
        }

        /// <summary>
        /// Ermittelt die Zellwerte verschiedener Datentypen eines Columns- / Row- Range in einer 1 Dimensionalen List. Es ist wichtig, den Datentyp vorzugeben
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="myRange">Zeile oder 1 Spalte, die in eine List umgewandelt werden soll</param>
        /// <returns></returns>
        public static List<T> ExcelRangeToList<T>(Range myRange)
        {
            int rowCount = myRange.Rows.Count;
            int colCount = myRange.Columns.Count;
            List<T> result = null;
            // Read once as dynamic, so every cell goes through a single COM call and not one per
            // cell.
            dynamic values = myRange.Value2;

            if (rowCount == 1)
            {
                if (colCount == 1)
                {
                    result = new List<T>(1);
                    // A single cell gives a scalar Value2, which is why the array indexer is not
                    // used.
                    result.Add(CV<T>(myRange.Value2));
                }
                else
                {
                    result = new List<T>(colCount);
                    for (int col = 1; col <= colCount; col++)
                    {
                        result.Add(CV<T>(values[1, col]));
                    }
                }
            }
            else
            {
                if (colCount == 1)
                {
                    result = new List<T>(rowCount);
                    for (int row = 1; row <= rowCount; row++)
                    {
                        result.Add(CV<T>(values[row, 1]));
                    }
                }
                else
                {
                    // Only a 2-D area throws. A single cell or a single row or column gives a
                    // list.
                    throw new ArgumentOutOfRangeException("myRange", "myRange muss etweder eine Spalte oder eine Zeile sein. Eine Fläche ist nicht erlaubt.");
                }
               
            }
            return result;
        }

        public static T[,] ExcelRangeTo2DArray<T>(Range myRange)
        {
            int rowCount = myRange.Rows.Count;
            int colCount = myRange.Columns.Count;
            T[,] result = new T[rowCount, colCount];
            // For a single cell Value2 is not an array, so it is taken as the only value. Each
            // cell value must convert to T at run time, and empty cells come back as null.
            dynamic values = myRange.Value2;
            if (rowCount == 1 && colCount == 1) { result[0, 0] = values; return result; }
            for (int row = 1; row <= rowCount; row++)
            {
                for (int col = 1; col <= colCount; col++)
                {
                    // Excel's array is 1-based, the result is 0-based, hence the -1 on both
                    // indexes.
                    result[row-1, col-1] = values[row, col];
                }
            }

            return result;
        }


        /// <summary>
        /// Ermittelt ob die einzelnen Zeilen eines Vertikalen Range ausgeblendet sind oder nicht. Ausgeblendet = false!!
        /// </summary>
        /// <param name="myRange"></param>
        /// <returns></returns>
        public static List<bool> GetVisibleStatusRows(Range myRange)
        {
            List<bool> result = new List<bool>(myRange.Rows.Count);
            object o;
            int rows = myRange.Rows.Count;
            for (int row = 1; row <= rows; row++)
            {
                //..ist die Zeile ausgeblendet?
                o = myRange.get_Range("A" + row.ToString()).EntireRow.Hidden;
                // Inverted: true means visible, false means hidden.
                result.Add(!DVConvert.ToBoolean(o));
            }
            return result;
        }


        /// <summary>
        /// Ermittelt ob die einzelnen Spalten eines Horizontalen Range ausgeblendet sind oder nicht. Ausgeblendet = false!!
        /// </summary>
        /// <param name="myRange"></param>
        /// <returns></returns>
        public static List<bool> GetVisibleStatusColumns(Range myRange)
        {
            List<bool> result = new List<bool>(myRange.Columns.Count);
            object o;
            int cols = myRange.Columns.Count;
            for (int col = 1; col <= cols; col++)
            {
                //..ist die Spalte ausgeblendet?
                o = (myRange.Cells[1, col] as Range).EntireColumn.Hidden;
                // As with rows, true means visible.
                result.Add(!DVConvert.ToBoolean(o));
            }
            return result;
        }

        public static void FormatGridLines(Range myRange)
        {
            FormatGridLines(myRange, XlLineStyle.xlContinuous, XlBorderWeight.xlThin, -1, true);
        }

        public static void FormatGridLines(Range myRange, XlLineStyle lineStyle)
        {
            FormatGridLines(myRange, lineStyle, XlBorderWeight.xlThin, -1, true);
        }
        /// <summary>
        /// Formatiert einen Bereich mit Rahmen. Die Farbe, die übergeben wird, hat höheren Vorrang als die Auswahl der Farbe aus dem Farbindex.
        /// </summary>
        /// <param name="myRange">Der zu Formatierende Bereich</param>
        /// <param name="lineStyle">Linientyp</param>
        /// <param name="lineWeight">Strichstärke</param>
        /// <param name="lineColor">int-Farbwert, wird kein Farbwert übergeben, dann wird eine Farbe aus dem Farbindex ermittelt</param>
        /// <param name="linesBetween">Soll der Rahmen die interne Teilungen, also die Linien zwischen den Zeilen auch malen?</param>
        public static void FormatGridLines(Range myRange, XlLineStyle lineStyle, XlBorderWeight lineWeight, int lineColor, bool linesBetween = true)
        {
            // Alerts are turned on again afterwards. If a border call throws, they stay off.
            myRange.Application.DisplayAlerts = false;
            Border border;
            // The loop runs through the enum values from xlEdgeLeft to xlEdgeRight, so it depends
            // on the four outer edges having consecutive values in XlBordersIndex.
            for (int iBorder = (int)XlBordersIndex.xlEdgeLeft; iBorder <= (int)XlBordersIndex.xlEdgeRight; iBorder++)
            {
                border = myRange.Borders[(XlBordersIndex)iBorder];
                border.LineStyle = lineStyle;
                // Weight and colour are set only for a visible style, because xlLineStyleNone
                // clears the line.
                if (lineStyle != XlLineStyle.xlLineStyleNone)
                {
                    border.Weight = lineWeight;
                    // Any negative lineColor, as in the -1 the overloads pass, falls back to the
                    // automatic colour index.
                    if (lineColor >= 0) border.Color = lineColor;
                    else border.ColorIndex = XlColorIndex.xlColorIndexAutomatic;
                }
            }

            //InsideVertikal (alle Linien zwischen den Spalten, ausser am Rand)
            if (myRange.Columns.Count > 1 & linesBetween)
            {
                border = myRange.Borders[XlBordersIndex.xlInsideVertical];
                border.LineStyle = lineStyle;
                if (lineStyle != XlLineStyle.xlLineStyleNone)
                {
                    border.Weight = lineWeight;
                    if (lineColor >= 0) border.Color = lineColor;
                    else border.ColorIndex = XlColorIndex.xlColorIndexAutomatic;
                }
            }

            //InsideHorizontal (alle Linien zwischen den Zeilen, ausser am Rand)
            if (myRange.Rows.Count > 1 & linesBetween)
            {
                border = myRange.Borders[XlBordersIndex.xlInsideHorizontal];
                border.LineStyle = lineStyle;
                if (lineStyle != XlLineStyle.xlLineStyleNone)
                {
                    border.Weight = lineWeight;
                    if (lineColor >= 0) border.Color = lineColor;
                    else border.ColorIndex = XlColorIndex.xlColorIndexAutomatic;
                }
            }
            myRange.Application.DisplayAlerts = true;
            border = null;
        }

        public static int CopyRangeValues(Range srcRange, Range targetCell, bool includeHeader)
        {
            int cols = srcRange.Columns.Count;
            int rows = srcRange.Rows.Count;
            object o;
            if (includeHeader)
            {
                o = srcRange.get_Value(mis);
                // The target size comes from the source size, so set_Value fills the block
                // starting at targetCell's top-left with no truncation or repeat.
                targetCell.get_Range("A1:" + ColumnToChar(cols) + rows.ToString(), mis).set_Value(mis, o);
            }
            else
            {
                // The address is relative to srcRange, so "A2" is its second row. With a one-row
                // source this reads an address that Excel turns around, but the row check below
                // returns before anything is written.
                o = srcRange.get_Range("A2:" + ColumnToChar(cols) + rows.ToString(), mis).get_Value(mis);
                rows--;
                // Source had only a header row; nothing is written and 0 is returned.
                if (rows < 1) return 0;
                targetCell.get_Range("A1:" + ColumnToChar(cols) + rows.ToString(), mis).set_Value(mis, o);
            }
            o = null;
            // Number of rows written, without the header when includeHeader is false.
            return rows;
        }


        public static void CopyValues<T>(List<T> values, Range targetCell, bool leftToRight)
        {
            int rows, cols;
            object[,] o;

            if (leftToRight)
            {
                rows = 1;
                cols = values.Count;
                o = new object[rows, cols];
                for (int i = 0; i < cols; i++)
                {
                    o[0, i] = values[i];
                }
            }
            else
            {
                rows = values.Count;
                cols = 1;
                o = new object[rows, cols];
                for (int i = 0; i < rows; i++)
                {
                    o[i, 0] = values[i];
                }

            }
            // An empty list gives a zero size, which get_Resize does not accept.
            targetCell.get_Resize(rows, cols).set_Value(Type.Missing, o);
        }

        public static Range CopyValues(object[,] values, Range targetCell)
        {
            int rows, cols;

            // Counts from the bounds, so arrays that do not start at 0, like Excel's 1-based ones,
            // give the right size.
            rows = values.GetUpperBound(0) - values.GetLowerBound(0) + 1;
            cols = values.GetUpperBound(1) - values.GetLowerBound(1) + 1;

            // The target block is sized from targetCell's top-left cell, whatever size targetCell
            // has.
            Range t = targetCell.get_Resize(rows, cols);
            t.set_Value(Type.Missing, values);
            return t;
        }

        /// <summary>
        /// Kopiert ein 1 Dimensionales Array uns schreibt es in die Einzelne Excel-Zellen. Dabei wird ein Horizontaler oder Vertikaler Bereich beschrieben 
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetCell"></param>
        /// <param name="leftToRight">Horizontal True, Vertikal False</param>
        public static void CopyValues(object[] values, Range targetCell, bool leftToRight)
        {
            int rows, cols;
            object[,] o;
            // j walks the source from its own lower bound while i fills the 0-based buffer.
            int j = values.GetLowerBound(0);

            if (leftToRight)
            {
                rows = 1;
                cols = values.GetUpperBound(0) - values.GetLowerBound(0) + 1;

                o = new object[rows, cols];
                for (int i = 0; i < cols; i++)
                {
                    o[0, i] = values[j];
                    j++;
                }
            }
            else
            {
                rows = values.GetUpperBound(0) - values.GetLowerBound(0) + 1;
                cols = 1;

                o = new object[rows, cols];
                for (int i = 0; i < rows; i++)
                {
                    o[i, 0] = values[j];
                    j++;
                }
            }
            targetCell.get_Resize(rows, cols).set_Value(Type.Missing, o);
        }

        /// <summary>
        /// Setzt an der Startzelle ein, und liefert eine Range ohne die Überschriften 
        ///  (erste Zeile wird weggeschnitten)
        /// </summary>
        /// <param name="startCell"></param>
        /// <returns></returns>
        public static Range GetCurrentRegionWithoutHeader(Range startCell)
        {
            int rows = startCell.CurrentRegion.Rows.Count;
            int cols = startCell.CurrentRegion.Columns.Count;
            // "A2" is relative to CurrentRegion, so the first row of the region is dropped
            // whatever its sheet position. A one-row region has no rows left and gives null, as
            // RemoveHeader does.
            if (rows == 1) return null;
            return startCell.CurrentRegion.get_Range("A2:" + ColumnToChar(cols) + rows.ToString(), mis);
        }

        /// <summary>
        /// Sucht im Frist-Row des Range die Spaltenüberschriften und speichert diesen und die korrespondieren Spaltennummer im Dictionary.
        /// </summary>
        /// <param name="myRange"></param>
        /// <returns></returns>
        public static Dictionary<string, int> GetColumnHeaderInformationFromRange(Range myRange)
        {
            // Keys ignore case, so headers that differ only in case make Add throw a duplicate-key
            // exception. The same happens for any repeated header text.
            Dictionary<string, int> result = new Dictionary<string, int>(myRange.Columns.Count, StringComparer.CurrentCultureIgnoreCase);
            string name;
            for (int col = 1; col <= myRange.Columns.Count; col++)
            {
                // Only the first cell of a merged area counts, so a merged header is stored once
                // under its leftmost column.
                if (IsNormalCellOrFirstMergedCell(myRange.Cells[1, col] as Range))
                {
                    name = StringTools.NullStringToString((myRange.Cells[1, col] as Range).Value2);
                    if (name != String.Empty)
                    {
                        // The value is the 1-based column within myRange, not the sheet column.
                        result.Add(name, col);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Liefert eine Teilmenge eines Ranges
        /// </summary>
        /// <param name="r"></param>
        /// <param name="removeFromTop"></param>
        /// <param name="removeFromLeft"></param>
        /// <param name="removeFromRight"></param>
        /// <param name="removeFromBottom"></param>
        /// <returns></returns>
        public static Range SubRangeFromRange(Range r, int removeFromTop, int removeFromLeft, int removeFromRight, int removeFromBottom)
        {
            int startCol = 1;
            int endCol = r.Columns.Count;
            int startRow = 1;
            int endRow = r.Rows.Count;
            // Values of zero or less mean "remove nothing"; a negative count never widens the
            // range.
            if (removeFromLeft > 0) startCol = 1 + removeFromLeft;
            if (removeFromTop > 0) startRow = 1 + removeFromTop;
            if (removeFromRight > 0) { endCol -= removeFromRight; }
            // Checked before the start/end comparison so that too large a trim from one side gets
            // its own message.
            if (endCol < 1) throw new MSOfficeException("Der Originalbereich hat weniger Spalten als Spalten von rechts her reduziert werden sollen!");
            if (removeFromBottom > 0) { endRow -= removeFromBottom; }
            if (endRow < 1) throw new MSOfficeException("Der Originalbereich hat weniger Zeilen als Zeilen von unten her reduziert werden sollen!");

            if (startCol > endCol)
            {
                throw new MSOfficeException("Der Bereich hat eine Breite von weniger als einer Spalte. Die Summe von RemoveFromRight und RemoveFromLeft ist zu gross.");
            }
            if (startRow > endRow)
            {
                throw new MSOfficeException("Der Bereich hat Höhe von weniger als einer Zeile. Die Summe von RemoveFromLeft und RemoveFromTop ist zu gross.");
            }
            // Built as an address relative to r, so ColumnToChar must map 1 to "A". Example: 5x4
            // range, top 1, left 1, right 1, bottom 0 gives "B2:C5".
            return r.get_Range(ColumnToChar(startCol) + startRow.ToString() + ":" + ColumnToChar(endCol) + endRow.ToString(), mis);
        }

        /// <summary>
        /// Liefert den Range, ohne die 1. Zeile
        /// </summary>
        /// <param name="myRange"></param>
        /// <returns></returns>
        public static Range RangeWithoutHeader(Range myRange)
        {
            return RemoveHeader(myRange);
        }

        /// <summary>
        /// Liefert den Range, ohne die 1. Zeile
        /// </summary>
        /// <param name="myRange"></param>
        /// <returns></returns>
        public static Range RemoveHeader(Range myRange)
        {
            if (myRange == null) return null;
            // Null rather than an empty range, because Excel has no zero-row range; callers must
            // check for null.
            if (myRange.Rows.Count == 1) return null;
            int rows = myRange.Rows.Count;
            int cols = myRange.Columns.Count;
            // Shrinks by one row first, then shifts down one, so the result ends on the original
            // last row. Example: 5x3 at B2 becomes 4x3 at B3.
            return myRange.get_Resize(rows - 1, cols).get_Offset(1, 0);
        }

        public static Range CurrentRegionFromTopLeft(Range r)
        {
            Range x = r.CurrentRegion;
            if (r.Row == x.Row && r.Column == x.Column) return x;

            // Size is measured from r to the bottom-right corner of the region. Example: region
            // B2:F10, r at D4 gives 7 rows by 3 columns, i.e. D4:F10.
            int rowS = x.Rows.Count - (r.Row - x.Row);
            int colS = x.Columns.Count - (r.Column - x.Column);
            x = null;
            return r.get_Resize(rowS, colS);
        }


        public static Range UnionRange(Worksheet ws, String rangeAddresses)
        {
            Range returnValue;
            string[] addresses;
            addresses = rangeAddresses.Split(',');
            returnValue = ws.get_Range(addresses[0], mis);
            for (int i = 1; i < addresses.Length; i++)
            {
                returnValue = ws.Application.Union(returnValue, ws.get_Range(addresses[i], mis), mis, mis, mis, mis, mis, mis, mis,
                                                   mis, mis, mis, mis, mis, mis, mis, mis, mis, mis,
                                                   mis, mis, mis, mis, mis, mis, mis, mis, mis,
                                                   mis);
            }
            return returnValue;
        }

        /// <summary>
        /// Liefert eine Vereinigung der Zeilen-Ranges, enthalten in der Liste rowNr 
        /// </summary>
        /// <param name="rowNr"></param>
        /// <returns></returns>
        public static Range UnionRange(List<int> rowNr, Range myRange)
        {
            Range resultRange = null;
            if (rowNr.Count == 0) return null;
            // Row numbers are 1-based within myRange, not sheet rows.
            if (rowNr.Count == 1) return myRange.Rows[rowNr[0], System.Type.Missing] as Range;

            resultRange = myRange.Rows[rowNr[0], System.Type.Missing] as Range;
            for (int i = 1; i < rowNr.Count; i++)
            {
                // Union is called once per row. Overlapping or repeated rows do not add cells more
                // than once.
                resultRange = resultRange.Application.Union(resultRange, myRange.Rows[rowNr[i], System.Type.Missing] as Range,
                                                   System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                   System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                   System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                   System.Type.Missing);
            }
            return resultRange;
        }

        /// <summary>
        /// Vereinigt 2 Range zu einem Gesamtrange
        /// </summary>
        /// <param name="range1"></param>
        /// <param name="range2"></param>
        /// <returns></returns>
        public static Range CombineRange(Range range1, Range range2)
        {
            //ermittle den Startpunkt: Startrow kleiner
            int startRow1 = range1.Row;
            // The result is the smallest rectangle around both ranges, so cells between them are
            // included too. Example: A1:B2 and D5 give A1:D5.
            if (range2.Row < startRow1) startRow1 = range2.Row;

            int startCol1 = range1.Column;
            if (range2.Column < startCol1) startCol1 = range2.Column;


            int endRow1 = range1.Row + range1.Rows.Count - 1;
            if (range2.Row + range2.Rows.Count - 1 > endRow1) endRow1 = range2.Row + range2.Rows.Count - 1;

            int endCol1 = range1.Column + range1.Columns.Count - 1;
            if (range2.Column + range2.Columns.Count - 1 > endCol1) endCol1 = range2.Column + range2.Columns.Count - 1;

            // Uses the sheet of range1, so both ranges are assumed to be on the same sheet.
            return range1.Worksheet.get_Range(range1.Worksheet.Cells[startRow1, startCol1], range1.Worksheet.Cells[endRow1, endCol1]) as Range;
        }

        /// <summary>
        /// Ermittelt alle Nummern der Spalten im markieren Bereich. Doppelte Nummern werden gelöscht.
        /// </summary>
        /// <param name="selRange"></param>
        /// <returns></returns>
        public static List<int> GetSelectedColumnNumbers(Range selRange)
        {
            var csn = new List<int>(20);
            int startPos;
            if (selRange == null) return csn;
            // Walks every area so scattered selections count; numbers come in the order first
            // seen, not sorted.
            for (int i1 = 1; i1 <= selRange.Areas.Count; i1++)
            {
                startPos = selRange.Areas[i1].Column - 1;
                for (int j = 1; j <= selRange.Areas[i1].Columns.Count; j++)
                {
                    // List.Contains makes this quadratic for wide selections. A full-row selection
                    // loops over every sheet column.
                    if (!csn.Contains(j + startPos)) csn.Add(j + startPos);
                }
            }
            return csn;
        }

        /// <summary>
        /// Ermittelt alle Nummern der Zeilen im markieren Bereich (auch im zerstreuten!). Doppelte Nummern werden gelöscht.
        /// </summary>
        /// <param name="selRange"></param>
        /// <returns></returns>
        public static List<int> GetSelectedRowNumbers(Range selRange)
        {
            var rsn = new List<int>(20);
            int startPos;
            if (selRange == null) return rsn;
            for (int i1 = 1; i1 <= selRange.Areas.Count; i1++)
            {
                startPos = selRange.Areas[i1].Row - 1;
                for (int j2 = 1; j2 <= selRange.Areas[i1].Rows.Count; j2++)
                {
                    // Sheet row numbers, without duplicates, in area order.
                    if (!rsn.Contains(j2 + startPos)) rsn.Add(j2 + startPos);
                }
            }
            return rsn;
        }
    }
}
