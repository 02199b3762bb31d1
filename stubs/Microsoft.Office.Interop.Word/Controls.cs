// Stand-in for Word's interop library (Microsoft.Office.Interop.Word): content controls, fields, form fields,
// bookmarks and hyperlinks. Each is an in-memory list entry of its document anchored on a range of a story.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public class ContentControls : WordList<ContentControl>
    {
        readonly Range parent;
        internal ContentControls(Range parent, IEnumerable<ContentControl> items) : base(items.OrderBy(c => c.range.start)) { this.parent = parent; }
        internal ContentControls(Range parent, Func<IEnumerable<ContentControl>> items) : base(() => items().OrderBy(c => c.range.start)) { this.parent = parent; }
        public ContentControl this[object Index] => Index is string id ? Items.FirstOrDefault(c => c.ID == id) ?? throw Err.NoMember() : At(Err.Opt(Index, 1));

        public ContentControl Add(WdContentControlType Type, ref object Range) => Add(Type, Range);
        /// <summary>A new content control around the range given (or the collection's own range).</summary>
        public ContentControl Add(WdContentControlType Type = WdContentControlType.wdContentControlRichText, object Range = null)
        {
            var r = Range as Range ?? parent;
            var doc = r.story.Doc;
            var cc = new ContentControl(doc, Type, new Range(r.story, r.start, r.end));
            doc.contentControls.Add(cc);
            if (Type == WdContentControlType.wdContentControlPicture && cc.Range.InlineShapes.Count == 0) doc.inlineShapes.Add(new InlineShape(cc.Range, null));
            if (Type == WdContentControlType.wdContentControlCheckBox && r.start == r.end) cc.Range.Text = "\u2610";
            return cc;
        }
    }

    /// <summary>A content control: its Range is the text inside it.</summary>
    public class ContentControl
    {
        readonly Document doc;
        internal Range range;
        static int lastId = 1000;
        internal ContentControl(Document doc, WdContentControlType type, Range r)
        {
            this.doc = doc; Type = type; range = r; ID = (++lastId).ToString(CultureInfo.InvariantCulture);
            DropdownListEntries = new ContentControlListEntries(this);
        }

        public string ID { get; }
        public WdContentControlType Type { get; set; }
        public Range Range => range.Handed();
        public Application Application => doc.Application;
        public string Tag { get; set; }
        public string Title { get; set; }
        public bool LockContents { get; set; }
        public bool LockContentControl { get; set; }
        public bool Checked { get => range.Text == "\u2612"; set => Range.Text = value ? "\u2612" : "\u2610"; }
        public string DateDisplayFormat { get; set; } = "dd.MM.yyyy";
        public WdLanguageID DateDisplayLocale { get; set; } = WdLanguageID.wdGerman;
        public WdContentControlDateStorageFormat DateStorageFormat { get; set; }
        public int Color { get; set; } = (int)WdColor.wdColorAutomatic;
        public ContentControlListEntries DropdownListEntries { get; }
        public XMLMapping XMLMapping => mapping ?? (mapping = new XMLMapping(this));
        XMLMapping mapping;
        public BuildingBlock PlaceholderText { get; private set; }
        public ContentControl ParentContentControl => doc.contentControls.Where(c => c != this && c.range.story == range.story && c.range.start <= range.start && range.end <= c.range.end)
            .OrderBy(c => c.range.end - c.range.start).FirstOrDefault();

        public void SetPlaceholderText(object BuildingBlock = null, object Range = null, object Text = null)
            => PlaceholderText = BuildingBlock as BuildingBlock ?? new BuildingBlock("Placeholder", Text as string ?? (Range as Range)?.Text ?? string.Empty);
        public void Delete(bool DeleteContents = false)
        {
            if (DeleteContents) Range.Text = string.Empty;
            doc.contentControls.Remove(this);
        }
    }

    public class BuildingBlock
    {
        internal BuildingBlock(string name, string value) { Name = name; Value = value; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class ContentControlListEntries : WordList<ContentControlListEntry>
    {
        internal readonly ContentControl cc;
        internal ContentControlListEntries(ContentControl cc) { this.cc = cc; }
        public ContentControlListEntry this[int Index] => At(Index);
        public ContentControlListEntry Add(string Text, string Value = "", int Index = 0)
        {
            var e = new ContentControlListEntry(this) { Text = Text, Value = string.IsNullOrEmpty(Value) ? Text : Value };
            Items.Insert(Index > 0 ? Math.Min(Index - 1, Count) : Count, e);
            return e;
        }
        public void Clear() => Items.Clear();
    }

    public class ContentControlListEntry
    {
        readonly ContentControlListEntries owner;
        internal ContentControlListEntry(ContentControlListEntries owner) { this.owner = owner; }
        public string Text { get; set; }
        public string Value { get; set; }
        public int Index => owner.Items.IndexOf(this) + 1;
        /// <summary>Shows this entry as the content control's text.</summary>
        public void Select() => owner.cc.Range.Text = Text;
        public void Delete() => owner.Items.Remove(this);
    }

    /// <summary>The custom XML node a content control is mapped to: the control shows the node's value (a date control in its DateDisplayFormat).</summary>
    public class XMLMapping
    {
        readonly ContentControl cc;
        internal XMLMapping(ContentControl cc) { this.cc = cc; }
        public string XPath { get; private set; }
        public Core.CustomXMLPart CustomXMLPart { get; private set; }
        /// <summary>Maps to the node in Source, or without Source in the first part of the document where the XPath finds a node.</summary>
        public bool SetMapping(string XPath, string PrefixMapping = "", Core.CustomXMLPart Source = null)
        {
            Delete();
            this.XPath = XPath;
            CustomXMLPart = Source ?? cc.range.story.Doc.CustomXMLParts.Cast<Core.CustomXMLPart>().FirstOrDefault(p => p.SelectSingleNode(XPath) != null);
            if (CustomXMLPart != null) CustomXMLPart.Changed += Show;
            Show();
            return true;
        }
        public void Delete()
        {
            if (CustomXMLPart != null) CustomXMLPart.Changed -= Show;
            XPath = null; CustomXMLPart = null;
        }

        /// <summary>
        /// The mapping runs one way only in this stub: a change to the custom XML part rewrites the
        /// control's text, but editing the control never writes back to the node. In Word, a mapped
        /// control and its node stay in step both ways.
        /// </summary>
        void Show()
        {
            var node = CustomXMLPart?.SelectSingleNode(XPath);
            if (node == null || !cc.range.story.Doc.contentControls.Contains(cc)) return;
            string f = cc.DateDisplayFormat.Replace("AM/PM", "tt").Replace("am/pm", "tt");
            cc.Range.Text = cc.Type == WdContentControlType.wdContentControlDate && DateTime.TryParse(node.Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d)
                ? d.ToString(f.Length == 1 ? "%" + f : f, CultureInfo.GetCultureInfo((int)cc.DateDisplayLocale)) : node.Text;
        }
    }

    public class Fields : WordList<Field>
    {
        readonly Range parent;
        internal Fields(Range parent, IEnumerable<Field> items) : base(items.OrderBy(f => f.result.start)) { this.parent = parent; }
        internal Fields(Range parent, Func<IEnumerable<Field>> items) : base(() => items().OrderBy(f => f.result.start)) { this.parent = parent; }
        public Field this[int Index] => At(Index);
        public bool Locked { get => Items.All(f => f.Locked); set { foreach (var f in Items) f.Locked = value; } }

        public Field Add(Range Range, ref object Type, ref object Text, ref object PreserveFormatting) => Add(Range, Type, Text, PreserveFormatting);
        /// <summary>A new field in place of the range: its code is built from the type's keyword and Text, its result computed.</summary>
        public Field Add(Range Range, object Type = null, object Text = null, object PreserveFormatting = null)
        {
            var type = Err.Opt(Type, WdFieldType.wdFieldEmpty);
            string code = Err.Opt(Text, string.Empty);
            if (type != WdFieldType.wdFieldEmpty) code = Field.Keyword(type) + (code.Length > 0 ? " " + code : string.Empty);
            if (Err.Opt(PreserveFormatting, false)) code += " \\* MERGEFORMAT";
            Range.Text = string.Empty;
            var f = new Field(Range.story.Doc, " " + code + " ", new Range(Range.story, Range.start, Range.start));
            Range.story.Doc.fields.Add(f);
            f.Update();
            return f;
        }
        /// <summary>Updates every field; returns 0 as Word does when no field failed.</summary>
        public int Update() { foreach (var f in Items) f.Update(); return 0; }
    }

    /// <summary>A field: its code is a story of its own, its result a span of the document's text.</summary>
    public class Field
    {
        readonly Document doc;
        readonly Story code;
        internal readonly Range result;
        internal Field(Document doc, string codeText, Range result)
        {
            this.doc = doc; this.result = result;
            code = new Story(doc, WdStoryType.wdMainTextStory, codeText, false) { Owner = this };
        }

        internal static string Keyword(WdFieldType t)
        {
            switch (t)
            {
                case WdFieldType.wdFieldFormTextInput: return "FORMTEXT";
                case WdFieldType.wdFieldFormCheckBox: return "FORMCHECKBOX";
                case WdFieldType.wdFieldFormDropDown: return "FORMDROPDOWN";
                case WdFieldType.wdFieldSequence: return "SEQ";
                case WdFieldType.wdFieldExpression: return "=";
                default: return t.ToString().Substring(7).ToUpperInvariant();
            }
        }

        static readonly Regex tokens = new Regex("\"[^\"]*\"|\\\\[*@#!]|\\S+");
        List<string> Tokens => tokens.Matches(code.Text).Cast<Match>().Select(m => m.Value.Trim('"')).ToList();

        public Range Code => new Range(code, 0, code.Text.Length);
        public Range Result => result.Handed();
        public WdFieldType Type
        {
            get
            {
                string k = Tokens.FirstOrDefault() ?? string.Empty;
                foreach (WdFieldType t in Enum.GetValues(typeof(WdFieldType))) if (t != WdFieldType.wdFieldEmpty && string.Equals(Keyword(t), k, StringComparison.OrdinalIgnoreCase)) return t;
                return WdFieldType.wdFieldEmpty;
            }
        }
        public bool Locked { get; set; }
        public int Index => doc.Fields.Items.IndexOf(this) + 1;
        public Field Next => doc.Fields.Items.SkipWhile(f => f != this).Skip(1).FirstOrDefault();
        public Field Previous => doc.Fields.Items.TakeWhile(f => f != this).LastOrDefault();
        public Application Application => doc.Application;
        public void Select() => result.Select();
        public void Delete() { Result.Text = string.Empty; doc.fields.Remove(this); }

        /// <summary>Recomputes the result from the code (document properties and variables, dates, bookmarks, button texts).</summary>
        public bool Update()
        {
            if (Locked) return true;
            var t = Tokens;
            string arg = t.Count > 1 ? t[1] : string.Empty;
            int at = t.IndexOf("\\@");
            string fmt = at >= 0 && at + 1 < t.Count ? t[at + 1] : null;
            string Show(object v) => v is DateTime d ? (fmt != null ? d.ToString(fmt) : d.ToShortDateString()) : Convert.ToString(v, CultureInfo.CurrentCulture);
            string value;
            switch (Type)
            {
                // Every date field here shows the current time, while Word shows the document's
                // print, save or creation date for PRINTDATE, SAVEDATE and CREATEDATE.
                case WdFieldType.wdFieldDate: case WdFieldType.wdFieldTime: case WdFieldType.wdFieldPrintDate:
                case WdFieldType.wdFieldSaveDate: case WdFieldType.wdFieldCreateDate:
                    value = Show(DateTime.Now); break;
                case WdFieldType.wdFieldDocProperty:
                    var pv = Property(doc.CustomDocumentProperties, arg);
                    value = pv != null ? Show(pv) : "Error! Unknown document property name.";
                    break;
                case WdFieldType.wdFieldDocVariable:
                    value = doc.Variables.Items.FirstOrDefault(x => x.Name == arg)?.Value ?? "Error! No document variable supplied."; break;
                case WdFieldType.wdFieldRef:
                    value = doc.bookmarks.FirstOrDefault(b => b.Name == arg)?.Range.Text ?? "Error! Reference source not found."; break;
                case WdFieldType.wdFieldGoToButton: case WdFieldType.wdFieldMacroButton:
                    value = string.Join(" ", t.Skip(2).Where(x => !x.StartsWith("\\"))); break;
                case WdFieldType.wdFieldMergeField: value = "\u00AB" + arg + "\u00BB"; break;
                case WdFieldType.wdFieldFileName: value = doc.Name; break;
                // Both field types give the operating system's logon name in this stub. In Word,
                // AUTHOR shows the document's Author property and USERNAME the user name set in
                // Word's options.
                case WdFieldType.wdFieldAuthor: case WdFieldType.wdFieldUserName: value = Environment.UserName; break;
                // Page, page count and section numbers are always 1 here, because this stub has no
                // pagination; Word computes them from the laid-out document.
                case WdFieldType.wdFieldPage: case WdFieldType.wdFieldNumPages: case WdFieldType.wdFieldSection: value = "1"; break;
                case WdFieldType.wdFieldQuote: value = arg; break;
                case WdFieldType.wdFieldHyperlink: value = result.start == result.end ? arg : null; break;
                default: value = null; break;
            }
            if (value != null) Result.Text = value;
            return true;
        }

        static object Property(object props, string name)
        {
            try { return ((Core.DocumentProperties)props)[name].Value; }
            catch (ArgumentException) { return null; }
        }
    }

    public class FormFields : WordList<FormField>
    {
        readonly Range parent;
        internal FormFields(Range parent, IEnumerable<FormField> items) : base(items.OrderBy(f => f.Range.start)) { this.parent = parent; }
        internal FormFields(Range parent, Func<IEnumerable<FormField>> items) : base(() => items().OrderBy(f => f.Range.start)) { this.parent = parent; }
        public FormField this[object Index] => Index is string n ? Items.FirstOrDefault(f => f.Name == n) ?? throw Err.NoMember() : At(Err.Opt(Index, 1));
        public bool Shaded { get => parent.story.Doc.formFieldsShaded; set => parent.story.Doc.formFieldsShaded = value; }

        /// <summary>A new text input, check box or drop-down form field in place of the range, named as Word names them (Text1, Check1...).</summary>
        public FormField Add(Range Range, WdFieldType Type)
        {
            var doc = Range.story.Doc;
            string prefix = Type == WdFieldType.wdFieldFormCheckBox ? "Check" : Type == WdFieldType.wdFieldFormDropDown ? "Dropdown" : "Text";
            int n = 1;
            while (doc.formFields.Any(f => f.Name == prefix + n)) n++;
            var field = doc.Fields.Add(Range, Type);
            field.Result.Text = Type == WdFieldType.wdFieldFormCheckBox ? "\u2610" : new string('\u2002', 5);
            var ff = new FormField(doc, field, prefix + n);
            doc.formFields.Add(ff);
            return ff;
        }
    }

    public class FormField
    {
        readonly Document doc;
        readonly Field fld;
        internal FormField(Document doc, Field fld, string name)
        {
            this.doc = doc; this.fld = fld; Name = name;
        }
        public string Name { get; set; }
        public WdFieldType Type => fld.Type;
        public Range Range => fld.Result;
        public string Result { get => fld.result.Text; set => Range.Text = value; }
        public bool Enabled { get; set; } = true;
        List<FormField> Order => doc.formFields.Where(f => f.fld.result.story == fld.result.story).OrderBy(f => f.fld.result.start).ToList();
        public FormField Next { get { var l = Order; int i = l.IndexOf(this); return i + 1 < l.Count ? l[i + 1] : null; } }
        public FormField Previous { get { var l = Order; int i = l.IndexOf(this); return i > 0 ? l[i - 1] : null; } }
        public void Select() => fld.result.Select();
        public void Delete() { fld.Delete(); doc.formFields.Remove(this); }
    }

    public class Bookmarks : WordList<Bookmark>
    {
        readonly Range parent;
        internal Bookmarks(Range parent, IEnumerable<Bookmark> items) : base(items) { this.parent = parent; }
        internal Bookmarks(Range parent, Func<IEnumerable<Bookmark>> items) : base(items) { this.parent = parent; }
        public Bookmark this[object Index] => Index is string n ? parent.story.Doc.bookmarks.FirstOrDefault(b => string.Equals(b.Name, n, StringComparison.OrdinalIgnoreCase)) ?? throw Err.NoMember() : At(Err.Opt(Index, 1));
        public bool Exists(string Name) => parent.story.Doc.bookmarks.Any(b => string.Equals(b.Name, Name, StringComparison.OrdinalIgnoreCase));

        static readonly Regex validName = new Regex(@"^[\p{L}_][\p{L}\p{N}_]{0,39}$");
        public Bookmark Add(string Name, ref object Range) => Add(Name, Range);
        /// <summary>A bookmark of that name on the range (an old one of the same name moves there).</summary>
        public Bookmark Add(string Name, object Range = null)
        {
            if (Name == null || !validName.IsMatch(Name)) throw Err.Bad("Bad bookmark name.");
            var r = Range as Range ?? (Range as Selection)?.Range ?? parent;
            var doc = r.story.Doc;
            doc.bookmarks.RemoveAll(b => string.Equals(b.Name, Name, StringComparison.OrdinalIgnoreCase));
            var bm = new Bookmark(doc, Name, new Range(r.story, r.start, r.end));
            doc.bookmarks.Add(bm);
            return bm;
        }
    }

    public class Bookmark
    {
        readonly Document doc;
        readonly Range range;
        internal Bookmark(Document doc, string name, Range range) { this.doc = doc; Name = name; this.range = range; }
        public string Name { get; }
        public Range Range => range.Handed();
        public int Start { get => range.start; set => range.Start = value; }
        public int End { get => range.end; set => range.End = value; }
        public bool Empty => range.start == range.end;
        public void Select() => range.Select();
        public void Delete() => doc.bookmarks.Remove(this);
        public Bookmark Copy(string Name) => doc.Bookmarks.Add(Name, range);
    }
}
