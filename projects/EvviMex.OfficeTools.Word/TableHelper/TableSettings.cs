/*
 * Captures the per-row and per-column layout of a Word table: heights, widths, alignments, back
 * colours, border slots, style name and style flags. Fill reads these straight from a Word table.
 * FillEx reads them through TableTools from a Word table together with its CustomTable
 * description. Reset must run before any indexed write, since it fills every list to full length
 * with placeholders. CalculateUndefinedColumnWidths then shares leftover width among unset
 * columns, and ApplyColumnPadding turns ColumnSpacingCM into cell padding.
 */
namespace EvviMex.OfficeTools.Word.TableHelper
{
    using System.Collections.Generic;
    using Microsoft.Office.Interop.Word;

    [System.Serializable()]
    public class TableSettings
    {
        #region constructor

        /// <summary>
        /// The lists start empty and the numbers are only capacities, so indexing them throws until
        /// Reset runs through the sized constructor, Fill or FillEx.
        /// </summary>
        public TableSettings()
        {
            this._RowHeight = new List<float>(30);
            this._ColumnWidth = new List<float>(10);
            this._ColumnHAlignment = new List<EParagraphAlignment>(10);
            this._RowVAlignment = new List<EVerticalAlignment>(30);
            this._ColumnBackColor = new List<int>(10);
            this._RowBorderInfo = new List<BorderInfo>(30);

            this.ID = string.Empty;
            this.Name = string.Empty;
            this.VerticalAlignment = WdVerticalAlignment.wdAlignVerticalBottom;
            this.TableStyleName = string.Empty;
            this.ColumnSpacingCM = -1f;
        }
        public TableSettings(int iRowCount, int iColCount)
        {
            this.Reset(iRowCount, iColCount);
        }

        #endregion

        #region public read/write Methods

        /// <summary>
        /// Shares the width left over by defined columns equally among unset ones. For example,
        /// widths 5, Undefined, 3, 0 with tableWidth 20 give two unset columns and 20 - 5 - 3 = 12
        /// left over, so both become 6.
        /// </summary>
        public bool CalculateUndefinedColumnWidths(float tableWidth)
        {
            int iCountWidth = 0;
            float fNewWIdth = 0f;

            for (int list_ind = 0; list_ind < this._ColumnWidth.Count; list_ind++)
            {
                if (this._ColumnWidth[list_ind] == Undefined || this._ColumnWidth[list_ind] <= 0f)
                    iCountWidth++;
            }
            // Widths stay unchanged when no column is unset or when every column is unset.
            if (iCountWidth > 0 && iCountWidth < this._ColumnWidth.Count)
            {
                fNewWIdth = tableWidth;
                for (int list_ind = 0; list_ind < this._ColumnWidth.Count; list_ind++)
                {
                    if (this._ColumnWidth[list_ind] != Undefined && this._ColumnWidth[list_ind] > 0)
                        fNewWIdth -= this._ColumnWidth[list_ind];
                }
                fNewWIdth = fNewWIdth / iCountWidth;

                for (int list_ind = 0; list_ind < this._ColumnWidth.Count; list_ind++)
                {
                    if (this._ColumnWidth[list_ind] == Undefined || this._ColumnWidth[list_ind] <= 0f)
                        this._ColumnWidth[list_ind] = fNewWIdth;
                }
            }
            // Returns false only when every column was unset and so left untouched, and true
            // otherwise, including when nothing needed filling.
            return (iCountWidth != this._ColumnWidth.Count);
        }

        /// <summary>
        /// Table einlesen
        /// </summary>
        public string Fill(Table myTable)
        {
            // Reset sizes the lists by Rows.Count and Columns.Count, the same counts the loops
            // below index with. The TableTools counts only decide whether those loops run.
            this.Reset(myTable.Rows.Count, myTable.Columns.Count);
            this.ID = myTable.Descr;
            this.Name = myTable.Title;
            Style style = myTable.Style as Style;
            this.TableStyleName = style.NameLocal;
            TableTools objTable = TableTools.Instance();
            int iColCount = objTable.CountColumns(myTable);
            int iRowCount = objTable.CountRows(myTable);

            this.ApplyStyleColumnBands = myTable.ApplyStyleColumnBands;
            this.ApplyStyleFirstColumn = myTable.ApplyStyleFirstColumn;
            this.ApplyStyleHeadingRows = myTable.ApplyStyleHeadingRows;
            this.ApplyStyleLastColumn = myTable.ApplyStyleLastColumn;
            this.ApplyStyleLastRow = myTable.ApplyStyleLastRow;
            this.ApplyStyleRowBands = myTable.ApplyStyleRowBands;

            // This paragraph style is not stored in the settings; it is only handed back to the
            // caller.
            string sCellStyle = objTable.GetDefaultCellParagraphStyle(myTable);

            if (iColCount > 0)
            {
                for (int iCol = 1; iCol <= myTable.Columns.Count; iCol++)
                {
                    this.ColumnWidth[iCol - 1] = myTable.Columns[iCol].Width;
                    // Column alignment is sampled only from the column's cell in the first row.
                    this.ColumnHAlignment[iCol - 1] = (EParagraphAlignment)myTable.Cell(1, iCol).Range.ParagraphFormat.Alignment;
                }
            }

            if (iRowCount > 0)
            {
                for (int iRow = 1; iRow <= myTable.Rows.Count; iRow++)
                {
                    this.RowHeight[iRow - 1] = myTable.Rows[iRow].Height;
                    // Row vertical alignment is sampled from each row's first cell.
                    this.RowVAlignment[iRow - 1] = (EVerticalAlignment)myTable.Cell(iRow, 1).VerticalAlignment;
                }
            }
            if (iColCount > 0)
            {
                float fCellSpacing = 0;
                for (int iCol = 1; iCol <= myTable.Columns.Count; iCol++)
                {
                    // Padding counts as uniform when the first column's right padding equals every
                    // later column's left padding. The first mismatch marks it Undefined and ends
                    // the scan.
                    if (iCol == 1)
                    {
                        fCellSpacing = myTable.Cell(1, iCol).RightPadding;
                    }
                    else if (iCol == myTable.Columns.Count && myTable.Cell(1, iCol).LeftPadding == fCellSpacing)
                    {
                        //Ok, alles i.O.
                        continue;
                    }
                    else if (myTable.Cell(1, iCol).LeftPadding != fCellSpacing)
                    {
                        //Default Werte bei Undefiniert
                        fCellSpacing = Undefined;
                        break;
                    }
                }

                // The gap is twice one side's padding. It is converted from points to centimetres
                // only when the padding is uniform, so the -1 default from Reset survives otherwise.
                if (fCellSpacing != Undefined)
                    this.ColumnSpacingCM = WordBase.PointsToCentimeters(2 * fCellSpacing);
            }

            // The back colours replace the list Reset built, so their length follows what
            // TableTools returns.
            this._ColumnBackColor = TableTools.Instance().GetColumnBackGroundColors(myTable);
            return sCellStyle;
        }

        public string FillEx(Table myTable, TableHelper.CustomTable myCustomTable)
        {
            // Unlike Fill, the lists are sized by the CustomTable's rowCount and columnCount, not
            // by the Word table's counts.
            this.Reset(myCustomTable.rowCount, myCustomTable.columnCount);
            TableTools objTable = new TableTools();
            // The default paragraph style is taken from the CustomTable rather than the Word
            // table, and is only returned.
            string sCellStyle = objTable.GetDefaultCellParagraphStyle(myCustomTable);

            this.ID = myTable.Descr;
            this.Name = myTable.Title;
            this.TableStyleName = (myTable.Style as Style).NameLocal;

            this.ApplyStyleColumnBands = myTable.ApplyStyleColumnBands;
            this.ApplyStyleFirstColumn = myTable.ApplyStyleFirstColumn;
            this.ApplyStyleHeadingRows = myTable.ApplyStyleHeadingRows;
            this.ApplyStyleLastColumn = myTable.ApplyStyleLastColumn;
            this.ApplyStyleLastRow = myTable.ApplyStyleLastRow;
            this.ApplyStyleRowBands = myTable.ApplyStyleRowBands;

            int iColCount = myCustomTable.columnCount;
            int iRowCount = myCustomTable.rowCount;

            // Each Ex getter replaces a whole list built by Reset, so the final lengths follow
            // what TableTools returns for the pair of tables.
            this._ColumnWidth = objTable.GetColumnWidthsEx(myTable, myCustomTable);
            this._RowHeight = objTable.GetRowHeightsEx(myTable, myCustomTable);
            this._RowVAlignment = objTable.GetRowVAlignments(myTable, myCustomTable);
            this._ColumnHAlignment = objTable.GetColumnHAlignments(myTable, myCustomTable);
            this.ColumnSpacingCM = objTable.GetColumnSpacingCMEx(myTable, myCustomTable);
            this._ColumnBackColor = objTable.GetColumnBackGroundColorsEx(myTable, myCustomTable);

            return sCellStyle;
        }

        public void ApplyColumnPadding(Table myTable, bool optimize)
        {
            // Each side of a cell border gets half the gap, so two neighbouring paddings add up to
            // ColumnSpacingCM. For example, 0.4 cm gives 0.2 cm per side, in points.
            float fCellSpacing = WordBase.CentimetersToPoints(this.ColumnSpacingCM) / 2;
            Cell curCell;
            int iCellsCount = myTable.Range.Cells.Count;
            int iRowCount = myTable.Range.Rows.Count;
            int iColCount = myTable.Range.Columns.Count;
            bool isFirstPaddedColumn;
            bool isLastPaddedColumn;
            int iCellColumn;

            // Screen updating is switched off while every cell is touched, and the previous
            // setting is saved in b.
            bool b = myTable.Application.ScreenUpdating;
            myTable.Application.ScreenUpdating = false;

            // Plain mode pads every inner edge with half the gap and sets the table's outer left
            // and right edges to zero.
            if (!optimize)
            {
                for (int i = 1; i <= iCellsCount; i++)
                {
                    curCell = myTable.Range.Cells[i];
                    isFirstPaddedColumn = curCell.ColumnIndex == 1 ? true : false;
                    isLastPaddedColumn = curCell.ColumnIndex == iColCount ? true : false;
                    if (isFirstPaddedColumn)
                        curCell.LeftPadding = 0;
                    else
                        curCell.LeftPadding = fCellSpacing;

                    if (isLastPaddedColumn)
                        curCell.RightPadding = 0;
                    else
                        curCell.RightPadding = fCellSpacing;
                }
            }
            else
            {
                for (int i = 1; i <= iCellsCount; i++)
                {
                    curCell = myTable.Range.Cells[i];
                    isFirstPaddedColumn = curCell.ColumnIndex == 1 ? true : false;
                    isLastPaddedColumn = curCell.ColumnIndex == iColCount ? true : false;
                    // Zero-based index of this cell's column in ColumnHAlignment, one less than
                    // Word's ColumnIndex.
                    iCellColumn = curCell.ColumnIndex - 1;

                    // Left padding is added only where the previous column is right-aligned and
                    // this one is left-aligned, so the two texts meet at the border. The
                    // isFirstPaddedColumn test keeps iCellColumn - 1 from going below 0.
                    if (!isFirstPaddedColumn
                        && this.ColumnHAlignment.Count > iCellColumn
                        && this.ColumnHAlignment[iCellColumn - 1] == EParagraphAlignment.Right
                        && this.ColumnHAlignment[iCellColumn] == EParagraphAlignment.Left)
                    {
                        curCell.LeftPadding = fCellSpacing;
                    }
                    if (!isLastPaddedColumn)
                    {
                        // The matching right padding goes where this column is right-aligned and
                        // the next one is left-aligned.
                        if (this.ColumnHAlignment.Count > iCellColumn + 1
                            && this.ColumnHAlignment[iCellColumn + 1] == EParagraphAlignment.Left
                            && this.ColumnHAlignment[iCellColumn] == EParagraphAlignment.Right)
                        {
                            curCell.RightPadding = fCellSpacing;
                        }
                        else if (this.ColumnHAlignment.Count > iCellColumn
                            && this.ColumnHAlignment[iCellColumn] == EParagraphAlignment.Right) //TheData um ein halbes Millimeter verschieben
                        {
                            curCell.RightPadding = WordBase.CentimetersToPoints(0.05f);
                        }
                    }
                }
            }

            // Screen updating is switched back on only if it was on before; when it was off, it
            // stays off.
            if (b)
                myTable.Application.ScreenUpdating = b;

        }
        #endregion

        #region private inline get/set Methods

        /// <summary>
        /// The getters hand out the lists themselves, so callers such as Fill write through them by
        /// index. Each list must already have that length.
        /// </summary>
        public List<float> RowHeight
        {
            get
            {
                return this._RowHeight;
            }
        }

        public List<float> ColumnWidth
        {
            get
            {
                return this._ColumnWidth;
            }
        }

        public List<EVerticalAlignment> RowVAlignment
        {
            get
            {
                return this._RowVAlignment;
            }
        }

        public List<EParagraphAlignment> ColumnHAlignment
        {
            get
            {
                return this._ColumnHAlignment;
            }
        }

        public List<int> ColumnBackColor
        {
            get
            {
                return this._ColumnBackColor;
            }
        }

        public List<BorderInfo> RowBorderInfo
        {
            get
            {
                return this._RowBorderInfo;
            }
        }

        public string ID
        { get; set; }
        public string Name
        { get; set; }
        public string TableStyleName
        { get; set; }
        public WdVerticalAlignment VerticalAlignment
        { get; set; }
        public bool ApplyStyleHeadingRows
        { get; set; }
        public bool ApplyStyleLastRow
        { get; set; }
        public bool ApplyStyleRowBands
        { get; set; }
        public bool ApplyStyleFirstColumn
        { get; set; }
        public bool ApplyStyleLastColumn
        { get; set; }
        public bool ApplyStyleColumnBands
        { get; set; }

        /// <summary>
        /// -1 is the value left when Fill finds no uniform padding or nothing has been read.
        /// </summary>
        public float ColumnSpacingCM = -1f;

        #endregion

        #region private Methods

        /// <summary>
        /// Rebuilds every list at full length filled with placeholders, so indexed writes by Fill
        /// work, and clears the scalar fields. The ApplyStyle flags are not reset.
        /// </summary>
        private void Reset(int iRowCount, int iColCount)
        {
            this._RowHeight = new List<float>(iRowCount);
            this._ColumnWidth = new List<float>(iColCount);
            this._ColumnHAlignment = new List<EParagraphAlignment>(iColCount);
            this._RowVAlignment = new List<EVerticalAlignment>(iRowCount);
            this._ColumnBackColor = new List<int>(iColCount);
            this._RowBorderInfo = new List<BorderInfo>(iRowCount);

            for (int i = 0; i < iRowCount; i++)
            {
                // The int sentinel Undefined is stored as 9999999f in the float lists, which the
                // width and height checks compare against.
                this._RowHeight.Add(Undefined);
            }
            for (int i = 0; i < iColCount; i++)
            {
                this._ColumnWidth.Add(Undefined);
            }
            for (int i = 0; i < iColCount; i++)
            {
                this._ColumnHAlignment.Add(EParagraphAlignment.undefined);
            }
            for (int i = 0; i < iRowCount; i++)
            {
                this._RowVAlignment.Add(EVerticalAlignment.undefined);
            }
            for (int i = 0; i < iColCount; i++)
            {
                this._ColumnBackColor.Add(Undefined);
            }
            for (int i = 0; i < iRowCount; i++)
            {
                // Border info has no sentinel, so each row starts as null.
                this._RowBorderInfo.Add(null);
            }

            this.ID = string.Empty;
            this.Name = string.Empty;
            this.VerticalAlignment = WdVerticalAlignment.wdAlignVerticalBottom;
            this.TableStyleName = string.Empty;
            this.ColumnSpacingCM = -1f;
        }

        #endregion

        /// <summary>
        /// Sentinel for a value not yet read, used in the int colour list and, converted, in the
        /// float size lists.
        /// </summary>
        private const int Undefined = 9999999;

        private List<float> _RowHeight;
        private List<float> _ColumnWidth;
        private List<EParagraphAlignment> _ColumnHAlignment;
        private List<EVerticalAlignment> _RowVAlignment;
        private List<int> _ColumnBackColor;
        private List<BorderInfo> _RowBorderInfo;
    }
}
