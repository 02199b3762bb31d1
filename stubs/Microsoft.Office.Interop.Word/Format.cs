// Stand-in for Word's interop library (Microsoft.Office.Interop.Word): formatting (fonts, paragraph formats,
// borders, shading, tabs), styles and table styles, list templates and list formats. A value that is set
// reads back; unset values come from the base style, then Word's defaults.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>Where a formatting object keeps its values: its own table, or the span of a range.</summary>
    internal sealed class Bag
    {
        readonly Dictionary<string, object> own;
        readonly Range r;
        readonly string pre;
        readonly Func<Bag> parent;

        internal Bag(Func<Bag> parent = null) : this(new Dictionary<string, object>(), null, string.Empty, parent) { }
        internal Bag(Range r, string pre, Func<Bag> parent) : this(null, r, pre, parent) { }
        Bag(Dictionary<string, object> own, Range r, string pre, Func<Bag> parent) { this.own = own; this.r = r; this.pre = pre; this.parent = parent; }

        internal Bag Sub(string p) => new Bag(own, r, pre + p, parent == null ? null : (Func<Bag>)(() => parent()?.Sub(p)));
        bool Try(string k, out object v) => r != null ? r.TryFmt(pre + k, out v) : own.TryGetValue(pre + k, out v);
        internal T G<T>(T d = default, [CallerMemberName] string k = null)
        {
            if (Try(k, out var v)) return (T)v;
            var p = parent?.Invoke();
            return p != null ? p.G(d, k) : d;
        }
        internal void S(object v, [CallerMemberName] string k = null) { if (r != null) r.SetFmt(pre + k, v); else own[pre + k] = v; }
        /// <summary>An object value of this bag itself, made from the parent's when first asked for.</summary>
        internal T Own<T>(Func<T, T> make, string k) where T : class
        {
            if (Try(k, out var v)) return (T)v;
            T from = null;
            var p = parent?.Invoke();
            if (p != null && p.Try(k, out var pv)) from = (T)pv;
            var t = make(from);
            S(t, k);
            return t;
        }
        internal void Reset()
        {
            if (r != null) r.ClearFmt(k => k.StartsWith(pre));
            else foreach (var k in own.Keys.Where(x => x.StartsWith(pre)).ToList()) own.Remove(k);
        }
    }

    public class Font
    {
        internal readonly Bag b;
        internal Font(Bag b, object parent = null) { this.b = b; Parent = parent; }
        public object Parent { get; }
        public string Name { get => b.G("Calibri"); set => b.S(value); }
        public float Size { get => b.G(11f); set => b.S(value); }
        public int Bold { get => b.G(0); set => b.S(value); }
        public int Italic { get => b.G(0); set => b.S(value); }
        public WdUnderline Underline { get => b.G(WdUnderline.wdUnderlineNone); set => b.S(value); }
        public WdColor Color { get => b.G(WdColor.wdColorAutomatic); set => b.S(value); }
        public int Hidden { get => b.G(0); set => b.S(value); }
        public int Superscript { get => b.G(0); set => b.S(value); }
        public int Subscript { get => b.G(0); set => b.S(value); }
        public float Spacing { get => b.G(0f); set => b.S(value); }
        public int Position { get => b.G(0); set => b.S(value); }
        public ColorFormat TextColor => new ColorFormat(this);
        public Shading Shading => new Shading(b.Sub("Shading."));
        public Borders Borders => new Borders(b.Sub("Borders."));
        public void Reset() => b.Reset();
    }

    /// <summary>A font's colour as an RGB value (the font's Color).</summary>
    public class ColorFormat
    {
        readonly Font f;
        internal ColorFormat(Font f) { this.f = f; }
        public int RGB { get => (int)f.Color; set => f.Color = (WdColor)value; }
    }

    public class ParagraphFormat
    {
        internal readonly Bag b;
        internal ParagraphFormat(Bag b, object parent = null) { this.b = b; Parent = parent; }
        public object Parent { get; }
        public WdParagraphAlignment Alignment { get => b.G(WdParagraphAlignment.wdAlignParagraphLeft); set => b.S(value); }
        public float SpaceBefore { get => b.G(0f); set => b.S(value); }
        public float SpaceAfter { get => b.G(8f); set => b.S(value); }
        public WdLineSpacing LineSpacingRule { get => b.G(WdLineSpacing.wdLineSpaceMultiple); set => b.S(value); }
        public float LineSpacing { get => b.G(12.95f); set => b.S(value); }
        public float LeftIndent { get => b.G(0f); set => b.S(value); }
        public float RightIndent { get => b.G(0f); set => b.S(value); }
        public float FirstLineIndent { get => b.G(0f); set => b.S(value); }
        public int WidowControl { get => b.G(-1); set => b.S(value); }
        public int KeepTogether { get => b.G(0); set => b.S(value); }
        public int KeepWithNext { get => b.G(0); set => b.S(value); }
        public int PageBreakBefore { get => b.G(0); set => b.S(value); }
        public WdOutlineLevel OutlineLevel { get => b.G(WdOutlineLevel.wdOutlineLevelBodyText); set => b.S(value); }
        public TabStops TabStops => b.Own<TabStops>(from => new TabStops(from), "TabStops");
        public Shading Shading => new Shading(b.Sub("Shading."));
        public Borders Borders => new Borders(b.Sub("Borders."));
        public void Reset() => b.Reset();
    }

    public class Shading
    {
        readonly Bag b;
        internal Shading(Bag b) { this.b = b; }
        public WdColor BackgroundPatternColor { get => b.G(WdColor.wdColorAutomatic); set => b.S(value); }
    }

    public class Borders : WordList<Border>
    {
        readonly Bag b;
        internal Borders(Bag b) : base(Enumerable.Range(1, 6).Select(i => new Border(b.Sub("B" + i + "."), (WdBorderType)(-i)))) { this.b = b; }
        public Border this[WdBorderType Index] => Items.FirstOrDefault(x => x.type == Index) ?? new Border(b.Sub("B" + -(int)Index + "."), Index);
        public int DistanceFromTop { get => b.G(1); set => b.S(value); }
        public int DistanceFromLeft { get => b.G(4); set => b.S(value); }
        public int DistanceFromBottom { get => b.G(1); set => b.S(value); }
        public int DistanceFromRight { get => b.G(4); set => b.S(value); }
    }

    public class Border
    {
        readonly Bag b;
        internal readonly WdBorderType type;
        internal Border(Bag b, WdBorderType type) { this.b = b; this.type = type; }
        public WdLineStyle LineStyle { get => b.G(WdLineStyle.wdLineStyleNone); set => b.S(value); }
        public WdLineWidth LineWidth { get => b.G(WdLineWidth.wdLineWidth050pt); set => b.S(value); }
        public WdColor Color { get => b.G(WdColor.wdColorAutomatic); set => b.S(value); }
        public bool Visible { get => LineStyle != WdLineStyle.wdLineStyleNone; set => LineStyle = value ? WdLineStyle.wdLineStyleSingle : WdLineStyle.wdLineStyleNone; }
    }

    public class TabStops : WordList<TabStop>
    {
        internal TabStops(TabStops from) : base(from?.Items.Select(t => new TabStop { Position = t.Position, Alignment = t.Alignment, Leader = t.Leader })) { }
        public TabStop this[object Index] => Index is float || Index is double ? Items.FirstOrDefault(t => t.Position == Convert.ToSingle(Index)) ?? throw Err.NoMember() : At(Convert.ToInt32(Index));
        public TabStop Add(float Position, ref object Alignment, ref object Leader) => Add(Position, Alignment, Leader);
        public TabStop Add(float Position, object Alignment = null, object Leader = null)
        {
            Items.RemoveAll(t => t.Position == Position);
            var t = new TabStop { Position = Position, Alignment = Err.Opt(Alignment, WdTabAlignment.wdAlignTabLeft), Leader = Err.Opt(Leader, WdTabLeader.wdTabLeaderSpaces), owner = this };
            Items.Add(t);
            Items.Sort((x, y) => x.Position.CompareTo(y.Position));
            return t;
        }
        public void ClearAll() => Items.Clear();
    }

    public class TabStop
    {
        internal TabStops owner;
        public float Position { get; set; }
        public WdTabAlignment Alignment { get; set; }
        public WdTabLeader Leader { get; set; }
        public void Clear() => owner?.Items.Remove(this);
    }

    public class Styles : WordList<Style>
    {
        readonly Document doc;
        /// <summary>
        /// Only the styles made here exist in this stub, so asking for any other built-in style,
        /// such as wdStyleCaption, throws NoMember; Word returns each of its built-in styles from
        /// any document.
        /// </summary>
        internal Styles(Document doc)
        {
            this.doc = doc;
            Normal = Make("Normal", WdStyleType.wdStyleTypeParagraph, WdBuiltinStyle.wdStyleNormal, null);
            Make("Default Paragraph Font", WdStyleType.wdStyleTypeCharacter, WdBuiltinStyle.wdStyleDefaultParagraphFont, null);
            Make("Normal Table", WdStyleType.wdStyleTypeTable, WdBuiltinStyle.wdStyleNormalTable, null);
            NoList = Make("No List", WdStyleType.wdStyleTypeList, 0, null);
            for (int i = 1; i <= 9; i++)
            {
                var h = Make("Heading " + i, WdStyleType.wdStyleTypeParagraph, (WdBuiltinStyle)(-1 - i), Normal);
                h.ParagraphFormat.OutlineLevel = (WdOutlineLevel)i;
                h.ParagraphFormat.KeepWithNext = -1;
            }
            foreach (var s in new[] { ("Header", WdBuiltinStyle.wdStyleHeader), ("Footer", WdBuiltinStyle.wdStyleFooter), ("Title", WdBuiltinStyle.wdStyleTitle), ("List Paragraph", WdBuiltinStyle.wdStyleListParagraph) })
                Make(s.Item1, WdStyleType.wdStyleTypeParagraph, s.Item2, Normal);
            Make("Hyperlink", WdStyleType.wdStyleTypeCharacter, WdBuiltinStyle.wdStyleHyperlink, null).Font.Underline = WdUnderline.wdUnderlineSingle;
            Make("Table Grid", WdStyleType.wdStyleTypeTable, WdBuiltinStyle.wdStyleTableLightGrid, null);
        }
        internal readonly Style Normal, NoList;

        Style Make(string name, WdStyleType type, WdBuiltinStyle id, Style baseStyle)
        {
            var s = new Style(doc, name, type, (int)id) { baseStyle = baseStyle };
            Items.Add(s);
            return s;
        }

        /// <summary>A style by name, by WdBuiltinStyle, by index, or the style itself.</summary>
        public Style this[object Index]
        {
            get
            {
                switch (Index)
                {
                    case Style s: return s;
                    case string n: return Items.FirstOrDefault(x => string.Equals(x.NameLocal, n, StringComparison.OrdinalIgnoreCase)) ?? throw Err.NoMember();
                    case WdBuiltinStyle id: return Items.FirstOrDefault(x => x.builtin == (int)id && id != 0) ?? throw Err.NoMember();
                    default:
                        int i = Err.Opt(Index, 1);
                        return i < 0 ? this[(WdBuiltinStyle)i] : At(i);
                }
            }
        }

        public Style Add(string Name, ref object Type) => Add(Name, Type);
        public Style Add(string Name, object Type = null)
        {
            if (Items.Any(x => string.Equals(x.NameLocal, Name, StringComparison.OrdinalIgnoreCase))) throw Err.Bad("That style name already exists or is reserved for a built-in style.");
            var type = Err.Opt(Type, WdStyleType.wdStyleTypeParagraph);
            return Make(Name, type, 0, type == WdStyleType.wdStyleTypeCharacter ? this[WdBuiltinStyle.wdStyleDefaultParagraphFont]
                : type == WdStyleType.wdStyleTypeParagraph || type == WdStyleType.wdStyleTypeLinkedStyle ? Normal : null);
        }
        internal void Remove(Style s) => Items.Remove(s);
    }

    public class Style
    {
        readonly Document doc;
        internal readonly int builtin;
        internal Style baseStyle, next, link;
        internal Style(Document doc, string name, WdStyleType type, int builtin)
        {
            this.doc = doc; NameLocal = name; Type = type; this.builtin = builtin;
            Font = new Font(new Bag(() => baseStyle?.Font.b), this);
            ParagraphFormat = new ParagraphFormat(new Bag(() => baseStyle?.ParagraphFormat.b), this);
            Table = new TableStyle(new Bag(), this);
            if (type == WdStyleType.wdStyleTypeList) ListTemplate = new ListTemplate(name);
        }

        public string NameLocal { get; set; }
        public WdStyleType Type { get; }
        public bool BuiltIn => builtin != 0;
        public object BaseStyle
        {
            get => baseStyle;
            set { var s = value == null || value as string == string.Empty ? null : doc.Styles[value]; if (s != this) baseStyle = s; }
        }
        public object NextParagraphStyle { get => next ?? this; set => next = doc.Styles[value]; }
        public object LinkStyle { get => link ?? this; set => link = doc.Styles[value]; }
        public Font Font { get; }
        public ParagraphFormat ParagraphFormat { get; }
        public Borders Borders => ParagraphFormat.Borders;
        public Shading Shading => ParagraphFormat.Shading;
        public TableStyle Table { get; }
        public ListTemplate ListTemplate { get; private set; }
        public int ListLevelNumber { get; private set; }
        public WdLanguageID LanguageID { get => lang ?? baseStyle?.LanguageID ?? (WdLanguageID)System.Globalization.CultureInfo.CurrentCulture.LCID; set => lang = value; }
        WdLanguageID? lang;
        public int NoProofing { get => noProofing ?? baseStyle?.NoProofing ?? 0; set => noProofing = value; }
        int? noProofing;
        /// <summary>
        /// InUse is fixed at true in this stub; Word reports true only for a built-in style that
        /// the document has applied or changed, or for a style the document created.
        /// </summary>
        public bool InUse => true;
        public bool Visibility { get; set; }
        public bool Locked { get; set; }
        /// <summary>
        /// This stub's Description only repeats the style's name; Word's describes the style's
        /// formatting, such as its font and spacing.
        /// </summary>
        public string Description => NameLocal;

        /// <summary>Deletes a style of the document's own; Word keeps its built-in styles.</summary>
        public void Delete()
        {
            if (BuiltIn) throw Err.Bad("This is a built-in style; it can't be deleted.");
            foreach (var s in doc.Styles) { if (s.baseStyle == this) s.baseStyle = baseStyle; if (s.next == this) s.next = null; }
            doc.Styles.Remove(this);
        }
    }

    public class TableStyle
    {
        internal readonly Bag b;
        readonly Dictionary<WdConditionCode, ConditionalStyle> conditions = new Dictionary<WdConditionCode, ConditionalStyle>();
        internal TableStyle(Bag b, object parent) { this.b = b; Parent = parent; }
        public object Parent { get; }
        public int ColumnStripe { get => b.G(0); set => b.S(value); }
        public int RowStripe { get => b.G(0); set => b.S(value); }
        public float LeftIndent { get => b.G(0f); set => b.S(value); }
        public WdRowAlignment Alignment { get => b.G(WdRowAlignment.wdAlignRowLeft); set => b.S(value); }
        public float Spacing { get => b.G(0f); set => b.S(value); }
        public float TopPadding { get => b.G(0f); set => b.S(value); }
        public float BottomPadding { get => b.G(0f); set => b.S(value); }
        public float LeftPadding { get => b.G(5.4f); set => b.S(value); }
        public float RightPadding { get => b.G(5.4f); set => b.S(value); }
        public Borders Borders => new Borders(b.Sub("Borders."));
        public Shading Shading => new Shading(b.Sub("Shading."));
        public ConditionalStyle Condition(WdConditionCode ConditionCode)
            => conditions.TryGetValue(ConditionCode, out var c) ? c : conditions[ConditionCode] = new ConditionalStyle(b.Sub("C" + (int)ConditionCode + "."), this);
    }

    public class ConditionalStyle
    {
        readonly Bag b;
        internal ConditionalStyle(Bag b, object parent) { this.b = b; Parent = parent; Font = new Font(b.Sub("Font."), this); ParagraphFormat = new ParagraphFormat(b.Sub("Para."), this); }
        public object Parent { get; }
        public Font Font { get; }
        public ParagraphFormat ParagraphFormat { get; }
        public Borders Borders => new Borders(b.Sub("Borders."));
        public Shading Shading => new Shading(b.Sub("Shading."));
        public float TopPadding { get => b.G(0f); set => b.S(value); }
        public float BottomPadding { get => b.G(0f); set => b.S(value); }
        public float LeftPadding { get => b.G(5.4f); set => b.S(value); }
        public float RightPadding { get => b.G(5.4f); set => b.S(value); }
    }

    /// <summary>A list definition: nine levels.</summary>
    public class ListTemplate
    {
        internal ListTemplate(string name) { Name = name; ListLevels = new ListLevels(this); }
        public string Name { get; set; }
        public ListLevels ListLevels { get; }
    }

    public class ListLevels : WordList<ListLevel>
    {
        internal ListLevels(ListTemplate t) : base(Enumerable.Range(1, 9).Select(i => new ListLevel(i))) { }
        public ListLevel this[int Index] => At(Index);
    }

    public class ListLevel
    {
        internal ListLevel(int index)
        {
            Index = index;
            NumberFormat = "%" + index + ".";
            NumberPosition = 18f * (index - 1);
            TextPosition = 18f * index;
            ResetOnHigher = index - 1;
        }
        public int Index { get; }
        public string NumberFormat { get; set; }
        public WdTrailingCharacter TrailingCharacter { get; set; }
        public WdListNumberStyle NumberStyle { get; set; }
        public float NumberPosition { get; set; }
        public WdListLevelAlignment Alignment { get; set; }
        public float TextPosition { get; set; }
        public float TabPosition { get; set; } = (float)WdConstants.wdUndefined;
        public int ResetOnHigher { get; set; }
        public int StartAt { get; set; } = 1;
        public string LinkedStyle { get; set; } = string.Empty;
        public Font Font { get; } = new Font(new Bag());
    }

    /// <summary>The list formatting of a range's paragraphs.</summary>
    public class ListFormat
    {
        readonly Range r;
        internal ListFormat(Range r) { this.r = r; }
        public ListTemplate ListTemplate => r.GetFmt<ListTemplate>("List.Template", null);
        public int ListLevelNumber { get => r.GetFmt("List.Level", 1); set => r.SetFmt("List.Level", value); }
        /// <summary>The number (or bullet) Word shows: the paragraph's position among the paragraphs of its list.</summary>
        public string ListString
        {
            get
            {
                var t = ListTemplate;
                if (t == null) return string.Empty;
                var lv = t.ListLevels[ListLevelNumber];
                if (lv.NumberStyle == WdListNumberStyle.wdListNumberStyleBullet) return lv.NumberFormat;
                var counts = new int[10];
                int own = r.Paragraphs.First.Range.start;
                foreach (var p in r.story.Paragraphs().Where(p => p[0] <= own).Select(p => new Range(r.story, p[0], p[0])))
                {
                    if (p.GetFmt<ListTemplate>("List.Template", null) != t) continue;
                    int l = p.ListFormat.ListLevelNumber;
                    counts[l]++;
                    for (int k = l + 1; k < 10; k++) counts[k] = 0;
                }
                string s = lv.NumberFormat;
                for (int k = 1; k <= 9; k++) s = s.Replace("%" + k, (Math.Max(counts[k], 1) + t.ListLevels[k].StartAt - 1).ToString());
                return s;
            }
        }
        public void RemoveNumbers(ref object NumberType) => RemoveNumbers(NumberType);
        /// <summary>
        /// NumberType is ignored here: the list template, list style and level of the range's
        /// paragraphs are cleared whatever is passed, while Word uses NumberType to remove only
        /// numbers of the given kind.
        /// </summary>
        public void RemoveNumbers(object NumberType = null)
        {
            r.SetFmt("List.Template", null);
            r.SetFmt("ListStyle", null);
            r.SetFmt("List.Level", 1);
        }
    }
}
