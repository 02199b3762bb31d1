/*
 * Describes a Word table with merged cells as a flat list of cells and some table-wide style
 * strings. Each cell holds its row and column, its row and column spans, and the column it had
 * before merging. The methods scan that list linearly. They map a row and original column back to
 * a cell's column, and report whether the table, or one row, has cells spanning more than one row
 * or column. The cells list must be assigned before any call.
 */
namespace EvviMex.OfficeTools.Word.TableHelper
{
    public class CustomCell
    {
        public int cellRow;
        public int cellColumn;
        public int cellRowSpan;
        public int cellColumnSpan;
        public int cellOriginalColumn;
        public string cellText;
        public string cellStyle;
    }

    public class CustomTable
    {
        public int rowCount;
        public int columnCount;
        public string MergeString = string.Empty;
        public int[,] TableHelpArray { get; set; }
        public string tableStyle = string.Empty;
        public string style = string.Empty;
        public string headerStyle = string.Empty;
        public System.Collections.Generic.List<CustomCell> cells;

        /// <summary>
        /// Returns the cellColumn of the first cell matching both the row and cellOriginalColumn,
        /// or 0 when no cell matches.
        /// </summary>
        public int GetColIndexByAbsolutAddress(int rowAbs, int colAbs)
        {

            for (int i = 0; i < cells.Count; i++)
            {
                if (cells[i].cellRow == rowAbs && cells[i].cellOriginalColumn == colAbs)
                    return cells[i].cellColumn;
            }
            return 0;
        }

        /// <summary>
        /// this is for cells with single row spanning
        /// </summary>
        public bool HasThisRowVerticalMergedCells(int rowNr)
        {
            // The loop stops at the first cell whose row is greater than rowNr. This relies on
            // cells being ordered by row. For the matching row it tests cellRowSpan.
            for (int i = 0; i < cells.Count; i++)
            {
                if (cells[i].cellRow == rowNr)
                {
                    if (cells[i].cellRowSpan > 1)
                        return true;
                }
                else if (cells[i].cellRow > rowNr)
                    break;
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as any cell spans more than one row, and it does not depend on cell
        /// order. HasMergedCellsH runs the same test on column spans.
        /// </summary>
        public bool HasMergedCellsV()
        {
            for (int i = 0; i < cells.Count; i++)
            {
                if (cells[i].cellRowSpan > 1)
                    return true;
            }
            return false;
        }

        public bool HasMergedCellsH()
        {
            for (int i = 0; i < cells.Count; i++)
            {
                if (cells[i].cellColumnSpan > 1)
                    return true;
            }
            return false;
        }
    }
}
