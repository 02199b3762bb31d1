/*
 * Copies Word table style settings into a portable snapshot and exposes one Word application
 * through a cached adapter layer. TableStyleInfo reads stripes, indent, alignment, a whole-table
 * part and four conditional parts from a TableStyle (Fill), and writes them back (Apply). It also
 * round-trips them through a variable collection, using a sentinel to mark values that are not
 * set. WordAdapter starts or attaches to a Word instance and wraps each interop Document it hands
 * out in one cached WordDocumentAdapter. It also covers opening, closing, quitting, path lookup,
 * spell-checker languages and macro key bindings. Closing through the adapter removes the wrapper
 * from the cache first, and Quit and Dispose dispose every cached wrapper before dropping the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using EvviMex.Collections;
using Microsoft.Office.Interop.Word;
using System.Xml.Serialization;
using System.Linq;

namespace EvviMex.OfficeTools.Word {
    public class TableStyleInfo {
        /// <summary>
        /// Sentinel meaning "not set": Apply and WriteToVC skip any field equal to it, and
        /// ReadFromVC uses it as the default for absent keys. It is below 2^24, so the float
        /// LeftIndent holds it exactly and the equality tests still work.
        /// </summary>
        private const int undefined = 9999999;
        public int ColumnStripe = undefined;
        public int RowStripe = undefined;
        public float LeftIndent = undefined;
        public int Alignment = undefined;

        /// <summary>
        /// FullTable holds the whole-table formatting; conditions holds one entry per condition
        /// code, keyed 0 to 3.
        /// </summary>
        private ConditionalStyleInfo FullTable;
        private Dictionary<int, ConditionalStyleInfo> conditions;

        public TableStyleInfo() {
            FullTable = new ConditionalStyleInfo();
            conditions = new Dictionary<int, ConditionalStyleInfo>();
            // Fill, Apply, WriteToVC, ReadFromVC and CleanRedundantInfos all loop over exactly
            // these keys 0 to 3 and cast them to WdConditionCode, so the dictionary must contain
            // all four.
            for (int i = 0; i <= 3; i++) {
                conditions.Add(i, new ConditionalStyleInfo());
            }

        }


        /// <summary>
        /// Overwrites every field with the style's current values, then fills the whole-table part
        /// from the style itself and each conditional part from myStyle.Condition for codes 0 to 3.
        /// </summary>
        public void Fill(TableStyle myStyle) {
            ColumnStripe = myStyle.ColumnStripe;
            RowStripe = myStyle.RowStripe;
            LeftIndent = myStyle.LeftIndent;
            Alignment = (int)myStyle.Alignment;
            FullTable.Fill(myStyle);
            for (int i = 0; i <= 3; i++) {
                conditions[i].Fill(myStyle.Condition((WdConditionCode)i));
            }

        }

        /// <summary>
        /// Only fields that differ from the sentinel are written, so an info read from a partial
        /// variable collection leaves the other style properties unchanged.
        /// </summary>
        public void Apply(TableStyle myStyle) {
            if (ColumnStripe != undefined) {
                myStyle.ColumnStripe = ColumnStripe;
            }
            if (RowStripe != undefined) {
                myStyle.RowStripe = RowStripe;
            }
            if (LeftIndent != undefined) {
                myStyle.LeftIndent = LeftIndent;
            }
            if (Alignment != undefined) {
                myStyle.Alignment = (WdRowAlignment)Alignment;
            }
            FullTable.Apply(myStyle);
            for (int i = 0; i <= 3; i++) {
                conditions[i].Apply(myStyle.Condition((WdConditionCode)i));
            }


        }

        /// <summary>
        /// Writes only set fields, with the left indent passed through StyleInfo.PointsToCm
        /// together with userfriendly. The whole-table part gets the sentinel as its index and the
        /// conditions get 0 to 3, so the two kinds of entries are told apart by that argument.
        /// </summary>
        public void WriteToVC(IVariableCollection vc, bool userfriendly = false) {
            if (ColumnStripe != undefined) {
                vc["TableColumnStripe"] = ColumnStripe;
            }
            if (RowStripe != undefined) {
                vc["TableRowStripe"] = RowStripe;
            }
            if (LeftIndent != undefined) {
                vc["TableLeftIndent"] = StyleInfo.PointsToCm(userfriendly, LeftIndent);
            }
            if (Alignment != undefined) {
                vc["TableAlignment"] = Alignment;
            }
            FullTable.WriteToVC(vc, userfriendly, undefined);
            for (int i = 0; i <= 3; i++) {
                conditions[i].WriteToVC(vc, userfriendly, i);
            }

        }

        /// <summary>
        /// Absent keys come back as the sentinel, so a later Apply leaves those properties alone.
        /// The left indent is read as a string and parsed by StyleInfo.AnalyzePointOrCmValue
        /// without the userfriendly flag.
        /// </summary>
        public void ReadFromVC(IVariableCollection vc, bool userfriendly = false) {
            ColumnStripe = vc.GetVariable("TableColumnStripe", undefined);
            RowStripe = vc.GetVariable("TableRowStripe", undefined);
            LeftIndent = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>("TableLeftIndent"));
            Alignment = vc.GetVariable("TableAlignment", undefined);
            FullTable.ReadFromVC(vc, userfriendly, undefined);
            for (int i = 0; i <= 3; i++) {
                conditions[i].ReadFromVC(vc, userfriendly, i);
            }


        }

        /// <summary>
        /// Valid indexes are 0 to 3; getting any other throws KeyNotFoundException, while setting
        /// one adds an entry that the loops above never visit.
        /// </summary>
        public ConditionalStyleInfo this[int index] {
            get { return conditions[index]; }
            set { conditions[index] = value; }
        }

        /// <summary>
        /// Each conditional part first drops what it shares with the whole-table part, then its
        /// font drops what it shares with masterFont; the whole-table part itself is not cleaned.
        /// </summary>
        public void CleanRedundantInfos(FontInfo masterFont) {
            for (int i = 0; i <= 3; i++) {
                conditions[i].CleanRedundantInfos(FullTable);
                conditions[i].Font.CleanRedundantInfos(masterFont);
            }
        }
    }

    /// <summary>
    /// One adapter per Word application; _wordDocs maps each interop Document to the single wrapper
    /// returned for it, so repeated lookups of the same document give the same wrapper.
    /// </summary>
    public sealed class WordAdapter : ITextProcessor, IDisposable,
        EvviMex.OfficeTools.Office.IOfficeAdapter {

        /// <summary>
        /// Always starts a new Word instance and shows it.
        /// </summary>
        public WordAdapter() {
            _wordDocs = new Dictionary<Document, WordDocumentAdapter>();
            // Type.Missing is passed by ref for optional COM parameters of Close and Quit.
            mis = Type.Missing;
            _wordApp = new ApplicationClass();
            _wordApp.Visible = true;
        }

        /// <summary>
        /// These field initializers run before any constructor body; the constructor taking an
        /// Application sets neither field and relies on them.
        /// </summary>
        private IDictionary<Document, WordDocumentAdapter> _wordDocs = new Dictionary<Document, WordDocumentAdapter>();

        private Microsoft.Office.Interop.Word.Application _wordApp;
        private object mis = Type.Missing;

        /// <summary>
        /// Attaches to an existing application without changing its visibility.
        /// </summary>
        public WordAdapter(Microsoft.Office.Interop.Word.Application wordApp) {
            _wordApp = wordApp;
        }

        /// <summary>
        /// With useRunningWord, any failure of GetActiveObject falls back to a new instance. The
        /// visible flag is applied only to a newly started instance; an attached running Word keeps
        /// its own visibility.
        /// </summary>
        public WordAdapter(bool useRunningWord, bool visible) {
            _wordDocs = new Dictionary<Document, WordDocumentAdapter>();
            mis = Type.Missing;

            if (useRunningWord) {
                try {
                    _wordApp = (Microsoft.Office.Interop.Word.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Word.Application");
                } catch {
                    _wordApp = new ApplicationClass();
                    _wordApp.Visible = visible; 
                }
            } else {
                _wordApp = new ApplicationClass();
                _wordApp.Visible = visible; 
            }
        }

        /// <summary>
        /// Creates the wrapper on first sight of a document, sets this adapter as its TextProcessor
        /// and caches it; later calls return the cached instance.
        /// </summary>
        private ITextDocument getWrapedDocument(Document doc) {
            if (_wordDocs.ContainsKey(doc)) {
                return _wordDocs[doc];
            } else {
                WordDocumentAdapter wda = new WordDocumentAdapter();
                wda.WordDocument = doc;
                wda.TextProcessor = this;
                _wordDocs.Add(wda.WordDocument, wda);
                return wda;
            }
        }

        public WordDocumentAdapter GetWDAForDocument(Document doc) {
            return getWrapedDocument(doc) as WordDocumentAdapter;
        }


        /// <summary>
        /// Returns null when WordBase.ActiveDocument finds no document; otherwise the cached or new
        /// wrapper.
        /// </summary>
        public ITextDocument ActiveDocument {
            get {
                Document doc = WordBase.ActiveDocument(_wordApp);
                if (doc == null) {
                    return null;
                } else {
                    return getWrapedDocument(doc);
                }
            }
        }

        /// <summary>
        /// Looks the document up by file name through WordBase.GetDocument and wraps it.
        /// </summary>
        public ITextDocument this[string fileName] {
            get {
                Document doc = WordBase.GetDocument(_wordApp, fileName);
                return getWrapedDocument(doc);
            }
        }

        /// <summary>
        /// The document at this 1-based position of the open documents.
        /// </summary>
        public ITextDocument this[int index] {
            get {
                return getWrapedDocument(_wordApp.Documents[index]);
            }
        }

        /// <summary>
        /// Closes all open documents without saving them; with askToSave the user is asked first
        /// and can cancel. Returns the number of documents closed.
        /// </summary>
        public int CloseAllFiles(bool askToSave = true) {
            // The count is read once before closing, so it is also the number returned.
            int count = _wordApp.Documents.Count;
            if (count == 0) {
                return 0;
            }
            if (askToSave && MessageBox.Show(Properties.Resources.msgCloseAllOpenDocumentsWithoutSaving, Properties.Resources.titCloseAllOpenDocuments,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) {
                return 0;
            }
            object saveChanges = false;
            // Runs from last to first because closing shrinks the 1-based Documents collection.
            // With three documents, closing index 1 would shift the others down and an upward loop
            // would skip one.
            for (int i = count; i >= 1; i--) {
                Document doc = _wordApp.Documents[i];
                // The wrapper leaves the cache before its document closes; it is not disposed
                // here.
                _wordDocs.Remove(doc);
                doc.Close(ref saveChanges, ref mis, ref mis);
            }
            return count;
        }

        public ITextDocument Open(string fileName, bool readOnly) {
            return Open(fileName, readOnly, false);
        }

        /// <summary>
        /// A positive index from WordBase.GetDocumentIndex means the file is already open, which
        /// raises FileLoadException instead of opening it a second time.
        /// </summary>
        public ITextDocument Open(string fileName, bool readOnly, bool repair) {
            if (WordBase.GetDocumentIndex(_wordApp, fileName) > 0) {
                throw new FileLoadException(string.Format(Properties.Resources.wordAdapter_FileOpenErr, fileName));
            }
            return getWrapedDocument(WordBase.OpenDocument(_wordApp, fileName, readOnly, repair, true));
        }

        public int Count {
            get {
                return _wordApp.Documents.Count;
            }
        }

        public ITextDocument Add(string templateFile) {
            return getWrapedDocument(WordBase.AddDocument(_wordApp, templateFile));
        }

        /// <summary>
        /// Expects a WordDocumentAdapter; the cache entry is removed before closing, and
        /// saveChanges is boxed because Close takes it by ref.
        /// </summary>
        public void Close(ITextDocument document, bool saveChanges) {
            try {
                _wordDocs.Remove((document as WordDocumentAdapter).WordDocument);
                object s = saveChanges;
                (document as WordDocumentAdapter).WordDocument.Close(ref s, ref mis, ref mis);
                document = null;
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Disposes all wrappers, drops the cache and quits Word without saving changes. Both
        /// references end up null, so members that use them throw afterwards.
        /// </summary>
        public void Quit() {
            object objFalse = false;
            if (_wordDocs != null) {
                foreach (KeyValuePair<Document, WordDocumentAdapter> p in _wordDocs) {
                    p.Value.Dispose();
                }
                _wordDocs = null;
            }
            if (_wordApp != null) {
                if (_wordApp != null) {
                    _wordApp.Quit(ref objFalse, ref mis, ref mis);
                    _wordApp = null;
                }
            }
        }

        public Microsoft.Office.Interop.Word.Application WordApplication {
            get { return _wordApp; }
        }

        public string Caption {
            get { return _wordApp.Caption; }
            set { _wordApp.Caption = value; }
        }

        /// <summary>
        /// When Word reports itself visible after the assignment, it is also brought to the front
        /// with Activate.
        /// </summary>
        public bool Visible {
            get { return _wordApp.Visible; }
            set {
                _wordApp.Visible = value;
                if (_wordApp.Visible) {
                    _wordApp.Activate();
                }
            }
        }

        public string GetStartUpFolderCurrentUser() {
            return _wordApp.Options.get_DefaultFilePath(WdDefaultFilePath.wdStartupPath);
        }

        public void ShowOfficeVersionDialog() {
            _wordApp.CommandBars.ExecuteMso("About");
        }

        /// <summary>
        /// The user path comes from Word's startup option; the machine-wide path is the StartUp
        /// folder under the application's install path.
        /// </summary>
        public string GetStartUpPath(bool forUser) {
            if (forUser) {
                return _wordApp.Options.get_DefaultFilePath(WdDefaultFilePath.wdStartupPath);
            }
            return System.IO.Path.Combine(_wordApp.Path, "StartUp");
        }

        /// <summary>
        /// For the user this returns the user templates path, otherwise the workgroup templates
        /// path.
        /// </summary>
        public string GetTemplatePath(bool forUser) {
            if (forUser) {
                return _wordApp.Options.get_DefaultFilePath(WdDefaultFilePath.wdUserTemplatesPath);
            }
            return _wordApp.Options.get_DefaultFilePath(WdDefaultFilePath.wdWorkgroupTemplatesPath);
        }

        /// <summary>
        /// Word reports position and size in points (1/72 inch), so each value is scaled by the
        /// factor from WinTools.GetSystemDPI over 72. For example, Left = 144 pt at 96 gives 144 *
        /// 96 / 72 = 192 pixels.
        /// </summary>
        public System.Drawing.Rectangle ApplicationWindowRectangle {
            get {
                float fDPIFactor = WinTools.GetSystemDPI();
                int x = Convert.ToInt32(_wordApp.Left * fDPIFactor / 72.0);
                int y = Convert.ToInt32(_wordApp.Top * fDPIFactor / 72.0);
                int width = Convert.ToInt32(_wordApp.Width * fDPIFactor / 72.0);
                int height = Convert.ToInt32(_wordApp.Height * fDPIFactor / 72.0);
                return new Rectangle(x, y, width, height);
            }
        }

        /// <summary>
        /// Unlike Quit, this disposes the wrappers and drops the reference to Word without closing
        /// the application.
        /// </summary>
        public void Dispose() {
            if (_wordDocs != null) {
                foreach (KeyValuePair<Document, WordDocumentAdapter> p in _wordDocs) {
                    p.Value.Dispose();
                }
                _wordDocs = null;
            }
            _wordApp = null;
        }


        /// <summary>
        /// all languages known to the spellchecker
        /// </summary>
        /// <param name="onlyInstalled">only languages with an active spelling dictionary</param>
        /// <returns> a list of language infos with the language id and the local language name</returns>
        public List<Office.Helper.SpellCheckerLanguageInfo> ReadAllSpellCheckerLanguages(bool onlyInstalled = false) {
            // The capacity of 300 only pre-sizes the list.
            List<Office.Helper.SpellCheckerLanguageInfo> result = new List<Office.Helper.SpellCheckerLanguageInfo>(300);

            foreach (Microsoft.Office.Interop.Word.Language w in _wordApp.Languages) {
                if (onlyInstalled) {
                    // Reading ActiveSpellingDictionary can throw for some languages; those
                    // languages are skipped silently.
                    try {
                        if (w.ActiveSpellingDictionary != null) {
                            Office.Helper.SpellCheckerLanguageInfo l_si = new Office.Helper.SpellCheckerLanguageInfo((int)w.ID, w.NameLocal);
                            result.Add(l_si);
                        }
                    } catch {
                    }
                } else {
                    Office.Helper.SpellCheckerLanguageInfo i2 = new Office.Helper.SpellCheckerLanguageInfo((int)w.ID, w.NameLocal);
                    result.Add(i2);
                }
            }
            return result;
        }

        /// <summary>
        /// get all spell checker languages for given base language:
        /// <example> base language English will return:
        /// english gb, english, english usa, english australia and so on
        /// but NOT "english antigua"
        /// </example>
        /// if the given base language is empty all spell checker language ids will be returned
        /// </summary>
        /// <param name="baseLanguage">base language like "English"</param>
        /// <param name="availableLanguages"> output from ReadAllSpellcheckerLanguages. 
        ///       Putting it as an argument can increase the performance if this function is called very offtenly</param>
        public List<Office.Helper.SpellCheckerLanguageInfo> GetAllSpellCheckerLanguagesForThisBaseLanguage(
            string baseLanguage,
            List<Office.Helper.SpellCheckerLanguageInfo> availableLanguages = null) {

            // Without a supplied list, all languages are read, including those without an
            // installed dictionary.
            if (availableLanguages == null) {
                availableLanguages = ReadAllSpellCheckerLanguages();
            }

            if (string.IsNullOrEmpty(baseLanguage)) {
                return availableLanguages;
            }

            // Only the first two characters of the name are passed to
            // DVLanguage.LanguageNameToLanguageID, so "English" is looked up as "En". Matching is
            // then by each entry's BaseId.
            int baseLanguageId = DVLanguage.LanguageNameToLanguageID(StringTools.Left(baseLanguage, 2));

            return availableLanguages.FindAll(x => x.BaseId == baseLanguageId);
        }
        /// <summary>
        ///get all spell checker languages for given base language id:
        /// <example> base language Id 1033 (that is = English) will return:
        /// english gb, english, english usa, english australia and so on
        /// but NOT "english antigua"
        /// </example>
        /// if the given id is 0 all spell checker language ids will be returned
        /// </summary>
        /// <param name="baseLanguage"> base language id als integer like 1033 for English </param>
        /// <param name="availableLanguages">Output from ReadAllSpellcheckerLanguages
        ///       Putting it as an argument can increase the performance if this function is called very offtenly</param>
        public List<Office.Helper.SpellCheckerLanguageInfo> GetAllSpellCheckerLanguagesForThisBaseLanguage(
    int baseLanguage,
    List<Office.Helper.SpellCheckerLanguageInfo> availableLanguages = null) {
            // As in the string overload, a missing list means every language is read, installed or
            // not.
            if (availableLanguages == null) {
                availableLanguages = ReadAllSpellCheckerLanguages();
            }

            // Zero means no filter: the same list object is returned rather than a copy, so
            // changing the result changes the caller's list.
            if (baseLanguage == 0) {
                return availableLanguages;
            }

            return availableLanguages.FindAll(x => x.BaseId == baseLanguage);
        }

        /// <summary>
        /// The dialog is created once and reused, so initialDirectory only takes effect on the
        /// first call.
        /// </summary>
        private OpenFileDialog _fdNewTTDocument;

        public void CreateNewTTDocument(string initialDirectory = "") {
            if (_fdNewTTDocument == null) {
                _fdNewTTDocument = new OpenFileDialog();
                _fdNewTTDocument.CheckFileExists = true;
                _fdNewTTDocument.InitialDirectory = initialDirectory;
                _fdNewTTDocument.Multiselect = false;
                _fdNewTTDocument.Title = Properties.Resources.MsgTitNewTTDocument;
                _fdNewTTDocument.Filter = "*.dot*;*.doc*|*.doc*;*.dot*";
            }
            // Cleared on every call so the previous selection is not offered again.
            _fdNewTTDocument.FileName = string.Empty;
            if (_fdNewTTDocument.ShowDialog() != DialogResult.OK) {
                return;
            }
            // The chosen file serves as the template of a new document. That document is not
            // wrapped or cached here.
            _wordApp.Documents.Add(_fdNewTTDocument.FileName, Type.Missing, Type.Missing, Type.Missing);
        }

        public void ShowDialogNewDocument() {
            _wordApp.Dialogs[WdWordDialog.wdDialogFileNew].Show(Type.Missing);
        }

        public void CreateFavoritDocument(string templateFile) {
            // Like CreateNewTTDocument, this creates a document that does not enter the wrapper
            // cache.
            _wordApp.Documents.Add(templateFile, System.Type.Missing, System.Type.Missing, System.Type.Missing);
        }

        public void MakeKeyBindings(System.Collections.Generic.List<Office.OfficeShortCutInfo> macroshortcutinfos,
            object contextfile,
            bool clearAll = true) {
            // Bindings are stored in whatever CustomizationContext is set, so it must point at
            // contextfile while they are added. Entries with an empty shortcut are skipped, and a
            // binding that fails is ignored because CreateKeyBindings' result is discarded.
            _wordApp.CustomizationContext = contextfile;
            if (clearAll) {
                _wordApp.KeyBindings.ClearAll();
            }
            for (int i = 0; i < macroshortcutinfos.Count; i++) {
                if (!string.IsNullOrEmpty(macroshortcutinfos[i].Shortcut)) {
                    CreateKeyBindings(macroshortcutinfos[i].Macroname, macroshortcutinfos[i].Shortcut);
                }
            }
            ((dynamic)contextfile).Saved = true;
            // The context is reset to the Normal template, not to whatever context was active
            // before the call.
            _wordApp.CustomizationContext = _wordApp.NormalTemplate;
        }

        /// <summary>
        /// Splits the shortcut on "+"; every token but the last is a modifier, adding 1024 for ALT,
        /// 512 for CTRL/STRG and 256 for SHIFT/UMSCHALT, and any other modifier adds nothing. For
        /// example, "Ctrl+Shift+F5" gives 512 + 256 + 116 = 884. Returns false when Word rejects
        /// the binding.
        /// </summary>
        private bool CreateKeyBindings(string sMacroName, string sShortCutName) {
            int iCode = 0;
            List<string> sl = StringTools.StringToStringList(sShortCutName, "+", StringSplitOptions.RemoveEmptyEntries, true);
            for (int i = 0; i < sl.Count - 1; i++) {
                switch (sl[i].ToUpper()) {
                    case "ALT":
                        iCode += 1024;
                        break;
                    case "CTRL":
                    case "STRG":
                        iCode += 512;
                        break;
                    case "SHIFT":
                    case "UMSCHALT":
                        iCode += 256;
                        break;
                }
            }
            // The last token is the key. English and German names map to the same value, for
            // example HOME and POS1 both add 36.
            switch (sl[sl.Count - 1].ToUpper()) {
                case "BACKSPACE":
                    iCode += 8;
                    break;
                case ",":
                    iCode += 188;
                    break;
                case ".":
                    iCode += 190;
                    break;
                case "-":
                    iCode += 189;
                    break;
                case "<":
                    iCode += 226;
                    break;
                case "INSERT":
                case "EINFG":
                    iCode += 45;
                    break;
                case "DELETE":
                    iCode += 46;
                    break;
                case "HOME":
                case "POS1":
                    iCode += 36;
                    break;
                case "ENDE":
                case "END":
                    iCode += 35;
                    break;
                case "PGUP":
                case "BILD-AUF":
                    iCode += 33;
                    break;
                case "PGDOWN":
                case "BILD-AB":
                    iCode += 34;
                    break;
                case "LINKS":
                case "LEFT":
                    iCode += 37;
                    break;
                case "RECHTS":
                case "RIGHT":
                    iCode += 39;
                    break;
                case "AUF":
                case "UP":
                    iCode += 38;
                    break;
                case "DOWN":
                case "AB":
                    iCode += 40;
                    break;
                case "F1":
                    iCode += 112;
                    break;
                case "F2":
                    iCode += 113;
                    break;
                case "F3":
                    iCode += 114;
                    break;
                case "F4":
                    iCode += 115;
                    break;
                case "F5":
                    iCode += 116;
                    break;
                case "F6":
                    iCode += 117;
                    break;
                case "F7":
                    iCode += 118;
                    break;
                case "F8":
                    iCode += 119;
                    break;
                case "F9":
                    iCode += 120;
                    break;
                case "F10":
                    iCode += 121;
                    break;
                case "F11":
                    iCode += 122;
                    break;
                case "F12":
                    iCode += 123;
                    break;
                // Any other key token falls back to StringTools.Asc of the upper-cased token, so a
                // single letter or digit maps to the character code of its upper-case form.
                default:
                    iCode += StringTools.Asc(sl[sl.Count - 1].ToUpper());
                    break;
            }
            try {
                // Binds the macro named sMacroName to the combined code in the current
                // customization context.
                _wordApp.KeyBindings.Add(WdKeyCategory.wdKeyCategoryMacro, sMacroName, iCode);
                return true;
            } catch {
                return false;
            }
        }
    }
}
