// Stand-in for Word's interop library (Microsoft.Office.Interop.Word): text stories, ranges, the selection,
// paragraphs and Find. A story holds its text as a string; ranges address it by Start/End and shift with edits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>One text store of a document: the main text, a header or footer, a text frame or a field code.</summary>
    internal sealed class Story
    {
        internal Story(Document doc, WdStoryType type, string text = "\r", bool terminated = true)
        {
            Doc = doc; Type = type; Text = text; Terminated = terminated;
        }

        internal readonly Document Doc;
        internal readonly WdStoryType Type;
        internal readonly bool Terminated;
        internal string Text;
        /// <summary>The table, text frame or field whose text this story is, if any.</summary>
        internal object Owner;
        readonly List<WeakReference<Range>> ranges = new List<WeakReference<Range>>();
        /// <summary>Direct formatting: the last entry of a key that covers a position wins.</summary>
        internal readonly List<Fmt> Formats = new List<Fmt>();

        internal void Track(Range r) => ranges.Add(new WeakReference<Range>(r));

        /// <summary>Replaces [s, e) by t; every other range of the story moves with the text. Text inserted at a
        /// point goes into the ranges that start there (before: ahead of them, as a new table row is).</summary>
        internal void Replace(Range self, int s, int e, string t, bool before = false)
        {
            t = t ?? string.Empty;
            Text = Text.Substring(0, s) + t + Text.Substring(e);
            if (Terminated && !Text.EndsWith("\r")) Text += "\r";
            int n = t.Length, d = n - (e - s);
            int Map(int p, bool end) => p < s || p == s && (s < e || end || !before) ? p : p >= e ? p + d : end ? s + n : s;
            ranges.RemoveAll(w => !w.TryGetTarget(out var r) || r.story != this);
            foreach (var w in ranges)
            {
                if (!w.TryGetTarget(out var r) || r == self) continue;
                int a = Map(r.start, false), b = Map(r.end, true);
                r.start = a; r.end = Math.Max(a, b);
            }
            if (self != null) { self.start = s; self.end = s + n; }
            if (Doc != null) Doc.Saved = false;
        }

        /// <summary>Paragraph spans: each ends after its '\r' (and a cell's '\a').</summary>
        internal List<int[]> Paragraphs()
        {
            var l = new List<int[]>();
            int s = 0;
            for (int i = 0; i < Text.Length; i++)
            {
                if (Text[i] != '\r') continue;
                int e = i + 1 < Text.Length && Text[i + 1] == '\a' ? i + 2 : i + 1;
                l.Add(new[] { s, e });
                s = e; i = e - 1;
            }
            if (s < Text.Length) l.Add(new[] { s, Text.Length });
            return l;
        }
    }

    internal sealed class Fmt
    {
        internal Range R; internal string Key; internal object Value;
    }

    /// <summary>Errors as Word raises them.</summary>
    internal static class Err
    {
        internal static COMException NoMember() => new COMException("The requested member of the collection does not exist.", unchecked((int)0x800A1735));
        internal static COMException Bad(string msg) => new COMException(msg, unchecked((int)0x800A1066));
        internal static T Opt<T>(object o, T d)
        {
            if (o == null || o is System.Reflection.Missing) return d;
            if (o is T t) return t;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)(type.IsEnum ? Enum.ToObject(type, Convert.ToInt32(o)) : Convert.ChangeType(o, type));
        }
    }

    /// <summary>Base of the stand-in's collections: Word counts from 1.</summary>
    public abstract class WordList<T> : IEnumerable<T>
    {
        readonly List<T> list;
        readonly Func<IEnumerable<T>> live;
        internal WordList(IEnumerable<T> items = null) { list = items?.ToList() ?? new List<T>(); }
        /// <summary>A collection that always shows its owner's current items.</summary>
        internal WordList(Func<IEnumerable<T>> live) { this.live = live; }
        internal List<T> Items => live != null ? live().ToList() : list;
        public int Count => Items.Count;
        internal T At(int index) => index >= 1 && index <= Items.Count ? Items[index - 1] : throw Err.NoMember();
        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>A span of a story.</summary>
    public class Range
    {
        internal Story story;
        internal int start, end;
        /// <summary>Set on a cell's range: its end-of-cell mark stays when its text is set.</summary>
        internal Cell cell;
        /// <summary>The range of the bookmark, content control or field this range was handed out for: setting
        /// the whole text keeps the object around the new text.</summary>
        internal Range anchor;

        internal Range(Story story, int start, int end)
        {
            this.story = story;
            this.start = Math.Max(0, Math.Min(start, story.Text.Length));
            this.end = Math.Max(this.start, Math.Min(end, story.Text.Length));
            story.Track(this);
        }

        internal string StoryText => story.Text;
        public Document Document => story.Doc;
        public Application Application => story.Doc.Application;
        public int Start { get => start; set { start = Math.Max(0, Math.Min(value, story.Text.Length)); if (end < start) end = start; } }
        public int End { get => end; set { end = Math.Max(0, Math.Min(value, story.Text.Length)); if (start > end) start = end; } }
        public Range Duplicate => new Range(story, start, end);
        internal Range Handed() => new Range(story, start, end) { anchor = this };

        public string Text
        {
            get => story.Text.Substring(start, end - start);
            set
            {
                int e = end;
                if (cell != null && e - start >= 2 && story.Text.Substring(e - 2, 2) == "\r\a") e -= 2;
                if (story.Terminated && e == story.Text.Length && e > start) e--;
                int keep = end - e;
                bool whole = anchor != null && anchor.start == start && anchor.end == end;
                story.Replace(this, start, e, value);
                end += keep;
                if (whole) { anchor.start = start; anchor.end = end; }
            }
        }

        public void SetRange(int Start, int End) { start = 0; end = story.Text.Length; this.End = End; this.Start = Start; }
        public void Collapse(ref object Direction) => Collapse(Direction);
        public void Collapse(object Direction = null)
        {
            if (Err.Opt(Direction, WdCollapseDirection.wdCollapseStart) == WdCollapseDirection.wdCollapseStart) end = start; else start = end;
        }
        public void InsertAfter(string Text)
        {
            int s = start, e = end, p = e;
            if (story.Terminated && p == story.Text.Length && p > 0) p--;
            story.Replace(null, p, p, Text);
            start = s; end = e + (Text?.Length ?? 0);
        }
        public void InsertBefore(string Text) { int e = end; story.Replace(null, start, start, Text); end = e + (Text?.Length ?? 0); }

        public int Delete(ref object Unit, ref object Count) => Delete(Unit, Count);
        /// <summary>
        /// Unit is ignored, and Count counts characters and is used only on a collapsed range; the
        /// result is the number of characters removed, where Word deletes and counts the given
        /// units.
        /// </summary>
        public int Delete(object Unit = null, object Count = null)
        {
            if (start == end)
            {
                int n = Err.Opt(Count, 1);
                if (n > 0) end = Math.Min(story.Text.Length, start + n); else start = Math.Max(0, end + n);
            }
            int before = story.Text.Length;
            Text = string.Empty;
            return before - story.Text.Length;
        }

        public void Select() => story.Doc.ActiveWindow.Selection.SetSpan(story, start, end);
        /// <summary>
        /// Always null in this stub; Word returns the next linked story of the same kind, such as
        /// the next section's header, when there is one.
        /// </summary>
        public Range NextStoryRange => null;

        /// <summary>
        /// Every unit other than wdStory, including the default wdWord, widens the range to whole
        /// paragraphs here; Word widens it to the given unit, such as a word or sentence.
        /// </summary>
        public int Expand(object Unit = null)
        {
            if (Err.Opt(Unit, WdUnits.wdWord) == WdUnits.wdStory) { int l = end - start; start = 0; end = story.Text.Length; return end - start - l; }
            var p = story.Paragraphs().Where(x => x[1] > start && x[0] <= end || x[0] == start).ToList();
            if (p.Count == 0) return 0;
            int old = end - start; start = p.First()[0]; end = p.Last()[1]; return end - start - old;
        }

        // Contents within the range.
        public Paragraphs Paragraphs => new Paragraphs(this);
        public Find Find => find ?? (find = new Find(this));
        Find find;
        internal bool Covers(Range r) => r.story == story && r.start >= start && r.end <= end && (r.start < end || r.start == start);
        internal bool Touches(Range r) => r.story == story && r.start <= end && r.end >= start;
        public Fields Fields => new Fields(this, story.Doc.fields.Where(f => Covers(f.Result)));
        public FormFields FormFields => new FormFields(this, story.Doc.formFields.Where(f => Covers(f.Range)));
        public Bookmarks Bookmarks => new Bookmarks(this, story.Doc.bookmarks.Where(b => Covers(b.Range)).OrderBy(b => b.Range.start));
        public ContentControls ContentControls => new ContentControls(this, story.Doc.contentControls.Where(c => c.range != null && Covers(c.range) && !(c.range.start == start && c.range.end == end)));
        public ContentControl ParentContentControl => story.Doc.contentControls.Where(c => c.range != null && c.range.story == story && c.range.start <= start && end <= c.range.end)
            .OrderBy(c => c.range.end - c.range.start).FirstOrDefault();
        public Tables Tables => new Tables(this, story.Doc.tables.Where(t => t.range.story == story && t.range.start < Math.Max(end, start + 1) && t.range.end > start));
        public InlineShapes InlineShapes => new InlineShapes(this, story.Doc.inlineShapes.Where(s => Covers(s.range)));
        public ShapeRange ShapeRange => new ShapeRange(story.Doc.shapes.Items.Where(s => s.anchor != null && Touches(s.anchor)));
        public Rows Rows => new Rows(Tables.Items.SelectMany(t => t.rows.Where(r => Touches(r.Range))));
        public Columns Columns { get { var t = Tables.Items.FirstOrDefault(); return t == null ? new Columns(null) : t.Columns; } }
        public Cells Cells => new Cells(Tables.Items.SelectMany(t => t.AllCells()).Where(c => !c.covered && c.range.start < Math.Max(end, start + 1) && c.range.end > start));
        public Sections Sections => story.Doc.Sections;

        public object Information(WdInformation Type)
        {
            var t = Tables.Items.FirstOrDefault();
            var c = t == null ? null : Cells.Items.FirstOrDefault();
            switch (Type)
            {
                case WdInformation.wdWithInTable: return t != null;
                case WdInformation.wdInContentControl: return ParentContentControl != null;
                case WdInformation.wdInHeaderFooter: return story.Type >= WdStoryType.wdEvenPagesHeaderStory;
                case WdInformation.wdStartOfRangeRowNumber: case WdInformation.wdEndOfRangeRowNumber: return c?.RowIndex ?? -1;
                case WdInformation.wdStartOfRangeColumnNumber: case WdInformation.wdEndOfRangeColumnNumber: return c?.ColumnIndex ?? -1;
                case WdInformation.wdMaximumNumberOfRows: return t?.Rows.Count ?? -1;
                case WdInformation.wdMaximumNumberOfColumns: return t?.Columns.Count ?? -1;
                // Counts the paragraph marks and manual line breaks before the range; Word counts
                // lines as they are laid out.
                case WdInformation.wdFirstCharacterLineNumber: return story.Text.Substring(0, start).Count(ch => ch == '\r' || ch == '\v') + 1;
                case WdInformation.wdFirstCharacterColumnNumber: return start - (start == 0 ? -1 : story.Text.LastIndexOfAny(new[] { '\r', '\v' }, start - 1));
                case WdInformation.wdInWordMail: return story.Doc.wordMail ? 1 : 0;
                // Every other WdInformation value gives 1 here, where Word gives a value that fits
                // the kind of information asked for.
                default: return 1;
            }
        }

        // Formatting: direct formatting is kept per key on the span it was set on.
        internal static bool ParaKey(string k) => k.StartsWith("Para.") || k == "Style" || k == "ListStyle" || k.StartsWith("List.");
        internal bool TryFmt(string key, out object value)
        {
            for (int i = story.Formats.Count - 1; i >= 0; i--)
            {
                var f = story.Formats[i];
                // Only the formatting at the range's start is read, so a range whose characters
                // differ reports its first character's value; Word gives wdUndefined for mixed
                // formatting.
                if (f.Key == key && f.R.start <= start && (start < f.R.end || f.R.start == f.R.end && f.R.start == start)) { value = f.Value; return true; }
            }
            value = null; return false;
        }
        internal void SetFmt(string key, object value)
        {
            Range r = this;
            if (ParaKey(key)) { r = Duplicate; r.Expand(WdUnits.wdParagraph); }
            story.Formats.Add(new Fmt { R = new Range(story, r.start, r.end), Key = key, Value = value });
        }
        internal void ClearFmt(Func<string, bool> which)
            => story.Formats.RemoveAll(f => which(f.Key) && f.R.start >= start && f.R.end <= Math.Max(end, start));
        internal T GetFmt<T>(string key, T d) => TryFmt(key, out var v) ? (T)v : d;

        internal Style ParaStyle => GetFmt<Style>("Style", null) ?? story.Doc.Styles.Normal;
        public object Style
        {
            get => GetFmt<Style>("CharStyle", null) ?? ParaStyle;
            set
            {
                var s = story.Doc.Styles[value];
                if (s.Type == WdStyleType.wdStyleTypeCharacter) SetFmt("CharStyle", s);
                else if (s.Type == WdStyleType.wdStyleTypeList) { SetFmt("ListStyle", s); SetFmt("List.Template", s.ListTemplate); }
                else if (s.Type == WdStyleType.wdStyleTypeTable) { foreach (var t in Tables) t.Style = s; }
                else SetFmt("Style", s);
            }
        }
        public object ParagraphStyle => ParaStyle;
        public object ListStyle => GetFmt<Style>("ListStyle", null) ?? story.Doc.Styles.NoList;
        public Font Font => new Font(new Bag(this, "Font.", () => ParaStyle.Font.b), this);
        public ParagraphFormat ParagraphFormat => new ParagraphFormat(new Bag(this, "Para.", () => ParaStyle.ParagraphFormat.b), this);
        public ListFormat ListFormat => new ListFormat(this);
        public Shading Shading => new Shading(new Bag(this, "Shading.", null));
        public Borders Borders => new Borders(new Bag(this, "Borders.", null));
        public WdColorIndex HighlightColorIndex { get => GetFmt("Highlight", WdColorIndex.wdNoHighlight); set => SetFmt("Highlight", value); }
        public WdLanguageID LanguageID { get => GetFmt("LanguageID", ParaStyle.LanguageID); set => SetFmt("LanguageID", value); }
        public int NoProofing { get => GetFmt("NoProofing", ParaStyle.NoProofing); set => SetFmt("NoProofing", value); }
        public int Bold { get => Font.Bold; set => Font.Bold = value; }
        public int Italic { get => Font.Italic; set => Font.Italic = value; }

        /// <summary>
        /// Does nothing in this stub; Word applies its automatic formatting to the range.
        /// </summary>
        public void AutoFormat() { }
        public void InsertFile(string FileName, ref object Range, ref object ConfirmConversions, ref object Link, ref object Attachment) => InsertFile(FileName);
        /// <summary>
        /// Range, ConfirmConversions, Link and Attachment are ignored here, so the whole file is
        /// read; Word can insert only the part that Range names, such as a bookmark.
        /// </summary>
        public void InsertFile(string FileName, object Range = null, object ConfirmConversions = null, object Link = null, object Attachment = null)
            => Text = TextFile.Read(FileName);

        /// <summary>
        /// Only the text reaches the clipboard, and its RTF is built from that text alone, so
        /// formatting is not copied as it is in Word.
        /// </summary>
        public void Copy() => Clip.Put(Text);
        /// <summary>
        /// The clipboard content arrives as a plain string that replaces the range, so no
        /// formatting is pasted, unlike Word.
        /// </summary>
        public void Paste() { string t = Clip.Get(); if (t != null) { Text = t; Collapse(WdCollapseDirection.wdCollapseEnd); } }
        /// <summary>The range as WordprocessingML 2003: paragraphs and tables with their cell merges.</summary>
        public string get_XML(bool DataOnly = false)
        {
            const string ns = "http://schemas.microsoft.com/office/word/2003/wordml";
            // DataOnly is ignored, and paragraphs are written as bare text with no formatting or
            // styles, where Word returns the range's full WordprocessingML.
            var sb = new StringBuilder("<?xml version=\"1.0\" standalone=\"yes\"?><w:wordDocument xmlns:w=\"" + ns + "\"><w:body>");
            string P(string t) => "<w:p><w:r><w:t>" + System.Security.SecurityElement.Escape(t.TrimEnd('\r', '\a')) + "</w:t></w:r></w:p>";
            int pos = start;
            foreach (var t in Tables.Items.OrderBy(x => x.range.start))
            {
                foreach (var p in new Range(story, pos, t.range.start).Paragraphs) if (p.Range.end > pos && p.Range.start < t.range.start) sb.Append(P(p.Range.Text));
                sb.Append(t.Xml());
                pos = t.range.end;
            }
            if (pos < end) foreach (var p in new Range(story, pos, end).Paragraphs) sb.Append(P(p.Range.Text));
            return sb.Append("</w:body></w:wordDocument>").ToString();
        }
    }

    /// <summary>The selection of a document window: a range that can be typed into.</summary>
    public class Selection : Range
    {
        internal Selection(Story story) : base(story, 0, 0) { }

        internal void SetSpan(Story st, int s, int e)
        {
            if (st != story) { story = st; st.Track(this); }
            start = 0; end = st.Text.Length; End = e; Start = s;
            story.Doc.Application.OnSelectionChange(this);
        }

        public Range Range => Duplicate;
        /// <summary>
        /// Only an insertion point or a normal selection is reported here; Word also reports kinds
        /// such as column, row and shape selections.
        /// </summary>
        public WdSelectionType Type => start == end ? WdSelectionType.wdSelectionIP : WdSelectionType.wdSelectionNormal;
        /// <summary>
        /// Always replaces the selection; Word instead inserts in front of it when its
        /// ReplaceSelection option is off.
        /// </summary>
        public void TypeText(string Text) { base.Text = Text; start = end; }
        public void ClearFormatting() => ClearFmt(k => true);
        public void ClearCharacterDirectFormatting() => ClearFmt(k => k.StartsWith("Font.") || k == "Highlight");
        public void ClearParagraphDirectFormatting() => ClearFmt(k => k.StartsWith("Para."));
        public void ClearCharacterStyle() => ClearFmt(k => k == "CharStyle");
        public void ClearParagraphStyle() => ClearFmt(k => k == "Style");
    }

    public class Paragraphs : WordList<Paragraph>
    {
        internal Paragraphs(Range r) : base(r.story.Paragraphs()
            .Where(p => p[1] > r.start && p[0] < Math.Max(r.end, r.start + 1))
            .Select(p => new Paragraph(new Range(r.story, p[0], p[1])))) { }
        public Paragraph this[int Index] => At(Index);
        public Paragraph First => At(1);
    }

    public class Paragraph
    {
        internal Paragraph(Range r) { Range = r; }
        public Range Range { get; }
        public ParagraphFormat Format => Range.ParagraphFormat;
        public object Style { get => Range.ParagraphStyle; set => Range.Style = value; }
        public WdParagraphAlignment Alignment { get => Format.Alignment; set => Format.Alignment = value; }
        public WdOutlineLevel OutlineLevel { get => Format.OutlineLevel; set => Format.OutlineLevel = value; }
        public float LeftIndent { get => Format.LeftIndent; set => Format.LeftIndent = value; }
        public float FirstLineIndent { get => Format.FirstLineIndent; set => Format.FirstLineIndent = value; }
        /// <summary>
        /// Next and Previous ignore Count and step a single paragraph; Word steps Count paragraphs.
        /// </summary>
        public Paragraph Next(object Count = null) => Range.end >= Range.story.Text.Length ? null : new Range(Range.story, Range.end, Range.end).Paragraphs.First;
        public Paragraph Previous(object Count = null) => Range.start == 0 ? null : new Range(Range.story, Range.start - 1, Range.start - 1).Paragraphs.First;
    }

    public class Replacement
    {
        public string Text { get; set; } = string.Empty;
        public object Style { get; set; }
        public void ClearFormatting() => Style = null;
    }

    /// <summary>Find on the text of a range (or the selection), with Word's wildcards as regular expressions.</summary>
    public class Find
    {
        readonly Range r;
        internal Find(Range r) { this.r = r; }

        public string Text { get; set; } = string.Empty;
        public Replacement Replacement { get; } = new Replacement();
        public bool Forward { get; set; } = true;
        public WdFindWrap Wrap { get; set; }
        public bool Format { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool MatchWildcards { get; set; }
        public bool IgnoreSpace { get; set; }
        public bool Found { get; private set; }
        /// <summary>
        /// Style and Format are stored but Execute never reads them, so only text is matched; Word
        /// also matches formatting when Format is true.
        /// </summary>
        public object Style { get; set; }
        public void ClearFormatting() { Style = null; Format = false; }

        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards, ref object MatchSoundsLike,
            ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith, ref object Replace,
            ref object MatchKashida, ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl)
            => Execute(FindText, MatchCase, MatchWholeWord, MatchWildcards, MatchSoundsLike, MatchAllWordForms, Forward, Wrap, Format, ReplaceWith, Replace);

        /// <summary>
        /// MatchSoundsLike, MatchAllWordForms, the Kashida, diacritic, alef-hamza and control
        /// options, and IgnoreSpace have no effect here, unlike in Word.
        /// </summary>
        public bool Execute(object FindText = null, object MatchCase = null, object MatchWholeWord = null, object MatchWildcards = null,
            object MatchSoundsLike = null, object MatchAllWordForms = null, object Forward = null, object Wrap = null, object Format = null,
            object ReplaceWith = null, object Replace = null, object MatchKashida = null, object MatchDiacritics = null, object MatchAlefHamza = null,
            object MatchControl = null)
        {
            Text = Err.Opt(FindText, Text); this.MatchCase = Err.Opt(MatchCase, this.MatchCase);
            this.MatchWholeWord = Err.Opt(MatchWholeWord, this.MatchWholeWord); this.MatchWildcards = Err.Opt(MatchWildcards, this.MatchWildcards);
            this.Forward = Err.Opt(Forward, this.Forward); this.Wrap = Err.Opt(Wrap, this.Wrap);
            string with = Err.Opt(ReplaceWith, Replacement.Text);
            var mode = Err.Opt(Replace, WdReplace.wdReplaceNone);
            var re = Pattern(Text);
            string text = r.StoryText;
            bool whole = r is Selection || r.start == r.end || last != null && last[0] == r.start && last[1] == r.end;
            int from = r.start, to = r.end;
            if (whole) { from = this.Forward ? r.end : 0; to = this.Forward ? text.Length : r.start; }
            if (mode == WdReplace.wdReplaceAll)
            {
                if (whole && this.Wrap == WdFindWrap.wdFindContinue) { from = 0; to = text.Length; }
                var ms = re.Matches(text.Substring(0, to), from).Cast<Match>().Where(m => m.Length > 0 || m.Index < to).ToList();
                for (int i = ms.Count - 1; i >= 0; i--) new Range(r.story, ms[i].Index, ms[i].Index + ms[i].Length).Text = Expand(ms[i], with);
                return Found = ms.Count > 0;
            }
            Match hit = Search(re, text, from, to);
            if (hit == null && whole && this.Wrap == WdFindWrap.wdFindContinue) hit = Search(re, text, 0, text.Length);
            Found = hit != null;
            if (!Found) return false;
            if (r is Selection sel) sel.SetSpan(r.story, hit.Index, hit.Index + hit.Length); else r.SetRange(hit.Index, hit.Index + hit.Length);
            if (mode == WdReplace.wdReplaceOne) r.Text = Expand(hit, with);
            last = new[] { r.start, r.end };
            return true;
        }
        int[] last;

        Match Search(Regex re, string text, int from, int to)
        {
            var ms = re.Matches(text.Substring(0, to), Math.Min(from, to)).Cast<Match>().Where(m => m.Length > 0);
            return Forward ? ms.FirstOrDefault() : ms.LastOrDefault();
        }

        string Expand(Match m, string with)
        {
            // With wildcards, only backslash-digit group references are expanded here, so ^&, ^p
            // and ^t stay literal; Word expands these in wildcard replacements too.
            if (MatchWildcards) return Regex.Replace(with, @"\\(\d)", x => m.Groups[int.Parse(x.Groups[1].Value)].Value);
            return with.Replace("^&", m.Value).Replace("^p", "\r").Replace("^t", "\t").Replace("^l", "\v").Replace("^^", "^");
        }

        /// <summary>Word's search text as a regular expression (wildcards: ? * [] [!] {n,m} @ &lt; &gt; () and \ escapes).</summary>
        internal Regex Pattern(string find)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < find.Length; i++)
            {
                char c = find[i];
                if (c == '^' && i + 1 < find.Length)
                {
                    char k = find[++i];
                    sb.Append(k == 'p' ? "\\r" : k == 't' ? "\\t" : k == 'l' ? "\\v" : k == '?' ? "." : k == '#' ? "\\d" : k == '$' ? "\\p{L}" : k == 'w' ? "\\s+" : Regex.Escape(k.ToString()));
                }
                else if (!MatchWildcards) sb.Append(Regex.Escape(c.ToString()));
                else if (c == '\\' && i + 1 < find.Length) sb.Append(Regex.Escape(find[++i].ToString()));
                else if (c == '?') sb.Append("[\\s\\S]");
                else if (c == '*') sb.Append("[\\s\\S]*?");
                else if (c == '@') sb.Append("+");
                else if (c == '<') sb.Append("\\b(?=\\w)");
                else if (c == '>') sb.Append("\\b(?<=\\w)");
                else if (c == '(' || c == ')') sb.Append(c);
                else if (c == '{') { int j = find.IndexOf('}', i); sb.Append(find.Substring(i, j - i + 1).Replace(';', ',')); i = j; }
                else if (c == '[')
                {
                    int j = find.IndexOf(']', i + 1);
                    string set = find.Substring(i + 1, j - i - 1);
                    bool not = set.StartsWith("!");
                    if (not) set = set.Substring(1);
                    sb.Append('[').Append(not ? "^" : "").Append(Regex.Replace(set, @"[\\\]\[^]", m => "\\" + m.Value)).Append(']');
                    i = j;
                }
                else sb.Append(Regex.Escape(c.ToString()));
            }
            string p = sb.ToString();
            if (MatchWholeWord && !MatchWildcards) p = "\\b" + p + "\\b";
            return new Regex(p, MatchCase || MatchWildcards ? RegexOptions.None : RegexOptions.IgnoreCase);
        }

        /// <summary>Highlights every match in the range (kept until ClearHitHighlight).</summary>
        public bool HitHighlight(object FindText, object HighlightColor = null, object TextColor = null, object MatchCase = null, object MatchWholeWord = null,
            object MatchPrefix = null, object MatchSuffix = null, object MatchPhrase = null, object MatchWildcards = null, object MatchSoundsLike = null,
            object MatchAllWordForms = null, object MatchByte = null, object MatchFuzzy = null, object MatchKashida = null, object MatchDiacritics = null,
            object MatchAlefHamza = null, object MatchControl = null, object IgnoreSpace = null, object IgnorePunct = null, object HanjaPhoneticHangul = null)
        {
            // TextColor is ignored, and so is every match option other than case, whole word and
            // wildcards; Word applies them.
            this.MatchCase = Err.Opt(MatchCase, this.MatchCase); this.MatchWildcards = Err.Opt(MatchWildcards, this.MatchWildcards);
            this.MatchWholeWord = Err.Opt(MatchWholeWord, this.MatchWholeWord);
            var ms = Pattern(Err.Opt(FindText, Text)).Matches(r.StoryText.Substring(0, r.end), r.start).Cast<Match>().Where(m => m.Length > 0).ToList();
            foreach (var m in ms) new Range(r.story, m.Index, m.Index + m.Length).SetFmt("HitHighlight", HighlightColor ?? WdColor.wdColorYellow);
            return ms.Count > 0;
        }

        public bool ClearHitHighlight() => r.story.Formats.RemoveAll(f => f.Key == "HitHighlight") > 0;
    }

    /// <summary>The clipboard as Word fills and reads it: text and RTF.</summary>
    internal static class Clip
    {
        static T Sta<T>(Func<T> f)
        {
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA) return f();
            T res = default;
            var t = new System.Threading.Thread(() => res = f());
            t.SetApartmentState(System.Threading.ApartmentState.STA);
            t.Start(); t.Join();
            return res;
        }

        internal static void Put(string text) => Sta(() =>
        {
            var d = new System.Windows.Forms.DataObject();
            d.SetData(System.Windows.Forms.DataFormats.UnicodeText, text.Replace("\r", "\r\n"));
            d.SetData(System.Windows.Forms.DataFormats.Rtf, TextFile.ToRtf(text));
            System.Windows.Forms.Clipboard.SetDataObject(d, true);
            return 0;
        });

        internal static string Get() => Sta(() =>
        {
            var d = System.Windows.Forms.Clipboard.GetDataObject();
            if (d == null) return null;
            if (d.GetDataPresent(System.Windows.Forms.DataFormats.Rtf)) return TextFile.FromRtf(d.GetData(System.Windows.Forms.DataFormats.Rtf) as string ?? "");
            var t = d.GetData(System.Windows.Forms.DataFormats.UnicodeText) as string ?? d.GetData(System.Windows.Forms.DataFormats.Text) as string;
            return t?.Replace("\r\n", "\r").Replace('\n', '\r');
        });
    }
}
