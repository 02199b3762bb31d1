// Stand-in for Word's interop library (Microsoft.Office.Interop.Word): the application with its events,
// options, dialogs, key bindings and languages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

// Outlook's stand-in keeps each mail's body as a document of this stand-in.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Microsoft.Office.Interop.Outlook")]

namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_QuitEventHandler();
    public delegate void ApplicationEvents4_DocumentChangeEventHandler();
    public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);
    public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);
    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);

    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_QuitEventHandler Quit;
        event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        event ApplicationEvents4_NewDocumentEventHandler NewDocument;
        event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
        event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;
    }

    /// <summary>The application's members; its own methods raise the events of <see cref="Application"/>.</summary>
    public class _Application
    {
        internal _Application()
        {
            Documents = new Documents((Application)this);
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            Options = new Options(appData);
            NormalTemplate = Templates.Get(System.IO.Path.Combine(Options.get_DefaultFilePath(WdDefaultFilePath.wdUserTemplatesPath), "Normal.dotm"));
        }

        internal int docCounter;
        internal Document active;
        internal ApplicationEvents4_QuitEventHandler quit;
        internal ApplicationEvents4_DocumentChangeEventHandler documentChange;
        internal ApplicationEvents4_DocumentOpenEventHandler documentOpen;
        internal ApplicationEvents4_NewDocumentEventHandler newDocument;
        internal ApplicationEvents4_DocumentBeforeCloseEventHandler beforeClose;
        internal ApplicationEvents4_DocumentBeforeSaveEventHandler beforeSave;
        internal ApplicationEvents4_WindowSelectionChangeEventHandler selectionChange;

        public Application Application => (Application)this;
        public string Name => "Microsoft Word";
        public string Version => "16.0";
        /// <summary>
        /// Word's Build carries the build number after the version, but this stub returns just
        /// "16.0".
        /// </summary>
        public string Build => "16.0";
        /// <summary>
        /// Word gives the folder of its own program files, but this stub gives the folder this
        /// assembly was loaded from.
        /// </summary>
        public string Path => System.IO.Path.GetDirectoryName(typeof(_Application).Assembly.Location);
        public string Caption { get; set; } = "Microsoft Word";
        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; } = true;
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; } = 800;
        public int Height { get; set; } = 600;
        public int Language => CultureInfo.CurrentUICulture.LCID;

        public Documents Documents { get; }
        public Document ActiveDocument => active ?? throw new COMException("This command is not available because no document is open.", unchecked((int)0x800A1098));
        public Window ActiveWindow => ActiveDocument.ActiveWindow;
        public Selection Selection => ActiveWindow.Selection;
        public Options Options { get; }
        public Dialogs Dialogs { get; } = new Dialogs();
        public Templates Templates { get; } = new Templates();
        public Template NormalTemplate { get; }
        public object CustomizationContext { get => context ?? NormalTemplate; set => context = value; }
        object context;
        public KeyBindings KeyBindings => CustomizationContext is _Document d ? d.keys : ((Template)CustomizationContext).keys;
        public Languages Languages { get; } = new Languages();
        public Core.CommandBars CommandBars { get; } = new Core.CommandBars();

        /// <summary>
        /// This does nothing here, while Word's Activate brings its window to the front.
        /// </summary>
        public void Activate() { }
        public float CentimetersToPoints(float Centimeters) => Centimeters * 72f / 2.54f;
        public float PointsToCentimeters(float Points) => Points * 2.54f / 72f;
        public float LinesToPoints(float Lines) => Lines * 12f;
        public float PointsToLines(float Points) => Points / 12f;

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) => Quit(SaveChanges);
        /// <summary>Closes every document and raises Quit.</summary>
        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            // OriginalFormat and RouteDocument are dropped here, while Word uses OriginalFormat to
            // choose the format of the documents it saves on quitting.
            Documents.Close(SaveChanges);
            quit?.Invoke();
        }

        internal void Activate(Document d)
        {
            if (active == d) return;
            active = d;
            documentChange?.Invoke();
        }
        internal void OnNewDocument(Document d) => newDocument?.Invoke(d);
        internal void OnDocumentOpen(Document d) => documentOpen?.Invoke(d);
        internal void OnSelectionChange(Selection s) => selectionChange?.Invoke(s);
        internal bool BeforeClose(Document d) { bool cancel = false; beforeClose?.Invoke(d, ref cancel); return cancel; }
        /// <summary>
        /// SaveAsUI always starts false, and a handler's change to it is dropped. In Word, a
        /// handler that sets it to true makes the Save As dialog appear.
        /// </summary>
        internal bool BeforeSave(Document d) { bool ui = false, cancel = false; beforeSave?.Invoke(d, ref ui, ref cancel); return cancel; }
    }

    /// <summary>Word's application (new Application() and new ApplicationClass() both start one).</summary>
    public class Application : _Application, ApplicationEvents4_Event
    {
        public Application() { }

        event ApplicationEvents4_QuitEventHandler ApplicationEvents4_Event.Quit { add => quit += value; remove => quit -= value; }
        public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange { add => documentChange += value; remove => documentChange -= value; }
        public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen { add => documentOpen += value; remove => documentOpen -= value; }
        public event ApplicationEvents4_NewDocumentEventHandler NewDocument { add => newDocument += value; remove => newDocument -= value; }
        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose { add => beforeClose += value; remove => beforeClose -= value; }
        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave { add => beforeSave += value; remove => beforeSave -= value; }
        public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange { add => selectionChange += value; remove => selectionChange -= value; }
    }

    public class ApplicationClass : Application
    {
        public ApplicationClass() { }
    }

    /// <summary>Word's options: plain settable values with Word's defaults.</summary>
    public class Options
    {
        internal readonly Bag b = new Bag();
        readonly Dictionary<WdDefaultFilePath, string> paths = new Dictionary<WdDefaultFilePath, string>();
        internal Options(string appData)
        {
            paths[WdDefaultFilePath.wdUserTemplatesPath] = System.IO.Path.Combine(appData, "Microsoft", "Templates");
            paths[WdDefaultFilePath.wdStartupPath] = System.IO.Path.Combine(appData, "Microsoft", "Word", "STARTUP");
            paths[WdDefaultFilePath.wdDocumentsPath] = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            paths[WdDefaultFilePath.wdTempFilePath] = System.IO.Path.GetTempPath();
        }
        /// <summary>
        /// Any kind not set in the constructor gives an empty string here, while Word returns its
        /// configured folder, such as the AutoRecover path.
        /// </summary>
        public string get_DefaultFilePath(WdDefaultFilePath Path) => paths.TryGetValue(Path, out var p) ? p : string.Empty;

        public bool Overtype { get => b.G(false); set => b.S(value); }
        public bool AutoFormatApplyHeadings { get => b.G(true); set => b.S(value); }
        public bool AutoFormatApplyLists { get => b.G(true); set => b.S(value); }
        public bool AutoFormatApplyBulletedLists { get => b.G(true); set => b.S(value); }
        public bool AutoFormatApplyOtherParas { get => b.G(true); set => b.S(value); }
        public bool AutoFormatReplaceQuotes { get => b.G(true); set => b.S(value); }
        public bool AutoFormatReplaceSymbols { get => b.G(true); set => b.S(value); }
        public bool AutoFormatReplaceOrdinals { get => b.G(true); set => b.S(value); }
        public bool AutoFormatReplaceFractions { get => b.G(true); set => b.S(value); }
        public bool AutoFormatReplacePlainTextEmphasis { get => b.G(true); set => b.S(value); }
        public bool AutoFormatReplaceHyperlinks { get => b.G(true); set => b.S(value); }
        public bool AutoFormatPreserveStyles { get => b.G(true); set => b.S(value); }
    }

    public class Dialogs : WordList<Dialog>
    {
        public Dialog this[WdWordDialog Index]
        {
            get
            {
                var d = Items.FirstOrDefault(x => x.Type == Index);
                if (d == null) { d = new Dialog(Index); base.Items.Add(d); }
                return d;
            }
        }
    }

    /// <summary>A built-in dialog. With no screen to show it on, Show and Display return 0 (closed without OK).</summary>
    public class Dialog
    {
        internal Dialog(WdWordDialog type) { Type = type; }
        public WdWordDialog Type { get; }
        public WdWordDialogTab DefaultTab { get; set; }
        public int Show(ref object TimeOut) => Show();
        public int Show(object TimeOut = null) => 0;
    }

    public class KeyBindings : WordList<KeyBinding>
    {
        public KeyBinding this[int Index] => At(Index);
        public KeyBinding Add(WdKeyCategory KeyCategory, string Command, int KeyCode, ref object KeyCode2, ref object CommandParameter) => Add(KeyCategory, Command, KeyCode);
        public KeyBinding Add(WdKeyCategory KeyCategory, string Command, int KeyCode, object KeyCode2 = null, object CommandParameter = null)
        {
            // KeyCategory, KeyCode2 and CommandParameter are not stored here. Word keeps the
            // category, uses KeyCode2 as the second key of a two-key shortcut and passes
            // CommandParameter to the command.
            base.Items.RemoveAll(k => k.KeyCode == KeyCode);
            var k = new KeyBinding(this, Command, KeyCode);
            base.Items.Add(k);
            return k;
        }
        public void ClearAll() => base.Items.Clear();
        /// <summary>
        /// KeyCode2 is ignored, so a two-key shortcut is looked up by its first key only, unlike
        /// Word.
        /// </summary>
        public KeyBinding Key(int KeyCode, object KeyCode2 = null) => Items.FirstOrDefault(k => k.KeyCode == KeyCode);
    }

    /// <summary>A key assignment: Word's key code (Alt 1024, Ctrl 512, Shift 256 plus the key) and its command.</summary>
    public class KeyBinding
    {
        readonly KeyBindings owner;
        internal KeyBinding(KeyBindings owner, string command, int code) { this.owner = owner; Command = command; KeyCode = code; }
        public string Command { get; }
        public int KeyCode { get; }
        public void Clear() => owner.Items.Remove(this);
    }

    public class Languages : WordList<Language>
    {
        internal Languages() : base(Enum.GetValues(typeof(WdLanguageID)).Cast<WdLanguageID>().Distinct().Select(id => new Language(id))) { }
        public Language this[object Index] => Items.FirstOrDefault(l => (int)l.ID == Convert.ToInt32(Index)) ?? throw Err.NoMember();
    }

    /// <summary>A language Word knows; its names come from the culture of its id.</summary>
    public class Language
    {
        internal Language(WdLanguageID id) { ID = id; }
        public WdLanguageID ID { get; }
        CultureInfo Culture { get { try { return (int)ID > 1024 ? new CultureInfo((int)ID) : null; } catch (CultureNotFoundException) { return null; } } }
        public string Name => Culture?.EnglishName ?? ID.ToString().Substring(2);
        public string NameLocal => Culture?.DisplayName ?? Name;
        /// <summary>Proofing tools: a dictionary for every real language (not for "no proofing").</summary>
        public Dictionary ActiveSpellingDictionary => Culture == null ? null : new Dictionary(Name, ID);
    }

    public class Dictionary
    {
        internal Dictionary(string name, WdLanguageID id) { Name = name; LanguageID = id; }
        public string Name { get; }
        public WdLanguageID LanguageID { get; }
    }
}
