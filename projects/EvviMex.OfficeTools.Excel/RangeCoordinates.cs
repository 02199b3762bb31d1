/*
 * Holds a rectangular worksheet area as four inclusive, 1-based bounds: top and bottom row, left
 * and right column. It can be built from an interop Range, from explicit numbers or from an
 * A1-style address string. Column letters are converted through ExcelBase.CharToColumn and
 * ColumnToChar, so the letter properties and ToString work off the same numeric fields.
 * Containment and intersection compare the four bounds directly, and ToString turns them back into
 * an A1 address.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace EvviMex.OfficeTools.Excel
{
  public class RangeCoordinates
  {
    public int TopRow;
    public int BottomRow;
    public int LeftCol;
    public int RightCol;

    public RangeCoordinates(Microsoft.Office.Interop.Excel.Range myRange)
    {
      this.TopRow = myRange.Row;
      this.LeftCol = myRange.Column;
      // Reads the far corner by indexing the last row and the last column of the range; for B2:D5
      // this gives BottomRow 5 and RightCol 4.
      this.BottomRow = (myRange.Rows[myRange.Rows.Count, Type.Missing] as Microsoft.Office.Interop.Excel.Range).Row;
      this.RightCol = (myRange.Columns[myRange.Columns.Count, Type.Missing] as Microsoft.Office.Interop.Excel.Range).Column;
    }

    /// <summary>
    /// The argument order is left, top, bottom, right, which differs from the field order, and the
    /// bounds are stored unchecked.
    /// </summary>
    public RangeCoordinates(int left, int top, int bottom, int right)
    {
      this.TopRow = top;
      this.LeftCol = left;
      this.BottomRow = bottom;
      this.RightCol = right;
    }

    /// <summary>
    /// Accepts forms such as "=Sheet1!$B$2:$D$5": dollar signs, a leading '=' and everything up to
    /// '!' are removed, then the text before and after ':' become the start and end cells, or both
    /// are the same cell when there is no colon.
    /// </summary>
    public RangeCoordinates(string address)
    {
      address = address.Replace("$", "");
      if (address[0] == '=')
        address = address.Substring(1);
      int sheetSeparator = address.IndexOf('!');
      if (sheetSeparator >= 0)
        address = address.Substring(sheetSeparator + 1);
      int index = address.IndexOf(':');
      string startCell;
      string endCell;
      if (index > 0)
      {
        startCell = address.Substring(0, index);
        endCell = address.Substring(index + 1);
      }
      else
      {
        startCell = address;
        endCell = address;
      }
      // The defaults 1 and 1048576 passed here are the first and last worksheet rows, and the
      // empty-letter fallbacks "A" and "XFD" are the first and last columns, so an address such as
      // "B:D" or "3:5" is read as full columns or full rows.
      this.TopRow = DVConvert.ToInt(StringTools.OnlyNumbers(startCell), 1);
      string leftLetters = StringTools.NoNumbers(startCell);
      if (leftLetters == string.Empty)
        leftLetters = "A";
      this.LeftCol = ExcelBase.CharToColumn(leftLetters);
      this.BottomRow = DVConvert.ToInt(StringTools.OnlyNumbers(endCell), 1048576);
      string rightLetters = StringTools.NoNumbers(endCell);
      if (rightLetters == string.Empty)
        rightLetters = "XFD";
      this.RightCol = ExcelBase.CharToColumn(rightLetters);
    }

    /// <summary>
    /// Setting "C" stores 3 in LeftCol; reading converts back through ColumnToChar.
    /// </summary>
    public string LeftColLetter
    {
      get
      {
        return ExcelBase.ColumnToChar(this.LeftCol);
      }
      set
      {
        this.LeftCol = ExcelBase.CharToColumn(value);
      }
    }

    public string RightColLetter
    {
      get
      {
        return ExcelBase.ColumnToChar(this.RightCol);
      }
      set
      {
        this.RightCol = ExcelBase.CharToColumn(value);
      }
    }

    public bool IsChildRange(RangeCoordinates parentCoordinates)
    {
      // True only when each bound lies within the parent's inclusive bounds, so an identical range
      // counts as a child.
      if (this.TopRow < parentCoordinates.TopRow || this.BottomRow > parentCoordinates.BottomRow || (this.LeftCol < parentCoordinates.LeftCol || this.RightCol > parentCoordinates.RightCol))
        return false;
      return true;
    }

    public bool IsChildRange(Microsoft.Office.Interop.Excel.Range parentRange)
    {
      // The parent's last row is its start row plus its row count minus one: a range starting at
      // row 3 with 4 rows ends at row 6, and columns are handled the same way.
      if (this.TopRow < parentRange.Row || this.BottomRow > parentRange.Rows.Count + parentRange.Row - 1 || (this.LeftCol < parentRange.Column || this.RightCol > parentRange.Columns.Count + parentRange.Column - 1))
        return false;
      return true;
    }

    /// <summary>
    /// Takes the larger top and left bounds and the smaller bottom and right bounds, and returns
    /// null when the ranges share no row or no column. For example, B2:D5 with C4:F9 gives top 4,
    /// bottom 5, left 3 and right 4, which is C4:D5.
    /// </summary>
    public RangeCoordinates Intersect(RangeCoordinates coor)
    {
      // These placeholder bounds are all overwritten below before the result is returned.
      RangeCoordinates rangeCoordinates = new RangeCoordinates(1, 1, 1, 1);
      if (this.TopRow > coor.TopRow)
      {
        rangeCoordinates.TopRow = this.TopRow;
        if (coor.BottomRow < this.TopRow)
          return null;
      }
      else
      {
        rangeCoordinates.TopRow = coor.TopRow;
        if (coor.TopRow > this.BottomRow)
          return null;
      }
      rangeCoordinates.BottomRow = coor.BottomRow >= this.BottomRow ? this.BottomRow : coor.BottomRow;
      if (this.LeftCol < coor.LeftCol)
      {
        rangeCoordinates.LeftCol = coor.LeftCol;
        if (this.RightCol < coor.LeftCol)
          return null;
      }
      else
      {
        rangeCoordinates.LeftCol = this.LeftCol;
        if (this.LeftCol > coor.RightCol)
          return null;
      }
      rangeCoordinates.RightCol = coor.RightCol >= this.RightCol ? this.RightCol : coor.RightCol;
      return rangeCoordinates;
    }

    public override string ToString()
    {
      return this.ToString(false);
    }

    /// <summary>
    /// A single cell prints as one reference, and anything else prints as "start:end". With
    /// absolut, '$' precedes each column and each row, so rows 2 to 5 and columns 2 to 4 give
    /// "$B$2:$D$5".
    /// </summary>
    public string ToString(bool absolut = false)
    {
      string str = "";
      if (absolut)
        str = "$";
      if (this.TopRow == this.BottomRow && this.LeftCol == this.RightCol)
        return str + ExcelBase.ColumnToChar(this.LeftCol) + str + this.TopRow.ToString();
      return str + ExcelBase.ColumnToChar(this.LeftCol) + str + this.TopRow.ToString() + ":" + str + ExcelBase.ColumnToChar(this.RightCol) + str + this.BottomRow.ToString();
    }
  }
}
