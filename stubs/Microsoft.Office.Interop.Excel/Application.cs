// Stand-in for Excel's interop library (Microsoft.Office.Interop.Excel): the Excel Application, its events, Workbooks,
// Windows and WorksheetFunction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookDeactivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);
    public delegate void AppEvents_WorkbookBeforeSaveEventHandler(Workbook Wb, bool SaveAsUI, ref bool Cancel);
    public delegate void AppEvents_WorkbookBeforePrintEventHandler(Workbook Wb, ref bool Cancel);
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);
    public delegate void AppEvents_SheetDeactivateEventHandler(object Sh);
    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);

    /// <summary>The events of the application.</summary>
    public interface AppEvents_Event
    {
        event AppEvents_NewWorkbookEventHandler NewWorkbook;
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
        event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        event AppEvents_WorkbookBeforePrintEventHandler WorkbookBeforePrint;
        event AppEvents_SheetActivateEventHandler SheetActivate;
        event AppEvents_SheetDeactivateEventHandler SheetDeactivate;
        event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
    }

    /// <summary>Holds Application.Application (a C# class cannot have a member named like itself).</summary>
    public abstract class ApplicationBase
    {
        public Application Application => (Application)this;
    }

    /// <summary>An in-memory Excel: workbooks, the active objects, settings and events.</summary>
    public class Application : ApplicationBase, AppEvents_Event
    {
        internal Workbook ActiveBook;
        /// <summary>Numbers for new workbooks: Book1, Book2 ... and Template1, Template2 ... per template.</summary>
        internal readonly Dictionary<string, int> BookCounters = new Dictionary<string, int>();
        internal string NextBookName(string baseName) => baseName + (BookCounters[baseName] = (BookCounters.TryGetValue(baseName, out int n) ? n : 0) + 1);

        public Application()
        {
            Xl.App = this;
            Workbooks = new Workbooks(this);
            WorksheetFunction = new WorksheetFunction(this);
            AddIns2 = new AddIns(this);
            foreach (Microsoft.Office.Core.MsoAppLanguageID id in Enum.GetValues(typeof(Microsoft.Office.Core.MsoAppLanguageID))) LanguageSettings.LanguageID[id] = CultureInfo.CurrentUICulture.LCID;
        }

        #region Active objects
        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook => ActiveBook;
        public dynamic ActiveSheet => ActiveBook?.ActiveSheetValue;
        public Range ActiveCell => ActiveBook?.ActiveSheetValue?.ActiveCellRange;
        public dynamic Selection => ActiveBook?.ActiveSheetValue?.SelectionRange;
        public Window ActiveWindow => ActiveBook?.Windows[1];
        public RangeAccessor Range => new RangeAccessor(get_Range);
        /// <summary>
        /// With no workbook open this fails with a NullReferenceException in this stub, where Excel
        /// raises its own run-time error.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2 = null) => ActiveBook.ActiveSheetValue.get_Range(Cell1, Cell2);
        public WorksheetFunction WorksheetFunction { get; }
        public AddIns AddIns2 { get; }
        public Dialogs Dialogs => new Dialogs(this);
        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();
        public Microsoft.Office.Core.LanguageSettings LanguageSettings { get; } = new Microsoft.Office.Core.LanguageSettings();

        /// <summary>FileDialog[type]: Execute saves the active workbook as (or opens) the first chosen file.</summary>
        public FileDialogAccessor FileDialog => new FileDialogAccessor(this);
        public Microsoft.Office.Core.FileDialog get_FileDialog(Microsoft.Office.Core.MsoFileDialogType fileDialogType) => new Microsoft.Office.Core.FileDialog(fileDialogType, d =>
        {
            if (d.SelectedItems.Count == 0) return;
            if (fileDialogType == Microsoft.Office.Core.MsoFileDialogType.msoFileDialogSaveAs) ActiveBook?.SaveAs(d.SelectedItems.Item(1));
            else if (fileDialogType == Microsoft.Office.Core.MsoFileDialogType.msoFileDialogOpen) foreach (string f in d.SelectedItems) Workbooks.Open(f);
        });
        public dynamic Parent => this;

        /// <summary>What Copy without destination put aside, for Paste.</summary>
        internal Range Clipboard;

        /// <summary>
        /// All areas are put on the first range's sheet in this stub, even when the ranges lie on
        /// different sheets, where Excel raises an error.
        /// </summary>
        public Range Union(Range Arg1, Range Arg2, params object[] more)
            => new Range(Arg1.Sheet, Arg1.A.Concat(Arg2.A).Concat(more.OfType<Range>().SelectMany(r => r.A)));

        public Range Intersect(Range Arg1, Range Arg2, params object[] more)
        {
            var areas = Arg1.A.SelectMany(a => Arg2.A.Where(a.Intersects).Select(a.Intersect)).ToList();
            foreach (var r in more.OfType<Range>()) areas = areas.SelectMany(a => r.A.Where(a.Intersects).Select(a.Intersect)).ToList();
            // Ranges on different sheets give null here, while Excel raises an error for them;
            // ranges that do not overlap give null in both.
            return areas.Count == 0 || Arg1.Sheet != Arg2.Sheet ? null : new Range(Arg1.Sheet, areas);
        }

        /// <summary>Selects a range or a named range (activating its sheet).</summary>
        public void Goto(object Reference = null, object Scroll = null)
        {
            var r = Reference as Range ?? (Reference is string s ? ActiveBook.ActiveSheetValue.Resolve(s.TrimStart('=')) : null);
            r?.Select();
        }

        /// <summary>
        /// The stub only records the assignment in KeyAssignments; no key press ever runs the
        /// procedure, unlike Excel.
        /// </summary>
        public void OnKey(string Key, object Procedure = null) { if (Xl.Missing(Procedure)) KeyAssignments.Remove(Key); else KeyAssignments[Key] = Procedure.ToString(); }
        internal readonly Dictionary<string, string> KeyAssignments = new Dictionary<string, string>();
        public double CentimetersToPoints(double Centimeters) => Centimeters / 2.54 * 72;
        #endregion

        #region Settings
        public bool ScreenUpdating { get; set; } = true;
        public bool EnableEvents { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool PrintCommunication { get; set; } = true;
        public bool CellDragAndDrop { get; set; } = true;
        public dynamic StatusBar { get; set; } = false;
        /// <summary>The calculation mode; as in Excel it can be neither read nor set while no workbook is open.</summary>
        public XlCalculation Calculation
        {
            get => Workbooks.Count == 0 ? throw Xl.Error("Unable to get the Calculation property: no workbook is open.") : _calculation;
            set => _calculation = Workbooks.Count == 0 ? throw Xl.Error("Unable to set the Calculation property: no workbook is open.") : value;
        }
        XlCalculation _calculation = XlCalculation.xlCalculationAutomatic;
        public XlCommentDisplayMode DisplayCommentIndicator { get; set; } = XlCommentDisplayMode.xlCommentIndicatorOnly;
        /// <summary>0 when nothing is copied, xlCopy after a Copy without destination; setting 0 ends the copy mode, as in Excel.</summary>
        public XlCutCopyMode CutCopyMode { get => Clipboard == null ? 0 : XlCutCopyMode.xlCopy; set { if (value == 0) Clipboard = null; } }
        public string ActivePrinter { get; set; } = "";
        public double Width { get; set; } = 1024;
        public double Height { get; set; } = 768;
        public double Left { get; set; }
        public double Top { get; set; }
        public string Name => "Microsoft Excel";
        /// <summary>
        /// Always 16.0 in this stub, whatever Excel is installed, where Excel reports its own
        /// version.
        /// </summary>
        public string Version => "16.0";
        public string ProductCode => "{90160000-000F-0000-1000-0000000FF1CE}";
        public string StartupPath => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Excel", "XLSTART");

        /// <summary>International[...]: the separators of the current culture.</summary>
        public InternationalAccessor International => new InternationalAccessor();
        public object get_International(object Index = null) => International[(XlApplicationInternational)Convert.ToInt32(Index)];
        #endregion

        #region Events
        public event AppEvents_NewWorkbookEventHandler NewWorkbook;
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        public event AppEvents_WorkbookBeforePrintEventHandler WorkbookBeforePrint;
        public event AppEvents_SheetActivateEventHandler SheetActivate;
        public event AppEvents_SheetDeactivateEventHandler SheetDeactivate;
        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;

        internal void OnNewWorkbook(Workbook wb) { if (EnableEvents) NewWorkbook?.Invoke(wb); }
        internal void OnWorkbookOpen(Workbook wb) { if (EnableEvents) WorkbookOpen?.Invoke(wb); }
        /// <summary>
        /// Only NewWorkbook and WorkbookOpen honour EnableEvents in this stub; the events from here
        /// down fire even when it is false, whereas Excel suppresses all of its application events
        /// then.
        /// </summary>
        internal void OnWorkbookActivate(Workbook wb) => WorkbookActivate?.Invoke(wb);
        internal void OnWorkbookDeactivate(Workbook wb) => WorkbookDeactivate?.Invoke(wb);
        internal void OnWorkbookBeforeClose(Workbook wb, ref bool cancel) => WorkbookBeforeClose?.Invoke(wb, ref cancel);
        internal void OnWorkbookBeforeSave(Workbook wb, bool ui, ref bool cancel) => WorkbookBeforeSave?.Invoke(wb, ui, ref cancel);
        internal void OnWorkbookBeforePrint(Workbook wb, ref bool cancel) => WorkbookBeforePrint?.Invoke(wb, ref cancel);
        internal void OnSheetActivate(Worksheet s) => SheetActivate?.Invoke(s);
        internal void OnSheetDeactivate(Worksheet s) => SheetDeactivate?.Invoke(s);
        internal void OnSheetSelectionChange(Worksheet s, Range r) => SheetSelectionChange?.Invoke(s, r);
        #endregion
    }

    /// <summary>Application.International[...].</summary>
    public sealed class InternationalAccessor
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public object this[XlApplicationInternational Index]
        {
            get
            {
                var c = CultureInfo.CurrentCulture;
                switch (Index)
                {
                    case XlApplicationInternational.xlListSeparator: return c.TextInfo.ListSeparator;
                    case XlApplicationInternational.xlDecimalSeparator: return c.NumberFormat.NumberDecimalSeparator;
                    case XlApplicationInternational.xlThousandsSeparator: return c.NumberFormat.NumberGroupSeparator;
                    // Any index but the three separators gives the GeoId of the culture's region
                    // in this stub, while Excel answers each index with its own setting, such as
                    // the country code.
                    default: return new RegionInfo(c.LCID).GeoId;
                }
            }
        }
    }

    /// <summary>Application.FileDialog[type].</summary>
    public sealed class FileDialogAccessor
    {
        readonly Application _app;
        internal FileDialogAccessor(Application app) { _app = app; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Microsoft.Office.Core.FileDialog this[Microsoft.Office.Core.MsoFileDialogType fileDialogType] => _app.get_FileDialog(fileDialogType);
    }

    /// <summary>The open workbooks.</summary>
    public class Workbooks : IEnumerable
    {
        readonly Application _app;
        internal readonly List<Workbook> List = new List<Workbook>();
        internal Workbooks(Application app) { _app = app; }

        public Application Application => _app;
        public dynamic Parent => _app;
        public int Count => List.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Workbook this[object Index] => get_Item(Index);

        public Workbook get_Item(object Index)
        {
            if (Index is string s)
                return List.FirstOrDefault(w => w.Name.Equals(s, StringComparison.OrdinalIgnoreCase) || w.FullName.Equals(s, StringComparison.OrdinalIgnoreCase)) ?? throw Xl.Error("Subscript out of range: " + s);
            int i = Convert.ToInt32(Index);
            return i >= 1 && i <= List.Count ? List[i - 1] : throw Xl.Error("Subscript out of range: " + i);
        }

        /// <summary>A new workbook: empty, or a copy of the template file (a workbook file of the stand-in); it becomes active.</summary>
        public Workbook Add(object Template = null)
        {
            Workbook wb;
            if (Template is string file && !string.IsNullOrEmpty(file))
            {
                if (!File.Exists(file)) throw Xl.Error("'" + file + "' could not be found.");
                wb = new Workbook(_app, _app.NextBookName(System.IO.Path.GetFileNameWithoutExtension(file)));
                wb.ReadFile(file);
            }
            else
            {
                wb = new Workbook(_app, _app.NextBookName("Book"));
                wb.SheetList.Add(new Worksheet(wb, "Sheet1"));
            }
            wb.Saved = true;
            List.Add(wb);
            _app.OnNewWorkbook(wb);
            Show(wb);
            return wb;
        }

        /// <summary>Opens a workbook file written by the stand-in (an open one is returned as it is); raises Open and WorkbookOpen.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            string full = System.IO.Path.GetFullPath(Filename);
            var open = List.FirstOrDefault(w => w.FullName.Equals(full, StringComparison.OrdinalIgnoreCase));
            if (open != null) { open.Activate(); return open; }
            if (!File.Exists(full)) throw Xl.Error("'" + Filename + "' could not be found.");
            var wb = new Workbook(_app, full);
            wb.ReadFile(full);
            // A missing password throws here, where Excel would ask the user for it.
            if (wb.Props.ContainsKey("Password") && (Xl.Missing(Password) || Password.ToString() != (string)wb.Props.Get("Password", null))) throw Xl.Error("The password you supplied is not correct.");
            wb.ReadOnly = Xl.Or(ReadOnly, false);
            wb.Saved = true;
            List.Add(wb);
            wb.OnOpen();
            _app.OnWorkbookOpen(wb);
            Show(wb);
            return wb;
        }

        void Show(Workbook wb)
        {
            wb.Activate();
            var first = wb.ActiveSheetValue ?? wb.SheetList.FirstOrDefault(s => s.Index == Convert.ToInt32(wb.Props.Get("ActiveSheet", 1))) ?? wb.SheetList.First(s => s.Visible == XlSheetVisibility.xlSheetVisible);
            first.Activate();
        }

        /// <summary>Takes a closed workbook out; the next one becomes active.</summary>
        internal void Remove(Workbook wb)
        {
            List.Remove(wb);
            if (_app.ActiveBook != wb) return;
            _app.ActiveBook = null;
            List.LastOrDefault()?.Activate();
        }

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    /// <summary>The windows of a workbook (one here).</summary>
    public class Windows : IEnumerable
    {
        readonly Window[] _list;
        /// <summary>
        /// A workbook always has exactly one window here; in Excel one workbook can have several.
        /// </summary>
        internal Windows(Workbook wb) { _list = new[] { new Window(wb) }; }
        public int Count => _list.Length;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Window this[object Index] => _list[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => _list.GetEnumerator();
    }

    /// <summary>A workbook window; its view settings belong to the active sheet, as in Excel.</summary>
    public class Window
    {
        readonly Workbook _wb;
        internal Window(Workbook wb) { _wb = wb; }
        Bag SheetView => _wb.ActiveSheetValue?.Props ?? new Bag();
        object G(string k, object d) => SheetView.Get("Window." + k, d);
        void S(string k, object v) => SheetView.Set("Window." + k, v);

        public Application Application => _wb.Application;
        public dynamic Parent => _wb;
        public Sheets SelectedSheets => new Sheets(_wb, _wb.SelectedSheets.ToList());
        public bool Visible { get => _wb.Props.Get("Window.Visible", true) is true; set => _wb.Props.Set("Window.Visible", value); }
        public XlWindowState WindowState { get => (XlWindowState)_wb.Props.Get("Window.WindowState", XlWindowState.xlMaximized); set => _wb.Props.Set("Window.WindowState", value); }
        public bool FreezePanes { get => G("FreezePanes", false) is true; set => S("FreezePanes", value ? (object)true : null); }
        public int SplitRow { get => (int)G("SplitRow", 0); set => S("SplitRow", value); }
        public int ScrollRow { get => (int)G("ScrollRow", 1); set => S("ScrollRow", value); }
        public int ScrollColumn { get => (int)G("ScrollColumn", 1); set => S("ScrollColumn", value); }
        public dynamic Zoom { get => G("Zoom", 100.0); set => S("Zoom", value is bool ? value : Convert.ToDouble(value)); }
        public bool DisplayGridlines { get => G("DisplayGridlines", true) is true; set => S("DisplayGridlines", value); }
        public XlWindowView View { get => (XlWindowView)G("View", XlWindowView.xlNormalView); set => S("View", value); }

        public dynamic Activate() { _wb.Activate(); return true; }
        public dynamic LargeScroll(object Down = null, object Up = null, object ToRight = null, object ToLeft = null)
        {
            // Pages are a fixed 40 rows and 15 columns in this stub, where Excel scrolls by what
            // the window shows.
            ScrollRow = Math.Max(1, ScrollRow + 40 * (Xl.Or(Down, 0) - Xl.Or(Up, 0)));
            ScrollColumn = Math.Max(1, ScrollColumn + 15 * (Xl.Or(ToRight, 0) - Xl.Or(ToLeft, 0)));
            return true;
        }
    }

    /// <summary>The worksheet functions the code calls, computed for real.</summary>
    public class WorksheetFunction
    {
        readonly Application _app;
        internal WorksheetFunction(Application app) { _app = app; }
        public Application Application => _app;

        static IEnumerable<object> Values(object arg)
        {
            switch (arg)
            {
                case Range r: return r.CellPositions.Select(p => r.Sheet.CellAt(p.r, p.c, false)?.Value);
                case Array a: return a.Cast<object>();
                default: return new[] { arg };
            }
        }

        static double Num(object v) => v is DateTime d ? d.ToOADate() : Convert.ToDouble(v, CultureInfo.InvariantCulture);

        /// <summary>MATCH: position of a value in a row or column (0 exact, 1 largest not above, -1 smallest not below); throws when none.</summary>
        public double Match(object Arg1, object Arg2, object Arg3 = null)
        {
            var list = (Arg2 is Range r ? Values(r) : Values(Arg2)).ToList();
            int type = Xl.Or(Arg3, 1);
            // If either side is text, both are compared as text, so the text 1 matches the number
            // 1 here, unlike Excel's MATCH, which keeps numbers and text apart.
            int Cmp(object a, object b) => a is string || b is string ? string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase) : Num(a).CompareTo(Num(b));
            int found = -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == null) continue;
                int c = Cmp(list[i], Arg1);
                if (type == 0 && c == 0) { found = i; break; }
                if (type == 1 && c <= 0) found = i;
                if (type == -1 && c >= 0) found = i;
                if (type == 1 && c > 0 || type == -1 && c < 0) break;
            }
            return found >= 0 ? found + 1 : throw Xl.Error("Unable to get the Match property of the WorksheetFunction class");
        }

        /// <summary>WEEKNUM: 1/17 weeks start Sunday, 2/11 Monday, 21 is the ISO week.</summary>
        public double WeekNum(object Arg1, object Arg2 = null)
        {
            var d = Arg1 is DateTime dt ? dt : DateTime.FromOADate(Num(Arg1));
            int type = Xl.Or(Arg2, 1);
            if (type == 21)
            {
                var day = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(d);
                if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday) d = d.AddDays(3);
                return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            }
            var first = type == 1 || type == 17 ? DayOfWeek.Sunday : type == 2 || type == 11 ? DayOfWeek.Monday : (DayOfWeek)((type - 10) % 7);
            return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, first);
        }

    }

    /// <summary>Built-in dialogs: Save As asks for the file (a Windows Forms dialog) and saves the active workbook; Sort plays
    /// the user confirming it: the active sheet's Sort state is applied; the others report cancelled.</summary>
    public class Dialogs
    {
        readonly Application _app;
        internal Dialogs(Application app) { _app = app; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Dialog this[XlBuiltInDialog Index] => new Dialog(_app, Index);
        public Dialog Item(XlBuiltInDialog Index) => new Dialog(_app, Index);
    }

    public class Dialog
    {
        readonly Application _app;
        readonly XlBuiltInDialog _type;
        internal Dialog(Application app, XlBuiltInDialog type) { _app = app; _type = type; }

        /// <summary>Save As: Arg1 is the proposed file name; true when the workbook was saved. Sort: true when the sheet's Sort had a range to sort.</summary>
        public bool Show(object Arg1 = null, object Arg2 = null, object Arg3 = null, object Arg4 = null, object Arg5 = null, object Arg6 = null, object Arg7 = null, object Arg8 = null, object Arg9 = null, object Arg10 = null,
            object Arg11 = null, object Arg12 = null, object Arg13 = null, object Arg14 = null, object Arg15 = null, object Arg16 = null, object Arg17 = null, object Arg18 = null, object Arg19 = null, object Arg20 = null,
            object Arg21 = null, object Arg22 = null, object Arg23 = null, object Arg24 = null, object Arg25 = null, object Arg26 = null, object Arg27 = null, object Arg28 = null, object Arg29 = null, object Arg30 = null)
        {
            if (_type == XlBuiltInDialog.xlDialogSort)
            {
                var sort = _app.ActiveBook?.ActiveSheetValue?.Sort;
                if (sort?.Rng == null) return false;
                sort.Apply();
                return true;
            }
            if (_type != XlBuiltInDialog.xlDialogSaveAs || _app.ActiveWorkbook == null) return false;
            // Only the first argument is used; Excel's Save As dialog also takes a file type and
            // passwords, which are ignored here, and the box shown is a Windows Forms one, not
            // Excel's.
            string proposed = Xl.Missing(Arg1) ? _app.ActiveWorkbook.FullName : Arg1.ToString();
            using (var dialog = new System.Windows.Forms.SaveFileDialog { InitialDirectory = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(proposed)), FileName = System.IO.Path.GetFileName(proposed) })
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
                _app.ActiveWorkbook.SaveAs(dialog.FileName);
                return true;
            }
        }
    }

    /// <summary>The add-ins known to the application.</summary>
    public class AddIns : IEnumerable
    {
        readonly Application _app;
        internal readonly List<AddIn> List = new List<AddIn>();
        internal AddIns(Application app) { _app = app; }
        public int Count => List.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public AddIn this[object Index] => Index is string s ? List.First(a => a.Name.Equals(s, StringComparison.OrdinalIgnoreCase)) : List[Convert.ToInt32(Index) - 1];

        /// <summary>Adds an add-in file to the list (not installed yet).</summary>
        public AddIn Add(string Filename, object CopyFile = null)
        {
            // CopyFile is ignored in this stub; Excel can copy an add-in file from removable
            // media.
            if (!File.Exists(Filename)) throw Xl.Error("'" + Filename + "' could not be found.");
            var a = List.FirstOrDefault(x => x.FullName.Equals(System.IO.Path.GetFullPath(Filename), StringComparison.OrdinalIgnoreCase));
            if (a == null) List.Add(a = new AddIn(_app, System.IO.Path.GetFullPath(Filename)));
            return a;
        }

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    public class AddIn
    {
        internal AddIn(Application app, string fullName) { Application = app; FullName = fullName; }
        public Application Application { get; }
        public string FullName { get; }
        public string Name => System.IO.Path.GetFileName(FullName);
        public bool Installed { get; set; }
        public bool IsOpen => Installed;
    }
}
