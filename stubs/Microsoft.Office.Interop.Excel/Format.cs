// Stand-in for Excel's interop library (Microsoft.Office.Interop.Excel): cell formats (Interior, Font, Borders, Style,
// Validation, FormatConditions), comments and page setup. Setting a property stores it, reading gives it back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Interior : Part
    {
        internal Interior(IProps s, string p) : base(s, p) { }
        public dynamic Color { get => G("Color", 16777215.0); set { S("Color", Convert.ToDouble(value)); S("ColorIndex", null); S("Pattern", null); } }
        /// <summary>A fill set by Color reads as the nearest index of Excel's default palette, as in Excel.</summary>
        public dynamic ColorIndex { get => G("ColorIndex", G("Color", null) is object c ? NearestIndex(Convert.ToInt32(c)) : (int)XlColorIndex.xlColorIndexNone); set { S("ColorIndex", Convert.ToInt32(value)); S("Color", Convert.ToInt32(value) == (int)XlColorIndex.xlColorIndexNone ? null : G("Color", null)); } }

        /// <summary>Excel's default palette (RGB) of ColorIndex 1 to 56.</summary>
        static readonly int[] Palette = { 0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF, 0x800000, 0x008000, 0x000080, 0x808000, 0x800080, 0x008080, 0xC0C0C0, 0x808080,
            0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF, 0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF,
            0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99, 0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99, 0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
            0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333 };

        static int NearestIndex(int bgr)
        {
            int D(int rgb) => Sq((rgb >> 16) - (bgr & 0xFF)) + Sq(((rgb >> 8) & 0xFF) - ((bgr >> 8) & 0xFF)) + Sq((rgb & 0xFF) - ((bgr >> 16) & 0xFF));
            int Sq(int v) => v * v;
            return Enumerable.Range(0, Palette.Length).OrderBy(i => D(Palette[i])).First() + 1;
        }
        public dynamic Pattern { get => G("Pattern", G("Color", null) == null && G("ColorIndex", null) == null ? (int)XlPattern.xlPatternNone : (int)XlPattern.xlPatternSolid); set => S("Pattern", Convert.ToInt32(value)); }
        public dynamic TintAndShade { get => G("TintAndShade", 0.0); set => S("TintAndShade", Convert.ToDouble(value)); }
    }

    public class Font : Part
    {
        internal Font(IProps s, string p) : base(s, p) { }
        public dynamic Name { get => G("Name", "Calibri"); set => S("Name", value?.ToString()); }
        public dynamic Size { get => G("Size", 11.0); set => S("Size", Convert.ToDouble(value)); }
        public dynamic Bold { get => G("Bold", false); set => S("Bold", Convert.ToBoolean(value)); }
        public dynamic Italic { get => G("Italic", false); set => S("Italic", Convert.ToBoolean(value)); }
        public dynamic Color { get => G("Color", 0.0); set { S("Color", Convert.ToDouble(value)); S("ColorIndex", null); } }
        public dynamic TintAndShade { get => G("TintAndShade", 0.0); set => S("TintAndShade", Convert.ToDouble(value)); }
    }

    public class Border : Part
    {
        internal Border(IProps s, string p) : base(s, p) { }
        public dynamic LineStyle { get => G("LineStyle", (int)XlLineStyle.xlLineStyleNone); set => S("LineStyle", Convert.ToInt32(value)); }
        public dynamic Weight { get => G("Weight", (int)XlBorderWeight.xlThin); set { S("Weight", Convert.ToInt32(value)); if (G("LineStyle", null) == null) S("LineStyle", (int)XlLineStyle.xlContinuous); } }
        public dynamic Color { get => G("Color", 0.0); set { S("Color", Convert.ToDouble(value)); if (G("LineStyle", null) == null) S("LineStyle", (int)XlLineStyle.xlContinuous); } }
        public dynamic ColorIndex { get => G("ColorIndex", (int)XlColorIndex.xlColorIndexAutomatic); set => S("ColorIndex", Convert.ToInt32(value)); }
    }

    /// <summary>The borders of a range: edges of the whole range, inside lines between its cells (kept on the cells they touch).</summary>
    public class Borders : IEnumerable
    {
        readonly IProps _store;
        readonly Range _range;
        internal Borders(Range range) { _range = range; _store = range; }
        internal Borders(IProps store) { _store = store; }
        static readonly XlBordersIndex[] All = { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight };

        /// <summary>Constants.xlTop/xlBottom/xlLeft/xlRight name the edges as well.</summary>
        static int Normal(int i) => i == (int)Constants.xlTop ? 8 : i == (int)Constants.xlBottom ? 9 : i == (int)Constants.xlLeft ? 7 : i == (int)Constants.xlRight ? 10 : i;

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Border this[XlBordersIndex Index] => get_Item(Index);
        public Border get_Item(XlBordersIndex Index)
        {
            int i = Normal((int)Index);
            if (_range == null) return new Border(_store, "Borders." + i + ".");
            var a = _range.A[0];
            // An edge of the range lives on its outer cells; inside lines on the cells next to them.
            Area cells;
            switch ((XlBordersIndex)i)
            {
                case XlBordersIndex.xlEdgeTop: cells = new Area(a.R1, a.C1, a.R1, a.C2); break;
                case XlBordersIndex.xlEdgeBottom: cells = new Area(a.R2, a.C1, a.R2, a.C2); break;
                case XlBordersIndex.xlEdgeLeft: cells = new Area(a.R1, a.C1, a.R2, a.C1); break;
                case XlBordersIndex.xlEdgeRight: cells = new Area(a.R1, a.C2, a.R2, a.C2); break;
                default: cells = a; break;
            }
            return new Border(new Range(_range.Sheet, new[] { cells }), "Borders." + i + ".");
        }

        public int Count => 6;
        public Application Application => Xl.App;
        /// <summary>
        /// Excel gives null when the edges of the range differ, but this getter reads only the top
        /// edge.
        /// </summary>
        public dynamic ColorIndex { get => this[XlBordersIndex.xlEdgeTop].ColorIndex; set { foreach (var i in All) this[i].ColorIndex = value; } }
        public IEnumerator GetEnumerator() => All.Select(i => this[i]).GetEnumerator();
    }

    /// <summary>A named cell style; a cell keeps its style's name.</summary>
    public class Style : Part
    {
        internal Style(IProps s, string name) : base(s, "Style." + name + ".") { Name = name; }
        public string Name { get; }
        public Interior Interior => new Interior(Store, Prefix + "Interior.");
        public Font Font => new Font(Store, Prefix + "Font.");
        public Borders Borders => new Borders(new PrefixedProps(Store, Prefix));
        public dynamic NumberFormat { get => G("NumberFormat", "General"); set => S("NumberFormat", value); }
        public dynamic HorizontalAlignment { get => G("HorizontalAlignment", (int)XlHAlign.xlHAlignGeneral); set => S("HorizontalAlignment", Convert.ToInt32(value)); }
        public dynamic VerticalAlignment { get => G("VerticalAlignment", (int)XlVAlign.xlVAlignBottom); set => S("VerticalAlignment", Convert.ToInt32(value)); }
        public dynamic Orientation { get => G("Orientation", (int)XlOrientation.xlHorizontal); set => S("Orientation", Convert.ToInt32(value)); }
        public dynamic Locked { get => G("Locked", true); set => S("Locked", value); }
        public dynamic IncludeAlignment { get => G("IncludeAlignment", true); set => S("IncludeAlignment", value); }
        public dynamic IncludeBorder { get => G("IncludeBorder", true); set => S("IncludeBorder", value); }
        public dynamic IncludeFont { get => G("IncludeFont", true); set => S("IncludeFont", value); }
        public dynamic IncludeNumber { get => G("IncludeNumber", true); set => S("IncludeNumber", value); }
        public dynamic IncludePatterns { get => G("IncludePatterns", true); set => S("IncludePatterns", value); }
        public dynamic IncludeProtection { get => G("IncludeProtection", true); set => S("IncludeProtection", value); }
    }

    /// <summary>Keys under a prefix of another store.</summary>
    internal class PrefixedProps : IProps
    {
        readonly IProps _s; readonly string _p;
        public PrefixedProps(IProps s, string p) { _s = s; _p = p; }
        public object Get(string key, object def) => _s.Get(_p + key, def);
        public void Set(string key, object value) => _s.Set(_p + key, value);
    }

    /// <summary>The workbook's styles (kept in the workbook's properties).</summary>
    public class Styles : IEnumerable
    {
        readonly Workbook _wb;
        internal Styles(Workbook wb) { _wb = wb; }
        /// <summary>
        /// Excel also lists its other built-in styles, such as Comma, Currency and Percent. Here
        /// only Normal comes before the styles created through Add.
        /// </summary>
        IEnumerable<string> NamesList => new[] { "Normal" }.Concat(_wb.Props.Keys.Where(k => k.StartsWith("Styles.")).Select(k => k.Substring(7)));
        public int Count => NamesList.Count();
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Style this[object Index] => Index is string s ? (NamesList.Contains(s) ? new Style(_wb.Props, s) : throw Xl.Error("No style " + s)) : new Style(_wb.Props, NamesList.ElementAt(Convert.ToInt32(Index) - 1));
        /// <summary>
        /// BasedOn is ignored here. In Excel it copies the new style's formats from that range.
        /// Here the new style starts with the defaults of Style.
        /// </summary>
        public Style Add(string Name, object BasedOn = null)
        {
            if (NamesList.Contains(Name)) throw Xl.Error("The style " + Name + " exists.");
            _wb.Props.Set("Styles." + Name, true);
            return new Style(_wb.Props, Name);
        }

        public IEnumerator GetEnumerator() => NamesList.Select(n => new Style(_wb.Props, n)).ToList().GetEnumerator();
    }

    /// <summary>The data validation of a range (kept on its cells).</summary>
    public class Validation : Part
    {
        readonly Range _range;
        internal Validation(Range r) : base(r, "Validation.") { _range = r; }
        public dynamic Type => G("Type", null) ?? throw Xl.Error("The range has no validation.");
        public string Formula1 => G("Formula1", "");
        public bool IgnoreBlank { get => G("IgnoreBlank", true); set => S("IgnoreBlank", value); }
        public bool ShowError { get => G("ShowError", true); set => S("ShowError", value); }
        public string ErrorTitle { get => G("ErrorTitle", ""); set => S("ErrorTitle", value); }
        public string ErrorMessage { get => G("ErrorMessage", ""); set => S("ErrorMessage", value); }
        /// <summary>
        /// Excel's Validation.Value is true only when the range's data meets all the validation
        /// criteria. This stub always gives true.
        /// </summary>
        public bool Value => true;

        public void Add(XlDVType Type, object AlertStyle = null, object Operator = null, object Formula1 = null, object Formula2 = null)
        {
            if (G("Type", null) != null) throw Xl.Error("The range has a validation already.");
            S("Type", (int)Type);
            if (!Xl.Missing(AlertStyle)) S("AlertStyle", Convert.ToInt32(AlertStyle));
            if (!Xl.Missing(Operator)) S("Operator", Convert.ToInt32(Operator));
            if (!Xl.Missing(Formula1)) S("Formula1", Formula1.ToString());
            if (!Xl.Missing(Formula2)) S("Formula2", Formula2.ToString());
        }

        public void Delete()
        {
            foreach (var x in _range.UsedCells) foreach (var k in x.cell.P.Keys.Where(k => k.StartsWith("Validation.")).ToList()) x.cell.P.Remove(k);
        }
    }

    /// <summary>The conditional formats that touch a range.</summary>
    public class FormatConditions : IEnumerable
    {
        readonly Range _range;
        internal FormatConditions(Range r) { _range = r; }
        List<FormatCondition> List => _range.Sheet.Conditions.Where(c => c.AppliesTo.A.Any(a => _range.A.Any(a.Intersects))).ToList();
        public int Count => List.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public FormatCondition this[object Index] => Item(Index);
        public FormatCondition Item(object Index) => List[Convert.ToInt32(Index) - 1];

        /// <summary>
        /// String, TextOperator, DateOperator and ScopeType are ignored here, while Excel uses them
        /// for text, date and scope conditions.
        /// </summary>
        public FormatCondition Add(XlFormatConditionType Type, object Operator = null, object Formula1 = null, object Formula2 = null, object String = null, object TextOperator = null, object DateOperator = null, object ScopeType = null)
        {
            var c = new FormatCondition(_range) { Type = (int)Type, Operator = Xl.Missing(Operator) ? null : (object)Convert.ToInt32(Operator), Formula1 = Formula1?.ToString(), Formula2 = Xl.Missing(Formula2) ? null : Formula2.ToString() };
            _range.Sheet.Conditions.Add(c);
            return c;
        }

        public void Delete() => _range.Sheet.Conditions.RemoveAll(c => c.AppliesTo.A.Any(a => _range.A.Any(a.Intersects)));
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    public class FormatCondition
    {
        internal FormatCondition(Range r) { AppliesTo = r; }
        internal readonly Bag Props = new Bag();
        public Range AppliesTo { get; private set; }
        public int Type { get; internal set; }
        /// <summary>
        /// In Excel, Operator, Formula1 and Formula2 are public readable properties of
        /// FormatCondition. Here they are internal, so callers outside the assembly cannot read
        /// them.
        /// </summary>
        internal object Operator;
        internal string Formula1, Formula2;
        public bool StopIfTrue { get; set; }
        public Interior Interior => new Interior(Props, "Interior.");
        public Font Font => new Font(Props, "Font.");
        public Borders Borders => new Borders(Props);
        public Application Application => AppliesTo.Application;
        /// <summary>
        /// Excel's ModifyAppliesToRange is a public method, but here only code in this assembly can
        /// call it.
        /// </summary>
        internal void ModifyAppliesToRange(Range Range) => AppliesTo = Range;
        public void SetFirstPriority() { var l = AppliesTo.Sheet.Conditions; l.Remove(this); l.Insert(0, this); }
        public void SetLastPriority() { var l = AppliesTo.Sheet.Conditions; l.Remove(this); l.Add(this); }
    }

    /// <summary>The error-checking flags of a cell (Errors[XlErrorChecks]).</summary>
    public class Errors
    {
        readonly Range _r;
        internal Errors(Range r) { _r = r; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Error this[object Index] => new Error(_r, "Errors." + Convert.ToInt32(Index) + ".");
        public Error Item(object Index) => this[Index];
    }

    public class Error : Part
    {
        internal Error(IProps s, string p) : base(s, p) { }
        public bool Ignore { get => G("Ignore", false); set => S("Ignore", value); }
        /// <summary>
        /// Excel's Error.Value is true when the error-checking option is raised for the cell. This
        /// stub always gives false.
        /// </summary>
        public bool Value => false;
    }

    /// <summary>A cell comment (note).</summary>
    public class Comment
    {
        internal Range Cell;
        internal readonly Bag Props = new Bag();
        internal Comment(Range cell) { Cell = cell; Shape = new Shape(cell.Sheet, "Comment " + cell.get_Address(false, false), Props) { Left = (float)(cell.Left + cell.Width + 10), Top = (float)Math.Max(0, cell.Top - 7), Width = 96, Height = 55 }; }
        public Application Application => Cell.Application;
        public dynamic Parent => Cell;
        public bool Visible { get => Props.Get("Visible", false) is true; set => Props.Set("Visible", value); }
        public Shape Shape { get; }

        /// <summary>Reads the text, or (with Text given) writes it: replacing, or inserting at Start when Overwrite is false.</summary>
        public string Text(object Text = null, object Start = null, object Overwrite = null)
        {
            string current = Props.Get("Text", "") as string;
            if (Xl.Missing(Text)) return current;
            string t = Text.ToString();
            if (!Xl.Missing(Start))
            {
                int s = Math.Max(0, Math.Min(current.Length, Convert.ToInt32(Start) - 1));
                t = Xl.Or(Overwrite, true) ? current.Substring(0, s) + t : current.Insert(s, t);
            }
            Props.Set("Text", t);
            return t;
        }

        public void Delete() => Cell.Sheet.CommentMap.Remove(Worksheet.Key(Cell.Row, Cell.Column));
    }

    public class Comments : IEnumerable
    {
        readonly Worksheet _ws;
        internal Comments(Worksheet ws) { _ws = ws; }
        List<Comment> List => _ws.CommentMap.OrderBy(kv => kv.Key).Select(kv => kv.Value).ToList();
        public int Count => List.Count;
        public Comment Item(int Index) => List[Index - 1];
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    /// <summary>A sheet's page setup (kept with the sheet and saved with it).</summary>
    public class PageSetup : Part
    {
        internal PageSetup(IProps s, string p) : base(s, p) { }
        public string LeftHeader { get => G("LeftHeader", ""); set => S("LeftHeader", value); }
        public string CenterHeader { get => G("CenterHeader", ""); set => S("CenterHeader", value); }
        public string RightHeader { get => G("RightHeader", ""); set => S("RightHeader", value); }
        public string LeftFooter { get => G("LeftFooter", ""); set => S("LeftFooter", value); }
        public string CenterFooter { get => G("CenterFooter", ""); set => S("CenterFooter", value); }
        public string RightFooter { get => G("RightFooter", ""); set => S("RightFooter", value); }
        public Graphic LeftHeaderPicture => new Graphic(Store, Prefix + "LeftHeaderPicture.");
        public Graphic CenterHeaderPicture => new Graphic(Store, Prefix + "CenterHeaderPicture.");
        public Graphic RightHeaderPicture => new Graphic(Store, Prefix + "RightHeaderPicture.");
        public Graphic LeftFooterPicture => new Graphic(Store, Prefix + "LeftFooterPicture.");
        public Graphic CenterFooterPicture => new Graphic(Store, Prefix + "CenterFooterPicture.");
        public Graphic RightFooterPicture => new Graphic(Store, Prefix + "RightFooterPicture.");
        public XlPageOrientation Orientation { get => G("Orientation", XlPageOrientation.xlPortrait); set => S("Orientation", value); }
        public dynamic Zoom { get => G("Zoom", (object)100); set => S("Zoom", value); }
        public dynamic FitToPagesWide { get => G("FitToPagesWide", (object)1); set => S("FitToPagesWide", value); }
        public dynamic FitToPagesTall { get => G("FitToPagesTall", (object)1); set => S("FitToPagesTall", value); }
        public string PrintArea { get => G("PrintArea", ""); set => S("PrintArea", string.IsNullOrEmpty(value) ? null : value); }
        public string PrintTitleRows { get => G("PrintTitleRows", ""); set => S("PrintTitleRows", value); }
        public string PrintTitleColumns { get => G("PrintTitleColumns", ""); set => S("PrintTitleColumns", value); }
        public double LeftMargin { get => G("LeftMargin", 51.0); set => S("LeftMargin", value); }
        public double RightMargin { get => G("RightMargin", 51.0); set => S("RightMargin", value); }
        public double TopMargin { get => G("TopMargin", 54.0); set => S("TopMargin", value); }
        public double BottomMargin { get => G("BottomMargin", 54.0); set => S("BottomMargin", value); }
        public double HeaderMargin { get => G("HeaderMargin", 21.6); set => S("HeaderMargin", value); }
        public double FooterMargin { get => G("FooterMargin", 21.6); set => S("FooterMargin", value); }
        public bool CenterHorizontally { get => G("CenterHorizontally", false); set => S("CenterHorizontally", value); }
        public bool CenterVertically { get => G("CenterVertically", false); set => S("CenterVertically", value); }
        public XlPaperSize PaperSize { get => G("PaperSize", XlPaperSize.xlPaperA4); set => S("PaperSize", value); }
        public bool PrintGridlines { get => G("PrintGridlines", false); set => S("PrintGridlines", value); }
        public bool PrintHeadings { get => G("PrintHeadings", false); set => S("PrintHeadings", value); }
        public bool BlackAndWhite { get => G("BlackAndWhite", false); set => S("BlackAndWhite", value); }
        public bool Draft { get => G("Draft", false); set => S("Draft", value); }
        public int FirstPageNumber { get => G("FirstPageNumber", -4105); set => S("FirstPageNumber", value); }
        public XlOrder Order { get => G("Order", XlOrder.xlDownThenOver); set => S("Order", value); }
        public XlPrintLocation PrintComments { get => G("PrintComments", XlPrintLocation.xlPrintNoComments); set => S("PrintComments", value); }
        public bool ScaleWithDocHeaderFooter { get => G("ScaleWithDocHeaderFooter", true); set => S("ScaleWithDocHeaderFooter", value); }
        public bool AlignMarginsHeaderFooter { get => G("AlignMarginsHeaderFooter", true); set => S("AlignMarginsHeaderFooter", value); }
    }

    /// <summary>
    /// Only five of Excel's paper sizes are declared here.
    /// </summary>
    public enum XlPaperSize { xlPaperLetter = 1, xlPaperLegal = 5, xlPaperA3 = 8, xlPaperA4 = 9, xlPaperA5 = 11 }
    public enum XlOrder { xlDownThenOver = 1, xlOverThenDown = 2 }
    public enum XlPrintLocation { xlPrintSheetEnd = 1, xlPrintInPlace = 16, xlPrintNoComments = -4142 }

    /// <summary>A picture in a header or footer (shown where the header text has &amp;G).</summary>
    public class Graphic : Part
    {
        internal Graphic(IProps s, string p) : base(s, p) { }
        public string Filename { get => G("Filename", ""); set => S("Filename", value); }
        public float Height { get => G("Height", 0f); set => S("Height", value); }
        public float Width { get => G("Width", 0f); set => S("Width", value); }
        public dynamic LockAspectRatio { get => G("LockAspectRatio", -1); set => S("LockAspectRatio", Convert.ToInt32(value)); }
    }

    /// <summary>Manual page breaks of a sheet.</summary>
    public abstract class PageBreaks<T> : IEnumerable where T : PageBreak
    {
        internal readonly Worksheet Sheet;
        /// <summary>
        /// Only manual breaks created through Add are held here. Excel's HPageBreaks and
        /// VPageBreaks also list the automatic breaks within the print area.
        /// </summary>
        internal readonly List<T> List = new List<T>();
        internal PageBreaks(Worksheet ws) { Sheet = ws; }
        public int Count => List.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public T this[int Index] => List[Index - 1];
        public T Item(int Index) => List[Index - 1];
        internal abstract T Make(Range before);
        internal abstract int Pos(Range r);

        /// <summary>Adds a manual break before the row (column) of <paramref name="Before"/>.</summary>
        public T Add(object Before)
        {
            var r = (Range)Before;
            var b = List.FirstOrDefault(x => Pos(x.Location) == Pos(r));
            if (b == null) { List.Add(b = Make(r)); List.Sort((x, y) => Pos(x.Location) - Pos(y.Location)); }
            return b;
        }

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    public class HPageBreaks : PageBreaks<HPageBreak>
    {
        internal HPageBreaks(Worksheet ws) : base(ws) { }
        internal override HPageBreak Make(Range r) => new HPageBreak(this, new Range(Sheet, r.Row, 1, r.Row, 1));
        internal override int Pos(Range r) => r.Row;
    }

    public class VPageBreaks : PageBreaks<VPageBreak>
    {
        internal VPageBreaks(Worksheet ws) : base(ws) { }
        internal override VPageBreak Make(Range r) => new VPageBreak(this, new Range(Sheet, 1, r.Column, 1, r.Column));
        internal override int Pos(Range r) => r.Column;
    }

    public abstract class PageBreak
    {
        internal readonly IList Owner;
        internal PageBreak(IList owner, Range location) { Owner = owner; Location = location; }
        public Range Location { get; set; }
        public XlPageBreak Type { get; set; } = XlPageBreak.xlPageBreakManual;
        public void Delete() => Owner.Remove(this);
    }

    public class HPageBreak : PageBreak { internal HPageBreak(HPageBreaks o, Range l) : base(o.List, l) { } }
    public class VPageBreak : PageBreak { internal VPageBreak(VPageBreaks o, Range l) : base(o.List, l) { } }
}
