// Stand-in for Word's interop library (Microsoft.Office.Interop.Word): tables. A table's text stands in its
// story as Word keeps it (each cell and each row ends with "\r\a"); rows, columns and merged cells are an
// in-memory grid that rewrites that text when its shape changes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public class Tables : WordList<Table>
    {
        readonly Range parent;
        internal Tables(Range parent, IEnumerable<Table> items) : base(items.OrderBy(t => t.range.start)) { this.parent = parent; }
        internal Tables(Range parent, Func<IEnumerable<Table>> items) : base(() => items().OrderBy(t => t.range.start)) { this.parent = parent; }
        public Table this[int Index] => At(Index);

        public Table Add(Range Range, int NumRows, int NumColumns, ref object DefaultTableBehavior, ref object AutoFitBehavior) => Add(Range, NumRows, NumColumns);
        /// <summary>A new table of empty cells in place of the range.</summary>
        public Table Add(Range Range, int NumRows, int NumColumns, object DefaultTableBehavior = null, object AutoFitBehavior = null)
        {
            // DefaultTableBehavior and AutoFitBehavior are ignored in this stub, while Word uses
            // them to set the new table's look and how its columns fit.
            if (NumRows < 1 || NumColumns < 1 || NumColumns > 63) throw Err.Bad("The number must be between 1 and 63.");
            Range.Text = string.Empty;
            var t = new Table(Range.story, Range.start, NumRows, NumColumns);
            Range.story.Doc.tables.Add(t);
            return t;
        }
    }

    public class Table
    {
        internal readonly Story story;
        internal Range range;
        internal readonly List<Row> rows = new List<Row>();
        internal readonly Bag b = new Bag();
        readonly Dictionary<int, Bag> colBags = new Dictionary<int, Bag>();

        internal Table(Story story, int at, int numRows, int numCols)
        {
            this.story = story;
            for (int i = 0; i < numRows; i++)
            {
                var row = new Row(this);
                for (int j = 0; j < numCols; j++) row.cells.Add(new Cell(row));
                rows.Add(row);
            }
            range = new Range(story, at, at);
            Write(true);
        }

        internal IEnumerable<Cell> AllCells() => rows.SelectMany(r => r.cells);
        internal Bag ColBag(int index) => colBags.TryGetValue(index, out var c) ? c : colBags[index] = new Bag(() => b);
        internal int GridColumns => rows.Max(r => r.cells.Sum(c => c.span));

        /// <summary>Takes each cell's current text from the story, before the grid changes shape.</summary>
        internal void Capture() { foreach (var c in AllCells()) c.text = c.covered ? string.Empty : c.Content; }

        /// <summary>Writes the grid's text in place of the table's old text and gives every row and cell its span.</summary>
        internal void Write(bool fresh = false)
        {
            if (!fresh) Capture();
            var sb = new StringBuilder();
            foreach (var r in rows) { foreach (var c in r.cells) sb.Append(c.text).Append("\r\a"); sb.Append("\r\a"); }
            int p = range.start;
            story.Replace(null, p, range.end, sb.ToString(), true);
            int pos = p;
            foreach (var r in rows)
            {
                int rs = pos;
                foreach (var c in r.cells) { int cs = pos; pos += c.text.Length + 2; c.range = new Range(story, cs, pos); }
                pos += 2;
                r.range = new Range(story, rs, pos);
            }
            range = new Range(story, p, pos);
        }

        /// <summary>The table as WordprocessingML 2003 (gridSpan for merged columns, vmerge for merged rows).</summary>
        internal string Xml()
        {
            Capture();
            var sb = new StringBuilder("<w:tbl>");
            foreach (var r in rows)
            {
                sb.Append("<w:tr>");
                foreach (var c in r.cells)
                {
                    int i = r.cells.IndexOf(c), ri = rows.IndexOf(r);
                    bool starts = !c.covered && ri + 1 < rows.Count && rows[ri + 1].cells.Count > i && rows[ri + 1].cells[i].covered;
                    sb.Append("<w:tc><w:tcPr>").Append(c.span > 1 ? "<w:gridSpan w:val=\"" + c.span + "\"/>" : "")
                      .Append(c.covered ? "<w:vmerge/>" : starts ? "<w:vmerge w:val=\"restart\"/>" : "")
                      .Append("</w:tcPr><w:p><w:r><w:t>").Append(System.Security.SecurityElement.Escape(c.text)).Append("</w:t></w:r></w:p></w:tc>");
                }
                sb.Append("</w:tr>");
            }
            return sb.Append("</w:tbl>").ToString();
        }

        public Document Document => story.Doc;
        public Application Application => story.Doc.Application;
        public Range Range => range.Handed();
        public Rows Rows => new Rows(this);
        public Columns Columns => new Columns(this);
        /// <summary>
        /// This stub never lists nested tables, because this collection is always empty; Word's
        /// Table.Tables gives the tables nested in this one.
        /// </summary>
        public Tables Tables => new Tables(range, Enumerable.Empty<Table>());
        public Cell Cell(int Row, int Column)
        {
            if (Row < 1 || Row > rows.Count || Column < 1 || Column > rows[Row - 1].cells.Count || rows[Row - 1].cells[Column - 1].covered) throw Err.NoMember();
            return rows[Row - 1].cells[Column - 1];
        }

        public object Style
        {
            get => b.G<Style>(null, "Style") ?? story.Doc.Styles[WdBuiltinStyle.wdStyleNormalTable];
            set => b.S(story.Doc.Styles[value], "Style");
        }
        public string Descr { get => b.G<string>(null); set => b.S(value); }
        public string Title { get => b.G<string>(null); set => b.S(value); }
        public string ID { get => b.G<string>(null); set => b.S(value); }
        public float LeftPadding { get => b.G(5.4f); set => b.S(value); }
        public float RightPadding { get => b.G(5.4f); set => b.S(value); }
        public float TopPadding { get => b.G(0f); set => b.S(value); }
        public float BottomPadding { get => b.G(0f); set => b.S(value); }
        public float Spacing { get => b.G(0f); set => b.S(value); }
        public WdPreferredWidthType PreferredWidthType { get => b.G(WdPreferredWidthType.wdPreferredWidthAuto); set => b.S(value); }
        public bool ApplyStyleHeadingRows { get => b.G(true); set => b.S(value); }
        public bool ApplyStyleLastRow { get => b.G(false); set => b.S(value); }
        public bool ApplyStyleFirstColumn { get => b.G(true); set => b.S(value); }
        public bool ApplyStyleLastColumn { get => b.G(false); set => b.S(value); }
        public bool ApplyStyleRowBands { get => b.G(true); set => b.S(value); }
        public bool ApplyStyleColumnBands { get => b.G(false); set => b.S(value); }
        public Borders Borders => new Borders(b.Sub("Borders."));
        public Shading Shading => new Shading(b.Sub("Shading."));

        /// <summary>
        /// The behavior is only stored, whereas Word also resizes the columns at once, to their
        /// content or to the window.
        /// </summary>
        public void AutoFitBehavior(WdAutoFitBehavior Behavior) => b.S(Behavior, "AutoFit");
        public void Select() => range.Select();
        public void Delete()
        {
            story.Replace(null, range.start, range.end, string.Empty);
            story.Doc.tables.Remove(this);
        }
    }

    public class Rows : WordList<Row>
    {
        readonly Table t;
        internal Rows(Table t) : base(() => t.rows) { this.t = t; }
        internal Rows(IEnumerable<Row> rows) : base(rows) { }
        /// <summary>Word refuses single rows once cells are merged vertically.</summary>
        public Row this[int Index] => t != null && t.AllCells().Any(c => c.covered)
            ? throw new COMException("Cannot access individual rows in this collection because the table has vertically merged cells.", unchecked((int)0x800A1767))
            : At(Index);
        public Row First => this[1];
        public WdRowAlignment Alignment { get => t.b.G(WdRowAlignment.wdAlignRowLeft, "Rows.Alignment"); set => t.b.S(value, "Rows.Alignment"); }
        public float LeftIndent { get => t.b.G(0f, "Rows.LeftIndent"); set => t.b.S(value, "Rows.LeftIndent"); }
        /// <summary>
        /// Height can only be set in this stub; Word also lets Rows.Height be read.
        /// </summary>
        public float Height { set { foreach (var r in Items) r.Height = value; } }
        public WdRowHeightRule HeightRule { set { foreach (var r in Items) r.HeightRule = value; } }

        public Row Add(ref object BeforeRow) => Add(BeforeRow);
        /// <summary>A new row of empty cells (as many as the row it follows) before the row given or at the end.</summary>
        public Row Add(object BeforeRow = null)
        {
            t.Capture();
            var before = BeforeRow as Row;
            int at = before == null ? t.rows.Count : t.rows.IndexOf(before);
            var model = t.rows[Math.Max(0, at - 1)];
            var row = new Row(t);
            foreach (var c in model.cells) row.cells.Add(new Cell(row) { span = c.span });
            t.rows.Insert(at, row);
            t.Write(true);
            return row;
        }
        public void Delete() => t.Delete();
        public void Select() => t.Select();
    }

    public class Row
    {
        internal readonly Table t;
        internal readonly List<Cell> cells = new List<Cell>();
        internal Range range;
        internal readonly Bag b = new Bag();
        internal Row(Table t) { this.t = t; }
        public int Index => t.rows.IndexOf(this) + 1;
        public Cells Cells => new Cells(cells.Where(c => !c.covered));
        public Range Range => range.Handed();
        public float Height { get => b.G(0f); set => b.S(value); }
        public WdRowHeightRule HeightRule { get => b.G(WdRowHeightRule.wdRowHeightAuto); set => b.S(value); }
        public WdRowAlignment Alignment { get => t.Rows.Alignment; set => t.Rows.Alignment = value; }
        public float LeftIndent { get => t.Rows.LeftIndent; set => t.Rows.LeftIndent = value; }
        public Shading Shading => new Shading(b.Sub("Shading."));
        public Borders Borders => new Borders(b.Sub("Borders."));
        public void Select() => range.Select();
        public void Delete()
        {
            t.Capture();
            t.rows.Remove(this);
            if (t.rows.Count == 0) t.Delete(); else t.Write(true);
        }
    }

    public class Columns : WordList<Column>
    {
        readonly Table t;
        internal Columns(Table t) : base(t == null ? Enumerable.Empty<Column>() : Enumerable.Range(1, t.GridColumns).Select(i => new Column(t, i))) { this.t = t; }
        /// <summary>Word refuses single columns once cells are merged across columns.</summary>
        public Column this[int Index] => t != null && t.AllCells().Any(c => c.span > 1)
            ? throw new COMException("Cannot access individual columns in this collection because the table has mixed cell widths.", unchecked((int)0x800A1768))
            : At(Index);
        public Column First => this[1];
        public float Width { set { foreach (var c in Items) c.Width = value; } }
        public WdPreferredWidthType PreferredWidthType { set { foreach (var c in Items) c.PreferredWidthType = value; } }

        public Column Add(ref object BeforeColumn) => Add(BeforeColumn);
        /// <summary>A new column of empty cells before the column given or at the right.</summary>
        public Column Add(object BeforeColumn = null)
        {
            t.Capture();
            int at = BeforeColumn is Column c ? c.Index - 1 : int.MaxValue;
            foreach (var r in t.rows) r.cells.Insert(Math.Min(at, r.cells.Count), new Cell(r));
            t.Write(true);
            return new Column(t, Math.Min(at + 1, t.GridColumns));
        }
        public void Delete() => t.Delete();
    }

    public class Column
    {
        readonly Table t;
        internal Column(Table t, int index) { this.t = t; Index = index; }
        public int Index { get; }
        IEnumerable<Cell> Own => t.rows.Where(r => r.cells.Count >= Index).Select(r => r.cells[Index - 1]);
        public Cells Cells => new Cells(Own.Where(c => !c.covered));
        public float Width { get => Own.First().Width; set { foreach (var c in Own) c.Width = value; } }
        public WdPreferredWidthType PreferredWidthType { get => Own.First().PreferredWidthType; set { foreach (var c in Own) c.PreferredWidthType = value; } }
        public Shading Shading => new Shading(t.ColBag(Index).Sub("Shading."));
        public Borders Borders => new Borders(t.ColBag(Index).Sub("Borders."));
        /// <summary>
        /// This selects the whole table rather than only this column, as Word would.
        /// </summary>
        public void Select() => t.Select();
        public void Delete()
        {
            t.Capture();
            foreach (var r in t.rows.Where(r => r.cells.Count >= Index)) r.cells.RemoveAt(Index - 1);
            t.rows.RemoveAll(r => r.cells.Count == 0);
            if (t.rows.Count == 0) t.Delete(); else t.Write(true);
        }
    }

    public class Cells : WordList<Cell>
    {
        internal Cells(IEnumerable<Cell> cells) : base(cells) { }
        public Cell this[int Index] => At(Index);
        public float Width { set { foreach (var c in Items) c.Width = value; } }
        public float Height { set { foreach (var c in Items) c.Height = value; } }
        public WdRowHeightRule HeightRule { set { foreach (var c in Items) c.HeightRule = value; } }
        public WdCellVerticalAlignment VerticalAlignment { set { foreach (var c in Items) c.VerticalAlignment = value; } }
        public void Merge() { if (Count > 1) Items[0].Merge(Items[Count - 1]); }

        public void Split(ref object NumRows, ref object NumColumns, ref object MergeBeforeSplit) => Split(NumRows, NumColumns, MergeBeforeSplit);
        /// <summary>Merges the cells (when asked), then makes them a plain grid of NumRows x NumColumns; the text stays in the first cell.</summary>
        public void Split(object NumRows = null, object NumColumns = null, object MergeBeforeSplit = null)
        {
            // MergeBeforeSplit is ignored, so the cells are always merged first and their text
            // goes to the first new cell; in Word, when it is false, each cell is split on its
            // own.
            if (Count == 0) return;
            var t = Items[0].row.t;
            t.Capture();
            string text = string.Join("\r", Items.Select(c => c.text).Where(x => x.Length > 0));
            int nr = Err.Opt(NumRows, 1), nc = Err.Opt(NumColumns, 1);
            var rowsOf = Items.Select(c => c.row).Distinct().ToList();
            int at = t.rows.IndexOf(rowsOf[0]);
            foreach (var r in rowsOf) t.rows.Remove(r);
            for (int i = 0; i < nr; i++)
            {
                var row = new Row(t);
                for (int j = 0; j < nc; j++) row.cells.Add(new Cell(row) { text = i == 0 && j == 0 ? text : string.Empty });
                t.rows.Insert(at + i, row);
            }
            t.Write(true);
        }
    }

    /// <summary>A cell: its text is the story's text up to its end-of-cell mark.</summary>
    public class Cell
    {
        internal readonly Row row;
        internal Range range;
        internal string text = string.Empty;
        internal int span = 1;
        internal bool covered;
        Bag bag;
        internal Cell(Row row) { this.row = row; }
        internal string Content => range.Text.Substring(0, range.end - range.start - 2);
        Table T => row.t;
        Bag b => bag ?? (bag = new Bag(() => T.ColBag(ColumnIndex)));

        public Range Range => new Range(range.story, range.start, range.end) { cell = this, anchor = range };
        public int RowIndex => row.Index;
        public int ColumnIndex => row.cells.IndexOf(this) + 1;
        public Row Row => row;
        public Column Column => new Column(T, ColumnIndex);
        public Cell Next { get { var l = T.AllCells().Where(c => !c.covered).ToList(); int i = l.IndexOf(this); return i + 1 < l.Count ? l[i + 1] : null; } }
        public Cell Previous { get { var l = T.AllCells().Where(c => !c.covered).ToList(); int i = l.IndexOf(this); return i > 0 ? l[i - 1] : null; } }
        public float Width { get { float w = b.G(0f); return w > 0 ? w : 453.6f / Math.Max(1, T.GridColumns) * span; } set => b.S(value); }
        /// <summary>
        /// Height is kept per cell in this stub and leaves Row.Height untouched, while in Word a
        /// cell's height is its row's height.
        /// </summary>
        public float Height { get => b.G(0f); set => b.S(value); }
        public WdRowHeightRule HeightRule { get => b.G(WdRowHeightRule.wdRowHeightAuto); set => b.S(value); }
        public float LeftPadding { get => b.G(T.LeftPadding); set => b.S(value); }
        public float RightPadding { get => b.G(T.RightPadding); set => b.S(value); }
        public float TopPadding { get => b.G(T.TopPadding); set => b.S(value); }
        public float BottomPadding { get => b.G(T.BottomPadding); set => b.S(value); }
        public WdCellVerticalAlignment VerticalAlignment { get => b.G(WdCellVerticalAlignment.wdCellAlignVerticalTop); set => b.S(value); }
        public WdPreferredWidthType PreferredWidthType { get => b.G(WdPreferredWidthType.wdPreferredWidthAuto); set => b.S(value); }
        public Shading Shading => new Shading(b.Sub("Shading."));
        public Borders Borders => new Borders(b.Sub("Borders."));
        public void Select() => Range.Select();

        /// <summary>Merges the rectangle from this cell to MergeTo into this cell; their texts become its paragraphs.</summary>
        public void Merge(Cell MergeTo)
        {
            T.Capture();
            int r1 = Math.Min(RowIndex, MergeTo.RowIndex), r2 = Math.Max(RowIndex, MergeTo.RowIndex);
            int c1 = Math.Min(ColumnIndex, MergeTo.ColumnIndex), c2 = Math.Max(ColumnIndex, MergeTo.ColumnIndex);
            var parts = new List<string>();
            Cell top = null;
            for (int r = r1; r <= r2; r++)
            {
                var rc = T.rows[r - 1].cells;
                var cs = rc.Skip(c1 - 1).Take(Math.Min(c2, rc.Count) - c1 + 1).ToList();
                if (cs.Count == 0) continue;
                parts.AddRange(cs.Select(c => c.text).Where(x => x.Length > 0));
                var first = cs[0];
                first.span = cs.Sum(c => c.span);
                first.text = string.Empty;
                foreach (var c in cs.Skip(1)) rc.Remove(c);
                if (top == null) top = first; else first.covered = true;
            }
            top.text = string.Join("\r", parts);
            T.Write(true);
        }
    }
}
