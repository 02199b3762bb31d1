#region usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Office.Interop.Word;

using EvviMex;
using System.Xml;


#endregion

namespace EvviMex.OfficeTools.Word.TableHelper
{
  /// <summary>
  /// Container for different table methods.
  /// </summary>
  public class TableTools
  {
    #region constants, variables

    /// <summary>
    /// My static internal instance of the TableTools class.
    /// Use the instance function instead.
    /// </summary>
    private static TableTools _myTableTools = null;

    /// <summary>
    /// Default padding right if Column was merged.
    /// </summary>
    public const float defaultRightPadding = 0.05f;

    #endregion

    /// <summary>
    /// Returns the singleton instance of the TableTools class.
    /// </summary>
    /// <returns>TableTools class</returns>
    public static TableTools Instance()
    {
      if (_myTableTools == null) _myTableTools = new TableTools();
      return _myTableTools;
    }

    /// <summary>
    /// Retrieves the selected table object from the Wordtable.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="showErrorMsg"></param>
    /// <returns></returns>
    public Table GetOneSelectedTable(Document doc, bool showErrorMsg = false)
    {
      Range accessRange = doc.Application.Selection.Range;
      // A cursor inside a single table also counts. Null is returned for no table or for several
      // tables.
      if (accessRange.Tables.Count == 1)
      {
        return doc.Application.Selection.Range.Tables[1];
      }
      if (showErrorMsg)
      {
        if (accessRange.Tables.Count == 0)
          MessageBox.Show("Für diese Operation muss eine Tabelle markiert sein oder zumindest der Cursor in einer Tabellezelle stehen!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        else
          MessageBox.Show("Für diese Operation darf nur eine Tabelle markiert sein und nicht mehrere Tabellen!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      return null;
    }

    /// <summary>
    /// Set the width of the Columns in Word. Works only if there are no merged cells.
    /// </summary>
    /// <param name="myTable"></param>
    /// <param name="columnWidths"></param>
    public void SetColumnWidth(Table myTable, List<float> columnWidths)
    {
      // Writing Columns[i].Width throws on tables with merged cells, so those tables are left
      // unchanged.
      if (this.HasMergedCells(myTable)) return;
      int columnsToSet = myTable.Columns.Count;
      // Only as many columns as both the table and the list provide are set. Extra list entries
      // are ignored.
      if (columnWidths.Count < columnsToSet) columnsToSet = columnWidths.Count;
      // Set the width of the Columns in Word.
      for (int col = 1; col <= columnsToSet; col++)
      {
        myTable.Columns[col].Width = columnWidths[col - 1];
      }
    }

    /// <summary>
    /// Sets the column width of the table columns in centimeters.
    /// </summary>
    /// <param name="myTable">The table.</param>
    /// <param name="columnWidthCm">The column width in which to set.</param>
    public void SetColumnWidhtCm(Table myTable, params double[] columnWidthCm)
    {
      int iColCount = myTable.Columns.Count;
      // Used unchanged only when every column gets an explicit width.
      double iCurrentWidth = 100;
      // Get the full width of the table
      double iFullWidth = 0;
      for (int col = 1; col <= iColCount; col++)
      {
        iFullWidth += myTable.Columns[col].Width;
      }

      // Calculate the width of the remaining columns.
      int iNotSetCols = 0;
      double setWidthsCm = 0;
      for (int col = 0; col < columnWidthCm.Length; col++)
      {
        double dCm = columnWidthCm[col];
        // A value of zero or below means the column shares the remaining width instead of getting
        // its own.
        if (dCm <= 0)
        {
          iNotSetCols = iNotSetCols + 1;
        }
        else
        {
          setWidthsCm = setWidthsCm + dCm;
        }
      }
      // Wenn für eine Colonne 0 angegebenw ird, wird diese nicht gesetzt.
      int iDiffN = myTable.Columns.Count - columnWidthCm.Length;
      if (iDiffN < 0) { iDiffN = 0; }
      // Columns beyond the end of the argument list also share the remaining width. For example, a
      // 3-column table 400 pt wide with arguments (5, 0) gives 2 free columns of (400 − 141.7) / 2
      // ≈ 129.1 pt each.
      iNotSetCols = iNotSetCols + iDiffN;
      if (iNotSetCols > 0)
      {
        iCurrentWidth = (iFullWidth - myTable.Application.CentimetersToPoints(Convert.ToSingle(setWidthsCm))) / iNotSetCols;
      }

      // Setzt die Breite der Spalten in Word. Nur möglich falls keine verbundenen Zellen in den Zeilen existieren.
      for (int col = 1; col <= iColCount; col++)
      {
        // The preferred width type is set to points so that Word keeps the fixed width instead of
        // a percentage or automatic width.
        myTable.Columns[col].PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPoints;
        float width = -1;
        if (col - 1 < columnWidthCm.Length)
        {
          width = myTable.Application.CentimetersToPoints(Convert.ToSingle(columnWidthCm[col - 1]));
        }
        if (width > 0)
        {
          myTable.Columns[col].Width = width;
        }
        else
        {
          myTable.Columns[col].Width = Convert.ToSingle(iCurrentWidth);
        }
      }
    }

    /// <summary>
    /// Get the widths of the Columns as a List of float (points). Returns only values if first row cells not merged.
    /// </summary>
    /// <param name="myTable"></param>
    /// <returns></returns>
    public List<float> GetColumnWidths(Table myTable)
    {
      int rowCnt = myTable.Range.Rows.Count;
      int colCnt = myTable.Range.Columns.Count;
      List<float> resultData = new List<float>(colCnt);

      int searchedRow = 0;
      bool allOK = false;
      Cell myCell;
      // Search a row in the table where all cells have the full column size in it ( not merged cells ).
      for (int _row = 1; _row <= myTable.Range.Cells.Count; _row++)
      {
        myCell = myTable.Range.Cells[_row];
        searchedRow = myCell.RowIndex;
        if (myCell.ColumnIndex != 1) continue;
        for (int _col = 2; _col <= colCnt; _col++)
        {
          myCell = myCell.Next;
          // The table's end (null), a jump in the column index or a change of row means the row has
          // merged cells, so the next row is tried.
          if (myCell == null || myCell.ColumnIndex != _col || myCell.RowIndex != searchedRow) break;
          if (myCell.ColumnIndex == colCnt)
          {
            allOK = true;
            break;
          }
        }
        if (allOK) break;
      }
      if (allOK)
      {
        for (int _col = 1; _col <= colCnt; _col++)
        {
          resultData.Add(myTable.Cell(searchedRow, _col).Width);
        }
      }
      return resultData;
    }

    /// <summary>
    /// Get the back ground colors of the Columns as a List of int. Returns -1 value if color not set.
    /// </summary>
    /// <param name="myTable"></param>
    /// <returns></returns>
    public List<int> GetColumnBackGroundColors(Table myTable)
    {
      List<int> resultData = new List<int>(myTable.Columns.Count);
      for (int _col = 1; _col <= myTable.Columns.Count; _col++)
      {
        // -1 and automatic both count as "no colour", so callers see a single value, -1.
        int clr = (int)myTable.Columns[_col].Shading.BackgroundPatternColor;
        if (clr != -1 && clr != (int)WdColor.wdColorAutomatic)
          resultData.Add(clr);
        else
          resultData.Add(-1);
      }
      return resultData;
    }

    /// <summary>
    /// Count the number of Columns in Word. Works only if there are no merged cells.
    /// </summary>
    /// <param name="myTable"></param>
    /// <returns></returns>
    public int CountColumns(Table myTable)
    {
      try
      {
        // Word throws when a single column or row is accessed in a table with merged cells. -1
        // reports that case.
        return myTable.Rows[1].Cells.Count;
      }
      catch
      {
        return -1;
      }
    }

    /// <summary>
    /// Count the number of Rows in Word. Works only if there are no merged cells.
    /// </summary>
    /// <param name="myTable"></param>
    /// <returns></returns>
    public int CountRows(Table myTable)
    {
      try
      {
        return myTable.Columns[1].Cells.Count;
      }
      catch
      {
        return -1;
      }
    }

    /// <summary>
    /// Checks if the table has any merged cells. This function is not very successfull.
    /// </summary>
    /// <param name="myTable"></param>
    /// <returns>True if there are some merge cells.</returns>
    public bool HasMergedCells(Table myTable)
    {
      try
      {
        // Merges are detected through the exception Word raises when Rows[1] or Columns[1] is
        // accessed. The counts themselves are not used.
        int rowCnt = myTable.Rows[1].Cells.Count;
        int colCnt = myTable.Columns[1].Cells.Count;
        return false;
      }
      catch
      {
        return true;
      }
    }


    /// <summary>
    /// Checks if the table has any merged cells vertical.
    /// </summary>
    /// <param name="myTable"></param>
    /// <returns>True if there are some merge cells.</returns>
    public bool HasMergedCellsV(Table myTable)
    {
      try
      {
        // Rows[1] fails when cells are merged vertically.
        int rowCnt = myTable.Rows[1].Cells.Count;
        return false;
      }
      catch
      {
        return true;
      }
    }

    /// <summary>
    /// Checks if the table has any merged cells horizontal.
    /// </summary>
    /// <param name="myTable"></param>
    /// <returns>True if there are some merge cells.</returns>
    public bool HasMergedCellsH(Table myTable)
    {
      try
      {
        // Columns[1] fails when cells are merged horizontally.
        int colCnt = myTable.Columns[1].Cells.Count;
        return false;
      }
      catch
      {
        return true;
      }
    }

    /// <summary>
    /// Get the structure of the merged table.
    /// </summary>
    /// <param name="wordTable">Table from Word</param>
    /// <param name="checkCellStyle">true if also the cell paragraph style should be checked</param>
    /// <returns>Table with cell information</returns>
    public CustomTable GetTableMergeInfos(Table wordTable, bool checkCellStyle = false)
    {
      Style theStyle = null;
      Cell firstCell = wordTable.Cell(1, 1);
      CustomTable tabelLineData = new CustomTable();
      tabelLineData.cells = new List<CustomCell>();
      string wordTableXml = String.Empty;

      // Reading the XML can touch the clipboard. When rich text is on the clipboard, it is saved
      // first and restored afterwards so the user's clipboard content is kept.
      if (System.Windows.Forms.Clipboard.ContainsData("Rich Text Format"))
      {
        IDataObject dataObj = WordBase.SaveWordClipBoardData();
        wordTableXml = wordTable.Range.get_XML(false); // no clipboard use
        WordBase.RestoreWordClipBoardData(dataObj);
      }
      else
      {
        wordTableXml = wordTable.Range.get_XML(false); // no clipboard use
      }
      XmlDocument xmlTable = new System.Xml.XmlDocument();
      xmlTable.LoadXml(wordTableXml);
      XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlTable.NameTable);
      // The XPath queries use the WordprocessingML 2003 namespace that get_XML returns.
      nsmgr.AddNamespace("w", "http://schemas.microsoft.com/office/word/2003/wordml");

      while (firstCell != null)
      {
        CustomCell myCell = new CustomCell();
        myCell.cellRow = firstCell.RowIndex;
        myCell.cellColumn = firstCell.ColumnIndex;
        int colSpan;
        // XPath indices are 1-based and match Word's RowIndex and ColumnIndex. The tc index counts
        // physical cells in the row, not grid columns. gridSpan holds the number of grid columns
        // the cell covers.
        var colNode = xmlTable.SelectNodes("//w:tr[" + firstCell.RowIndex.ToString() + "]/w:tc[" + firstCell.ColumnIndex.ToString() + "]/w:tcPr/w:gridSpan", nsmgr)[0];
        if (colNode != null)
        {
          colSpan = Convert.ToInt16(colNode.Attributes["w:val"].Value);
        }
        else
        {
          colSpan = 1;
        }
        int rowSpan = 1;
        bool lastSearch = false;
        int searchRow = firstCell.RowIndex + 1;
        var vMergeNode = xmlTable.SelectNodes("//w:tr[" + firstCell.RowIndex.ToString() + "]/w:tc[" + firstCell.ColumnIndex.ToString() + "]/w:tcPr/w:vmerge", nsmgr)[0];
        // A vmerge element without a val attribute continues a vertical merge. Only a vmerge with
        // a val starts one, so only that case counts rows downward.
        if ((vMergeNode == null) || ((vMergeNode != null) && (vMergeNode.Attributes["w:val"] == null)))
        {
          rowSpan = 1;
        }
        else
        {
          while (!lastSearch)
          {
            // Each following row at the same tc position that holds a continuation vmerge adds one
            // to the row span. The loop stops at the first row without one, or after the last row
            // of the table.
            var vMergeNode2 = xmlTable.SelectNodes("//w:tr[" + searchRow.ToString() + "]/w:tc[" + firstCell.ColumnIndex.ToString() + "]/w:tcPr/w:vmerge", nsmgr)[0];
            if (vMergeNode2 != null && vMergeNode2.Attributes["w:val"] == null)
            {
              searchRow++;
              rowSpan++;
            }
            else
            {
              lastSearch = true;
            }
            if (searchRow > wordTable.Rows.Count) break;
          }
        }
        myCell.cellRowSpan = rowSpan;
        myCell.cellColumnSpan = colSpan;
        // Removes the last two characters of the cell range, which hold the end-of-cell marker, so
        // only the visible text is kept.
        myCell.cellText = StringTools.CutLR(firstCell.Range.Text, 0, 2);
        if (checkCellStyle)
        {
          theStyle = firstCell.Range.ParagraphStyle as Style;
          if (theStyle != null)
          {
            myCell.cellStyle = theStyle.NameLocal;
          }
          else
          {
            myCell.cellStyle = string.Empty;
          }
        }
        else
        {
          myCell.cellStyle = string.Empty;
        }
        tabelLineData.cells.Add(myCell);
        // Next walks the cells row by row, so the list stays in document order. Later methods rely
        // on that order.
        firstCell = firstCell.Next;
      }

      int i = 0;
      tabelLineData.columnCount = 0;
      // The column count is the sum of the spans in row 1. For spans 2, 1, 1 this gives 4 grid
      // columns.
      while (tabelLineData.cells[i].cellRow == 1)
      {
        tabelLineData.columnCount = tabelLineData.columnCount + tabelLineData.cells[i].cellColumnSpan;
        i++;
        if (i >= tabelLineData.cells.Count) break;
      }
      tabelLineData.rowCount = wordTable.Range.Rows.Count;

      // Build a help array for 
      BuildTableHelpArray(tabelLineData);


      // Get the style off the table
      tabelLineData.tableStyle = (wordTable.Style as Style).NameLocal;
      tabelLineData.style = string.Empty;
      theStyle = null;
      if (tabelLineData.rowCount >= 1)
      {
        // Get the style of the first cell of the second row from the table
        // Get default
        CustomCell cell = this.GetFirstCellInRow(tabelLineData, 2);
        if (cell != null)
        {
          theStyle = wordTable.Cell(cell.cellRow, cell.cellColumn).Range.ParagraphStyle as Style;
        }
      }
      // if theStyle not set, take first row default style
      if (theStyle == null) theStyle = wordTable.Cell(1, 1).Range.ParagraphStyle as Style;
      if (theStyle != null)
      {
        tabelLineData.style = theStyle.NameLocal;
      }

      // Get the style off the first
      tabelLineData.headerStyle = string.Empty;
      theStyle = wordTable.Cell(1, 1).Range.ParagraphStyle as Style;
      if (theStyle != null)
      {
        tabelLineData.headerStyle = theStyle.NameLocal;
      }


      return tabelLineData;
    }

    /// <summary>
    /// Get the widths of the Columns as a List of float (points). Does not returns only values if first row cells merged and not all columns in first row available.
    /// </summary>
    /// <param name="myTable"></param>
    /// <param name="myCustomTable"></param>
    /// <returns></returns>
    public List<float> GetColumnWidthsEx(Table myTable, CustomTable myCustomTable)
    {
      int colCnt = myCustomTable.columnCount;

      List<float> resultData = new List<float>(colCnt);

      int _col;
      for (_col = 0; _col < colCnt; _col++)
      {
        // 9999999 marks a column for which no unmerged cell was found. Callers must treat it as
        // "unknown", not as a width.
        resultData.Add(9999999f);
      }

      _col = 1;
      for (int _cell = 0; _cell < myCustomTable.cells.Count && _col <= colCnt; _cell++)
      {

        // Only cells that cover exactly one column give a usable width. The column counter moves
        // on only after a match, so the columns are filled strictly left to right in cell order.
        if (myCustomTable.cells[_cell].cellColumnSpan == 1 && _col == myCustomTable.cells[_cell].cellOriginalColumn)
        {
          Cell myCell = myTable.Cell(myCustomTable.cells[_cell].cellRow
            , myCustomTable.cells[_cell].cellColumn);

          resultData[_col - 1] =
            myCell.Width;
          _col++;
        }
      }
      return resultData;
    }

    /// <summary>
    /// Get the Rows heights as a List of float (points). Does not returns only values if first column cells merged and not all Rows in first Column available.
    /// </summary>
    /// <param name="myTable"></param>
    /// <param name="myCustomTable"></param>
    /// <returns></returns>
    public List<float> GetRowHeightsEx(Table myTable, CustomTable myCustomTable)
    {
      int rowCnt = myCustomTable.rowCount;

      List<float> resultData = new List<float>(rowCnt);

      int _row;
      for (_row = 0; _row < rowCnt; _row++)
      {
        // 9999999 marks rows with no usable height, including rows that have only vertically
        // merged cells or automatic height.
        resultData.Add(9999999f);  // should be unusually
      }

      _row = 1;
      for (int _cell = 0; _cell < myCustomTable.cells.Count && _row <= rowCnt; _cell++)
      {

        if (myCustomTable.cells[_cell].cellRowSpan == 1)
        {
          // Jumps the row counter forward to the row of the current cell, so rows before it keep
          // the sentinel value.
          if (_row < myCustomTable.cells[_cell].cellRow)
          {
            _row = myCustomTable.cells[_cell].cellRow;
          }
          if (_row == myCustomTable.cells[_cell].cellRow)
          {
            Cell myCell = myTable.Cell(myCustomTable.cells[_cell].cellRow
              , myCustomTable.cells[_cell].cellColumn);

            // Auto height has no fixed value, so such a row stays at the sentinel and the next
            // cell in the same row is tried.
            if (myCell.HeightRule != WdRowHeightRule.wdRowHeightAuto)
            {
              resultData[_row - 1] =
                myCell.Height;
              _row++;
            }
          }
        }
      }
      return resultData;
    }

    /// <summary>
    /// Get the Column horizontal alignments as a List of EParagraphAlignment. Does not returns only values if first row cells merged and not all columns in first row available.
    /// </summary>
    /// <param name="myTable"></param>
    /// <param name="myCustomTable"></param>
    /// <returns></returns>
    public List<EParagraphAlignment> GetColumnHAlignments(Table myTable, CustomTable myCustomTable)
    {
      int colCnt = myCustomTable.columnCount;

      List<EParagraphAlignment> resultData = new List<EParagraphAlignment>(colCnt);

      int _col;
      for (_col = 0; _col < colCnt; _col++)
      {
        // undefined stays in place for columns where no unmerged cell has left, center or right
        // alignment. Justified and other alignments are skipped.
        resultData.Add(EParagraphAlignment.undefined);
      }
      // First try the added Cells
      _col = 1;
      for (int _cell = 0; _cell < myCustomTable.cells.Count && _col <= colCnt; _cell++)
      {
        if (myCustomTable.cells[_cell].cellColumnSpan == 1 && _col == myCustomTable.cells[_cell].cellOriginalColumn)
        {
          WdParagraphAlignment myAlign = myTable.Cell(myCustomTable.cells[_cell].cellRow
            , myCustomTable.cells[_cell].cellColumn).Range.ParagraphFormat.Alignment;
          switch (myAlign)
          {
            case WdParagraphAlignment.wdAlignParagraphLeft:
            case WdParagraphAlignment.wdAlignParagraphCenter:
            case WdParagraphAlignment.wdAlignParagraphRight:
              // This cast assumes that EParagraphAlignment uses the same numeric values as
              // WdParagraphAlignment for left, center and right.
              resultData[_col - 1] =
                (EParagraphAlignment)myAlign;
              _col++;
              break;
            default:
              break;
          }
        }
      }
      return resultData;
    }

    /// <summary>
    /// Get the Column vertical alignments as a List of EVerticalAlignment. Does not returns only values if first column cells merged and not all Columns in first Column available.
    /// </summary>
    /// <param name="myTable"></param>
    /// <param name="myCustomTable"></param>
    /// <returns></returns>
    public List<EVerticalAlignment> GetRowVAlignments(Table myTable, CustomTable myCustomTable)
    {
      int rowCnt = myCustomTable.rowCount;

      List<EVerticalAlignment> resultData = new List<EVerticalAlignment>(rowCnt);

      int _row;
      for (_row = 0; _row < rowCnt; _row++)
      {
        resultData.Add(EVerticalAlignment.undefined);  // should be unusually
      }

      _row = 1;
      for (int _cell = 0; _cell < myCustomTable.cells.Count && _row <= rowCnt; _cell++)
      {
        if (myCustomTable.cells[_cell].cellRowSpan == 1)
        {
          if (_row < myCustomTable.cells[_cell].cellRow)
          {
            _row = myCustomTable.cells[_cell].cellRow;
          }
          if (_row == myCustomTable.cells[_cell].cellRow)
          {
            Cell myCell = myTable.Cell(myCustomTable.cells[_cell].cellRow
              , myCustomTable.cells[_cell].cellColumn);
            resultData[_row - 1] =
              (EVerticalAlignment)myCell.VerticalAlignment;
            _row++;
          }
        }
      }
      return resultData;
    }

    /// <summary>
    /// Retrieve the space between columns in Cm.
    /// </summary>
    /// <param name="myTable"></param>
    /// <param name="myCustomTable"></param>
    /// <returns></returns>
    public float GetColumnSpacingCMEx(Table myTable, CustomTable myCustomTable)
    {
      int colCnt = myCustomTable.columnCount;
      int rowCnt = myCustomTable.rowCount;

      // 0 Cells are never returned
      float c11LP = -1;
      float c11RP = -1;
      float cNLP = -1;
      float cNRP = -1;
      float cnLP = -1;
      float cnRP = -1;

      // Spacing between columns only exists with two or more columns. 9999999 means no spacing can
      // be reported.
      if (colCnt == 1) return 9999999f;

      int i;
      for (i = 0; i < myCustomTable.cells.Count; i++)
      {
        // Padding of a cell that starts in the first grid column but does not span the whole
        // table.
        if (myCustomTable.cells[i].cellOriginalColumn == 1 && myCustomTable.cells[i].cellColumnSpan < colCnt)
        {
          c11LP = myTable.Cell(
            myCustomTable.cells[i].cellRow
            , myCustomTable.cells[i].cellColumn).LeftPadding;
          c11RP = myTable.Cell(
            myCustomTable.cells[i].cellRow
            , myCustomTable.cells[i].cellColumn).RightPadding;
          break;
        }
      }
      if (c11LP == -1) return 9999999f;  // default not ok

      for (i = 0; i < myCustomTable.cells.Count; i++)
      {
        // Padding of a cell that ends in the last grid column.
        if (myCustomTable.cells[i].cellColumnSpan < colCnt && myCustomTable.cells[i].cellOriginalColumn + myCustomTable.cells[i].cellColumnSpan - 1 == colCnt)
        {
          cNLP = myTable.Cell(
            myCustomTable.cells[i].cellRow
            , myCustomTable.cells[i].cellColumn).LeftPadding;
          cNRP = myTable.Cell(
            myCustomTable.cells[i].cellRow
            , myCustomTable.cells[i].cellColumn).RightPadding;
          break;
        }
      }
      if (cNLP == -1) return 9999999f;  // default not ok

      if (colCnt >= 3)
      {
        for (i = 0; i < myCustomTable.cells.Count; i++)
        {
          // Padding of an inner cell, which touches neither the left nor the right edge. Only
          // needed with three or more columns.
          if (myCustomTable.cells[i].cellColumnSpan < colCnt && myCustomTable.cells[i].cellColumn > 1 && myCustomTable.cells[i].cellOriginalColumn + myCustomTable.cells[i].cellColumnSpan - 1 < colCnt)
          {
            cnLP = myTable.Cell(
              myCustomTable.cells[i].cellRow
              , myCustomTable.cells[i].cellColumn).LeftPadding;
            cnRP = myTable.Cell(
              myCustomTable.cells[i].cellRow
              , myCustomTable.cells[i].cellColumn).RightPadding;
            break;
          }
        }
        if (cnLP == -1) return 9999999f; // default not ok

        // The outer paddings should be 0, all inner paddings should be equal.
        if (c11LP == 0 && cNRP == 0)
        {
          // A uniform gap needs zero outer padding and equal inner paddings. The gap is twice one
          // side. With 5.67 pt on each side, 11.34 pt ≈ 0.4 cm.
          if (c11RP == cNLP && cnRP == cnLP && c11RP == cnLP)
          {
            return WordBase.PointsToCentimeters(2 * c11RP);
          }
          else
          {
            return 9999999f; // default not ok
          }
        }
        else
        {
          return 9999999f;  // default not ok
        }
      }
      else
      {
        // The outer paddings should be 0, the inner paddings should be equal.
        if (c11LP == 0 && cNRP == 0)
        {
          if (c11RP == cNLP)
          {
            return WordBase.PointsToCentimeters(2 * c11RP);
          }
          else
          {
            return 9999999f;  // default not ok
          }
        }
        else
        {
          return 9999999f;  // default not ok
        }
      }
    }


    /// <summary>
    /// Get the Column background colors as a List of int. Does not returns only values if first row cells merged and not all columns in first row available.
    /// </summary>
    /// <param name="myTable"></param>
    /// <param name="myCustomTable"></param>
    /// <returns></returns>
    public List<int> GetColumnBackGroundColorsEx(Table myTable, CustomTable myCustomTable)
    {
      int curCol;
      int colCnt = myCustomTable.columnCount;
      int cELRow;
      List<int> resultData = new List<int>(colCnt);
      List<int> curColCol = new List<int>(myCustomTable.rowCount);

      for (int _col = 1; _col <= colCnt; _col++)
      {
        curCol = 0;
        curColCol.Clear();
        // Collects the explicit colours of all single-column cells in the current grid column.
        // Automatic and unset colours are left out.
        for (; curCol < myCustomTable.cells.Count && _col <= colCnt; curCol++)
        {
          if (myCustomTable.cells[curCol].cellColumnSpan == 1 && _col == myCustomTable.cells[curCol].cellOriginalColumn)
          {
            cELRow = (int)myTable.Cell(
              myCustomTable.cells[curCol].cellRow,
              myCustomTable.cells[curCol].cellColumn).Shading.BackgroundPatternColor;
            if (cELRow != -1 && cELRow != (int)WdColor.wdColorAutomatic)
              curColCol.Add(cELRow);
          }
        }
        if (curColCol.Count == 0)
        {
          resultData.Add(-1);
        }
        else
        {
          // Take the color which is used most for this column.
          List<KeyValuePair<int, int>> statData = EvviMex.WinTools.CreateStatisticFromListValues(curColCol).OrderByDescending(x => x.Value).ToList();
          if (statData.Count == 1)
          {
            resultData.Add(statData[0].Key);
          }
          else
          {
            // A clear majority is needed. When the two most frequent colours tie, -1 is returned
            // as if no colour were set.
            if (statData[0].Value > statData[1].Value)
            {
              resultData.Add(statData[0].Key);
            }
            else
            {
              resultData.Add(-1);
            }
          }
        }
      }

      return resultData;
    }


    /// <summary>
    /// Retrieves the default style of the cell paragraphs. This function is not so good. It returns the style of the start line (from second row).
    /// </summary>
    /// <param name="myTable">The specified Table</param>
    /// <returns>Name of the default style. If there is no style (std. case), string.empty is returned.</returns>
    public string GetDefaultCellParagraphStyle(Table myTable)
    {
      int _cellCount = myTable.Range.Cells.Count;
      string _styleName;
      Style _theStyle = null;
      int _topRow = 1;
      int _rowCount = myTable.Rows.Count;
      int _colCount = myTable.Columns.Count;
      Dictionary<string, int> _myStyles = new Dictionary<string, int>(_cellCount);
      if ((myTable.Rows.Count > 1)) _topRow = 2;

      for (int _row = _topRow; _row <= _rowCount; _row++)
      {
        for (int _col = 1; _col <= _colCount; _col++)
        {
          _theStyle = myTable.Cell(_row, _col).Range.ParagraphStyle as Style;
          if (_theStyle != null)
          {
            _styleName = _theStyle.NameLocal;
            if (_myStyles.ContainsKey(_styleName))
            {
              _myStyles[_styleName] = _myStyles[_styleName] + 1;
            }
            else
            {
              _myStyles.Add(_styleName, 1);
            }
          }
        }
      }

      // When counts tie, >= lets the style enumerated later win.
      int _signCount = 0;
      _styleName = string.Empty;

      foreach (var myStyle in _myStyles)
      {
        if (myStyle.Value >= _signCount)
        {
          _signCount = myStyle.Value;
          _styleName = myStyle.Key;
        }
      }
      return _styleName;
    }

    /// <summary>
    /// Retrieves the default style of the cell paragraphs. This function is not so good. It returns the style of the start line (from second row).
    /// </summary>
    /// <param name="myCustomTable">The specified Table</param>
    /// <returns>Name of the default style. If there is no style (std. case), string.empty is returned.</returns>
    public string GetDefaultCellParagraphStyle(CustomTable myCustomTable)
    {
      string _styleName;
      int _topRow = 1;
      if ((myCustomTable.rowCount > 1)) _topRow = 2;

      Dictionary<string, int> _myStyles = new Dictionary<string, int>(myCustomTable.cells.Count);

      for (int i = 0; i < myCustomTable.cells.Count; i++)
      {
        // Row 1 is skipped as the header when the table has more than one row. The result is also
        // stored in the table's style.
        if (myCustomTable.cells[i].cellRow < _topRow) continue;
        if (string.IsNullOrEmpty(myCustomTable.cells[i].cellStyle)) continue;
        _styleName = myCustomTable.cells[i].cellStyle;
        if (_myStyles.ContainsKey(_styleName))
        {
          _myStyles[_styleName] = _myStyles[_styleName] + 1;
        }
        else
        {
          _myStyles.Add(_styleName, 1);
        }
      }

      int _signCount = 0;
      _styleName = string.Empty;

      foreach (var myStyle in _myStyles)
      {
        if (myStyle.Value >= _signCount)
        {
          _signCount = myStyle.Value;
          _styleName = myStyle.Key;
        }
      }
      myCustomTable.style = _styleName;
      return _styleName;
    }

    /// <summary>
    /// Retrieves the header style of the cell paragraphs. 
    /// </summary>
    /// <param name="myTable">The specified Table</param>
    /// <param name="countHeaderLines">Count the number of header lines</param>
    /// <param name="defaultParagraphStyle"></param>
    /// <returns>Name of the style.</returns>
    public string GetDefaultHeaderParagraphStyle(Table myTable, out int countHeaderLines, string defaultParagraphStyle = "")
    {
      countHeaderLines = 1;
      if (defaultParagraphStyle == null) defaultParagraphStyle = string.Empty;

      string _styleName1 = GetParagraphStyleFromLine(myTable, 1);
      // No header is reported when row 1 has no style or uses the body style.
      if (_styleName1 == string.Empty || _styleName1 == defaultParagraphStyle)
      {
        return string.Empty;
      }
      string _styleName2 = GetParagraphStyleFromLine(myTable, 2);
      // Up to three leading rows with the same style as row 1 count as header lines.
      if (_styleName2 == string.Empty || _styleName2 != _styleName1) return _styleName1;
      countHeaderLines = 2;

      string _styleName3 = GetParagraphStyleFromLine(myTable, 3);
      if (_styleName3 == string.Empty || _styleName3 != _styleName1) return _styleName1;
      countHeaderLines = 3;

      return _styleName1;
    }

    /// <summary>
    /// Retrieves the default style of the cell paragraphs. 
    /// </summary>
    /// <param name="myCustomTable">The CustomTable</param>
    /// <param name="countHeaderLines">Count the number of header lines</param>
    /// <returns>Name of the style.</returns>
    public string GetDefaultHeaderParagraphStyle(CustomTable myCustomTable, out int countHeaderLines)
    {
      countHeaderLines = 1;

      string _styleName1 = GetParagraphStyleFromLine(myCustomTable, 1);
      if (_styleName1 == string.Empty || _styleName1 == myCustomTable.style)
      {
        return string.Empty;
      }
      int _theRow = 2;
      string _styleName2;
      while (countHeaderLines <= 5)
      {
        // A row is taken as a header line only if at least one row follows it. This way the last
        // row is never counted as header, and the count stops at 6.
        if (myCustomTable.rowCount < _theRow + 1) return _styleName1;
        _styleName2 = GetParagraphStyleFromLine(myCustomTable, _theRow);
        if (_styleName2 == string.Empty || _styleName2 != _styleName1) return _styleName1;
        countHeaderLines++;
        _theRow++;
      }
      return _styleName1;
    }

    /// <summary>
    /// Retrieves the style of the next paragraph after a specified row. The function returnes the first paragraph encountered.
    /// </summary>
    /// <param name="myTable">The specified Table</param>
    /// <param name="row">The row</param>
    /// <returns>Name of the default style. If there is no style (std. case), string.empty is returned.</returns>
    private string GetParagraphStyleFromLine(Table myTable, int row)
    {
      Style _theStyle;
      Dictionary<string, int> _myStyles = new Dictionary<string, int>(20);
      for (int _cell = 1; _cell <= myTable.Range.Cells.Count; _cell++)
      {
        if (myTable.Range.Cells[_cell].RowIndex == row)
        {
          _theStyle = myTable.Range.Cells[_cell].Range.ParagraphStyle as Style;
          if (_theStyle != null)
          {
            string _styleName = _theStyle.NameLocal;
            if (_myStyles.ContainsKey(_styleName))
            {
              _myStyles[_styleName] = _myStyles[_styleName] + 1;
            }
            else
            {
              _myStyles.Add(_styleName, 1);
            }
          }
        }
        else if (myTable.Range.Cells[_cell].RowIndex > row) break;
      }

      int _signCount = 0;
      string _retStyle = string.Empty;

      foreach (var myStyle in _myStyles)
      {
        // Strictly greater, so when counts tie the style enumerated first wins.
        if (myStyle.Value > _signCount)
        {
          _signCount = myStyle.Value;
          _retStyle = myStyle.Key;
        }
      }
      return _retStyle;
    }

    /// <summary>
    /// Retrieves the style of the next paragraph after a specified row. The function returnes the first paragraph encountered.
    /// </summary>
    /// <param name="myCustomTable">The specified Table</param>
    /// <param name="row">The row</param>
    /// <returns>Name of the default style. If there is no style (std. case), string.empty is returned.</returns>
    private string GetParagraphStyleFromLine(CustomTable myCustomTable, int row)
    {
      string _styleName;
      Dictionary<string, int> _myStyles = new Dictionary<string, int>(20);
      for (int _cell = 0; _cell < myCustomTable.cells.Count; _cell++)
      {
        if (myCustomTable.cells[_cell].cellRow == row)
        {
          if (!string.IsNullOrEmpty(myCustomTable.cells[_cell].cellStyle))
          {
            _styleName = myCustomTable.cells[_cell].cellStyle;
            if (_myStyles.ContainsKey(_styleName))
            {
              _myStyles[_styleName] = _myStyles[_styleName] + 1;
            }
            else
            {
              _myStyles.Add(_styleName, 1);
            }
          }
        }
        else if (myCustomTable.cells[_cell].cellRow > row) break;
      }

      int _signCount = 0;
      string _retStyle = string.Empty;

      foreach (var myStyle in _myStyles)
      {
        if (myStyle.Value > _signCount)
        {
          _signCount = myStyle.Value;
          _retStyle = myStyle.Key;
        }
      }
      return _retStyle;
    }

    /// <summary>
    /// Paste data from clipboard to a table.
    /// </summary>
    /// <param name="myTable">The table</param>
    /// <param name="showDialog">showDialog</param>
    /// <returns>1 on success, -1 on error, -2 on exception, 0 if cancelled.</returns>
    public int PasteFromClipboard(Table myTable, bool showDialog = true)
    {
      bool hasLineBreaks = false;
      DialogResult dlgResult;
      bool adjustCols = false;

      try
      {
        int rowStart = 0;
        int rowCnt = myTable.Rows.Count;
        int colCnt = myTable.Columns.Count;
        string strClipboard = Clipboard.GetText();
        if (String.IsNullOrEmpty(strClipboard))
        {
          if (showDialog) MessageBox.Show("Es befinden sich keine Daten in der Zwischenablage!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return -1;
        }

        if (showDialog)
        {
          dlgResult = MessageBox.Show(
            "Befinden sich die Kopfzeilen der Tabelle (Header) auch in der Zwischenablage?\r\n\r\nJA = Daten werden ab der 1. Zeile eingefüllt\r\nNEIN = Daten werden ab der 2. Zeile eingefügt.",
            "Tabellendaten aus Zwischenablage einfügen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
          // Yes fills from row 1. No keeps row 1 as the header and starts at row 2.
          if (dlgResult == DialogResult.Yes)
            rowStart = 0;
          else if (dlgResult == DialogResult.No)
            rowStart = 1;
          else
            return 0;
        }


        // Check if there is linebreaks in the text. They need to be converted
        // into chr(11).
        if (strClipboard.Contains('\n'))
        {
          // Clipboard rows end in CR LF. A lone LF inside a row is a line break within a cell and
          // becomes char 11, Word's manual line break. Rows are then separated by CR alone.
          strClipboard = strClipboard.Replace("\r\n", "\r");
          strClipboard = strClipboard.Replace('\n', (char)11);
          hasLineBreaks = true;
        }
        // A trailing CR is dropped. Without this, Split would produce an empty last row.
        if (strClipboard[strClipboard.Length - 1] == 13)
          strClipboard = strClipboard.Substring(0, strClipboard.Length - 1);

        // Bis min -2 in der Zwischenablage
        string[] lineArray = strClipboard.Split(new char[] { '\r' });

        if (lineArray.Length > (rowCnt - rowStart))
        {
          if (showDialog)
          {
            dlgResult = MessageBox.Show(
              String.Format("In der Zwischenablage sind {0} Zeilen vorhanden, aktuell hat die Wordtabelle aber nur {1} Zeilen. Zusätzliche Zeilen in Word hinzuzfügen?"
                , lineArray.Length, rowCnt - rowStart)
              , "Tabellendaten aus Zwischenablage einfügen",
              MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            switch (dlgResult)
            {
              case DialogResult.Yes:
                // Adds just enough rows for every clipboard line below the header offset.
                for (int _setRow = rowCnt - rowStart; _setRow < lineArray.Length; _setRow++)
                {
                  myTable.Rows.Add();
                }
                rowCnt = lineArray.Length + rowStart;
                break;
              case DialogResult.No:
                break;
              default:
                return 0;
            }
          }
        }
        if (lineArray.Length < (rowCnt - rowStart))
        {
          if (showDialog)
          {
            dlgResult = MessageBox.Show(
            String.Format("In der Zwischenablage sind nur {0} Zeilen vorhanden, die Wordtabelle verfügt aber für {1} Zeilen. Sollen die überzähligen Zeilen in der Wordtabelle gelöscht werden?"
            , lineArray.Length , rowCnt - rowStart)
            , "Tabellendaten aus der Zwischenablage einfügen"
            , MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dlgResult == DialogResult.Yes)
            {
              // Deletes from the bottom up so the row numbers still to be deleted stay valid.
              for (int _setRow = (rowCnt - rowStart); _setRow > lineArray.Length; _setRow--)
              {
                myTable.Rows[_setRow].Delete();
              }
              rowCnt = lineArray.Length + rowStart;
            }
            else if (dlgResult == DialogResult.No)
            {
              rowCnt = lineArray.Length + rowStart;
            }
            else
            {
              return 0;
            }
          }
          else
          {
            // Without a dialog the row count is set to the number of lines, without adding the
            // header offset.
            rowCnt = lineArray.Length;
          }
        }

        // The column count comes from the first clipboard line only. Lines with other counts are
        // handled per row further down.
        int _cellCount = lineArray[0].Split(new char[] { '\t' }).Length;

        if (_cellCount > colCnt)
        {
          if (showDialog)
          {
            dlgResult = MessageBox.Show(
              String.Format("In der Zwischenablage sind {0} Spalten vorhanden, die Wordtabelle hat aber nur {1} Spalten. Sollen zusätzliche Spalten hinzugefügt werden?"
                , _cellCount, colCnt)
              , "Tabellendaten aus Zwischenablage einfügen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            switch (dlgResult)
            {
              case DialogResult.Yes:
                for (int _setRow = colCnt; _setRow < _cellCount; _setRow++)
                {
                  myTable.Columns.Add();
                }
                colCnt = _cellCount;
                adjustCols = true;
                break;
              case DialogResult.No:
                break;
              default:
                return 0;
            }
          }
        }
        if (_cellCount < colCnt)
        {
          if (showDialog)
          {
            dlgResult = MessageBox.Show(
              String.Format("In der Zwischenablage sind {0} Spalten vorhanden, die Wordtabelle hat aber {1} Spalten. Sollen die überzähligen Spalten der Wordtabelle gelöscht werden?"
                , _cellCount, colCnt)
            , "Tabellendaten aus Zwischenablage einfügen"
            , MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dlgResult == DialogResult.Yes)
            {
              for (int _setRow = colCnt; _setRow > _cellCount; _setRow--)
              {
                myTable.Columns[_setRow].Delete();
              }
              colCnt = _cellCount;
              adjustCols = true;
            }
            else if (dlgResult == DialogResult.No)
            {
              colCnt = _cellCount;
            }
            else
            {
              return 0;
            }
          }
          else
          {
            colCnt = _cellCount;
          }
        }

        // Fill the cells of the Word table with Clipboardvalues.
        int colCntCell;
        int _row;
        for (_row = 1 + rowStart; _row <= rowCnt; _row++)
        {
          colCntCell = myTable.Rows[_row].Cells.Count;
          string[] _rowArray = lineArray[_row - 1 - rowStart].Split(new char[] { '\t' });

          // Writes no more cells than both the clipboard line and this Word row have. A row with
          // merged cells can have fewer cells.
          if (_rowArray.Length < colCntCell)
          {
            colCnt = _rowArray.Length;
          }
          else
          {
            colCnt = colCntCell;
          }

          // Compress the array in case there are to many cells
          if (_rowArray.Length > colCnt) _rowArray.CompressStringArray();

          for (int _col = 1; _col <= colCnt; _col++)
          {
            // A quoted field with line breaks inside has its surrounding quotes removed by cutting
            // one character from each end.
            if (hasLineBreaks && _rowArray[_col - 1].Contains((char)11) && _rowArray[_col - 1][0] == '"')
            {
              _rowArray[_col - 1] = _rowArray[_col - 1].CutLR(1, 1);
            }
            myTable.Cell(_row, _col).Range.Text = _rowArray[_col - 1];
          }
        }
        // Autofit to the window runs only after columns were added or deleted, so the new layout
        // fits the page.
        if (adjustCols) myTable.AutoFitBehavior(WdAutoFitBehavior.wdAutoFitWindow);
        return 1;
      }
      catch (Exception ee)
      {
        // Exceptions are reported and -2 is returned. Rows and columns already added or deleted
        // stay changed.
        EvviMex.WinTools.DisplayErrorMsg(ee, "Info: Ev. hat die Zieltabelle verbundene Zellen, dies wird aber nicht in jedem Fall unterstützt.");
        return -2;
      }
    }

    /// <summary>
    /// Paste data from clipboard to a table.
    /// </summary>
    /// <param name="myTable">The table</param>
    /// <param name="iStartRow"></param>
    /// <param name="iStartCol"></param>
    /// <returns></returns>
    public int PasteFromClipboardSpez(Table myTable, int iStartRow = 1, int iStartCol = 1)
    {
      bool hasLineBreaks = false;

      try
      {
        int rowCnt = myTable.Rows.Count;
        int colCnt = myTable.Columns.Count;
        string strClipboard = Clipboard.GetText();
        if (String.IsNullOrEmpty(strClipboard))
        {
          MessageBox.Show("Es befinden sich keine Daten in der Zwischenablage!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return -1;
        }

        // Check if there is linebreaks in the text. They need to be converted
        // into chr(11).
        if (strClipboard.Contains('\n'))
        {
          strClipboard = strClipboard.Replace("\r\n", "\r");
          strClipboard = strClipboard.Replace('\n', (char)11);
          hasLineBreaks = true;
        }
        if (strClipboard[strClipboard.Length - 1] == 13)
          strClipboard = strClipboard.Substring(0, strClipboard.Length - 1);

        // Bis min -2 in der Zwischenablage
        string[] lineArray = strClipboard.Split(new char[] { '\r' });

        // Start positions are 1-based and must lie inside the table.
        if (iStartRow > rowCnt) throw new ArgumentOutOfRangeException("iStartRow", "Wert ist höher als Zeilen in der Tabelle vorhanden sind.");
        if (iStartCol > colCnt) throw new ArgumentOutOfRangeException("iStartCol", "Wert ist höher als Spalten in der Tabelle vorhanden sind.");

        int RowMax = lineArray.Length;
        int ColMax = lineArray[0].Split(new char[] { '\t' }).Length;

        // The pasted block is cut to the area from the start cell to the table's lower-right edge.
        // Data beyond it is dropped and the table is not resized.
        if (RowMax > rowCnt - iStartRow + 1) RowMax = rowCnt - iStartRow + 1;
        if (ColMax > colCnt - iStartCol + 1) ColMax = colCnt - iStartCol + 1;

        int _iRow = 0;
        for (int _row = iStartRow; _row <= rowCnt; _row++)
        {
          if (_iRow >= RowMax) break;
          int _iCol = 0;
          string[] _rowArray = lineArray[_iRow].Split(new char[] { '\t' });
          for (int _col = iStartCol; _col <= colCnt; _col++)
          {
            // Stops early in rows that have fewer cells because of merging.
            if (_iCol >= ColMax || _col > myTable.Rows[_row].Cells.Count)
              break;
            if (hasLineBreaks && _rowArray[_iCol].Contains((char)11) && _rowArray[_iCol][0] == '"')
            {
              _rowArray[_iCol] = _rowArray[_iCol].CutLR(1, 1);
            }
            myTable.Cell(_row, _col).Range.Text = _rowArray[_iCol];
            _iCol++;
          }
          _iRow++;
        }
      }
      catch (Exception ee)
      {
        EvviMex.WinTools.DisplayErrorMsg(ee, "Info: Ev. hat die Zieltabelle verbundene Zellen, dies wird aber nicht in jedem Fall unterstützt.");
        return -2;
      }
      return 1;
    }

    /// <summary>
    /// Removes the CR from the table cell endings in order to match a certifcate replacement.
    /// </summary>
    /// <param name="myTable"></param>
    public void RemoveCRToFitCC(Table myTable)
    {
      int rowCnt = myTable.Rows.Count;
      int colCnt = myTable.Columns.Count;

      for (int _row = 1; _row <= rowCnt; _row++)
      {
        for (int _col = 1; _col <= colCnt; _col++)
        {
          // Cells that do not exist at this row and column because of merging throw an exception.
          // That exception is ignored and the cell is skipped.
          try
          {
            Range r = myTable.Cell(_row, _col).Range;
            int iStart = r.Start;
            int iEnd = r.End;
            // A cell range ends with the end-of-cell marker. An empty cell has length 1 and is
            // skipped.
            if ((iEnd - iStart) >= 2)
            {
              Range r2 = r.Duplicate;
              // Selects the single character just before the end-of-cell marker. It is deleted
              // only if it is a paragraph mark (13).
              r2.Start = iEnd - 2;
              r2.End = iEnd - 1;
              string buchst = r2.Text;
              if (buchst.Length > 0 && Char.ConvertToUtf32(buchst, 0) == 13)
                r2.Delete();
            }
          }
          catch (Exception)
          {
          }
        }
      }
    }


    /// <summary>
    /// Set the width of the space between the columns.
    /// </summary>
    /// <param name="myTable">The table which has to be changed.</param>
    /// <param name="spaceColCm">The new space between the columns.</param>
    /// <param name="optimize">If true, columns with space left and columns with space right are not set.</param>
    public void SetSpaceBetweenColumns(Table myTable, float spaceColCm, bool optimize = false)
    {
      if (this.HasMergedCells(myTable))
      {
        this.SetSpaceBetweenColumnsEx(myTable, null, spaceColCm);
        return;
      }

      // Half of the gap goes to the right padding of one cell and half to the left padding of the
      // next.
      float newColSize = myTable.Application.CentimetersToPoints(spaceColCm) / 2f;
      Cell myCell;
      int cellCount = myTable.Range.Cells.Count;
      int rowCount = myTable.Range.Rows.Count;
      int colCount = myTable.Range.Columns.Count;
      string newAlign;
      bool isInFirstCol;
      bool isInLastCol;
      int rowCol;

      List<string> alignments = new List<string>(colCount);
      bool SR;
      if (optimize == true)
      {
        // Optimizing reads the alignments from row 1. If row 1 has merged cells, the column
        // indexes no longer match and optimizing is turned off.
        myCell = myTable.Cell(1, 1);
        for (int _col = 0; _col < colCount; _col++)
        {
          if (myCell.ColumnIndex == _col + 1)
          {
            switch (myCell.Range.ParagraphFormat.Alignment)
            {
              case WdParagraphAlignment.wdAlignParagraphCenter:
                newAlign = "C";
                break;
              case WdParagraphAlignment.wdAlignParagraphRight:
                newAlign = "R";
                break;
              default:
                newAlign = "L";
                break;
            }
            alignments.Add(newAlign);
          }
          else
          {
            optimize = false;
          }
          myCell = myCell.Next;
        }
      }
      // Screen updates are paused while many cells change. The old setting is put back only if it
      // was on.
      SR = myTable.Application.ScreenUpdating;
      myTable.Application.ScreenUpdating = false;

      if (optimize == false)
      {
        for (int _cell = 1; _cell <= cellCount; _cell++)
        {
          myCell = myTable.Range.Cells[_cell];

          isInFirstCol = (myCell.ColumnIndex == 1);
          isInLastCol = (myCell.ColumnIndex == colCount);

          if (isInFirstCol)
          {
            myCell.LeftPadding = 0;
          }
          else
          {
            myCell.LeftPadding = newColSize;
          }

          if (isInLastCol)
          {
            myCell.RightPadding = 0;
          }
          else
          {
            myCell.RightPadding = newColSize;
          }
        }
      }
      else
      {
        for (int _cell = 1; _cell <= cellCount; _cell++)
        {
          myCell = myTable.Range.Cells[_cell];

          isInFirstCol = (myCell.ColumnIndex == 1);
          isInLastCol = (myCell.ColumnIndex == colCount);
          rowCol = myCell.ColumnIndex - 1;

          // In optimize mode, padding is added only where a right-aligned column meets a
          // left-aligned one. Other edges keep their padding.
          if (!isInFirstCol && alignments[rowCol - 1] == "R" && alignments[rowCol] == "L")
          {
            myCell.LeftPadding = newColSize;
          }

          if (!isInLastCol && alignments[rowCol + 1] == "L" && alignments[rowCol] == "R")
          {
            myCell.RightPadding = newColSize;
          }
        }
      }

      if (SR) myTable.Application.ScreenUpdating = SR;
    }

    /// <summary>
    /// Set the width of the space between the columns. This extended version must be used with tables which have merged cells.
    /// </summary>
    /// <param name="myTable">The table which has to be changed.</param>
    /// <param name="myCustomTable">The CustomTable (will be recalculated if not used)</param>
    /// <param name="spaceColCm">The new space between the columns.</param>
    public void SetSpaceBetweenColumnsEx(Table myTable, CustomTable myCustomTable, float spaceColCm)
    {
      if (myCustomTable == null) myCustomTable = this.GetTableMergeInfos(myTable);
      int colCnt = myCustomTable.columnCount;

      float newColSize = WordBase.CentimetersToPoints(spaceColCm) / 2f;

      // Outer edges get zero padding and every inner edge gets half the gap. Whether a cell is on
      // the last edge is judged by its grid end column, so merged cells are handled correctly.
      for (int i = 0; i < myCustomTable.cells.Count; i++)
      {
        if (myCustomTable.cells[i].cellColumn == 1)
        {
          myTable.Cell(
            myCustomTable.cells[i].cellRow
            , myCustomTable.cells[i].cellColumn).LeftPadding = 0;
          if (myCustomTable.cells[i].cellOriginalColumn + myCustomTable.cells[i].cellColumnSpan - 1 == colCnt)
          {
            myTable.Cell(
              myCustomTable.cells[i].cellRow
              , myCustomTable.cells[i].cellColumn).RightPadding = 0;
          }
          else
          {
            myTable.Cell(
              myCustomTable.cells[i].cellRow
              , myCustomTable.cells[i].cellColumn).RightPadding = newColSize;
          }
        }
        else
        {
          myTable.Cell(
            myCustomTable.cells[i].cellRow
            , myCustomTable.cells[i].cellColumn).LeftPadding = newColSize;
          if (myCustomTable.cells[i].cellOriginalColumn + myCustomTable.cells[i].cellColumnSpan - 1 == colCnt)
          {
            myTable.Cell(
              myCustomTable.cells[i].cellRow
              , myCustomTable.cells[i].cellColumn).RightPadding = 0;
          }
          else
          {
            myTable.Cell(
              myCustomTable.cells[i].cellRow
              , myCustomTable.cells[i].cellColumn).RightPadding = newColSize;
          }
        }
      }
    }

    /// <summary>
    /// Set the width of the space between the columns.
    /// </summary>
    /// <param name="myTable">The table which has to be changed.</param>
    /// <param name="spaceColCm">The new space between the columns.</param>
    public void SetSpaceBetweenColumnsOld(Table myTable, float spaceColCm)
    {
      float newColSize = WordBase.CentimetersToPoints(spaceColCm) / 2f;

      {
        Cell myCell;
        int cellCount = myTable.Range.Cells.Count;
        bool isInLastCol;
        for (int _cell = 1; _cell <= cellCount; _cell++)
        {
          myCell = myTable.Range.Cells[_cell];

          bool isInFirstCol = myCell.ColumnIndex == 1;
          if (_cell == cellCount) // after last cell must be LastColumn
          {
            isInLastCol = true;
          }
          else
          {
            // Without grid information, a cell is treated as the last in its row when the next
            // cell starts a new row.
            isInLastCol = (myCell.Next.RowIndex > myCell.RowIndex);
          }

          if (isInFirstCol)
          {
            myCell.LeftPadding = 0;
          }
          else
          {
            myCell.LeftPadding = newColSize;
          }

          if (isInLastCol)
          {
            myCell.RightPadding = 0;
          }
          else
          {
            myCell.RightPadding = newColSize;
          }
        }
      }
    }

    /// <summary>
    /// Retrieves the current width of the gap between columns from the specified table. If there is no table column width (left/right padding of table) set in Word, the function returns 0.0 cm.
    /// </summary>
    /// <param name="myTable">The table to modify.</param>
    /// <returns>Current left/right padding of all cells in the table (without the left-most and right-most column).</returns>
    public float GetSpaceBetweenColumnsCM(Table myTable)
    {
      // Reads only cell (1,2). The result is correct only if all inner paddings are equal.
      if (myTable.Columns.Count > 1)
        return WordBase.PointsToCentimeters(myTable.Cell(1, 2).LeftPadding * 2f);
      else
        return 0f;
    }

    /// <summary>
    /// Corrects minus signs not set correctly.
    /// !! Veraltet. Neu kann die Funktion FormatAsELLELIANumbers verwendet werden.!!
    /// </summary>
    /// <param name="myTable">The table to brush.</param>
    /// <returns>Number of modifications made. If an error occured this number is negative.</returns>
    [Obsolete("Neu kann die Funktion FormatAsELLELIANumbers verwendet werden.")]
    public int KorrectMinusSign(Table myTable)
    {
      Cell myCell;
      int counter = 0;
      try
      {
        int cellCount = myTable.Range.Cells.Count;
        string cellValue;
        for (int _cell = 1; _cell <= cellCount; _cell++)
        {
          myCell = myTable.Range.Cells[_cell];
          cellValue = myCell.Range.Text;

          // Only cells that start with a hyphen followed by a digit are changed. The minimum
          // length of 4 includes the two characters of the cell end.
          if (cellValue.Length >= 4 && cellValue[0] == '-' && cellValue[1] >= '0' && cellValue[1] <= '9')
          {
            // The hyphen is replaced by an en dash, and the two trailing end-of-cell characters
            // are cut before the text is written back.
            myCell.Range.Text = "–" + cellValue.Substring(1, cellValue.Length - 3);
            counter++;
          }
        }
      }
      catch (Exception ee)
      {
        WinTools.DisplayErrorMsg(ee);
        counter = -1;
      }
      return counter;
    }


    private string LookLikeNumber(string s, string oldSign, string newSign)
    {
      // The first character is ignored and the old sign is removed before the numeric test. If the
      // rest is not a number, an empty string is returned.
      if (StringTools.IsNumeric(s.Substring(1).Replace(oldSign, string.Empty)))
        return s.Replace(oldSign, newSign);
      else
        return string.Empty;
    }

    /// <summary>
    /// Merge some cells. Vertical and horizontal. Cell A1 to A2 2 x 2 cells => "A1:B2"
    /// </summary>
    /// <param name="myTable"></param>
    /// <param name="mergeCells"></param>
    /// <param name="delimiter"></param>
    public void MergeThisCellsH(Table myTable, string mergeCells, string delimiter = ";")
    {
      try
      {
        if (string.IsNullOrEmpty(mergeCells)) return;
        int newRow; int newCol;
        int newRow2; int newCol2;
        bool found1;
        bool found2;
        List<string> allMerges = mergeCells.StringToStringList(delimiter, StringSplitOptions.RemoveEmptyEntries, true);
        // Reverse the list because from bottom to upper must be merged
        allMerges.Sort(StringComparer.CurrentCultureIgnoreCase);
        allMerges.Reverse();
        List<string> one2OneL = null;

        for (int i = 0; i < allMerges.Count; i++)
        {
          one2OneL = allMerges[i].StringToStringList(":",StringSplitOptions.None);
          if (one2OneL.Count == 2)
          {
            // Merge this cells
            found1 = ExtractRowAndColumn(one2OneL[0], out newRow, out newCol);
            found2 = ExtractRowAndColumn(one2OneL[1], out newRow2, out newCol2);
            if (found1 && found2)
            {
              // Only the end corner is checked against the table size. The start corner is assumed
              // to lie before it.
              if (newRow2 <= myTable.Rows.Count && newCol2 <= myTable.Columns.Count)
              {
                // Merging can change the alignment of the surviving cell. The first cell's
                // alignment is read here and applied again after the merge.
                WdParagraphAlignment par = myTable.Cell(newRow, newCol).Range.Paragraphs[1].Alignment;
                myTable.Cell(newRow, newCol).Merge(myTable.Cell(newRow2, newCol2));
                // Set paragraph of first cell
                myTable.Cell(newRow, newCol).Range.ParagraphFormat.Alignment = par;
              }
            }
          }
        }
      }
      catch (Exception ee)
      {
        WinTools.DisplayErrorMsg(ee);
      }
    }

    /// <summary>
    /// Undo all MergeCells in the specified table.
    /// </summary>
    /// <param name="myTable">Table to work with.</param>
    public void UnMergeAll(Table myTable)
    {
      // Splits every cell into the full row by column grid. The final true merges the split cells
      // back into whole rows and columns.
      myTable.Range.Cells.Split(myTable.Range.Rows.Count, myTable.Range.Columns.Count, true);
    }

    /// <summary>
    /// Extracts the Row and Column from an WDColToChar (e.g. row 7, Col 1 = A7, row 23, col 2 = B23)
    /// </summary>
    /// <param name="address">Adress-Value, e.g. A7</param>
    /// <param name="row">Row out</param>
    /// <param name="col">Col out</param>
    /// <returns>Found</returns>
    private bool ExtractRowAndColumn(string address, out int row, out int col)
    {
      // Splits an address such as "B23" into row 23 and the letters "B". Both parts must come out
      // positive for the address to count as found.
      row = StringTools.GetNumbersFromRight(address).ToInt();
      string column = StringTools.NoNumbers(address);
      col = this.CharToColumn(column);
      return (row > 0 && col > 0);
    }

    /// <summary>
    /// Umwandlung WD Columnentext in Columnzahl.
    /// </summary>
    /// <param name="column">The character</param>
    /// <returns>The column.</returns>
    private int CharToColumn(string column)
    {
      // Reverse of ColumnToChar. 64 is one below 'A', so 'A' counts as 1. "AB" gives 1*26 + 2 =
      // 28.
      int multiple = 1;
      int colMax = 0;
      column = column.ToUpper();
      for (int _charcount = column.Length - 1; _charcount >= 0; _charcount--)
      {
        colMax = colMax + ((Convert.ToInt32(column[_charcount])) - 64) * multiple;
        multiple = multiple * 26;
      }
      return colMax;
    }

    /// <summary>
    /// Convert a column number to WD col char.
    /// </summary>
    /// <param name="colNr">column number.</param>
    /// <returns>Column as string.</returns>
    public static string ColumnToChar(int colNr)
    {
      // Base-26 with no zero digit. A remainder of 0 means "Z", so 26 is taken off before
      // dividing. Examples: 26 → "Z", 27 → "AA", 52 → "AZ".
      string result = string.Empty;
      do
      {
        if (colNr % 26 > 0)
        {
          result = Convert.ToChar(64 + colNr % 26).ToString() + result;
        }
        else
        {
          result = "Z" + result;
          colNr = colNr - 26;
        }
        colNr = colNr / 26;
      } while (colNr != 0);

      return result;
    }


    /// <summary>
    /// Retrieves the first cell of the specified rownumber OR the next row after this rownumber if not found. The Cell may not be a merged cell (no merged cell returned).
    /// </summary>
    /// <param name="myCustomTable">The custom table</param>
    /// <param name="rowNr">The row to search the cell</param>
    /// <returns>The first not merged cell found in this row. Null if not found</returns>
    private CustomCell GetFirstCellInRow(CustomTable myCustomTable, int rowNr)
    {
      for (int i = 0; i < myCustomTable.cells.Count; i++)
      {
        if (myCustomTable.cells[i].cellRow >= rowNr && myCustomTable.cells[i].cellRowSpan <= 1 && myCustomTable.cells[i].cellColumnSpan <= 1)
        {
          return myCustomTable.cells[i];
        }
      }
      return null;
    }


    /// <summary>
    /// Generates a table to help the index for merged cells.
    /// </summary>
    /// <param name="myTable">The custom table</param>
    /// <returns>Help table</returns>
    private int[,] BuildTableHelpArray(CustomTable myTable)
    {
      int[,] tabArray = new int[myTable.rowCount + 1, myTable.columnCount + 1];
      int rowStart = 1;
      int colStart = 1;
      int cellNumber = 1;
      int colSpan;
      int rowSpan;
      string targetAddress = string.Empty;
      string mergeColl = string.Empty;

      for (int _cell = 0; _cell < myTable.cells.Count; _cell++)
      {
        if (myTable.cells[_cell].cellRow > rowStart)
        {
          colStart = 1;
          rowStart = myTable.cells[_cell].cellRow;
        }

        // Moves past slots already taken by a vertical merge from a row above. For example, a 2x2
        // cell at A1 fills [1,1],[1,2],[2,1],[2,2], so the first cell listed in row 2 lands in
        // grid column 3.
        while (tabArray[rowStart, colStart] != 0)
        {
          colStart++;
          // Wraps to the next row when the current row is fully covered. This relies on the cells
          // being listed in row order.
          if (colStart > myTable.columnCount)
          {
            colStart = 1;
            rowStart++;
          }
        }

        if (myTable.cells[_cell].cellRowSpan > 1 || myTable.cells[_cell].cellColumnSpan > 1)
        {
          myTable.cells[_cell].cellOriginalColumn = colStart;
          colSpan = myTable.cells[_cell].cellColumnSpan;
          rowSpan = myTable.cells[_cell].cellRowSpan;
          // Address in the form MergeThisCellsH expects. A cell at column 1, row 1 with column
          // span 2 and row span 2 gives "A1:B2".
          targetAddress = ColumnToChar(colStart) + rowStart.ToString() + ":" + ColumnToChar(colStart + colSpan - 1) + (rowStart + rowSpan - 1).ToString();
          if (mergeColl.Length > 0) mergeColl += ";";
          mergeColl += targetAddress;
          for (int _count1 = 0; _count1 < colSpan; _count1++)
          {
            for (int _count2 = 0; _count2 < rowSpan; _count2++)
            {
              tabArray[rowStart + _count2, colStart + _count1] = cellNumber;
            }
          }
          colStart = colStart + colSpan;
          cellNumber++;
        }
        else
        {
          myTable.cells[_cell].cellOriginalColumn = colStart;
          // Plain cells are not marked as occupied. Only merged areas block slots for the cells
          // that follow.
          tabArray[rowStart, colStart] = 0;
          colStart++;
        }
      }
      // Semicolon-separated list of every merged area, for example "A1:B2;C3:C4".
      myTable.MergeString = mergeColl;

      myTable.TableHelpArray = tabArray;
      return tabArray;
    }
  } // Cls
} // NspRep
