// Stand-in for Excel's interop library (Microsoft.Office.Interop.Excel): Worksheet, its in-memory cells and sheet-level objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Imitates Excel's Worksheet by keeping cells in memory. Each cell is stored in CellMap under
    /// a key that packs the row above the low 16 bits, which hold the column. A format key is
    /// looked up on the cell, then on its row, its column, the whole sheet and finally the cell
    /// style held by the workbook; SetProp writes whole-row, whole-column or whole-sheet formats at
    /// that level and clears the overridden keys below it. Renaming and deleting the sheet, and
    /// inserting or deleting rows and columns, rewrite the references held by names and formulas
    /// across the workbook, and Shift also moves merges, tables, conditional formats and the
    /// AutoFilter. Activation and selection changes raise the sheet and workbook events only while
    /// Application.EnableEvents is true.
    /// </summary>
    public delegate void DocEvents_SelectionChangeEventHandler(Range Target);
    public delegate void DocEvents_ActivateEventHandler();
    public delegate void DocEvents_DeactivateEventHandler();

    /// <summary>The events of a worksheet.</summary>
    public interface DocEvents_Event
    {
        event DocEvents_SelectionChangeEventHandler SelectionChange;
        event DocEvents_ActivateEventHandler Activate;
        event DocEvents_DeactivateEventHandler Deactivate;
    }

    /// <summary>The worksheet's methods and properties as an interface (what code reaches through a cast to _Worksheet).</summary>
    public interface _Worksheet
    {
        string Name { get; set; }
        dynamic Parent { get; }
        PageSetup PageSetup { get; }
        void Activate();
    }

    /// <summary>One cell's content and its own format keys.</summary>
    internal class Cell
    {
        public int Row, Col;
        public object Value;
        public string Formula;
        public Bag P = new Bag();
    }

    /// <summary>A worksheet: cells kept in memory, with names, comments, page setup, protection and the other sheet objects.</summary>
    public class Worksheet : _Worksheet, DocEvents_Event
    {
        internal Workbook Book;
        internal readonly Dictionary<long, Cell> CellMap = new Dictionary<long, Cell>();
        internal readonly Dictionary<int, Bag> RowP = new Dictionary<int, Bag>(), ColP = new Dictionary<int, Bag>();
        internal readonly Dictionary<long, Comment> CommentMap = new Dictionary<long, Comment>();
        internal readonly List<Area> Merged = new List<Area>();
        internal readonly List<FormatCondition> Conditions = new List<FormatCondition>();
        /// <summary>Sheet-level settings: page setup, window view, protection, tab.</summary>
        internal readonly Bag Props = new Bag();
        internal Range SelectionRange, ActiveCellRange;
        string _name;

        internal Worksheet(Workbook book, string name)
        {
            Book = book;
            _name = name;
            CodeName = name;
            SelectionRange = ActiveCellRange = new Range(this, 1, 1, 1, 1);
            ListObjects = new ListObjects(this);
            Shapes = new Shapes(this);
            HPageBreaks = new HPageBreaks(this);
            VPageBreaks = new VPageBreaks(this);
            Sort = new Sort();
        }

        internal static long Key(int r, int c) => (long)r << 16 | (uint)c;

        #region Identity
        public Application Application => Book.Application;
        public dynamic Parent => Book;
        public XlSheetType Type => XlSheetType.xlWorksheet;

        /// <summary>The tab name; renaming updates the references of names and formulas.</summary>
        public string Name
        {
            get => _name;
            set
            {
                if (value == _name) return;
                if (string.IsNullOrEmpty(value) || value.Length > 31 || value.IndexOfAny(@"[]:*?/\".ToCharArray()) >= 0 || Book.Sheets.Cast<Worksheet>().Any(s => s != this && s.Name.Equals(value, StringComparison.OrdinalIgnoreCase)))
                    throw Xl.Error("Cannot rename a sheet to the same name as another sheet or to an invalid name.");
                foreach (var n in Book.AllNames) n.RefersToText = Xl.RenameRefs(n.RefersToText, _name, value);
                foreach (var cell in Book.Sheets.Cast<Worksheet>().SelectMany(s => s.CellMap.Values).Where(c => c.Formula != null)) cell.Formula = Xl.RenameRefs(cell.Formula, _name, value);
                _name = value;
            }
        }

        public string CodeName { get; internal set; }
        public string _CodeName { get => CodeName; set => CodeName = value; }
        public XlSheetVisibility Visible
        {
            get => (XlSheetVisibility)Props.Get("Visible", XlSheetVisibility.xlSheetVisible);
            set
            {
                if (value != XlSheetVisibility.xlSheetVisible && Book.Sheets.Cast<Worksheet>().Count(s => s.Visible == XlSheetVisibility.xlSheetVisible && s != this) == 0)
                    throw Xl.Error("A workbook must contain at least one visible sheet.");
                Props.Set("Visible", value);
                // Excel moves on to the next visible sheet (else the one before) when the active one is hidden.
                if (value != XlSheetVisibility.xlSheetVisible && Book.ActiveSheetValue == this)
                    (Book.SheetList.Skip(Index).FirstOrDefault(s => s.Visible == XlSheetVisibility.xlSheetVisible) ?? Book.SheetList.Last(s => s.Visible == XlSheetVisibility.xlSheetVisible)).Activate();
            }
        }

        public int Index => Book.SheetList.IndexOf(this) + 1;
        #endregion

        #region Ranges
        public Range Cells => new Range(this, 1, 1, Xl.MaxRow, Xl.MaxCol);
        public Range Rows => new Range(this, 1, 1, Xl.MaxRow, Xl.MaxCol, 1);
        public Range Columns => new Range(this, 1, 1, Xl.MaxRow, Xl.MaxCol, 2);
        public RangeAccessor Range => new RangeAccessor(get_Range);

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            var r1 = Cell1 as Range ?? Resolve(Cell1.ToString());
            return Xl.Missing(Cell2) ? r1 : Bounding(r1, Cell2 as Range ?? Resolve(Cell2.ToString()));
        }

        /// <summary>The range from the first to the last cell that holds a value, a formula or a format.</summary>
        public Range UsedRange
        {
            get
            {
                var cells = CellMap.Values.Where(c => c.Value != null || c.Formula != null || c.P.Count > 0).ToList();
                if (cells.Count == 0) return new Range(this, 1, 1, 1, 1);
                return new Range(this, cells.Min(c => c.Row), cells.Min(c => c.Col), cells.Max(c => c.Row), cells.Max(c => c.Col));
            }
        }

        /// <summary>Resolves an address ("A1:B2", "Sheet1!A1", "a,b") or a defined name to a range.</summary>
        internal Range Resolve(string text)
        {
            var areas = new List<Area>();
            Worksheet sheet = this;
            foreach (var part in Xl.SplitUnion(text))
            {
                string sheetName = Xl.SplitSheet(part, out string address);
                var target = sheetName == null ? this : Book.SheetList.FirstOrDefault(s => s.Name.Equals(sheetName, StringComparison.OrdinalIgnoreCase));
                var area = target == null ? null : Xl.ParseArea(address);
                if (area != null) { sheet = target; areas.Add(area.Value); continue; }
                var name = Book.FindName(address.Trim(), target ?? this, sheetName != null);
                var r = name?.RefersToRange as Range ?? throw Xl.Error("Method 'Range' failed: '" + text + "' is no range.");
                sheet = r.Sheet;
                areas.AddRange(r.A);
            }
            return new Range(sheet, areas);
        }

        internal Range Bounding(Range a, Range b) => a.Sheet != b.Sheet ? throw Xl.Error("Ranges on different sheets.")
            : new Range(a.Sheet, Math.Min(a.A.Min(x => x.R1), b.A.Min(x => x.R1)), Math.Min(a.A.Min(x => x.C1), b.A.Min(x => x.C1)), Math.Max(a.A.Max(x => x.R2), b.A.Max(x => x.R2)), Math.Max(a.A.Max(x => x.C2), b.A.Max(x => x.C2)));

        /// <summary>The block of filled cells around an area (CurrentRegion).</summary>
        internal Range RegionAround(Area start)
        {
            var a = start;
            bool Filled(int r, int c) => r >= 1 && c >= 1 && CellAt(r, c, false)?.Value != null;
            for (bool grew = true; grew;)
            {
                grew = false;
                if (a.R1 > 1 && Enumerable.Range(a.C1 - 1, a.Cols + 2).Any(c => Filled(a.R1 - 1, c))) { a.R1--; grew = true; }
                if (a.R2 < Xl.MaxRow && Enumerable.Range(a.C1 - 1, a.Cols + 2).Any(c => Filled(a.R2 + 1, c))) { a.R2++; grew = true; }
                if (a.C1 > 1 && Enumerable.Range(a.R1 - 1, a.Rows + 2).Any(r => Filled(r, a.C1 - 1))) { a.C1--; grew = true; }
                if (a.C2 < Xl.MaxCol && Enumerable.Range(a.R1 - 1, a.Rows + 2).Any(r => Filled(r, a.C2 + 1))) { a.C2++; grew = true; }
            }
            return new Range(this, new[] { a });
        }
        #endregion

        #region Cell storage
        internal Cell CellAt(int r, int c, bool create)
        {
            if (CellMap.TryGetValue(Key(r, c), out var cell) || !create) return cell;
            return CellMap[Key(r, c)] = new Cell { Row = r, Col = c };
        }

        internal Bag RowBag(int r, bool create) => RowP.TryGetValue(r, out var b) || !create ? b : RowP[r] = new Bag();
        internal Bag ColBag(int c, bool create) => ColP.TryGetValue(c, out var b) || !create ? b : ColP[c] = new Bag();

        /// <summary>A cell's format key: its own, else its row's, its column's, the whole sheet's or its cell style's.</summary>
        internal object Prop(int r, int c, string key, object def)
        {
            if (CellAt(r, c, false)?.P.TryGetValue(key, out var v) == true || RowBag(r, false)?.TryGetValue(key, out v) == true || ColBag(c, false)?.TryGetValue(key, out v) == true
                || Props.TryGetValue("Cells." + key, out v)) return v;
            return key == "Style" ? def : Book.Props.Get("Style." + Prop(r, c, "Style", "Normal") + "." + key, def);
        }

        /// <summary>Sets a format key on every cell of the areas; whole rows, columns or the whole sheet keep it there.</summary>
        internal void SetProp(IEnumerable<Area> areas, string key, object value)
        {
            Book.Saved = false;
            foreach (var a in areas)
            {
                if (a.WholeRows && a.WholeCols)
                {
                    Props.Set("Cells." + key, value);
                    foreach (var bag in CellMap.Values.Select(x => x.P).Concat(RowP.Values).Concat(ColP.Values)) bag.Remove(key);
                }
                else if (a.WholeRows || a.WholeCols)
                {
                    if (a.WholeCols) for (int c = a.C1; c <= a.C2; c++) ColBag(c, true).Set(key, value);
                    else for (int r = a.R1; r <= a.R2; r++) RowBag(r, true).Set(key, value);
                    foreach (var cell in CellMap.Values.Where(x => a.Contains(x.Row, x.Col))) cell.P.Remove(key);
                    if (a.WholeCols) foreach (var row in RowP.Values) row.Remove(key);
                }
                else
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++) CellAt(r, c, true).P.Set(key, value);
            }
        }

        /// <summary>Writes a value as Excel would take it: "=..." is a formula (kept as text, not calculated).</summary>
        internal void SetValue(int r, int c, object value, IFormatProvider culture)
        {
            if (value == null && CellAt(r, c, false) == null) return;
            Book.Saved = false;
            var cell = CellAt(r, c, true);
            // A formula is only stored and the cell's Value is cleared, so the value of a formula
            // cell reads as null in this stub, unlike Excel, which returns the calculated result.
            if (value is string s && s.Length > 1 && s[0] == '=')
            {
                cell.Formula = s;
                cell.Value = null;
                return;
            }
            cell.Formula = null;
            cell.Value = Xl.CellValue(value, Prop(r, c, "NumberFormat", "General") as string == "@", culture);
            if (value is DateTime dt && Prop(r, c, "NumberFormat", "General") as string == "General")
                cell.P["NumberFormat"] = dt.TimeOfDay == TimeSpan.Zero ? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("M", "m") : "m/d/yyyy h:mm";
        }

        internal string FormulaText(int r, int c, IFormatProvider culture)
        {
            var cell = CellAt(r, c, false);
            if (cell == null) return "";
            if (cell.Formula != null) return cell.Formula;
            return cell.Value is bool b ? (b ? "TRUE" : "FALSE") : Convert.ToString(cell.Value, culture);
        }

        /// <summary>Inserts (count &gt; 0) or deletes rows or columns from <paramref name="at"/>; only within <paramref name="within"/> when given.</summary>
        internal void Shift(bool rows, int at, int count, Area? within)
        {
            bool Moves(int r, int c) => within == null || (rows ? c >= within.Value.C1 && c <= within.Value.C2 : r >= within.Value.R1 && r <= within.Value.R2);
            int Pos(int r, int c) => rows ? r : c;
            Book.Saved = false;
            var moved = new List<Cell>();
            foreach (var cell in CellMap.Values.ToList())
            {
                if (!Moves(cell.Row, cell.Col) || Pos(cell.Row, cell.Col) < at) continue;
                CellMap.Remove(Key(cell.Row, cell.Col));
                if (count < 0 && Pos(cell.Row, cell.Col) < at - count) continue;
                if (rows) cell.Row += count; else cell.Col += count;
                moved.Add(cell);
            }
            foreach (var cell in moved) if (cell.Row <= Xl.MaxRow && cell.Col <= Xl.MaxCol) CellMap[Key(cell.Row, cell.Col)] = cell;
            foreach (var kv in CommentMap.ToList())
            {
                int r = (int)(kv.Key >> 16), c = (int)(kv.Key & 0xFFFF);
                if (!Moves(r, c) || Pos(r, c) < at) continue;
                CommentMap.Remove(kv.Key);
                if (count < 0 && Pos(r, c) < at - count) continue;
                if (rows) r += count; else c += count;
                CommentMap[Key(r, c)] = kv.Value;
                kv.Value.Cell = new Range(this, r, c, r, c);
            }
            if (within != null) return;
            var dims = rows ? RowP : ColP;
            foreach (var k in dims.Keys.Where(k => k >= at).OrderBy(k => count > 0 ? -k : k).ToList())
            {
                var bag = dims[k];
                dims.Remove(k);
                if (count > 0 || k >= at - count) dims[k + count] = bag;
            }
            Area? Move(Area a)
            {
                int p1 = rows ? a.R1 : a.C1, p2 = rows ? a.R2 : a.C2, end = at - count;
                if (count < 0 && p1 >= at && p2 < end) return null;
                p1 = p1 < at ? p1 : count < 0 && p1 < end ? at : p1 + count;
                p2 = p2 < at ? p2 : count < 0 && p2 < end ? at - 1 : p2 + count;
                return rows ? new Area(p1, a.C1, p2, a.C2) : new Area(a.R1, p1, a.R2, p2);
            }
            var merged = Merged.Select(Move).Where(m => m != null).Select(m => m.Value).ToList();
            Merged.Clear(); Merged.AddRange(merged);
            foreach (var lo in ListObjects.List.ToList()) if (Move(lo.Area) is Area la) lo.Area = la; else ListObjects.List.Remove(lo);
            foreach (var fc in Conditions.ToList())
            {
                var areas = fc.AppliesTo.A.Select(Move).Where(m => m != null).Select(m => m.Value).ToList();
                if (areas.Count == 0) Conditions.Remove(fc); else fc.ModifyAppliesToRange(new Range(this, areas));
            }
            if (AutoFilter != null) AutoFilter = Move(AutoFilter.Range.A[0]) is Area fa ? new AutoFilter(new Range(this, new[] { fa }), AutoFilter.Filters) : null;
            foreach (var n in Book.AllNames) n.RefersToText = Xl.ShiftRefs(n.RefersToText, Name, n.Sheet == this, rows, at, count);
            foreach (var s in Book.SheetList)
                foreach (var cell in s.CellMap.Values.Where(c => c.Formula != null)) cell.Formula = Xl.ShiftRefs(cell.Formula, Name, s == this, rows, at, count);
        }

        /// <summary>The cells of a range as copies (content, formula as R1C1, format), for pasting elsewhere.</summary>
        internal static List<(int dr, int dc, object value, string formula, Bag format)> Snapshot(Range from)
        {
            var src = from.A[0];
            var list = new List<(int, int, object, string, Bag)>();
            for (int r = src.R1; r <= src.R2; r++)
                for (int c = src.C1; c <= src.C2; c++)
                {
                    var cell = from.Sheet.CellAt(r, c, false);
                    var bag = new Bag();
                    if (cell != null) foreach (var kv in cell.P) bag[kv.Key] = kv.Value;
                    list.Add((r - src.R1, c - src.C1, cell?.Value, Xl.A1ToR1C1(cell?.Formula, r, c), bag));
                }
            return list;
        }

        /// <summary>Writes copied cells from <paramref name="row"/>, <paramref name="col"/> on; relative references move along.</summary>
        internal void Paste(List<(int dr, int dc, object value, string formula, Bag format)> cells, int row, int col)
        {
            foreach (var x in cells)
            {
                var target = CellAt(row + x.dr, col + x.dc, x.value != null || x.formula != null || x.format.Count > 0 || CellAt(row + x.dr, col + x.dc, false) != null);
                if (target == null) continue;
                target.Value = x.value;
                target.Formula = Xl.R1C1ToA1(x.formula, row + x.dr, col + x.dc);
                target.P.Clear();
                foreach (var kv in x.format) target.P[kv.Key] = kv.Value;
            }
        }

        internal void Merge(Area a)
        {
            Merged.RemoveAll(m => m.Intersects(a));
            Merged.Add(a);
        }

        internal Area? MergeOf(int r, int c) => Merged.Cast<Area?>().FirstOrDefault(m => m.Value.Contains(r, c));

        internal double StandardWidthValue => Convert.ToDouble(Props.Get("StandardWidth", 8.43));
        internal double ColumnPoints(int c) => ColBag(c, false)?.Get("Hidden", false) is true ? 0 : Math.Round((Convert.ToDouble(ColBag(c, false)?.Get("ColumnWidth", null) ?? StandardWidthValue) * 7 + 5) * 0.75, 2);
        internal double RowPoints(int r) => RowBag(r, false)?.Get("Hidden", false) is true ? 0 : Convert.ToDouble(RowBag(r, false)?.Get("RowHeight", null) ?? StandardHeight);
        internal double RowsTop(int row) => (row - 1) * StandardHeight + RowP.Keys.Where(r => r < row).Sum(r => RowPoints(r) - StandardHeight);

        /// <summary>
        /// Fixed at 15 points in this stub, unlike Excel, where the standard row height follows the
        /// font of the Normal style.
        /// </summary>
        internal double StandardHeight => 15;
        #endregion

        #region Activation, selection and events
        event DocEvents_ActivateEventHandler _activate;
        event DocEvents_ActivateEventHandler DocEvents_Event.Activate { add => _activate += value; remove => _activate -= value; }
        public event DocEvents_DeactivateEventHandler Deactivate;
        public event DocEvents_SelectionChangeEventHandler SelectionChange;

        /// <summary>Makes the sheet the active sheet of its workbook (and the workbook the active one); raises the activation events.</summary>
        public void Activate()
        {
            Book.Activate();
            var old = Book.ActiveSheetValue;
            Book.SelectedSheets = new List<Worksheet> { this };
            if (old == this) return;
            Book.ActiveSheetValue = this;
            if (old != null && Application.EnableEvents)
            {
                old.Deactivate?.Invoke();
                Book.OnSheetDeactivate(old);
            }
            if (!Application.EnableEvents) return;
            _activate?.Invoke();
            Book.OnSheetActivate(this);
        }

        /// <summary>Selects the sheet; with Replace false it joins the selected (grouped) sheets.</summary>
        public void Select(object Replace = null)
        {
            if (Xl.Or(Replace, true) || Book.ActiveSheetValue == null) Activate();
            else if (!Book.SelectedSheets.Contains(this)) Book.SelectedSheets.Add(this);
        }

        internal void SelectRange(Range selection, Range activeCell)
        {
            SelectionRange = selection;
            ActiveCellRange = activeCell;
            if (!Application.EnableEvents) return;
            SelectionChange?.Invoke(selection);
            Book.OnSheetSelectionChange(this, selection);
        }

        /// <summary>
        /// Does nothing in this stub, so formulas are never evaluated, unlike Excel, which
        /// recalculates the sheet.
        /// </summary>
        public void Calculate() { }
        #endregion

        #region Sheet operations
        public void Delete()
        {
            if (Book.SheetList.Count(s => s.Visible == XlSheetVisibility.xlSheetVisible && s != this) == 0) throw Xl.Error("A workbook must contain at least one visible worksheet.");
            foreach (var n in Book.AllNames.Where(n => n.Sheet == this).ToList()) n.Delete();
            foreach (var n in Book.AllNames) n.RefersToText = Xl.RenameRefs(n.RefersToText, Name, null);
            Book.SheetList.Remove(this);
            Book.SelectedSheets.Remove(this);
            if (Book.ActiveSheetValue == this)
            {
                Book.ActiveSheetValue = null;
                Book.SheetList.First(s => s.Visible == XlSheetVisibility.xlSheetVisible).Activate();
            }
        }

        /// <summary>Pastes the copied cells, else text from the system clipboard (lines into rows, tabs into columns) from the active cell on.</summary>
        public void Paste(object Destination = null, object Link = null)
        {
            // The Link argument is ignored in this stub, unlike Excel, which pastes a link to the
            // source data when it is true.
            var to = Destination as Range ?? ActiveCellRange;
            if (Application.Clipboard is Range src) Paste(Snapshot(src), to.Row, to.Column);
            else if (System.Windows.Forms.Clipboard.ContainsText())
            {
                var lines = System.Windows.Forms.Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
                for (int r = 0; r < lines.Length; r++)
                {
                    var fields = lines[r].Split('\t');
                    for (int c = 0; c < fields.Length; c++) SetValue(to.Row + r, to.Column + c, fields[c], CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>Printing has no printer here: it raises BeforePrint; with PrintToFile it writes the pages to PrToFileName.</summary>
        public dynamic PrintOut(object From = null, object To = null, object Copies = null, object Preview = null, object ActivePrinter = null, object PrintToFile = null, object Collate = null, object PrToFileName = null, object IgnorePrintAreas = null)
        {
            // From, To, Copies, Preview, ActivePrinter, Collate and IgnorePrintAreas are ignored
            // in this stub and nothing reaches a printer, unlike Excel, which honours them when
            // printing.
            bool ok = Book.Print(new[] { this });
            if (ok && Xl.Or(PrintToFile, false) && !Xl.Missing(PrToFileName)) Book.WriteFixedFormat(PrToFileName, new[] { PrintRange });
            return ok;
        }

        /// <summary>
        /// Type, Quality, IncludeDocProperties, From, To, OpenAfterPublish and IgnorePrintAreas are
        /// ignored in this stub, which always writes the print range through the workbook, unlike
        /// Excel, which chooses PDF or XPS by Type and honours the page span.
        /// </summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null, object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
            => Book.WriteFixedFormat(Filename, new[] { PrintRange });

        /// <summary>The print area, or the used range.</summary>
        internal Range PrintRange => PageSetup.PrintArea is string pa && pa.Length > 0 ? Resolve(pa) : UsedRange;
        #endregion

        #region Protection
        public void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null, object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null,
            object AllowFormattingRows = null, object AllowInsertingColumns = null, object AllowInsertingRows = null, object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null, object AllowDeletingRows = null,
            object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null)
        {
            Props.Set("Protect.Password", Xl.Missing(Password) ? null : Password.ToString());
            Props.Set("Protect.Contents", Xl.Or(Contents, true));
            Props.Set("Protect.DrawingObjects", Xl.Or(DrawingObjects, true));
            Props.Set("Protect.Scenarios", Xl.Or(Scenarios, true));
            Props.Set("Protect.UserInterfaceOnly", Xl.Or(UserInterfaceOnly, false));
            var names = new[] { "AllowFormattingCells", "AllowFormattingColumns", "AllowFormattingRows", "AllowInsertingColumns", "AllowInsertingRows", "AllowInsertingHyperlinks", "AllowDeletingColumns", "AllowDeletingRows", "AllowSorting", "AllowFiltering", "AllowUsingPivotTables" };
            var values = new[] { AllowFormattingCells, AllowFormattingColumns, AllowFormattingRows, AllowInsertingColumns, AllowInsertingRows, AllowInsertingHyperlinks, AllowDeletingColumns, AllowDeletingRows, AllowSorting, AllowFiltering, AllowUsingPivotTables };
            for (int i = 0; i < names.Length; i++) Props.Set("Protect." + names[i], Xl.Or(values[i], false));
        }

        /// <summary>Removes the protection; a wrong password throws as in Excel.</summary>
        public void Unprotect(object Password = null)
        {
            if (!ProtectContents) return;
            string pw = Props.Get("Protect.Password", null) as string;
            if (pw != null && pw != (Xl.Missing(Password) ? null : Password.ToString())) throw Xl.Error("The password you supplied is not correct.");
            foreach (var k in Props.Keys.Where(k => k.StartsWith("Protect.")).ToList()) Props.Remove(k);
        }

        public bool ProtectContents => Props.Get("Protect.Contents", false) is true;
        public bool ProtectDrawingObjects => Props.Get("Protect.DrawingObjects", false) is true;
        public bool ProtectScenarios => Props.Get("Protect.Scenarios", false) is true;
        public bool ProtectionMode => Props.Get("Protect.UserInterfaceOnly", false) is true;
        public Protection Protection => new Protection(Props, "Protect.");
        #endregion

        #region Sheet objects
        public PageSetup PageSetup => new PageSetup(Props, "PageSetup.");
        public HPageBreaks HPageBreaks { get; }
        public VPageBreaks VPageBreaks { get; }
        public void ResetAllPageBreaks() { HPageBreaks.List.Clear(); VPageBreaks.List.Clear(); }
        public Names Names => new Names(Book, this);
        public Comments Comments => new Comments(this);
        public Shapes Shapes { get; }
        public ListObjects ListObjects { get; }
        public Sort Sort { get; }
        internal ChartObjects ChartObjectList;
        public dynamic ChartObjects(object Index = null)
        {
            ChartObjectList = ChartObjectList ?? new ChartObjects(this);
            return Xl.Missing(Index) ? ChartObjectList : (object)ChartObjectList.Item(Index);
        }

        /// <summary>The sheet's AutoFilter (null when the sheet has none).</summary>
        public AutoFilter AutoFilter { get; internal set; }

        public bool AutoFilterMode
        {
            get => AutoFilter != null;
            set { if (!value) { AutoFilter?.ShowAllData(); AutoFilter = null; } }
        }

        public bool FilterMode => AutoFilter?.Filters.Cast<Filter>().Any(f => f.On) == true;
        public void ShowAllData() => AutoFilter?.ShowAllData();
        #endregion

        #region Persistence
        /// <summary>Reads the sheet's content from its element of the stand-in's file format.</summary>
        internal void LoadXml(System.Xml.Linq.XElement x)
        {
            Props.FromXml(x);
            foreach (var e in x.Elements("row")) RowBag((int)e.Attribute("i"), true).FromXml(e);
            foreach (var e in x.Elements("col")) ColBag((int)e.Attribute("i"), true).FromXml(e);
            foreach (var e in x.Elements("c"))
            {
                var cell = CellAt((int)e.Attribute("r"), (int)e.Attribute("c"), true);
                cell.Formula = (string)e.Attribute("f");
                if (e.Attribute("vt") != null) cell.Value = Xl.FromText((string)e.Attribute("vt"), (string)e.Attribute("v"));
                cell.P.FromXml(e);
            }
            foreach (var e in x.Elements("comment"))
            {
                new Range(this, (int)e.Attribute("r"), (int)e.Attribute("c"), (int)e.Attribute("r"), (int)e.Attribute("c")).AddComment().Props.FromXml(e);
            }
            foreach (var e in x.Elements("merge")) Merged.Add(Resolve((string)e.Attribute("ref")).A[0]);
            foreach (var e in x.Elements("fc"))
            {
                var f = Resolve((string)e.Attribute("ref")).FormatConditions.Add((XlFormatConditionType)(int)e.Attribute("type"), (int?)e.Attribute("op"), (string)e.Attribute("f1"), (string)e.Attribute("f2"));
                f.StopIfTrue = (bool)e.Attribute("stop");
                f.Props.FromXml(e);
            }
            if (x.Element("autofilter") is System.Xml.Linq.XElement af)
            {
                AutoFilter = new AutoFilter(Resolve((string)af.Attribute("ref")));
                foreach (var e in af.Elements("f")) AutoFilter.Filters[(int)e.Attribute("i")].Set((string)e.Attribute("c1"), (XlAutoFilterOperator)(int)e.Attribute("op"), (string)e.Attribute("c2"));
            }
        }
        #endregion
    }

    /// <summary>The options of a protected sheet.</summary>
    public class Protection : Part
    {
        internal Protection(IProps s, string p) : base(s, p) { }
        public bool AllowFormattingCells => G("AllowFormattingCells", false);
        public bool AllowFormattingColumns => G("AllowFormattingColumns", false);
        public bool AllowFormattingRows => G("AllowFormattingRows", false);
        public bool AllowInsertingColumns => G("AllowInsertingColumns", false);
        public bool AllowInsertingRows => G("AllowInsertingRows", false);
        public bool AllowInsertingHyperlinks => G("AllowInsertingHyperlinks", false);
        public bool AllowDeletingColumns => G("AllowDeletingColumns", false);
        public bool AllowDeletingRows => G("AllowDeletingRows", false);
        public bool AllowSorting => G("AllowSorting", false);
        public bool AllowFiltering => G("AllowFiltering", false);
        public bool AllowUsingPivotTables => G("AllowUsingPivotTables", false);
    }
}
