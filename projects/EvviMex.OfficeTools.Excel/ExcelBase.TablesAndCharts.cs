/*
 * Static Excel interop helpers cover several jobs: build a command range that lines up with a data
 * range's rows and scan it for a keyword; clear or fill unlocked cells, skipping every merged cell
 * except the top-left one; find and resize list objects (tables); look up charts; and push apart
 * pie-chart data labels that overlap. For the labels, DoLabelMovePieChart reads every label's
 * rectangle and finds the neighbouring pairs that overlap. It groups those hits into runs of
 * consecutive indices and hands each run to DoLabelMove2. DoLabelMove2 adds up the overlaps and
 * calls DoLabelMoveH or DoLabelMoveV to spread a pair of labels. Two timing methods compare
 * writing cells one at a time with writing one array, and return elapsed seconds.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Linq;
using EvviMex.Base;
using EvviMex.OfficeTools.Office;
using DVConvert = EvviMex.DVConvert;


namespace EvviMex.OfficeTools.Excel
{
    public partial class ExcelBase
    {
        #region Methods

        /// <summary>
        /// Resolves commandCol in one of three ways: text with ':' is read as an address, an
        /// integer as a column number, and anything else as a defined name. The result then keeps
        /// only its columns and takes its rows from dataRange. Example: dataRange B5:D9 with
        /// commandCol "7" gives column G, so startCol = endCol = 7 and the result is G5:G9.
        /// </summary>
        public static Range GetCommandRange(string commandCol, Range dataRange)
        {
            Range returnRange = null;
            
            if (commandCol.Contains(':'))
            {
                // Bereich wird mit Bereichsbezeichnung in der commandZeile festgelegt
                returnRange = dataRange.Worksheet.get_Range(commandCol);
            }
            else
            {
                //Kommandobereich liegt in selber Spalte wie das Datenfeld 
                //checken ob commandCol number
                int commandColNr;
                if (int.TryParse(commandCol, out commandColNr))
                {
                    //gültige Spaltennummer
                    returnRange = dataRange.Worksheet.Columns[commandColNr] as Range;
                }
                else
                {
                    //Suche nach definiertem Namen
                    returnRange = GetRangeByName(dataRange.Worksheet, commandCol, true);
                    // A name that cannot be resolved returns null here, before the row/column
                    // arithmetic below would dereference it.
                    if (returnRange == null) 
                        return returnRange;
                }
            }
            int startRow = dataRange.Row;
            int endRow = startRow + dataRange.Rows.Count - 1;
            int startCol = returnRange.Column;
            int endCol = startCol + returnRange.Columns.Count - 1;
            // Rows come only from dataRange, so any rows written in an address such as "X1:Y3" are
            // dropped; that address contributes only the columns X to Y.
            returnRange = dataRange.Worksheet.Range[dataRange.Worksheet.Cells[startRow, startCol] , dataRange.Worksheet.Cells[endRow, endCol]];
            return returnRange;
        }

        /// <summary>
        /// Collects the positions of cells whose text equals keyword, ignoring case because both
        /// sides are lowercased. Each list index i is treated as a row offset. By default the
        /// result is 1-based within cmdRange; with absolut it is the sheet row. Example: cmdRange
        /// G5:G9 with a match at index 2 (G7) gives 3 by default and 7 with absolut.
        /// </summary>
        public static List<int> AnalyzeCommandRange(Range cmdRange, string keyword, bool absolut = false)
        {
            // absolut wird relativ zum Excelblatt berechnet
            keyword = keyword.ToLower();
            int offset = 1; //Absolute Zeilenadresse des CmdBereichs
            if (absolut)
            {
                // i is 0-based and Row is 1-based, so adding Row turns index 2 into sheet row 7
                // for a range that starts at row 5.
                offset = cmdRange.Row - 1 + 1;  // Excel beginnt bei 1 zu zählen;  CmdBereich gibt relativen Bereich zurück
            }
            List<int> found = new List<int>(20);
            List<string> x = ExcelRangeToList<string>(cmdRange);
            for (int i = 0; i < x.Count; i++)
            {
                if (x[i].ToLower() == keyword)
                {
                    found.Add(i + offset);
                }
            }
            return found;
        }

        /// <summary>
        /// Empties every cell in myRange that is unlocked, non-empty and has no formula, leaving
        /// locked cells and formulas untouched. The matching cells are gathered into one Union and
        /// cleared with a single write. A null range does nothing.
        /// </summary>
        public static void CleanUnprotectedANDNoFormulaCells(Range myRange)
        {
            if (myRange == null) return;
            int rows = myRange.Rows.Count;
            int cols = myRange.Columns.Count;
            string adr;
            Range allToClear = null;
            bool isFirstRange = true;
            bool usableCell = true;
            Range tmpRange;

            for (int i = 1; i <= rows; i++)
            {
                for (int j = 1; j <= cols; j++)
                {
                    usableCell = true;
                    // The address is built relative to myRange: row i and column letter j, so "A1"
                    // is myRange's own top-left cell, not the sheet's A1.
                    adr = ColumnToChar(j) + i.ToString();
                    tmpRange = myRange.get_Range(adr);
                    //Merged?
                    if (DVConvert.ToBoolean(tmpRange.MergeCells))
                    {
                        // Inside a merged area only the top-left cell counts, found by comparing
                        // A1-style addresses. The other cells of the area are skipped so the merge
                        // is never partly addressed.
                        usableCell = tmpRange.MergeArea.get_Range("A1").get_Address(System.Type.Missing, System.Type.Missing, XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing) == tmpRange.get_Address(System.Type.Missing, System.Type.Missing, XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing);
                    }
                    if (usableCell && DVConvert.ToBoolean(tmpRange.Locked) == false && DVConvert.ToString(tmpRange.get_Value(System.Type.Missing)) != string.Empty && DVConvert.ToBoolean(tmpRange.HasFormula) == false)
                    {
                        // Union needs two ranges, so the first hit seeds allToClear and later hits
                        // are joined onto it.
                        if (isFirstRange == true)
                        {
                            allToClear = tmpRange;
                            isFirstRange = false;
                        }
                        else
                        {
                            allToClear = myRange.Application.Union(allToClear, tmpRange);
                        }
                    }
                    tmpRange = null;
                }
            }
            // Stays null when no cell qualified, and then nothing is written.
            if (allToClear != null)
            {
                allToClear.Value = string.Empty;
            }

        }

        /// <summary>
        /// Returns true for an unmerged cell, or for the cell whose row and column both equal those
        /// of its merge area's top-left corner. Any other cell inside a merged block gives false.
        /// </summary>
        public static bool IsNormalCellOrFirstMergedCell(Range myCell)
        {
            if (DVConvert.ToBoolean(myCell.MergeCells) == false)
                return true;
            if ((myCell.MergeArea.Row) != myCell.Row)
                return false;
            if ((myCell.MergeArea.Column) != myCell.Column)
                return false;
            return true;
        }

        /// <summary>
        /// Returns true when myRange acts as a single cell. That is either one cell that passes
        /// IsNormalCellOrFirstMergedCell, or a merged range whose size equals the merge area of its
        /// first cell. Example: B2:C3 merged as one block is 2×2 against a 2×2 merge area, so the
        /// result is true.
        /// </summary>
        public static bool IsOnlyOneCell(Range myRange)
        {
            if (myRange.Rows.Count == 1 && myRange.Columns.Count == 1)
            {
                return ExcelBase.IsNormalCellOrFirstMergedCell(myRange);
            }
            if (DVConvert.ToBoolean(myRange.MergeCells) == true)
            {
                // myRange[1, Missing] is the range's first cell; the range must cover exactly that
                // cell's merge area, not just part of it or more than it.
                if (myRange.Rows.Count == (myRange[1, System.Type.Missing] as Range).MergeArea.Rows.Count && myRange.Columns.Count == (myRange[1, System.Type.Missing] as Range).MergeArea.Columns.Count)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes values in order into the usable cells of a one-row or one-column range. A usable
        /// cell is unlocked and either unmerged or the first cell of its merge area. A null entry
        /// leaves its cell as it is but still uses up that slot. Example: A1:E1 with B1 locked and
        /// values [x, null, z] sets A1 = x, leaves C1, sets D1 = z, then stops.
        /// </summary>
        public static void SetValuesInUnprotectedCells(Range myRange, List<object> values)
        {
            Range tmpRange;
            int count = 0;
            // A single-cell range also takes this row branch.
            if (myRange.Rows.Count == 1)
            {
                for (int i = 1; i <= myRange.Columns.Count; i++)
                {
                    tmpRange = myRange.get_Range(ColumnToChar(i) + "1");
                    if (DVConvert.ToBoolean(tmpRange.Locked) == false && ExcelBase.IsNormalCellOrFirstMergedCell(tmpRange) == true)
                    {
                        if (values[count] != null)
                        {
                            tmpRange.Value = values[count];
                        }
                        count++;
                        // Writing stops once every value is used; extra usable cells stay
                        // untouched.
                        if (count >= values.Count)
                            return;
                    }
                }
                return;
            }
            // Reaching this point means more than one row, so a second column makes the range
            // two-dimensional, and that is rejected.
            if (myRange.Columns.Count > 1)
            {
                throw (new System.ArgumentOutOfRangeException("myRange", "Range darf entweder nur eine Zeile oder nur eine Spalte beinhalten."));
            }
            for (int i = 1; i <= myRange.Rows.Count; i++)
            {
                // "A" + i is relative to myRange, so it walks down the range's own single column.
                tmpRange = myRange.get_Range("A" + i.ToString());
                if (DVConvert.ToBoolean(tmpRange.Locked) == false && ExcelBase.IsNormalCellOrFirstMergedCell(tmpRange) == true)
                {
                    if (values[count] != null)
                    {
                        tmpRange.Value = values[count];
                    }
                    count++;
                    if (count >= values.Count)
                        return;
                }
            }
        }

        /// <summary>
        /// Writes a fixed string cell by cell into countLines cells, going down from startRange's
        /// first cell, and times the loop.
        /// </summary>
        public static int PerformanceTest(Range startRange, int countLines)
        {
            int startRow = startRange.Row;
            int startCol = startRange.Column;
            Range tmpRange;
            System.DateTime start = System.DateTime.Now;
            Worksheet wsTest = startRange.Parent as Worksheet;
            for (int i = startRow; i < (countLines + startRow); i++)
            {
                tmpRange = wsTest.Cells[i, startCol] as Range;
                tmpRange.Value2 = "Test Performance Test";
            }
            System.DateTime stop = System.DateTime.Now;
            wsTest = null;
            // Seconds is the seconds component (0 to 59) of the elapsed TimeSpan, so 65 seconds
            // returns 5.
            return stop.Subtract(start).Seconds;
        }

        /// <summary>
        /// Fills a rows×cols array with the same string and writes it to testRange in one call.
        /// Only that single write is timed, so the result can be set against PerformanceTest.
        /// </summary>
        public static int PerformanceTest2(Range testRange)
        {
            int rows = testRange.Rows.Count;
            int cols = testRange.Columns.Count;
            string[,] testValues = new string[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    testValues[i, j] = "Test Performance Test";
                }
            }
            System.DateTime start = System.DateTime.Now;
            testRange.set_Value(mis, testValues);
            System.DateTime stop = System.DateTime.Now;
            return stop.Subtract(start).Seconds;
        }

        public static ListObject GetListObjectByName(Worksheet ws, string tableName, bool showError = false)
        {
            // A '*' in the name switches to pattern matching through
            // StringTools.MatchSearchString. The first table in index order that matches is
            // returned, and this path shows no message.
            if (tableName.Contains("*"))
            {
                //Wildcard enthalten in tableName
                for (int i = 1; i <= ws.ListObjects.Count; i++)
                {
                    if (StringTools.MatchSearchString(ws.ListObjects[i].Name, tableName, false))
                    {
                        return ws.ListObjects[i];
                    }
                }
            }
            else
            {
                try
                {
                    // The name indexer throws when no table has that name; the catch turns that
                    // into null, with an optional message box.
                    return (ws.ListObjects[tableName]);
                }
                catch
                {
                    if (showError)
                    {
                        MessageBox.Show(string.Format(Properties.Resources.msgErrorListObjectNotFound, tableName, ws.Name), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the worksheets in index order and returns the first table found by the
        /// worksheet overload. The lowercased name is used both for the lookups and in the message.
        /// </summary>
        public static ListObject GetListObjectByName(Workbook wb, string tableName, bool showError = false)
        {
            Worksheet tmpWS = null;
            ListObject tmpListObject = null;
            int wsCount = wb.Worksheets.Count;
            tableName = tableName.ToLower();
            for (int i = 1; i <= wsCount; i++)
            {
                tmpWS = wb.Worksheets[i] as Worksheet;
                // showError is not passed on, so no message is shown for each sheet; at most one
                // message appears after the loop.
                tmpListObject = GetListObjectByName(tmpWS, tableName);
                if (tmpListObject != null)
                {
                    return tmpListObject;
                }
            }
            if (showError)
            {
                // tmpWS still holds the last worksheet searched, so the message names that sheet.
                MessageBox.Show(string.Format(Properties.Resources.msgErrorListObjectNotFoundWB, tableName, tmpWS.Name), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Returns the header names in table column order; ListColumns is 1-based, hence the loop
        /// from 1 to Count.
        /// </summary>
        public static List<string> GetListObjectColumnNameList(ListObject myListObject)
        {
            List<string> strList = new List<string>(myListObject.ListColumns.Count);
            for (int i = 1; i <= myListObject.ListColumns.Count; i++)
            {
                strList.Add(myListObject.ListColumns[i].Name);
            }
            return strList;
        }

        /// <summary>
        /// Rows werden beim Resize neu eingefügt. Vorsicht beim Vergrößern, da Daten im Vorgänger verloren gehen.
        /// Angehängte Daten müssen beim Navigation-Fill geholt werden
        /// </summary>
        /// <param name="myListObject">Tabelle, die Vergrößert bzw. verkleinert werden soll</param>
        /// <param name="countNewDataRows">Anzahl der Daten-Zeilen, also ohne Zeile für Header</param>
        public static void ResizeListObject(ListObject myListObject, int countNewDataRows)
        {
            // ListRows.Count counts data rows only, the same unit as countNewDataRows.
            int oldRowCount = myListObject.ListRows.Count;
            if (oldRowCount == countNewDataRows) return; //Nothing to do
            //Delete lines
            if (oldRowCount > countNewDataRows)
            {
                // Deletes body rows countNewDataRows+1 to oldRowCount as entire sheet rows.
                // Anything else on those sheet rows goes too. Example: shrinking 10 rows to 4
                // deletes body rows 5 to 10; with countNewDataRows 0 the range becomes "A1:A10"
                // and the whole body is removed.
                myListObject.DataBodyRange.get_Range("A" + (countNewDataRows + 1).ToString() + ":A" + oldRowCount.ToString()).EntireRow.Delete();
                return;
            }
            //Add some Lines
            for (int i = oldRowCount + 1; i <= countNewDataRows; i++)
            {
                // Growing appends one list row per pass, at the end of the table.
                myListObject.ListRows.Add();
            }
        }

        /// <summary>
        /// Leaves the table with exactly one data row, then clears its contents. Resizing comes
        /// first, so the body has that single row when ClearContents runs.
        /// </summary>
        public static void ClearListObject(ListObject myListObject)
        {
            ExcelBase.ResizeListObject(myListObject, 1);
            myListObject.DataBodyRange.ClearContents();
        }

        /// <summary>
        /// Searches only the workbook's chart sheets and compares CodeName ignoring case. The first
        /// match is returned, or null.
        /// </summary>
        public static Chart GetChartByCodeName(Workbook wb, string codeName)
        {
            string searchTag = codeName.ToLower();
            for (int i = 1; i <= wb.Charts.Count; i++)
            {
                if ((wb.Charts[i] as Chart).CodeName.ToLower() == searchTag)
                {
                    return wb.Charts[i] as Chart;
                }
            }
            return null;
        }

        public static ChartObject GetEmbededChartObjectByName(Worksheet ws, string chartName)
        {
            try
            {
                // ChartObjects(name) throws when no embedded chart has that name; the catch
                // returns null instead.
                return ws.ChartObjects(chartName) as ChartObject;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true when at least one pair of neighbouring labels overlapped and moves were
        /// attempted. List index k holds the label of Points.Item(k + 1), because Points is
        /// 1-based.
        /// </summary>
        public static bool DoLabelMovePieChart(Points myPoints)
        {
            //liefert List mit Rects. Es sind alle labelRects einzeln aufgefuehrt, auch wenn sie einzeln keine Ueberschneidung haben wuerden            
            List<DVDoubleRectangle> labelRectList = new List<DVDoubleRectangle>();
            for (int i = 1; i <= myPoints.Count; i++)
            {
                DVDoubleRectangle rect = new DVDoubleRectangle(myPoints.Item(i).DataLabel.Left,
                    myPoints.Item(i).DataLabel.Top, myPoints.Item(i).DataLabel.Width, myPoints.Item(i).DataLabel.Height);
                labelRectList.Add(rect);
            }
            int overlapCount = 0;
            List<int> overlapIndex = new List<int>();
            for (int i = 0; i < myPoints.Count; i++)
            {
                if (i == 0)
                {
                    // The first label is compared with the last one because pie labels sit in a
                    // ring; a hit is recorded under the last index so the run can wrap round. With
                    // two labels that pair is already compared at i = 1, so it is skipped.
                    if (labelRectList.Count > 2 && DVDoubleRectangle.DoOverlap(labelRectList[i], labelRectList[labelRectList.Count - 1]))
                    {
                        overlapCount++;
                        overlapIndex.Add(labelRectList.Count - 1);
                    }
                    continue;
                }
                // A hit is stored under the earlier label of the pair (i - 1). An index k
                // therefore means labels k and k+1 overlap.
                if (DVDoubleRectangle.DoOverlap(labelRectList[i], labelRectList[i - 1]))
                {
                    overlapCount++;
                    overlapIndex.Add(i - 1);
                }
            }
            if (overlapIndex.Count > 0)
            {
                // Sorting moves the wrap-round index (Count - 1) to the end, so it can join a run
                // with the final pairs.
                overlapIndex.Sort();
                int firstOverlap = -1;
                int lastOverlap = -1;
                // Groups consecutive indices into runs. Example: [1, 2, 5] gives the run 1..2 and
                // then the run 5..5, and each run goes to DoLabelMove2.
                for (int i = 0; i <= overlapIndex.Count - 1; i++)
                {
                    if (firstOverlap < 0)
                    {
                        //hier Initialsisierung...
                        firstOverlap = overlapIndex[i];
                        lastOverlap = firstOverlap;
                    }
                    else
                    {
                        //...oder prüfen ob Aufeinanderfolgend
                        if (overlapIndex[i] - 1 == lastOverlap)
                        {
                            lastOverlap = lastOverlap = overlapIndex[i];
                        }
                        else
                        {
                            //letzte Überlappung gefunden... Labels verschieben
                            DoLabelMove2(firstOverlap, lastOverlap, labelRectList, myPoints);
                            firstOverlap = overlapIndex[i];
                            lastOverlap = firstOverlap;
                        }
                    }
                }
                // The last run is still open after the loop and is handled here.
                if (firstOverlap >= 0 && lastOverlap >= 0)
                {
                    DoLabelMove2(firstOverlap, lastOverlap, labelRectList, myPoints);
                }
            }
            return (overlapIndex.Count > 0);
        }

        /// <summary>
        /// Receives a run firstOverlap..lastOverlap, meaning labels firstOverlap through
        /// lastOverlap+1 overlap in a chain. It adds up the overlaps in that chain and moves the
        /// outer pair, and for three or four pairs an inner pair too. Runs of five or more pairs
        /// are left as they are.
        /// </summary>
        private static void DoLabelMove2(int firstOverlap, int lastOverlap, List<DVDoubleRectangle> myList, Points myPoints)
        {
            double horOverlap = 0d;       //summierte Überlappung horizontal
            double horOverlap2 = 0d;      //summierte Überlappung horizontal rest
            double vertOverlap = 0d;      //summierte Überlappung vertikal
            double vertOverlap2 = 0d;     //summierte Überlappung vertikal rest
            int lastOverlap2 = 0;

            // overlapped is the number of pairs in the run minus one. It is taken before the wrap
            // adjustment below, so a run that ends at the last label keeps its size.
            int overlapped = lastOverlap - firstOverlap;
            //Sonderfall erstes Label überlappt in letzter Array Element
            if (lastOverlap + 1 >= myList.Count)
            {
                // When the run ends at the last label, its partner is the first label. Setting -1
                // makes lastOverlap + 1 point to list index 0.
                lastOverlap = -1;
            }
            // lastOverlap2 is the 1-based Points index of the label after the run; after the wrap
            // adjustment it is 1.
            lastOverlap2 = lastOverlap + 1 + 1;
            switch (overlapped)
            {
                // One pair, labels f and l+1. The overlap plus 2 is halved, because each label of
                // the pair moves by that amount. Example: an overlap of 6 gives 8 / 2 = 4.
                case 0:
                    //nur ein Label ist von einem anderen verdeckt
                    if (DVDoubleRectangle.HorizontalAligned(myList[firstOverlap], myList[lastOverlap + 1]))
                    {
                        horOverlap = DVDoubleRectangle.GetHorizontalOverlap(myList[firstOverlap], myList[lastOverlap + 1]);
                        horOverlap += 2d;   //+2 Puffer
                        DoLabelMoveH(myPoints.Item(firstOverlap + 1), myPoints.Item(lastOverlap2), horOverlap / 2d);
                    }
                    else
                    {
                        vertOverlap = DVDoubleRectangle.GetVerticalOverlap(myList[firstOverlap], myList[lastOverlap + 1]);
                        vertOverlap += 2;
                        DoLabelMoveV(myPoints.Item(firstOverlap + 1), myPoints.Item(lastOverlap2), vertOverlap / 2d);
                    }
                    break;

                // Two pairs: the overlaps of f/f+1 and f+1/l+1 are added together and the outer
                // labels are spread by half of that sum plus 2. The middle label stays where it
                // is.
                case 1:
                    //zwei Labels sind verdeckt
                    if (DVDoubleRectangle.HorizontalAligned(myList[firstOverlap], myList[lastOverlap + 1]))
                    {
                        horOverlap = DVDoubleRectangle.GetHorizontalOverlap(myList[firstOverlap], myList[firstOverlap + 1]);
                        horOverlap += DVDoubleRectangle.GetHorizontalOverlap(myList[firstOverlap + 1], myList[lastOverlap + 1]);
                        horOverlap += 2d;   //+2 Puffer
                        DoLabelMoveH(myPoints.Item(firstOverlap + 1), myPoints.Item(lastOverlap + 2), horOverlap / 2d);
                    }
                    else
                    {
                        vertOverlap = DVDoubleRectangle.GetVerticalOverlap(myList[firstOverlap], myList[firstOverlap + 1]);
                        vertOverlap += DVDoubleRectangle.GetVerticalOverlap(myList[firstOverlap + 1], myList[lastOverlap + 1]);
                        vertOverlap += 2d;   //+2 Puffer
                        DoLabelMoveV(myPoints.Item(firstOverlap + 1), myPoints.Item(lastOverlap + 2), vertOverlap / 2d);
                    }
                    break;

                // Three pairs over four labels. The middle pair f+1/f+2, shown as Items f+2 and
                // f+3, moves by half of its own overlap plus 1. The outer labels move by half of
                // all three overlaps plus 2.
                case 2:
                    //es sind 3 Labels bis zu 1/3 verdeckt
                    if (DVDoubleRectangle.HorizontalAligned(myList[firstOverlap], myList[lastOverlap + 1]))
                    {
                        horOverlap = DVDoubleRectangle.GetHorizontalOverlap(myList[firstOverlap], myList[firstOverlap + 1]);
                        horOverlap2 = DVDoubleRectangle.GetHorizontalOverlap(myList[firstOverlap + 1], myList[firstOverlap + 2]);
                        horOverlap += horOverlap2 + DVDoubleRectangle.GetHorizontalOverlap(myList[firstOverlap + 2], myList[lastOverlap + 1]);
                        horOverlap += 2d;   //+2 Puffer
                        horOverlap2 += 1; //+1 Puffer
                        DoLabelMoveH(myPoints.Item(firstOverlap + 2), myPoints.Item(firstOverlap + 3), horOverlap2 / 2d);
                        DoLabelMoveH(myPoints.Item(firstOverlap + 1), myPoints.Item(lastOverlap + 2), horOverlap / 2d);
                    }
                    else
                    {
                        vertOverlap = DVDoubleRectangle.GetVerticalOverlap(myList[firstOverlap], myList[firstOverlap + 1]);
                        vertOverlap2 = DVDoubleRectangle.GetVerticalOverlap(myList[firstOverlap + 1], myList[firstOverlap + 2]);
                        vertOverlap += vertOverlap2;
                        vertOverlap += DVDoubleRectangle.GetVerticalOverlap(myList[firstOverlap + 2], myList[lastOverlap + 1]);
                        vertOverlap += 2d;   //+2 Puffer
                        vertOverlap2 += 1; //+1 Puffer
                        DoLabelMoveV(myPoints.Item(firstOverlap + 2), myPoints.Item(firstOverlap + 3), vertOverlap2 / 2d);
                        DoLabelMoveV(myPoints.Item(firstOverlap + 1), myPoints.Item(lastOverlap + 2), vertOverlap / 2d);
                    }
                    break;

                // Four pairs over five labels. The overlaps f+1/f+2 and f+2/f+3 move labels f+1
                // and f+3, shown as Items f+2 and f+4. The outer labels move by half of all four
                // overlaps plus 2.
                case 3:
                    //es sind 4 Labels bis zu 1/4 verdeckt
                    if (DVDoubleRectangle.HorizontalAligned(myList[firstOverlap], myList[lastOverlap + 1]))
                    {
                        horOverlap = DVDoubleRectangle.GetHorizontalOverlap(myList[firstOverlap], myList[firstOverlap + 1]);
                        horOverlap2 = DVDoubleRectangle.GetHorizontalOverlap(myList[firstOverlap + 1], myList[firstOverlap + 2]);
                        horOverlap2 += DVDoubleRectangle.GetHorizontalOverlap(myList[firstOverlap + 2], myList[firstOverlap + 3]);
                        horOverlap += horOverlap2 + DVDoubleRectangle.GetHorizontalOverlap(myList[firstOverlap + 3], myList[lastOverlap + 1]);
                        horOverlap += 2d;   //+2 Puffer
                        horOverlap2 += 1; //+1 Puffer
                        DoLabelMoveH(myPoints.Item(firstOverlap + 2), myPoints.Item(firstOverlap + 4), horOverlap2 / 2d);
                        DoLabelMoveH(myPoints.Item(firstOverlap + 1), myPoints.Item(lastOverlap + 2), horOverlap / 2d);
                    }
                    else
                    {
                        vertOverlap = DVDoubleRectangle.GetVerticalOverlap(myList[firstOverlap], myList[firstOverlap + 1]);
                        vertOverlap2 = DVDoubleRectangle.GetVerticalOverlap(myList[firstOverlap + 1], myList[firstOverlap + 2]);
                        vertOverlap2 += DVDoubleRectangle.GetVerticalOverlap(myList[firstOverlap + 2], myList[firstOverlap + 3]);
                        vertOverlap += vertOverlap2 + DVDoubleRectangle.GetVerticalOverlap(myList[firstOverlap + 3], myList[lastOverlap + 1]);
                        vertOverlap += 2d;   //+2 Puffer
                        vertOverlap2 += 1; //+1 Puffer
                        DoLabelMoveV(myPoints.Item(firstOverlap + 2), myPoints.Item(firstOverlap + 4), vertOverlap2 / 2d);
                        DoLabelMoveV(myPoints.Item(firstOverlap + 1), myPoints.Item(lastOverlap + 2), vertOverlap / 2d);
                    }
                    break;

                default:
                    //max. Überlappung von 3 bis 4 innerhalb 3er Gruppen
                    break;
            } //switch
        }

        /// <summary>
        /// The label with the smaller Left moves left by h and the other moves right by h, and both
        /// are also shifted right by 2. Example: Lefts 100 and 110 with h = 4 become 98 and 116, so
        /// the gap grows from 10 to 18.
        /// </summary>
        private static void DoLabelMoveH(Microsoft.Office.Interop.Excel.Point myPoint1, Microsoft.Office.Interop.Excel.Point myPoint2, double h)
        {
            if (myPoint1.DataLabel.Left < myPoint2.DataLabel.Left)
            {
                myPoint1.DataLabel.Left = myPoint1.DataLabel.Left - h + 2;
                myPoint2.DataLabel.Left = myPoint2.DataLabel.Left + h + 2;
            }
            else
            {
                myPoint1.DataLabel.Left = myPoint1.DataLabel.Left + h + 2;
                myPoint2.DataLabel.Left = myPoint2.DataLabel.Left - h + 2;
            }
        }

        /// <summary>
        /// The label with the smaller Top moves up by v and the other moves down by v, so the gap
        /// grows by 2v. Example: Tops 50 and 55 with v = 3 become 47 and 58.
        /// </summary>
        private static void DoLabelMoveV(Microsoft.Office.Interop.Excel.Point myPoint1, Microsoft.Office.Interop.Excel.Point myPoint2, double v)
        {
            if (myPoint1.DataLabel.Top < myPoint2.DataLabel.Top)
            {//Top verschieben 
                myPoint1.DataLabel.Top = myPoint1.DataLabel.Top - v;
                myPoint2.DataLabel.Top = myPoint2.DataLabel.Top + v;                
            }
            else
            {
               //Top verschieben 
                myPoint1.DataLabel.Top = myPoint1.DataLabel.Top + v;
                myPoint2.DataLabel.Top = myPoint2.DataLabel.Top - v;
            }
        }

        #endregion Methods 
    }
}
