// Stand-in for Excel's interop library (Microsoft.Office.Interop.Excel): Range, the cells of an in-memory worksheet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Gives a range for one or two arguments, as Excel's parameterized properties (Range[...], Offset[...], Resize[...]) do.</summary>
    public sealed class RangeAccessor
    {
        readonly Func<object, object, Range> _get;
        internal RangeAccessor(Func<object, object, Range> get) { _get = get; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Range this[object Cell1, object Cell2 = null] => _get(Cell1, Cell2);
    }

    /// <summary>Range.Address[...]: the range's address text.</summary>
    public sealed class AddressAccessor
    {
        readonly Range _r;
        internal AddressAccessor(Range r) { _r = r; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public string this[object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null]
            => _r.get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);
    }

    /// <summary>Range.End[direction].</summary>
    public sealed class EndAccessor
    {
        readonly Range _r;
        internal EndAccessor(Range r) { _r = r; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Range this[XlDirection Direction] => _r.get_End(Direction);
    }

    /// <summary>Holds Range.Range[...] (a C# class cannot have a member named like itself).</summary>
    public abstract class RangeBase
    {
        public RangeAccessor Range => new RangeAccessor(((Range)this).get_Range);
    }

    /// <summary>One or more rectangles of cells on a worksheet; as cells, rows (Rows, EntireRow) or columns.</summary>
    public class Range : RangeBase, IEnumerable, IProps
    {
        internal readonly Worksheet Sheet;
        internal readonly Area[] A;
        /// <summary>0: cells, 1: rows, 2: columns (what Count, Item and the enumerator walk).</summary>
        internal readonly int Mode;

        internal Range(Worksheet sheet, IEnumerable<Area> areas, int mode = 0)
        {
            Sheet = sheet;
            A = areas.ToArray();
            Mode = mode;
        }

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2, int mode = 0) : this(sheet, new[] { new Area(r1, c1, r2, c2) }, mode) { }

        Area First => A[0];
        internal IEnumerable<(int r, int c)> CellPositions => A.SelectMany(a => Enumerable.Range(a.R1, a.Rows).SelectMany(r => Enumerable.Range(a.C1, a.Cols).Select(c => (r, c))));

        /// <summary>The existing cells of the range (what was written or formatted), without walking empty space.</summary>
        internal IEnumerable<(int r, int c, Cell cell)> UsedCells
        {
            get
            {
                long n = A.Sum(a => (long)a.Rows * a.Cols);
                if (n <= Sheet.CellMap.Count)
                    return CellPositions.Select(p => (p.r, p.c, Sheet.CellAt(p.r, p.c, false))).Where(x => x.Item3 != null).ToList();
                return Sheet.CellMap.Where(kv => A.Any(a => a.Contains(kv.Value.Row, kv.Value.Col))).OrderBy(kv => kv.Key)
                    .Select(kv => (kv.Value.Row, kv.Value.Col, kv.Value)).ToList();
            }
        }

        #region Parents
        public Application Application => Sheet.Application;
        public dynamic Parent => Sheet;
        public Worksheet Worksheet => Sheet;
        #endregion

        #region Geometry
        public int Row => First.R1;
        public int Column => First.C1;
        /// <summary>
        /// Past int.MaxValue cells, cell mode returns int.MaxValue here, unlike Excel, whose Count
        /// fails with an overflow on such ranges (a whole sheet, say) and leaves the size to
        /// CountLarge.
        /// </summary>
        public int Count => Mode == 1 ? A.Sum(a => a.Rows) : Mode == 2 ? A.Sum(a => a.Cols) : (int)Math.Min(int.MaxValue, CountLarge);
        public long CountLarge => A.Sum(a => (long)a.Rows * a.Cols);
        public Range Cells => new Range(Sheet, A, 0);
        public Range Rows => new Range(Sheet, A, 1);
        public Range Columns => new Range(Sheet, A, 2);
        public Range EntireRow => new Range(Sheet, A.Select(a => new Area(a.R1, 1, a.R2, Xl.MaxCol)), 1);
        public Range EntireColumn => new Range(Sheet, A.Select(a => new Area(1, a.C1, Xl.MaxRow, a.C2)), 2);
        public Areas Areas => new Areas(this);
        public Range CurrentRegion => Sheet.RegionAround(First);
        public Range MergeArea => Sheet.MergeOf(First.R1, First.C1) is Area m ? new Range(Sheet, new[] { m }) : new Range(Sheet, First.R1, First.C1, First.R1, First.C1);

        /// <summary>Item(row, column) relative to the range's first cell; with one index the n-th cell, row or column.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Range this[object RowIndex, object ColumnIndex = null] => get_Item(RowIndex, ColumnIndex);

        public Range get_Item(object RowIndex, object ColumnIndex = null)
        {
            var a = First;
            if (RowIndex is string s)
            {
                var r = Sheet.Resolve(s);
                return Mode == 2 && Xl.Missing(ColumnIndex) ? new Range(r.Sheet, r.A, 2) : Mode == 1 ? new Range(r.Sheet, r.A, 1) : r;
            }
            int i = Convert.ToInt32(RowIndex);
            if (!Xl.Missing(ColumnIndex))
            {
                int j = ColumnIndex is string cs ? Xl.ColNumber(cs) : Convert.ToInt32(ColumnIndex);
                return new Range(Sheet, a.R1 + i - 1, a.C1 + j - 1, a.R1 + i - 1, a.C1 + j - 1);
            }
            if (Mode == 1) return new Range(Sheet, a.R1 + i - 1, a.C1, a.R1 + i - 1, a.C2, 1);
            if (Mode == 2) return new Range(Sheet, a.R1, a.C1 + i - 1, a.R2, a.C1 + i - 1, 2);
            int row = (i - 1) / a.Cols, col = (i - 1) % a.Cols;
            return new Range(Sheet, a.R1 + row, a.C1 + col, a.R1 + row, a.C1 + col);
        }

        public RangeAccessor Item => new RangeAccessor(get_Item);
        public RangeAccessor Offset => new RangeAccessor(get_Offset);
        public RangeAccessor Resize => new RangeAccessor(get_Resize);
        public EndAccessor End => new EndAccessor(this);
        public AddressAccessor Address => new AddressAccessor(this);

        public Range get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int dr = Xl.Or(RowOffset, 0), dc = Xl.Or(ColumnOffset, 0);
            return new Range(Sheet, A.Select(a => new Area(a.R1 + dr, a.C1 + dc, a.R2 + dr, a.C2 + dc)), Mode);
        }

        public Range get_Resize(object RowSize = null, object ColumnSize = null)
        {
            var a = First;
            return new Range(Sheet, a.R1, a.C1, a.R1 + Xl.Or(RowSize, a.Rows) - 1, a.C1 + Xl.Or(ColumnSize, a.Cols) - 1, Mode);
        }

        /// <summary>A range relative to this range's first cell ("A1" is the first cell).</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range Rel(object c)
            {
                var r = c as Range ?? Sheet.Resolve(c.ToString());
                return r.Sheet == Sheet && !(c is Range) ? r.get_Offset(Row - 1, Column - 1) : r;
            }
            var r1 = Rel(Cell1);
            return Xl.Missing(Cell2) ? r1 : Sheet.Bounding(r1, Rel(Cell2));
        }

        public Range get_End(XlDirection Direction)
        {
            int r = First.R1, c = First.C1;
            int dr = Direction == XlDirection.xlUp ? -1 : Direction == XlDirection.xlDown ? 1 : 0;
            int dc = Direction == XlDirection.xlToLeft ? -1 : Direction == XlDirection.xlToRight ? 1 : 0;
            bool Inside(int rr, int cc) => rr >= 1 && rr <= Xl.MaxRow && cc >= 1 && cc <= Xl.MaxCol;
            bool Filled(int rr, int cc) => Sheet.CellAt(rr, cc, false)?.Value != null || Sheet.CellAt(rr, cc, false)?.Formula != null;
            if (Filled(r, c) && Inside(r + dr, c + dc) && Filled(r + dr, c + dc))
                while (Inside(r + dr, c + dc) && Filled(r + dr, c + dc)) { r += dr; c += dc; }
            else
            {
                do { r += dr; c += dc; } while (Inside(r + dr, c + dc) && !Filled(r, c));
                if (!Inside(r, c)) { r -= dr; c -= dc; }
            }
            return new Range(Sheet, r, c, r, c);
        }

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            bool ra = Xl.Or(RowAbsolute, true), ca = Xl.Or(ColumnAbsolute, true);
            var rel = RelativeTo as Range;
            string text = string.Join(",", A.Select(a => ReferenceStyle == XlReferenceStyle.xlR1C1
                ? Xl.AreaAddressR1C1(a, ra, ca, rel?.Row ?? 1, rel?.Column ?? 1) : Xl.AreaAddress(a, ra, ca)));
            if (!Xl.Or(External, false)) return text;
            string book = "[" + Sheet.Book.Name + "]" + Sheet.Name;
            return (System.Text.RegularExpressions.Regex.IsMatch(book, @"^[\w\[\].]+$") ? book : "'" + book.Replace("'", "''") + "'") + "!" + text;
        }

        public dynamic Width => Enumerable.Range(First.C1, First.Cols).Sum(c => Sheet.ColumnPoints(c));
        public dynamic Height => Enumerable.Range(First.R1, First.Rows).Sum(r => Sheet.RowPoints(r));
        public dynamic Left => Enumerable.Range(1, First.C1 - 1).Sum(c => Sheet.ColumnPoints(c));
        public dynamic Top => Sheet.RowsTop(First.R1);
        #endregion

        #region Values
        /// <summary>One value for a single cell; a 1-based object[,] for more.</summary>
        object Read(Func<int, int, object> cell)
        {
            var a = First;
            if (a.Rows == 1 && a.Cols == 1) return cell(a.R1, a.C1);
            var arr = (object[,])Array.CreateInstance(typeof(object), new[] { a.Rows, a.Cols }, new[] { 1, 1 });
            for (int r = 0; r < a.Rows; r++)
                for (int c = 0; c < a.Cols; c++) arr[r + 1, c + 1] = cell(a.R1 + r, a.C1 + c);
            return arr;
        }

        /// <summary>Writes a value to every cell, or an array cell by cell from the first cell.</summary>
        void Write(object value, Action<int, int, object> cell)
        {
            if (value is Array arr && arr.Rank <= 2)
            {
                var a = First;
                int rows = arr.Rank == 2 ? arr.GetLength(0) : 1, cols = arr.GetLength(arr.Rank - 1);
                for (int r = 0; r < Math.Min(rows, a.Rows); r++)
                    for (int c = 0; c < Math.Min(cols, a.Cols); c++)
                        cell(a.R1 + r, a.C1 + c, arr.Rank == 2 ? arr.GetValue(arr.GetLowerBound(0) + r, arr.GetLowerBound(1) + c) : arr.GetValue(arr.GetLowerBound(0) + c));
            }
            else if (value == null || value is System.Reflection.Missing)
                foreach (var x in UsedCells) cell(x.r, x.c, null);
            else
                foreach (var p in CellPositions) cell(p.r, p.c, value);
        }

        public dynamic Value2 { get => Read((r, c) => Calc.Value(Sheet, r, c)); set => Write((object)value, (r, c, v) => Sheet.SetValue(r, c, v, CultureInfo.CurrentCulture)); }

        public dynamic Value { get => get_Value(); set => set_Value(null, value); }

        public dynamic get_Value(object RangeValueDataType = null) => Read((r, c) =>
        {
            var v = Calc.Value(Sheet, r, c);
            // RangeValueDataType is ignored here. Only date formats change the result: a
            // currency-formatted cell still comes back as a double, unlike Excel, which gives a
            // decimal for it. DateTime.FromOADate also reads serials below 61 one day off from
            // Excel, whose calendar counts 29 February 1900.
            return v is double d && Xl.IsDateFormat(Sheet.Prop(r, c, "NumberFormat", "General") as string) && d > -657435 && d < 2958466 ? DateTime.FromOADate(d) : v;
        });

        public void set_Value(object RangeValueDataType, object value) => Value2 = value;

        /// <summary>A1 formulas; one written to several cells is moved along for each cell, as relative references are.</summary>
        public dynamic Formula
        {
            get => Read((r, c) => Sheet.FormulaText(r, c, CultureInfo.InvariantCulture));
            set => Write((object)value, (r, c, v) => Sheet.SetValue(r, c, v is string s && !(value is Array) ? Xl.R1C1ToA1(Xl.A1ToR1C1(s, Row, Column), r, c) : v, CultureInfo.InvariantCulture));
        }

        public dynamic FormulaR1C1
        {
            get => Read((r, c) => Xl.A1ToR1C1(Sheet.FormulaText(r, c, CultureInfo.InvariantCulture), r, c));
            set => Write((object)value, (r, c, v) => Sheet.SetValue(r, c, v is string s ? Xl.R1C1ToA1(s, r, c) : v, CultureInfo.InvariantCulture));
        }

        public dynamic FormulaLocal { get => Read((r, c) => Sheet.FormulaText(r, c, CultureInfo.CurrentCulture)); set => Value2 = value; }
        public dynamic HasFormula => UsedCells.Any(x => x.cell.Formula != null);
        /// <summary>
        /// Only the first cell is read here. Excel gives null when the range's cells show different
        /// text, and #### when a number does not fit the column width; neither happens in this
        /// stub.
        /// </summary>
        public dynamic Text => Sheet.CellAt(Row, Column, false) == null ? "" : Calc.Text(Sheet, Row, Column, Sheet.Prop(Row, Column, "NumberFormat", "General") as string);

        public dynamic Clear() { ClearContents(); ClearFormats(); ClearComments(); return true; }

        public dynamic ClearContents() { Value2 = null; foreach (var x in UsedCells) x.cell.Formula = null; return true; }

        public dynamic ClearFormats()
        {
            foreach (var x in UsedCells) x.cell.P.Clear();
            foreach (var a in A)
            {
                if (a.WholeRows) for (int r = a.R1; r <= a.R2; r++) Sheet.RowP.Remove(r);
                if (a.WholeCols) for (int c = a.C1; c <= a.C2; c++) Sheet.ColP.Remove(c);
            }
            return true;
        }

        public void ClearComments() { foreach (var p in Sheet.CommentMap.Keys.ToList()) if (A.Any(a => a.Contains((int)(p >> 16), (int)(p & 0xFFFF)))) Sheet.CommentMap.Remove(p); }
        #endregion

        #region Formats
        object IProps.Get(string key, object def) => Sheet.Prop(Row, Column, key, def);
        void IProps.Set(string key, object value) => Sheet.SetProp(A, key, value);

        /// <summary>
        /// Like the other format getters below, this reads only the first cell. Excel returns null
        /// when the cells of the range hold different values.
        /// </summary>
        public dynamic NumberFormat { get => Sheet.Prop(Row, Column, "NumberFormat", "General"); set => Sheet.SetProp(A, "NumberFormat", value?.ToString()); }
        public Interior Interior => new Interior(this, "Interior.");
        public Font Font => new Font(this, "Font.");
        public Borders Borders => new Borders(this);
        public Validation Validation => new Validation(this);
        public dynamic HorizontalAlignment { get => Sheet.Prop(Row, Column, "HorizontalAlignment", (int)XlHAlign.xlHAlignGeneral); set => Sheet.SetProp(A, "HorizontalAlignment", Convert.ToInt32(value)); }
        public dynamic VerticalAlignment { get => Sheet.Prop(Row, Column, "VerticalAlignment", (int)XlVAlign.xlVAlignBottom); set => Sheet.SetProp(A, "VerticalAlignment", Convert.ToInt32(value)); }
        public dynamic WrapText { get => Sheet.Prop(Row, Column, "WrapText", false); set => Sheet.SetProp(A, "WrapText", (bool)value); }
        public dynamic ShrinkToFit { get => Sheet.Prop(Row, Column, "ShrinkToFit", false); set => Sheet.SetProp(A, "ShrinkToFit", (bool)value); }
        public dynamic Locked { get => Sheet.Prop(Row, Column, "Locked", true); set => Sheet.SetProp(A, "Locked", (bool)value); }
        public dynamic Style { get => Sheet.Book.Styles[Sheet.Prop(Row, Column, "Style", "Normal")]; set => Sheet.SetProp(A, "Style", value is Style st ? st.Name : value?.ToString()); }

        public FormatConditions FormatConditions => new FormatConditions(this);
        public Errors Errors => new Errors(this);

        /// <summary>Draws the outer edges of the range.</summary>
        public dynamic BorderAround2(object LineStyle = null, XlBorderWeight Weight = XlBorderWeight.xlThin, XlColorIndex ColorIndex = XlColorIndex.xlColorIndexAutomatic, object Color = null, object ThemeColor = null)
        {
            foreach (var i in new[] { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight })
            {
                var b = Borders[i];
                b.LineStyle = Xl.Or(LineStyle, (int)XlLineStyle.xlContinuous);
                b.Weight = Weight;
                if (!Xl.Missing(Color)) b.Color = Color; else b.ColorIndex = ColorIndex;
            }
            return true;
        }

        /// <summary>There is no spelling checker here: every text counts as correctly spelled.</summary>
        public dynamic CheckSpelling(object CustomDictionary = null, object IgnoreUppercase = null, object AlwaysSuggest = null, object SpellLang = null) => true;

        /// <summary>
        /// Column widths and row heights stay unchanged here, unlike Excel, which sizes them to fit
        /// the contents.
        /// </summary>
        public dynamic AutoFit() { return true; }
        #endregion

        #region Rows and columns
        /// <summary>Rows when the range spans whole rows (or is walked as rows), columns otherwise.</summary>
        bool OnRows => Mode == 1 || First.WholeRows && !First.WholeCols;

        /// <summary>
        /// Here any range gets or sets the flag, with whole rows or columns chosen by OnRows.
        /// Excel's Hidden raises an error on a range that does not span entire rows or columns.
        /// </summary>
        public dynamic Hidden
        {
            get => OnRows ? Sheet.RowBag(Row, false)?.Get("Hidden", false) ?? false : Sheet.ColBag(Column, false)?.Get("Hidden", false) ?? false;
            set
            {
                bool hide = (bool)value;
                var dims = OnRows ? Sheet.RowP : Sheet.ColP;
                foreach (var a in A)
                    if (!hide) foreach (var kv in dims.Where(kv => OnRows ? kv.Key >= a.R1 && kv.Key <= a.R2 : kv.Key >= a.C1 && kv.Key <= a.C2)) kv.Value.Remove("Hidden");
                    else if (OnRows) for (int r = a.R1; r <= a.R2; r++) Sheet.RowBag(r, true)["Hidden"] = true;
                    else for (int c = a.C1; c <= a.C2; c++) Sheet.ColBag(c, true)["Hidden"] = true;
            }
        }

        public dynamic ColumnWidth
        {
            get => Sheet.ColBag(Column, false)?.Get("Hidden", false) is true ? 0.0 : Sheet.ColBag(Column, false)?.Get("ColumnWidth", null) ?? Sheet.StandardWidthValue;
            set { foreach (var a in A) for (int c = a.C1; c <= a.C2; c++) Sheet.ColBag(c, true).Set("ColumnWidth", Convert.ToDouble(value)); }
        }

        public dynamic RowHeight
        {
            get => Sheet.RowBag(Row, false)?.Get("Hidden", false) is true ? 0.0 : Sheet.RowBag(Row, false)?.Get("RowHeight", null) ?? Sheet.StandardHeight;
            set { foreach (var a in A) for (int r = a.R1; r <= a.R2; r++) Sheet.RowBag(r, true).Set("RowHeight", Convert.ToDouble(value)); }
        }

        /// <summary>Inserts cells, moving the others down or right; with copied cells on the clipboard it inserts those (as Excel's "Insert Copied Cells").</summary>
        public dynamic Insert(object Shift = null, object CopyOrigin = null)
        {
            var a = First;
            bool down = Xl.Missing(Shift) ? OnRows || a.Cols >= a.Rows : Convert.ToInt32(Shift) == (int)XlInsertShiftDirection.xlShiftDown;
            var clip = Application.Clipboard;
            var copied = clip == null ? null : Worksheet.Snapshot(clip);
            int rows = clip?.A[0].Rows ?? a.Rows, cols = clip?.A[0].Cols ?? a.Cols;
            if (down) Sheet.Shift(true, a.R1, rows, a.WholeRows ? (Area?)null : new Area(a.R1, a.C1, a.R2, a.C1 + cols - 1));
            else Sheet.Shift(false, a.C1, cols, a.WholeCols ? (Area?)null : new Area(a.R1, a.C1, a.R1 + rows - 1, a.C2));
            if (copied != null) Sheet.Paste(copied, a.R1, a.C1);
            return true;
        }

        public dynamic Delete(object Shift = null)
        {
            foreach (var a in A.OrderByDescending(x => x.R1).ThenByDescending(x => x.C1))
            {
                bool up = Xl.Missing(Shift) ? a.WholeRows || !a.WholeCols && a.Cols >= a.Rows : Convert.ToInt32(Shift) == (int)XlDeleteShiftDirection.xlShiftUp;
                if (up) Sheet.Shift(true, a.R1, -a.Rows, a.WholeRows ? (Area?)null : a);
                else Sheet.Shift(false, a.C1, -a.Cols, a.WholeCols ? (Area?)null : a);
            }
            return true;
        }

        #endregion

        #region Merge, select, copy, special cells
        public void Merge(object Across = null)
        {
            foreach (var a in A)
                if (Xl.Or(Across, false)) for (int r = a.R1; r <= a.R2; r++) Sheet.Merge(new Area(r, a.C1, r, a.C2));
                else Sheet.Merge(a);
        }

        public dynamic MergeCells
        {
            get => Sheet.MergeOf(Row, Column) is Area m && A.All(a => m.Contains(a.R1, a.C1) && m.Contains(a.R2, a.C2));
            set { if ((bool)value) Merge(); else foreach (var a in A) Sheet.Merged.RemoveAll(m => m.Intersects(a)); }
        }

        /// <summary>Selects the range (and activates its sheet); raises the selection events.</summary>
        public dynamic Select(object Replace = null)
        {
            Sheet.Activate();
            Sheet.SelectRange(this, this[1, 1]);
            return true;
        }

        /// <summary>Copies values, formulas and formats to <paramref name="Destination"/>, or keeps the range for Paste.</summary>
        public dynamic Copy(object Destination = null)
        {
            if (Destination is Range d) d.Sheet.Paste(Worksheet.Snapshot(this), d.Row, d.Column);
            else Application.Clipboard = this;
            return true;
        }

        /// <summary>The cells with comments, with formulas or (other types) with constants; throws as Excel when there are none.</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            var within = CountLarge == 1 ? Sheet.UsedRange.A : A;
            var found = Type == XlCellType.xlCellTypeComments
                ? Sheet.CommentMap.Keys.Select(k => ((int)(k >> 16), (int)(k & 0xFFFF))).Where(p => within.Any(a => a.Contains(p.Item1, p.Item2))).OrderBy(p => p.Item1).ThenBy(p => p.Item2).Select(p => new Area(p.Item1, p.Item2, p.Item1, p.Item2)).ToList()
                : new Range(Sheet, within).UsedCells.Where(x => Type == XlCellType.xlCellTypeFormulas ? x.cell.Formula != null : x.cell.Formula == null && x.cell.Value != null).Select(x => new Area(x.r, x.c, x.r, x.c)).ToList();
            if (!found.Any()) throw Xl.Error("No cells were found.");
            return new Range(Sheet, found);
        }
        #endregion

        #region Names, comments, filters
        /// <summary>The defined name that refers to exactly this range; setting it adds a workbook name.</summary>
        public dynamic Name
        {
            get
            {
                string me = get_Address(External: true);
                return Sheet.Book.AllNames.FirstOrDefault(n => n.RangeOrNull?.get_Address(External: true) == me) ?? throw Xl.Error("The range has no name.");
            }
            set => Sheet.Book.Names.Add(value.ToString(), this);
        }

        public ListObject ListObject => Sheet.ListObjects.Cast<ListObject>().FirstOrDefault(l => l.Range.A[0].Contains(Row, Column));
        public Comment Comment => Sheet.CommentMap.TryGetValue(Worksheet.Key(Row, Column), out var c) ? c : null;

        public Comment AddComment(object Text = null)
        {
            if (Comment != null) throw Xl.Error("The cell already has a comment.");
            var c = new Comment(this[1, 1]);
            Sheet.CommentMap[Worksheet.Key(Row, Column)] = c;
            if (!Xl.Missing(Text)) c.Text(Text);
            return c;
        }

        /// <summary>Sets a filter on a column of the range and hides the rows that do not match (AutoFilter with no arguments switches the filter off).</summary>
        public dynamic AutoFilter(object Field = null, object Criteria1 = null, XlAutoFilterOperator Operator = XlAutoFilterOperator.xlAnd, object Criteria2 = null, object VisibleDropDown = null)
        {
            var list = ListObject;
            if (Xl.Missing(Field) && Xl.Missing(Criteria1))
            {
                if (list != null) list.ShowAutoFilter = !list.ShowAutoFilter;
                else if (Sheet.AutoFilter == null) Sheet.AutoFilter = new AutoFilter(Sheet.RegionAround(First));
                else Sheet.AutoFilterMode = false;
                return true;
            }
            AutoFilter f = list != null ? list.AutoFilter : Sheet.AutoFilter;
            if (f == null) { f = new AutoFilter(CountLarge == 1 ? Sheet.RegionAround(First) : this); if (list == null) Sheet.AutoFilter = f; }
            else if (list == null)
            {
                // Excel takes in the rows filled right below the filter range whenever it filters.
                var a = f.Range.A[0];
                int r2 = a.R2;
                while (r2 < Xl.MaxRow && Enumerable.Range(a.C1, a.Cols).Any(c => Sheet.CellAt(r2 + 1, c, false)?.Value != null)) r2++;
                if (r2 > a.R2) Sheet.AutoFilter = f = new AutoFilter(new Range(Sheet, a.R1, a.C1, r2, a.C2), f.Filters);
            }
            var filter = f.Filters[Convert.ToInt32(Field)];
            filter.Set(Criteria1, Operator, Criteria2);
            f.Apply();
            return true;
        }

        #endregion

        #region Misc
        /// <summary>
        /// Only Filename and this range reach WriteFixedFormat. The Type (PDF or XPS), quality,
        /// page span and open-after-publish arguments are ignored, while Excel honours them.
        /// </summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null, object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
            => Sheet.Book.WriteFixedFormat(Filename, new[] { this });

        public IEnumerator GetEnumerator()
        {
            foreach (var a in A)
                if (Mode == 1) for (int r = a.R1; r <= a.R2; r++) yield return new Range(Sheet, r, a.C1, r, a.C2, 1);
                else if (Mode == 2) for (int c = a.C1; c <= a.C2; c++) yield return new Range(Sheet, a.R1, c, a.R2, c, 2);
                else for (int r = a.R1; r <= a.R2; r++) for (int c = a.C1; c <= a.C2; c++) yield return new Range(Sheet, r, c, r, c);
        }

        #endregion
    }

    /// <summary>The areas of a multiple-area range.</summary>
    public class Areas : IEnumerable
    {
        readonly Range _r;
        internal Areas(Range r) { _r = r; }
        public int Count => _r.A.Length;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Range this[int Index] => Item(Index);
        public Range Item(int Index) => new Range(_r.Sheet, new[] { _r.A[Index - 1] });
        public IEnumerator GetEnumerator() => _r.A.Select(a => new Range(_r.Sheet, new[] { a })).GetEnumerator();
        public Application Application => _r.Application;
        public dynamic Parent => _r;
    }
}
