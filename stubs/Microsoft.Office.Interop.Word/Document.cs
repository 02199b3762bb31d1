// Stand-in for Word's interop library (Microsoft.Office.Interop.Word): documents, their windows, sections,
// headers and footers, variables and templates, and reading and writing a document's text to files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    public delegate void DocumentEvents2_NewEventHandler();
    public delegate void DocumentEvents2_OpenEventHandler();
    public delegate void DocumentEvents2_CloseEventHandler();

    public interface DocumentEvents2_Event
    {
        event DocumentEvents2_NewEventHandler New;
        event DocumentEvents2_OpenEventHandler Open;
        event DocumentEvents2_CloseEventHandler Close;
    }

    /// <summary>A document: its main text story and the in-memory lists of what it holds.</summary>
    public class _Document
    {
        internal _Document(Application app, string text, string fullName)
        {
            Application = app;
            main = new Story((Document)this, WdStoryType.wdMainTextStory, text.EndsWith("\r") ? text : text + "\r");
            FullName = fullName ?? "Document" + (++app.docCounter);
            Styles = new Styles((Document)this);
            Sections = new Sections((Document)this);
            ActiveWindow = new Window((Document)this);
            shapes = new Shapes((Document)this);
            Saved = true;
        }

        internal readonly Story main;
        internal readonly List<Field> fields = new List<Field>();
        internal readonly List<FormField> formFields = new List<FormField>();
        internal readonly List<Bookmark> bookmarks = new List<Bookmark>();
        internal readonly List<ContentControl> contentControls = new List<ContentControl>();
        internal readonly List<Table> tables = new List<Table>();
        internal readonly List<InlineShape> inlineShapes = new List<InlineShape>();
        internal readonly Shapes shapes;
        internal readonly KeyBindings keys = new KeyBindings();
        internal bool wordMail;
        string password;
        object template;

        public Application Application { get; }
        public object Parent => Application;
        public string FullName { get; private set; }
        public string Name => System.IO.Path.GetFileName(FullName);
        public string Path => System.IO.Path.GetDirectoryName(FullName) ?? string.Empty;
        public bool Saved { get; set; }
        public bool ReadOnly { get; internal set; }
        public Range Content => new Range(main, 0, main.Text.Length);
        public Range Range(ref object Start, ref object End) => Range(Start, End);
        public Range Range(object Start = null, object End = null) => new Range(main, Err.Opt(Start, 0), Err.Opt(End, main.Text.Length));
        public Paragraphs Paragraphs => Content.Paragraphs;
        public Tables Tables => new Tables(Content, () => tables.Where(t => t.range.story == main));
        public Fields Fields => new Fields(Content, () => fields.Where(f => f.Result.story == main));
        public FormFields FormFields => new FormFields(Content, () => formFields.Where(f => f.Range.story == main));
        internal bool formFieldsShaded = true;
        public Bookmarks Bookmarks => new Bookmarks(Content, () => bookmarks.OrderBy(b => b.Name, StringComparer.OrdinalIgnoreCase));
        public ContentControls ContentControls => new ContentControls(Content, () => contentControls.Where(c => c.range?.story == main));
        public InlineShapes InlineShapes => new InlineShapes(Content, () => inlineShapes.Where(s => s.Range.story == main));
        public Shapes Shapes => shapes;
        public Variables Variables { get; } = new Variables();
        public Styles Styles { get; }
        public Sections Sections { get; }
        public Core.CustomXMLParts CustomXMLParts { get; } = new Core.CustomXMLParts();
        public object CustomDocumentProperties { get; } = new Core.DocumentProperties();
        public Window ActiveWindow { get; }
        public object AttachedTemplate
        {
            get => template ?? Application.NormalTemplate;
            set => template = value is Template t ? t : Application.Templates.Get(value as string);
        }
        public bool TrackRevisions { get; set; }
        public WdDocumentKind Kind { get; set; }
        public bool FormattingShowClear { get; set; }
        public bool FormattingShowFont { get; set; }
        public bool FormattingShowParagraph { get; set; }
        public bool FormattingShowNumbering { get; set; }
        public bool FormattingShowNextLevel { get; set; }
        public bool FormattingShowUserStyleName { get; set; }
        public WdShowFilter FormattingShowFilter { get; set; }
        public WdStyleSort StyleSortMethod { get; set; }
        public bool EnforceStyle { get; set; }
        public bool AutoFormatOverride { get; set; }
        public bool LockTheme { get; set; }
        public bool LockQuickStyleSet { get; set; }

        public WdProtectionType ProtectionType { get; private set; } = WdProtectionType.wdNoProtection;
        public void Protect(WdProtectionType Type, ref object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock)
            => Protect(Type, NoReset, Password);
        public void Protect(WdProtectionType Type, object NoReset = null, object Password = null, object UseIRM = null, object EnforceStyleLock = null)
        {
            ProtectionType = Type;
            password = Err.Opt(Password, string.Empty);
        }
        public void Unprotect(ref object Password) => Unprotect(Password);
        public void Unprotect(object Password = null)
        {
            if (ProtectionType != WdProtectionType.wdNoProtection && (password ?? "") != Err.Opt(Password, string.Empty))
                throw new COMException("The password is incorrect.", unchecked((int)0x800A1520));
            ProtectionType = WdProtectionType.wdNoProtection;
        }

        public void Activate() => Application.Activate((Document)this);
        public void Select() => Content.Select();
        /// <summary>
        /// The body is empty in this stub, so nothing is sent, whereas Word opens a mail message
        /// with the document attached.
        /// </summary>
        public void SendMail() { }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) => Close(SaveChanges);
        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            if (Application.BeforeClose((Document)this)) return;
            object s = SaveChanges;
            // Word would ask the user, or show a Save As dialog for a document without a file.
            // This stub never prompts: it saves only when saving is asked for and the document
            // already has a file, and otherwise closes it unsaved.
            if ((s is bool b && b || s != null && !(s is bool) && !(s is System.Reflection.Missing) && Convert.ToInt32(s) == -1) && Path != string.Empty) Save();
            ((Document)this).OnClose();
            Application.Documents.Remove((Document)this);
        }

        public void Save()
        {
            if (Path == string.Empty) throw new COMException("The document has no file name yet; use SaveAs.", unchecked((int)0x800A1066));
            SaveAs2(FullName);
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
            ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
            ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
            ref object LineEnding, ref object AddBiDiMarks) => SaveAs2(FileName, FileFormat);
        public void SaveAs2(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
            ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
            ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
            ref object LineEnding, ref object AddBiDiMarks, ref object CompatibilityMode) => SaveAs2(FileName, FileFormat);

        /// <summary>Writes the document's text to the file named (as RTF or PDF when that format is asked for).</summary>
        public void SaveAs2(object FileName = null, object FileFormat = null, object LockComments = null, object Password = null,
            object AddToRecentFiles = null, object WritePassword = null, object ReadOnlyRecommended = null, object EmbedTrueTypeFonts = null,
            object SaveNativePictureFormat = null, object SaveFormsData = null, object SaveAsAOCELetter = null, object Encoding = null,
            object InsertLineBreaks = null, object AllowSubstitutions = null, object LineEnding = null, object AddBiDiMarks = null, object CompatibilityMode = null)
        {
            string file = System.IO.Path.GetFullPath(Err.Opt(FileName, FullName));
            if (Application.BeforeSave((Document)this)) return;
            // Only the main story's text is written here, so headers, fields, bookmarks, tables
            // and formatting are lost. A .docx or .doc name gets plain UTF-8 text, and password,
            // encoding and the other options are ignored, unlike Word, which writes a real
            // document in the chosen format.
            TextFile.Write(file, main.Text, Err.Opt(FileFormat, TextFile.FormatOf(file)));
            FullName = file;
            Saved = true;
        }

        /// <summary>
        /// Only the main text is exported in this stub; the page range, item, bookmark, tagging and
        /// open-after-export options are ignored, while Word honours them.
        /// </summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport, WdExportOptimizeFor OptimizeFor,
            WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks,
            bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
            => TextFile.Write(OutputFileName, main.Text, (WdSaveFormat)(int)ExportFormat);
    }

    /// <summary>The document with its events (New, Open, Close).</summary>
    public class Document : _Document, DocumentEvents2_Event
    {
        internal Document(Application app, string text, string fullName) : base(app, text, fullName) { }

        public event DocumentEvents2_NewEventHandler New;
        public event DocumentEvents2_OpenEventHandler Open;
        DocumentEvents2_CloseEventHandler close;
        event DocumentEvents2_CloseEventHandler DocumentEvents2_Event.Close { add => close += value; remove => close -= value; }
        internal void OnNew() => New?.Invoke();
        internal void OnOpen() => Open?.Invoke();
        internal void OnClose() => close?.Invoke();
    }

    public class DocumentClass : Document
    {
        internal DocumentClass(Application app, string text, string fullName) : base(app, text, fullName) { }
    }

    public class Documents : WordList<Document>
    {
        readonly Application app;
        internal Documents(Application app) { this.app = app; }

        public Document this[object Index] => Index is string s
            ? Items.FirstOrDefault(d => string.Equals(d.Name, s, StringComparison.OrdinalIgnoreCase) || string.Equals(d.FullName, s, StringComparison.OrdinalIgnoreCase)) ?? throw Err.NoMember()
            : At(Err.Opt(Index, 1));

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible) => Add(Template);
        /// <summary>A new document: the template's text (if one is named), or one empty paragraph.</summary>
        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            string t = Err.Opt(Template, string.Empty);
            var d = new DocumentClass(app, t == string.Empty ? "\r" : TextFile.Read(t), null);
            if (t != string.Empty) d.AttachedTemplate = t;
            Items.Add(d);
            app.Activate(d);
            d.OnNew();
            app.OnNewDocument(d);
            return d;
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument,
            ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format,
            ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
            => Open(FileName, ConfirmConversions, ReadOnly);
        /// <summary>Opens the file named: its text becomes the document's text.</summary>
        public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null, object AddToRecentFiles = null,
            object PasswordDocument = null, object PasswordTemplate = null, object Revert = null, object WritePasswordDocument = null,
            object WritePasswordTemplate = null, object Format = null, object Encoding = null, object Visible = null, object OpenAndRepair = null,
            object DocumentDirection = null, object NoEncodingDialog = null, object XMLTransform = null)
        {
            string f = System.IO.Path.GetFullPath(Err.Opt(FileName, string.Empty));
            if (!File.Exists(f)) throw new COMException("Sorry, we couldn't find your file. (" + f + ")", unchecked((int)0x800A1436));
            // Only the file's text is loaded here; passwords, format, encoding and visibility are
            // ignored, where Word applies them.
            var d = new DocumentClass(app, TextFile.Read(f), f) { ReadOnly = Err.Opt(ReadOnly, false) };
            Items.Add(d);
            app.Activate(d);
            d.OnOpen();
            app.OnDocumentOpen(d);
            return d;
        }

        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            foreach (var d in Items.ToList()) d.Close(SaveChanges);
        }
        /// <summary>
        /// Documents without a file are skipped here, whereas Word asks for a file name for them.
        /// </summary>
        public void Save(object NoPrompt = null, object OriginalFormat = null) { foreach (var d in Items.Where(x => x.Path != string.Empty)) d.Save(); }
        internal void Remove(Document d) { Items.Remove(d); app.Activate(Items.LastOrDefault()); }
    }

    /// <summary>A document's window: its caption, view and selection.</summary>
    public class Window
    {
        internal Window(Document doc) { Document = doc; Selection = new Selection(doc.main); }
        public Document Document { get; }
        public Selection Selection { get; }
        public View View { get; } = new View();
        public string Caption { get => caption ?? Document.Name; set => caption = value; }
        string caption;
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; } = 800;
        public int Height { get; set; } = 600;
        public bool Visible { get; set; } = true;
        public void Activate() => Document.Activate();
    }

    public class View
    {
        public WdViewType Type { get; set; } = WdViewType.wdPrintView;
        public Zoom Zoom { get; } = new Zoom();
        public WdFieldShading FieldShading { get; set; } = WdFieldShading.wdFieldShadingWhenSelected;
        public bool ShowBookmarks { get; set; }
    }

    public class Zoom
    {
        public int Percentage { get; set; } = 100;
    }

    public class Variables : WordList<Variable>
    {
        public Variable this[object Index] => Index is string s ? Items.FirstOrDefault(v => v.Name == s) ?? throw Err.NoMember() : At(Err.Opt(Index, 1));
        public Variable Add(string Name, ref object Value) => Add(Name, Value);
        public Variable Add(string Name, object Value = null)
        {
            if (Items.Any(v => v.Name == Name)) throw Err.Bad("The variable name already exists.");
            var v = new Variable(this, Name) { Value = Err.Opt(Value, string.Empty) };
            Items.Add(v);
            return v;
        }
    }

    /// <summary>A document variable: a named string stored with the document.</summary>
    public class Variable
    {
        readonly Variables owner;
        internal Variable(Variables owner, string name) { this.owner = owner; Name = name; }
        public string Name { get; }
        public string Value { get; set; }
        public int Index => owner.Items.IndexOf(this) + 1;
        public void Delete() => owner.Items.Remove(this);
    }

    public class Sections : WordList<Section>
    {
        /// <summary>
        /// A document always has exactly one section in this stub, and its range is the whole main
        /// text; Word keeps one section per section break.
        /// </summary>
        internal Sections(Document doc) { Items.Add(new Section(doc)); }
        public Section this[int Index] => At(Index);
        public Section First => At(1);
    }

    public class Section
    {
        internal Section(Document doc)
        {
            Document = doc;
            Headers = new HeadersFooters(this, true);
            Footers = new HeadersFooters(this, false);
        }
        internal readonly Document Document;
        public HeadersFooters Headers { get; }
        public HeadersFooters Footers { get; }
        public Range Range => Document.Content;
        public int Index => 1;
    }

    public class HeadersFooters : WordList<HeaderFooter>
    {
        internal HeadersFooters(Section s, bool header)
            : base(new[] { WdHeaderFooterIndex.wdHeaderFooterPrimary, WdHeaderFooterIndex.wdHeaderFooterFirstPage, WdHeaderFooterIndex.wdHeaderFooterEvenPages }
                .Select(i => new HeaderFooter(s, i, header))) { }
        public HeaderFooter this[WdHeaderFooterIndex Index] => At((int)Index);
    }

    /// <summary>A header or footer: a story of its own.</summary>
    public class HeaderFooter
    {
        readonly Section section;
        readonly Story story;
        internal HeaderFooter(Section s, WdHeaderFooterIndex index, bool header)
        {
            section = s; Index = index; Exists = index == WdHeaderFooterIndex.wdHeaderFooterPrimary;
            var type = index == WdHeaderFooterIndex.wdHeaderFooterPrimary ? (header ? WdStoryType.wdPrimaryHeaderStory : WdStoryType.wdPrimaryFooterStory)
                : index == WdHeaderFooterIndex.wdHeaderFooterFirstPage ? (header ? WdStoryType.wdFirstPageHeaderStory : WdStoryType.wdFirstPageFooterStory)
                : header ? WdStoryType.wdEvenPagesHeaderStory : WdStoryType.wdEvenPagesFooterStory;
            story = new Story(s.Document, type) { Owner = this };
        }
        public WdHeaderFooterIndex Index { get; }
        public bool LinkToPrevious { get; set; }
        public Range Range => new Range(story, 0, story.Text.Length);
        public Shapes Shapes => section.Document.Shapes;
        /// <summary>The primary header or footer always exists; first-page and even-page ones when set.</summary>
        public bool Exists { get; set; }
    }

    /// <summary>A template (Normal, or one attached to a document): named by its file, holding key bindings.</summary>
    public class Template
    {
        internal Template(string fullName) { FullName = fullName; }
        internal readonly KeyBindings keys = new KeyBindings();
        public string FullName { get; }
        public string Name => System.IO.Path.GetFileName(FullName);
        public string Path => System.IO.Path.GetDirectoryName(FullName) ?? string.Empty;
        public bool Saved { get; set; } = true;
        /// <summary>
        /// This stub only marks the template saved and writes no file, unlike Word, which saves the
        /// template to disk.
        /// </summary>
        public void Save() => Saved = true;
    }

    public class Templates : WordList<Template>
    {
        public Template this[object Index] => Index is string s ? Items.FirstOrDefault(t => t.FullName == s || t.Name == s) ?? throw Err.NoMember() : At(Err.Opt(Index, 1));
        internal Template Get(string fullName)
        {
            var t = Items.FirstOrDefault(x => string.Equals(x.FullName, fullName, StringComparison.OrdinalIgnoreCase));
            if (t == null) Items.Add(t = new Template(fullName));
            return t;
        }
    }

    /// <summary>Reads and writes a document's text: plain text, RTF, .docx (read) and a one-page PDF (write).</summary>
    internal static class TextFile
    {
        internal static WdSaveFormat FormatOf(string file)
        {
            switch (System.IO.Path.GetExtension(file).ToLowerInvariant())
            {
                case ".rtf": return WdSaveFormat.wdFormatRTF;
                case ".txt": return WdSaveFormat.wdFormatText;
                case ".pdf": return WdSaveFormat.wdFormatPDF;
                case ".doc": return WdSaveFormat.wdFormatDocument;
                case ".dotx": return WdSaveFormat.wdFormatXMLTemplate;
                case ".dotm": return WdSaveFormat.wdFormatXMLTemplateMacroEnabled;
                case ".docm": return WdSaveFormat.wdFormatXMLDocumentMacroEnabled;
                default: return WdSaveFormat.wdFormatDocumentDefault;
            }
        }

        internal static string Read(string file)
        {
            byte[] data = File.ReadAllBytes(file);
            string text;
            // Of a .docx only the paragraph text is read, so formatting, table structure, headers
            // and fields are dropped. Any other file, a binary .doc included, is read as text,
            // where Word loads the whole document in its real format.
            if (data.Length > 1 && data[0] == 'P' && data[1] == 'K')
            {
                using (var zip = new ZipArchive(new MemoryStream(data)))
                {
                    var entry = zip.GetEntry("word/document.xml") ?? throw Err.Bad("The file is not a Word document.");
                    XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                    var xml = XDocument.Load(entry.Open());
                    text = string.Concat(xml.Descendants(w + "p").Select(p => string.Concat(p.Descendants()
                        .Select(x => x.Name == w + "t" ? x.Value : x.Name == w + "tab" ? "\t" : x.Name == w + "br" ? "\v" : "")) + "\r"));
                }
            }
            else
            {
                text = new StreamReader(new MemoryStream(data), Encoding.Default, true).ReadToEnd();
                text = text.StartsWith("{\\rtf") ? FromRtf(text) : text.Replace("\r\n", "\r").Replace('\n', '\r');
            }
            return text.EndsWith("\r") ? text : text + "\r";
        }

        internal static void Write(string file, string text, WdSaveFormat format)
        {
            if (format == WdSaveFormat.wdFormatRTF) File.WriteAllText(file, ToRtf(text), Encoding.ASCII);
            else if (format == WdSaveFormat.wdFormatPDF) File.WriteAllBytes(file, ToPdf(text));
            else File.WriteAllText(file, text.Replace("\a", "").Replace("\r", "\r\n"), Encoding.UTF8);
        }

        internal static string ToRtf(string text)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0 Calibri;}}\f0\fs22 ");
            foreach (char c in text)
            {
                if (c == '\r') sb.Append("\\par\r\n");
                else if (c == '\t') sb.Append("\\tab ");
                else if (c == '\v') sb.Append("\\line ");
                else if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c > 127) sb.Append("\\u").Append((short)c).Append('?');
                else if (c >= ' ') sb.Append(c);
            }
            return sb.Append('}').ToString();
        }

        static readonly Regex rtfWord = new Regex(@"\G([a-z]+)(-?\d+)? ?", RegexOptions.Compiled);
        static readonly string[] rtfSkip = { "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "listtable", "listoverridetable", "rsidtbl", "generator", "themedata", "latentstyles", "datastore", "xmlnstbl" };

        /// <summary>The text of RTF: paragraphs, tabs, line breaks and characters; control groups are skipped.</summary>
        internal static string FromRtf(string rtf)
        {
            var sb = new StringBuilder();
            var groups = new Stack<bool>();
            bool skip = false;
            int uc = 1, toSkip = 0;
            var cp = Encoding.GetEncoding(1252);
            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{') { groups.Push(skip); continue; }
                if (c == '}') { skip = groups.Count > 0 && groups.Pop(); continue; }
                if (c == '\r' || c == '\n') continue;
                if (c != '\\' || i + 1 >= rtf.Length)
                {
                    if (toSkip > 0) toSkip--; else if (!skip) sb.Append(c);
                    continue;
                }
                char n = rtf[i + 1];
                if (n == '\\' || n == '{' || n == '}') { if (!skip) sb.Append(n); i++; continue; }
                if (n == '*') { skip = true; i++; continue; }
                if (n == '\'')
                {
                    if (toSkip > 0) toSkip--; else if (!skip) sb.Append(cp.GetString(new[] { Convert.ToByte(rtf.Substring(i + 2, 2), 16) }));
                    i += 3; continue;
                }
                var m = rtfWord.Match(rtf, i + 1);
                if (!m.Success) { i++; continue; }
                string w = m.Groups[1].Value;
                int.TryParse(m.Groups[2].Value, out int num);
                i += m.Length;
                if (rtfSkip.Contains(w)) skip = true;
                else if (skip) continue;
                else if (w == "par") sb.Append('\r');
                else if (w == "line") sb.Append('\v');
                else if (w == "tab") sb.Append('\t');
                else if (w == "uc") uc = num;
                else if (w == "u") { sb.Append((char)(num < 0 ? num + 65536 : num)); toSkip = uc; }
            }
            return sb.ToString();
        }

        /// <summary>A one-page PDF showing the text's lines.</summary>
        static byte[] ToPdf(string text)
        {
            string Esc(string s) => s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            var lines = text.Replace("\a", "").TrimEnd('\r').Split('\r', '\v');
            string content = "BT /F1 11 Tf 56 790 Td 14 TL " + string.Concat(lines.Select(l => "(" + Esc(l) + ") Tj T* ")) + "ET";
            var objs = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var sb = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Length; i++) { offsets.Add(sb.Length); sb.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n"); }
            int xref = sb.Length;
            sb.Append("xref\n0 ").Append(objs.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int o in offsets) sb.Append(o.ToString("D10")).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size ").Append(objs.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.GetEncoding(1252).GetBytes(sb.ToString());
        }
    }
}
