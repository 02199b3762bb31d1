/*
 * Fills text into groups of coloured cells on a calendar row and finds the rows that hold resource
 * formulas. UpdateActionInitialInRow walks the first row of a range and groups adjacent cells that
 * share one fill colour. It matches each group's colour to an LPAction's BGColor and writes that
 * action's name, its initial or a blank into the group. HasResourceRows and
 * GetResourceFormulaRange both search the rows just below MainHelper's last data row for a formula
 * containing DV_CountMatch. They look at most 50 rows further down and never past the sheet's used
 * range; the first only reports a hit, the second returns the block of rows holding them, widened
 * to the date columns.
 */
using EvviMex.OfficeTools.Excel;
using EvviMex.OfficeTools.Office;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LeavePlanner
{
    public class ResourceplannnerHelper
    {
        /// <summary>
        /// Matched as a substring of each cell's formula, ignoring case, so any formula that
        /// contains this call counts, not only one that starts with it.
        /// </summary>
        public const string csDVCountMatch = "=DV_CountMatch";

        /// <summary>
        /// Only row 1 of myRange is read and written, and addresses such as "A1" are taken relative
        /// to myRange's own first cell. Unfilled cells are skipped. A run of adjacent cells with
        /// the same Color forms one block that gets one text, and a block whose colour matches no
        /// action in myAction is left untouched.
        /// </summary>
        public void UpdateActionInitialInRow(Range myRange, List<LPAction> myAction,
          TActionFill actionFill, TemplateType templateType)
        {
            int LastCol = myRange.Columns.Count;
            int empty = (int)Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone;
            int Col = 1;
            string s;
            string sColEnd = "";

            s = ExcelBase.ColumnToChar(Col);

            int actColor = Convert.ToInt32(myRange.Range[s + "1"].Interior.Color);
            int nextColor;

            // ColorIndex acts as the flag for whether column s has a fill; after the first block
            // it is derived from nextColor instead of being read again.
            int ColorIndex = EvviMex.DVConvert.ToInt(myRange.Range[s + "1"].Interior.ColorIndex);
            while (Col <= LastCol)
            {
                if (ColorIndex != empty)
                {
                    //1.farbe merken
                    actColor = EvviMex.DVConvert.ToInt(myRange.Range[s + "1"].Interior.Color);
                    nextColor = actColor;

                    //gleiche Farben suchen
                    while (nextColor == actColor)
                    {
                        Col++;
                        if (Col > LastCol)
                        {
                            break;
                        }
                        //nächste Farbe holen
                        sColEnd = ExcelBase.ColumnToChar(Col);

                        if (EvviMex.DVConvert.ToInt(myRange.Range[sColEnd + "1"].Interior.ColorIndex) != empty)
                        {
                            nextColor = Convert.ToInt32(myRange.Range[sColEnd + "1"].Interior.Color);
                        }
                        else
                        {
                            nextColor = empty;
                        }
                    }

                    //End-RangeAdresse neu berechnen
                    sColEnd = ExcelBase.ColumnToChar(Col - 1);
                    //Entsprechende Farbe in der Farbtabelle suchen
                    var elementIndex = myAction.FindIndex(x => x.BGColor == actColor);

                    // FindIndex takes the first action with this colour, so duplicate BGColor
                    // values resolve to the earlier list entry. Example: A1 to C1 filled alike and
                    // D1 unfilled makes the inner loop stop at Col 4, so sColEnd is C and the
                    // block A1:C1 is written.
                    if (elementIndex >= 0)
                    {
                        switch (actionFill)
                        {
                            //Namen
                            case TActionFill.Name:
                            case TActionFill.InitialAndName:
                                // With InitialAndName, a one-character initial fills every cell of
                                // the block and the break leaves the switch; a longer initial
                                // falls through to the name logic below.
                                if (actionFill == TActionFill.InitialAndName && myAction[elementIndex].Initial.Length == 1)
                                {
                                    myRange.Range[s + "1:" + sColEnd + "1"].Value = myAction[elementIndex].Initial;
                                    break;
                                }

                                // The name is written only when the block has more columns than
                                // the name length divided by divider, which is 3 for
                                // ResourceCalendar and 2 otherwise. Example: a 6-character name
                                // with divider 2 gives 3.0, so a 4-column block gets the name and
                                // a 3-column block only blanks.
                                double divider = 2;
                                if (templateType == TemplateType.ResourceCalendar)
                                {
                                    divider = 3;
                                }
                                if (myRange.Range[s + "1:" + sColEnd + "1"].Columns.Count >
                                    EvviMex.DVConvert.ToInt((myAction[elementIndex].Name.Length / divider)))
                                {
                                    // The whole block is first set to a single space so that old
                                    // text in its later cells is overwritten, then the name goes
                                    // into the first cell only.
                                    myRange.Range[s + "1:" + sColEnd + "1"].Value = @" ";

                                    myRange.Range[s + "1"].Value = myAction[elementIndex].Name;
                                }
                                else
                                {
                                    myRange.Range[s + "1:" + sColEnd + "1"].Value = @" ";
                                }
                                break;

                            //nur Initialen
                            case TActionFill.Initials:
                                myRange.Range[s + "1:" + sColEnd + "1"].Value = myAction[elementIndex].Initial;
                                break;

                            //bleibt frei
                            case TActionFill.None:
                                myRange.Range[s + "1:" + sColEnd + "1"].Value = @" ";
                                break;

                        }
                    }
                    // The next pass starts at the cell that ended the block; its colour is already
                    // in nextColor, so ColorIndex is set from that, with 1 meaning only "filled".
                    actColor = nextColor;
                    s = ExcelBase.ColumnToChar(Col);

                    if (actColor == empty)
                    {
                        ColorIndex = empty;
                    }
                    else
                    {
                        ColorIndex = 1;
                    }
                }
                else
                {
                    // Unfilled cell: step right, stop after the last column, otherwise read the
                    // next cell's ColorIndex.
                    Col++;

                    if (Col > LastCol)
                    {
                        break;
                    }

                    s = ExcelBase.ColumnToChar(Col);
                    ColorIndex = EvviMex.DVConvert.ToInt(myRange.Range[s + "1"].Interior.ColorIndex);
                }
            }
        }


        /// <summary>
        /// Returns true at the first cell whose formula contains csDVCountMatch. myRange is one
        /// column wide, but Cells[i, j] counts from its top-left cell, so j reaches the columns to
        /// its right.
        /// </summary>
        public bool HasResourceRows(MainHelper mainHelper)
        {
            int FirstCol = mainHelper.GetFirstDateCol();
            int Row = mainHelper.GetLastDataRow() + 1;

            // The inner loop runs j from 1 to lastCol - 1, so 19 columns starting at FirstCol are
            // checked, or 39 for ResourceCalendar.
            int lastCol = 20;
            if (mainHelper.MyTemplateType == TemplateType.ResourceCalendar)
            {
                lastCol = 40;
            }
            
            Range range = mainHelper.EWSKalender.WS.UsedRange;
            int UsedRows = range.Rows.Count;
            // This is the sheet row number of the used range's last row, not a count, because
            // UsedRange need not start at row 1.
            int UsedRowLastCell = (mainHelper.EWSKalender.WS.UsedRange.Rows[UsedRows, Type.Missing] as Range).Row;

            // Caps the scan at Row + 50, so at most 51 rows are read cell by cell.
            if (UsedRowLastCell > Row + 50)
            {
                UsedRowLastCell = Row + 50;
            }

            Range myRange = mainHelper.EWSKalender.GetRange(Row, FirstCol, UsedRowLastCell, FirstCol);

            for (int i = 1; i <= myRange.Rows.Count; i++)
            {
                for (int j = 1; j < lastCol; j++)
                {
                    if (EvviMex.StringTools.NullStringToString((myRange.Cells[i, j] as Range).Formula).IndexOf(csDVCountMatch, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        myRange = null;
                        return true;
                    }
                }

            }
            myRange = null;
            return false;
        }


        /// <summary>
        /// Returns the rows from the first to the last row holding a DV_CountMatch formula,
        /// spanning GetFirstDateCol to GetLastDateCol, or null when none is found. Rows between the
        /// first and last hit are included even if they hold no formula.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range GetResourceFormulaRange(MainHelper mainHelper)
        {
            int foundRow = 0;
            int foundEndRow = 0;

            bool foundStart = false;
            int FirstCol = mainHelper.GetFirstDateCol();
            int Row = mainHelper.GetLastDataRow() + 1;

            int lastCol = 20;

            if (mainHelper.MyTemplateType == TemplateType.ResourceCalendar)
            {
                lastCol = 40;
            }
            
            // Here lastCol becomes an absolute column and the loop below is inclusive, so FirstCol
            // through FirstCol + 20 (or + 40) is searched, a wider span than HasResourceRows
            // checks.
            lastCol = FirstCol + lastCol;

            Range range = mainHelper.EWSKalender.WS.UsedRange;
            int UsedRows = range.Rows.Count;
            int UsedRowLastCell = (mainHelper.EWSKalender.WS.UsedRange.Rows[UsedRows, Type.Missing] as Range).Row;

            if (UsedRowLastCell > Row + 50)
            {
                UsedRowLastCell = Row + 50;
            }

            Worksheet ws = mainHelper.EWSKalender.WS;

            for (int i = Row; i <= UsedRowLastCell; i++)
            {
                for (int j = FirstCol; j <= lastCol; j++)
                {
                    if (EvviMex.StringTools.NullStringToString((ws.Cells[i, j] as Range).Formula).IndexOf(csDVCountMatch, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        // The first hit is recorded once, foundEndRow follows every later hit, and
                        // the break moves on to the next row after one hit.
                        if (foundStart == false)
                        {
                            foundRow = i;
                            foundStart = true;
                        }
                        foundEndRow = i;
                        break;
                    }
                }

                // Stops once 21 rows after the last hit have no formula. Example: with the last
                // hit at row 105, rows up to 126 are read, and the check at 126 (105 + 20 < 126)
                // ends the loop.
                if (foundEndRow > 0 && foundEndRow + 20 < i)
                {
                    break;
                }

            }

            // The returned range is widened to GetLastDateCol, which can reach past the columns
            // that were searched.
            if (foundEndRow > 0)
            {
                int LastCol = mainHelper.GetLastDateCol();
                return mainHelper.EWSKalender.GetRange(foundRow, FirstCol, foundEndRow, LastCol);
            }

            return null;

        }
    }
}
