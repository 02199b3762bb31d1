// Stand-in for Excel's interop library (Microsoft.Office.Interop.Excel): Workbook, Sheets, Names and the stand-in's own
// workbook file format (plain XML of sheets, cells, names and properties, whatever the file's extension).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void WorkbookEvents_OpenEventHandler();
    public delegate void WorkbookEvents_ActivateEventHandler();
    public delegate void WorkbookEvents_DeactivateEventHandler();
    public delegate void WorkbookEvents_BeforeCloseEventHandler(ref bool Cancel);
    public delegate void WorkbookEvents_BeforeSaveEventHandler(bool SaveAsUI, ref bool Cancel);
    public delegate void WorkbookEvents_BeforePrintEventHandler(ref bool Cancel);
    public delegate void WorkbookEvents_SheetActivateEventHandler(object Sh);
    public delegate void WorkbookEvents_SheetDeactivateEventHandler(object Sh);
    public delegate void WorkbookEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);

    /// <summary>The events of a workbook.</summary>
    public interface WorkbookEvents_Event
    {
        event WorkbookEvents_OpenEventHandler Open;
        event WorkbookEvents_ActivateEventHandler Activate;
        event WorkbookEvents_DeactivateEventHandler Deactivate;
        event WorkbookEvents_BeforeCloseEventHandler BeforeClose;
        event WorkbookEvents_BeforeSaveEventHandler BeforeSave;
        event WorkbookEvents_BeforePrintEventHandler BeforePrint;
        event WorkbookEvents_SheetActivateEventHandler SheetActivate;
        event WorkbookEvents_SheetDeactivateEventHandler SheetDeactivate;
        event WorkbookEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
    }

    /// <summary>The workbook's methods and properties as an interface (what code reaches through a cast to _Workbook).</summary>
    public interface _Workbook
    {
        string Name { get; }
        void Activate();
    }

    /// <summary>An in-memory workbook; Save and SaveAs write it in the stand-in's XML file format.</summary>
    public class Workbook : _Workbook, WorkbookEvents_Event
    {
        internal readonly List<Worksheet> SheetList = new List<Worksheet>();
        internal readonly List<Name> AllNames = new List<Name>();
        internal List<Worksheet> SelectedSheets = new List<Worksheet>();
        internal Worksheet ActiveSheetValue;
        internal readonly Bag Props = new Bag();
        internal readonly DocumentProperties CustomProps = new DocumentProperties();
        string _fullName;

        internal Workbook(Application app, string name)
        {
            Application = app;
            _fullName = name;
            Styles = new Styles(this);
            PublishObjects = new PublishObjects(this);
            Windows = new Windows(this);
        }

        #region Identity and file
        public Application Application { get; }
        public dynamic Parent => Application;
        public string FullName => _fullName;
        public string Name => System.IO.Path.GetFileName(_fullName);
        public string Path => System.IO.Path.GetDirectoryName(_fullName) ?? "";
        public bool Saved { get; set; } = true;
        public bool ReadOnly { get; internal set; }

        /// <summary>Saves to the workbook's file (raises BeforeSave and AfterSave).</summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(Path)) throw Xl.Error("The workbook has no file yet; use SaveAs.");
            if (!RaiseBeforeSave(false)) return;
            WriteFile(_fullName);
            Saved = true;
        }

        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null, object ReadOnlyRecommended = null, object CreateBackup = null,
            XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange, object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            if (!RaiseBeforeSave(true)) return;
            string file = System.IO.Path.GetFullPath(Xl.Missing(Filename) ? Name : Filename.ToString());
            // The password is only stored as a plain document property, so the saved file is not
            // encrypted. Real Excel encrypts the file with it.
            if (!Xl.Missing(Password)) Props.Set("Password", Password.ToString());
            WriteFile(file);
            _fullName = file;
            Saved = true;
            ReadOnly = false;
        }

        /// <summary>Closes the workbook (raises BeforeClose, which may cancel); SaveChanges true saves it first.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (Application.EnableEvents)
            {
                bool cancel = false;
                BeforeClose?.Invoke(ref cancel);
                Application.OnWorkbookBeforeClose(this, ref cancel);
                if (cancel) return;
            }
            // An omitted SaveChanges closes the workbook without saving and without asking. Real
            // Excel prompts the user when the workbook has unsaved changes.
            if (Xl.Or(SaveChanges, false))
            {
                if (!Xl.Missing(Filename)) SaveAs(Filename);
                else Save();
            }
            Application.Workbooks.Remove(this);
        }

        internal bool RaiseBeforeSave(bool saveAsUI)
        {
            if (!Application.EnableEvents) return true;
            bool cancel = false;
            BeforeSave?.Invoke(saveAsUI, ref cancel);
            Application.OnWorkbookBeforeSave(this, saveAsUI, ref cancel);
            return !cancel;
        }

        /// <summary>The stand-in's workbook file: XML of the sheets, cells, names and document properties.</summary>
        internal void WriteFile(string file)
        {
            Props.Set("ActiveSheet", ActiveSheetValue?.Index);
            var doc = new XElement("workbook", new XAttribute("format", "excel-stand-in"), Props.ToXml(),
                new XElement("custom", CustomProps.Cast<DocumentProperty>().Select(p => new XElement("prop", new XAttribute("n", p.Name), new XAttribute("type", (int)p.Type),
                    p.Value == null ? null : Xl.TypeAttr(p.Value), new XAttribute("v", p.Value == null ? "" : Xl.ToText(p.Value))))),
                CustomXMLParts.Cast<CustomXMLPart>().Select(p => new XElement("xmlPart", p.XML)),
                AllNames.Select(n => new XElement("name", new XAttribute("n", n.ShortName), new XAttribute("refersTo", n.RefersToText), new XAttribute("visible", n.Visible),
                    n.Sheet == null ? null : new XAttribute("sheet", n.Sheet.Name))),
                SheetList.Select(SheetXml));
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            doc.Save(file);
        }

        internal static XElement SheetXml(Worksheet s) => new XElement("sheet", new XAttribute("name", s.Name), new XAttribute("codeName", s.CodeName ?? ""), s.Props.ToXml(),
            s.RowP.OrderBy(kv => kv.Key).Select(kv => new XElement("row", new XAttribute("i", kv.Key), kv.Value.ToXml())),
            s.ColP.OrderBy(kv => kv.Key).Select(kv => new XElement("col", new XAttribute("i", kv.Key), kv.Value.ToXml())),
            s.CellMap.OrderBy(kv => kv.Key).Select(kv => kv.Value).Where(c => c.Value != null || c.Formula != null || c.P.Count > 0).Select(c => new XElement("c",
                new XAttribute("r", c.Row), new XAttribute("c", c.Col),
                c.Formula == null ? null : new XAttribute("f", c.Formula),
                c.Value == null ? null : new XAttribute("vt", Xl.TypeAttr(c.Value).Value),
                c.Value == null ? null : new XAttribute("v", Xl.ToText(c.Value)), c.P.ToXml())),
            s.CommentMap.Values.Select(c => new XElement("comment", new XAttribute("r", c.Cell.Row), new XAttribute("c", c.Cell.Column), c.Props.ToXml())),
            s.Merged.Select(m => new XElement("merge", new XAttribute("ref", Xl.AreaAddress(m)))),
            s.Conditions.Select(f => new XElement("fc", new XAttribute("ref", f.AppliesTo.get_Address()), new XAttribute("type", f.Type), f.Operator == null ? null : new XAttribute("op", (int)f.Operator),
                new XAttribute("f1", f.Formula1 ?? ""), f.Formula2 == null ? null : new XAttribute("f2", f.Formula2), new XAttribute("stop", f.StopIfTrue), f.Props.ToXml())),
            s.AutoFilter == null ? null : new XElement("autofilter", new XAttribute("ref", s.AutoFilter.Range.get_Address()), s.AutoFilter.Filters.Cast<Filter>().Select((f, i) => !f.On || f.Criteria1 is Array ? null
                : new XElement("f", new XAttribute("i", i + 1), new XAttribute("op", (int)f.Operator), f.Criteria1 == null ? null : new XAttribute("c1", (string)Convert.ToString(f.Criteria1)), f.Criteria2 == null ? null : new XAttribute("c2", (string)Convert.ToString(f.Criteria2))))));

        /// <summary>Reads a workbook file written by the stand-in.</summary>
        internal void ReadFile(string file)
        {
            XElement doc;
            try { doc = XElement.Load(file); }
            catch (Exception e) when (e is System.Xml.XmlException || e is InvalidDataException) { throw Xl.Error("The file format or file extension of '" + file + "' is not valid."); }
            if (doc.Name != "workbook") throw Xl.Error("The file format or file extension of '" + file + "' is not valid.");
            Props.FromXml(doc);
            foreach (var p in doc.Element("custom")?.Elements("prop") ?? Enumerable.Empty<XElement>())
                CustomProps.Add((string)p.Attribute("n"), false, (MsoDocProperties)(int)p.Attribute("type"), p.Attribute("t") == null ? null : Xl.FromText((string)p.Attribute("t"), (string)p.Attribute("v")));
            foreach (var p in doc.Elements("xmlPart")) CustomXMLParts.Add(p.Value);
            foreach (var e in doc.Elements("sheet"))
            {
                var ws = new Worksheet(this, (string)e.Attribute("name")) { CodeName = (string)e.Attribute("codeName") };
                SheetList.Add(ws);
            }
            foreach (var e in doc.Elements("name"))
                AllNames.Add(new Name(this, SheetList.FirstOrDefault(s => s.Name == (string)e.Attribute("sheet")), (string)e.Attribute("n"), (string)e.Attribute("refersTo"))
                { Visible = (bool)e.Attribute("visible") });
            foreach (var e in doc.Elements("sheet")) SheetList.First(s => s.Name == (string)e.Attribute("name")).LoadXml(e);
        }

        /// <summary>Writes ranges as a plain PDF document (one page each, the cells' text line by line).</summary>
        internal void WriteFixedFormat(object filename, IEnumerable<Range> ranges)
        {
            string file = Xl.Missing(filename) ? System.IO.Path.ChangeExtension(FullName, ".pdf") : filename.ToString();
            if (!file.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)) file += ".pdf";
            // The PDF holds one page per range, listing only each non-blank row's cell text, two
            // spaces apart. There is no formatting, gridlines or page breaks, and a long range
            // runs off its single page. Real Excel lays out the printed appearance across as many
            // pages as needed.
            var pages = ranges.Select(r => new[] { r.Sheet.Name }.Concat(Enumerable.Range(r.Row, r.A[0].Rows).Select(row =>
                string.Join("  ", Enumerable.Range(r.Column, r.A[0].Cols).Select(c => (string)new Range(r.Sheet, row, c, row, c).Text))).Where(l => l.Trim().Length > 0)).ToList()).ToList();
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            var kids = new List<int>();
            foreach (var lines in pages)
            {
                string Esc(string t) => t.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                string content = "BT /F1 10 Tf 40 800 Td 12 TL " + string.Join(" ", lines.Select(l => "(" + Esc(l) + ") Tj T*")) + " ET";
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(content) + " >>\nstream\n" + content + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + objects.Count + " 0 R >>");
                kids.Add(objects.Count);
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids.Select(k => k + " 0 R")) + "] /Count " + kids.Count + " >>";
            var sb = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(sb.ToString()));
                sb.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = Encoding.ASCII.GetByteCount(sb.ToString());
            sb.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int o in offsets) sb.Append(o.ToString("D10")).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(file, sb.ToString(), Encoding.GetEncoding("ISO-8859-1"));
        }

        /// <summary>
        /// The Type argument is ignored, so asking for XPS still writes a PDF. Quality, From, To,
        /// IgnorePrintAreas and OpenAfterPublish are also ignored. Real Excel honours each of them.
        /// </summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null, object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
            => WriteFixedFormat(Filename, SheetList.Where(s => s.Visible == XlSheetVisibility.xlSheetVisible).Select(s => s.PrintRange));

        /// <summary>Printing has no printer here: it raises BeforePrint for the visible sheets.</summary>
        public dynamic PrintOut(object From = null, object To = null, object Copies = null, object Preview = null, object ActivePrinter = null, object PrintToFile = null, object Collate = null, object PrToFileName = null, object IgnorePrintAreas = null)
            => Print(SheetList.Where(s => s.Visible == XlSheetVisibility.xlSheetVisible));

        /// <summary>Raises BeforePrint for the sheets; true when no handler cancelled.</summary>
        internal bool Print(IEnumerable<Worksheet> sheets)
        {
            // The sheets argument, and every PrintOut argument, go unused: nothing is printed or
            // written. Real Excel sends the sheets to the printer or, with PrintToFile, to a file.
            if (!Application.EnableEvents) return true;
            bool cancel = false;
            BeforePrint?.Invoke(ref cancel);
            Application.OnWorkbookBeforePrint(this, ref cancel);
            return !cancel;
        }

        /// <summary>There is no macro code to run here (auto macros come from VBA).</summary>
        public void RunAutoMacros(XlRunAutoMacro Which) { }
        #endregion

        #region Sheets, names, windows
        public Sheets Worksheets => new Sheets(this, null);
        public Sheets Sheets => new Sheets(this, null);

        /// <summary>The active sheet of the workbook.</summary>
        public dynamic ActiveSheet => ActiveSheetValue;
        public Names Names => new Names(this, null);
        public Styles Styles { get; }
        public Windows Windows { get; }
        public PublishObjects PublishObjects { get; }
        /// <summary>Chart sheets (workbooks here hold worksheets only).</summary>
        public Charts Charts => new Charts();

        /// <summary>A name in the sheet's scope, else (unless <paramref name="localOnly"/>) in the workbook's.</summary>
        internal Name FindName(string name, Worksheet sheet, bool localOnly)
            => AllNames.FirstOrDefault(n => n.Sheet == sheet && n.ShortName.Equals(name, StringComparison.OrdinalIgnoreCase))
               ?? (localOnly ? null : AllNames.FirstOrDefault(n => n.Sheet == null && n.ShortName.Equals(name, StringComparison.OrdinalIgnoreCase)));

        /// <summary>The custom document properties (a DocumentProperties collection).</summary>
        public dynamic CustomDocumentProperties => CustomProps;
        public CustomXMLParts CustomXMLParts { get; } = new CustomXMLParts();
        /// <summary>
        /// Each workbook gets a fresh, empty VBA project, so no macro code exists to read or run.
        /// </summary>
        public Microsoft.Vbe.Interop.VBProject VBProject { get; } = new Microsoft.Vbe.Interop.VBProject();
        #endregion

        #region Activation and events
        event WorkbookEvents_ActivateEventHandler _activate;
        event WorkbookEvents_ActivateEventHandler WorkbookEvents_Event.Activate { add => _activate += value; remove => _activate -= value; }
        public event WorkbookEvents_OpenEventHandler Open;
        public event WorkbookEvents_DeactivateEventHandler Deactivate;
        public event WorkbookEvents_BeforeCloseEventHandler BeforeClose;
        public event WorkbookEvents_BeforeSaveEventHandler BeforeSave;
        public event WorkbookEvents_BeforePrintEventHandler BeforePrint;
        public event WorkbookEvents_SheetActivateEventHandler SheetActivate;
        public event WorkbookEvents_SheetDeactivateEventHandler SheetDeactivate;
        public event WorkbookEvents_SheetSelectionChangeEventHandler SheetSelectionChange;

        /// <summary>Makes the workbook the active one; raises Deactivate on the previous one and Activate on this one.</summary>
        public void Activate()
        {
            var old = Application.ActiveWorkbook;
            if (old == this) return;
            Application.ActiveBook = this;
            if (!Application.EnableEvents) return;
            if (old != null)
            {
                old.Deactivate?.Invoke();
                Application.OnWorkbookDeactivate(old);
            }
            _activate?.Invoke();
            Application.OnWorkbookActivate(this);
        }

        internal void OnOpen() { if (Application.EnableEvents) Open?.Invoke(); }
        internal void OnSheetActivate(Worksheet s) { SheetActivate?.Invoke(s); Application.OnSheetActivate(s); }
        internal void OnSheetDeactivate(Worksheet s) { SheetDeactivate?.Invoke(s); Application.OnSheetDeactivate(s); }
        internal void OnSheetSelectionChange(Worksheet s, Range r) { SheetSelectionChange?.Invoke(s, r); Application.OnSheetSelectionChange(s, r); }
        #endregion
    }

    /// <summary>The sheets of a workbook (or a chosen group of them).</summary>
    public class Sheets : IEnumerable
    {
        readonly Workbook _wb;
        readonly List<Worksheet> _subset;
        internal Sheets(Workbook wb, List<Worksheet> subset) { _wb = wb; _subset = subset; }
        List<Worksheet> List => _subset ?? _wb.SheetList;

        public Application Application => _wb.Application;
        public dynamic Parent => _wb;
        public int Count => List.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Worksheet this[object Index] => get_Item(Index);

        public Worksheet get_Item(object Index)
        {
            if (Index is string s) return List.FirstOrDefault(w => w.Name.Equals(s, StringComparison.OrdinalIgnoreCase)) ?? throw Xl.Error("Subscript out of range: " + s);
            int i = Convert.ToInt32(Index);
            return i >= 1 && i <= List.Count ? List[i - 1] : throw Xl.Error("Subscript out of range: " + i);
        }

        public Worksheet Item(object Index) => get_Item(Index);


        /// <summary>Adds new empty worksheets before or after a sheet (default: before the active sheet); the last one added becomes active.</summary>
        public Worksheet Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            Worksheet added = null;
            // Type is ignored and only worksheets are ever added. In real Excel a Type of xlChart
            // adds chart sheets.
            for (int n = 0; n < Xl.Or(Count, 1); n++)
            {
                int i = 1;
                while (_wb.SheetList.Any(s => s.Name.Equals("Sheet" + i, StringComparison.OrdinalIgnoreCase) || s.CodeName == "Sheet" + i)) i++;
                added = new Worksheet(_wb, "Sheet" + i);
                var anchor = Before as Worksheet ?? After as Worksheet ?? _wb.ActiveSheetValue;
                int pos = anchor == null ? _wb.SheetList.Count : After is Worksheet ? anchor.Index : anchor.Index - 1;
                _wb.SheetList.Insert(pos, added);
            }
            added?.Activate();
            return added;
        }

        public dynamic Visible { get => List.All(s => s.Visible == XlSheetVisibility.xlSheetVisible); set { foreach (var s in List) s.Visible = (XlSheetVisibility)Convert.ToInt32(value); } }

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    /// <summary>Holds Name.Name (a C# class cannot have a member named like itself).</summary>
    public abstract class NameBase
    {
        /// <summary>The name as Excel lists it: "Sheet1!name" for a sheet's own name.</summary>
        public string Name
        {
            get { var n = (Name)this; return n.Sheet == null ? n.ShortName : Xl.QuoteSheet(n.Sheet.Name) + "!" + n.ShortName; }
            set { ((Name)this).ShortName = value.Contains("!") ? value.Substring(value.LastIndexOf('!') + 1) : value; }
        }
    }

    /// <summary>A defined name of the workbook or of one sheet.</summary>
    public class Name : NameBase
    {
        readonly Workbook _wb;
        internal Worksheet Sheet;
        internal string ShortName;
        internal string RefersToText;

        internal Name(Workbook wb, Worksheet sheet, string name, string refersTo)
        {
            _wb = wb;
            Sheet = sheet;
            ShortName = name;
            RefersToText = refersTo;
        }

        /// <summary>A name's formula text: a range as "=Sheet1!$A$1", text as ="text", numbers as =1.5.</summary>
        internal static string Formula(object value)
        {
            switch (value)
            {
                case Range r: return "=" + string.Join(",", r.A.Select(a => Xl.QuoteSheet(r.Sheet.Name) + "!" + Xl.AreaAddress(a)));
                case string s: return s.StartsWith("=") ? s : "=\"" + s.Replace("\"", "\"\"") + "\"";
                case bool b: return b ? "=TRUE" : "=FALSE";
                case DateTime d: return "=" + d.ToOADate().ToString(CultureInfo.InvariantCulture);
                case null: return "=\"\"";
                default: return "=" + Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        public Application Application => _wb.Application;
        public dynamic Parent => (object)Sheet ?? _wb;
        public dynamic RefersTo { get => RefersToText; set => RefersToText = Formula(value); }
        public string Value { get => RefersToText; set => RefersToText = Formula(value); }
        public bool Visible { get; set; } = true;

        /// <summary>The range the name refers to; throws when it is a constant.</summary>
        public Range RefersToRange => RangeOrNull ?? throw Xl.Error("The name '" + Name + "' does not refer to a range.");

        internal Range RangeOrNull
        {
            get
            {
                try { return (Sheet ?? _wb.ActiveSheetValue ?? _wb.SheetList[0]).Resolve(RefersToText.TrimStart('=')); }
                catch (Exception) { return null; }
            }
        }

        public void Delete() => _wb.AllNames.Remove(this);
    }

    /// <summary>The names of a workbook (all of them) or of one sheet (its own).</summary>
    public class Names : IEnumerable
    {
        readonly Workbook _wb;
        readonly Worksheet _sheet;
        internal Names(Workbook wb, Worksheet sheet) { _wb = wb; _sheet = sheet; }
        IEnumerable<Name> List => _sheet == null ? _wb.AllNames : _wb.AllNames.Where(n => n.Sheet == _sheet);

        public Application Application => _wb.Application;
        public dynamic Parent => (object)_sheet ?? _wb;
        public int Count => List.Count();

        /// <summary>A name by position or by name ("name" or "Sheet1!name"); throws when there is none.</summary>
        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            if (!Xl.Missing(RefersTo)) return List.FirstOrDefault(n => n.RefersToText.Equals(RefersTo.ToString(), StringComparison.OrdinalIgnoreCase)) ?? throw Xl.Error("No name refers to " + RefersTo);
            var key = Xl.Missing(Index) ? IndexLocal : Index;
            if (!(key is string s)) { int i = Convert.ToInt32(key); return i >= 1 && i <= Count ? List.ElementAt(i - 1) : throw Xl.Error("Name index out of range."); }
            return List.FirstOrDefault(n => n.Name.Equals(s, StringComparison.OrdinalIgnoreCase))
                ?? (_sheet != null || s.Contains("!") ? null : List.FirstOrDefault(n => n.Sheet == null && n.ShortName.Equals(s, StringComparison.OrdinalIgnoreCase)))
                ?? (_sheet != null ? List.FirstOrDefault(n => n.ShortName.Equals(s, StringComparison.OrdinalIgnoreCase)) : null)
                ?? throw Xl.Error("The name '" + s + "' is not defined.");
        }

        /// <summary>Adds (or redefines) a name; "Sheet1!name" or the Names of a sheet make a sheet-level name.</summary>
        public Name Add(object Name = null, object RefersTo = null, object Visible = null, object MacroType = null, object ShortcutKey = null, object Category = null, object NameLocal = null,
            object RefersToLocal = null, object CategoryLocal = null, object RefersToR1C1 = null, object RefersToR1C1Local = null)
        {
            string name = (Xl.Missing(Name) ? NameLocal : Name).ToString();
            var sheet = _sheet;
            if (name.Contains("!"))
            {
                string sheetName = Xl.SplitSheet(name, out name);
                sheet = _wb.SheetList.FirstOrDefault(s => s.Name.Equals(sheetName, StringComparison.OrdinalIgnoreCase)) ?? throw Xl.Error("No sheet " + sheetName);
            }
            object refersTo = !Xl.Missing(RefersTo) ? RefersTo : !Xl.Missing(RefersToLocal) ? RefersToLocal : !Xl.Missing(RefersToR1C1) ? RefersToR1C1 : RefersToR1C1Local;
            return Add(sheet, name, Microsoft.Office.Interop.Excel.Name.Formula(Xl.Missing(refersTo) ? null : refersTo), Xl.Or(Visible, true));
        }

        internal Name Add(Worksheet sheet, string name, string refersTo, bool visible)
        {
            if (string.IsNullOrWhiteSpace(name) || name.IndexOfAny(" !,;:()+-*/&=<>\"'".ToCharArray()) >= 0 || char.IsDigit(name[0]) || Xl.ParseArea(name) != null)
                throw Xl.Error("The name that you entered is not valid: " + name);
            var n = _wb.FindName(name, sheet, true);
            if (n == null) _wb.AllNames.Add(n = new Name(_wb, sheet, name, refersTo));
            n.RefersToText = refersTo;
            n.Visible = visible;
            return n;
        }

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    /// <summary>The chart sheets of a workbook.</summary>
    public class Charts : IEnumerable
    {
        /// <summary>
        /// The list is never filled, so Count is always 0 and indexing always fails. Real Excel
        /// lists the workbook's chart sheets here.
        /// </summary>
        readonly List<Chart> _list = new List<Chart>();
        public int Count => _list.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Chart this[object Index] => _list[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => _list.GetEnumerator();
    }
}
