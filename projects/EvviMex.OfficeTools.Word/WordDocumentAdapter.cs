/*
 * Wraps one Word interop document and offers protection, custom properties, fields, bookmarks,
 * content controls, pictures, company logos, lists, styles, PDF export and mail on top of it.
 * Assigning WordDocument builds the shared OfficePropertiesCollection and CCHelper that most
 * members use, so it must be set before nearly anything else is called. Settings such as the
 * password, document language, letter date and style names are kept as custom document properties
 * through that collection. Edits that protection would block follow one pattern: remember the
 * protection type, unprotect with the stored password, change, then protect again. Body operations
 * are usually repeated over the header and footer ranges from GetAllUsedHeaderOrFooterRanges.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using EvviMex;
using MSCore = Microsoft.Office.Core;

using EvviMex.OfficeTools.Office;

using EvviMex.OfficeTools;
using EvviMex.OfficeTools.Word.Forms;
using EvviMex.OfficeTools.Word.Properties;
using EvviMex.OfficeTools.Outlook;
using EvviMex.Collections;

namespace EvviMex.OfficeTools.Word
{
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// This class holds all nessessary methods of a word document
    /// It should simplyfy extensions, because You can thik the class as a black box
    /// when You use the DocumentAdapter instead using the WordApp Object 
    /// </summary>
    public partial class WordDocumentAdapter : ITextDocument, IDisposable, IOfficeDocumentAdapter
    {
        /// <summary>
        /// The wrapped document; null until set through WordDocument or the constructor, and
        /// dropped by Close on its direct path and by Dispose. Most members dereference it without
        /// a null check.
        /// </summary>
        private Word.Document _wordDocument;
        /// <summary>
        /// Created lazily by the TextProcessor getter or assigned through its setter; when present,
        /// Close hands the closing over to it instead of closing the document itself.
        /// </summary>
        private WordAdapter _wordAdapter;        
        /// <summary>
        /// Built from the document in the WordDocument setter; it serves both Variables and
        /// CustomDocProperties and backs the password, language, letter-date and style-name
        /// settings.
        /// </summary>
        private OfficePropertiesCollection _wpc;
        /// <summary>
        /// Cached plain-text password: null means not yet read from the stored property,
        /// string.Empty means none. Once it is non-null, the getter no longer reads the property.
        /// </summary>
        private string _password;
        /// <summary>
        /// Type.Missing is held in a field because the interop methods take optional arguments by
        /// ref, and a ref argument needs a variable rather than a value.
        /// </summary>
        object mis = Type.Missing;

        /// <summary>
        /// Starts as a DummyLog instance until a caller assigns another log through Logger.
        /// </summary>
        private Log.IStandardLog _logger = new EvviMex.Log.DummyLog();

        /// <summary>
        /// Style lookups keyed by lower-cased name. A null value is stored for a name that was not
        /// found, so that failing lookup is not repeated.
        /// </summary>
        private Dictionary<string, Word.Style> _styleCache = new Dictionary<string, Word.Style>();
        /// <summary>
        /// Lower-cased names for which the missing-style warning has already been shown.
        /// </summary>
        private Dictionary<string, bool> _styleCacheWarning = new Dictionary<string, bool>();

        /// <summary>
        /// Leaves the document unset; WordDocument must be assigned before any member that touches
        /// the document or its properties is used.
        /// </summary>
        public WordDocumentAdapter()
        {
        }

        public WordDocumentAdapter(Word.Document document)
        {
            // Goes through the property setter, so the properties collection and the CC helper are
            // built for this document.
            WordDocument = document;
        }

        /// <summary>
        /// The wrappe application object for the current document
        /// </summary>
        public Word.Document WordDocument
        {
            get { return _wordDocument; }
            set 
            {
                _wordDocument = value;
                // A non-null document gets a new properties collection and content-control helper
                // bound to it. Assigning null drops both, so members that use _wpc or _ccManager
                // fail until a document is set again.
                if (_wordDocument != null)
                {
                    _wpc = new OfficePropertiesCollection(_wordDocument);
                    _ccManager = new CCHelper(this);
                }
                else
                {
                    _wpc = null;
                    _ccManager = null;
                }
            }
        }

        public Log.IStandardLog Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        public ITextProcessor TextProcessor
        {
            get
            {
                // Built on first read from the document's Application, and only when no adapter
                // was assigned and a document exists. Otherwise the stored value is returned,
                // which may be null.
                if (_wordAdapter == null && _wordDocument != null)
                {
                    _wordAdapter = new WordAdapter(_wordDocument.Application);
                }
                return _wordAdapter;
            }
            set
            {
                // Only a WordAdapter is kept. Any other ITextProcessor implementation becomes null
                // here, and Close then closes the document directly.
                _wordAdapter = value as WordAdapter;
            }
        }

        public IVariableCollection Variables
        {
            // Variables and CustomDocProperties return the same collection instance, so a change
            // made through one is visible through the other.
            get { return _wpc; }
        }

        public OfficePropertiesCollection CustomDocProperties
        {
            get { return _wpc; }
        }

        private CCHelper _ccManager;
        public CCHelper ContentControlManager 
        {
            // Null until a non-null document is assigned; the CC navigation methods call it
            // without checking.
            get { return _ccManager; } 
        }

        public TableHelper.TableTools MyTableTools
        {
            get { return TableHelper.TableTools.Instance(); }
        }

        /// <summary>
        /// Defines the word password. This Password can be retrieved from 
        /// a stored document property or the default company password
        /// </summary>
        public string Password
        {
            get
            {
                // First read: loads the encrypted value from the dvDocPW property and decrypts it
                // with the office key. An absent property yields string.Empty and skips
                // decryption. A failed decryption is logged and also turns into string.Empty.
                if (_password == null)
                {
                    _password = _wpc.GetProperty<string>("dvDocPW", string.Empty);
                    if (!string.Equals(_password, string.Empty))
                    {
                        _password = StringTools.DecryptMessage(_password, Constants.Base.OfficeKeyPW);
                        if (_password == null)
                        {
                            _logger.WriteError("WordDocumentAdapter: Beim decodieren des Passwortes ist ein Fehler aufgetreten.");
                            _password = string.Empty;
                        }
                    }
                }
                return _password;
            }
            set 
            {
                // The plain value is cached before anything is stored, so the getter returns it
                // even if encryption or storing below fails. Null or empty is cached as
                // string.Empty and deletes the stored property.
                _password = value;
                if (string.IsNullOrEmpty(_password))
                {
                    _password = string.Empty;
                    _wpc.DeleteProperty("dvDocPW");
                }
                else
                {
                    // Only the encrypted form is written to dvDocPW. An encrypted result longer
                    // than 255 characters is logged and not written, which leaves any earlier
                    // stored value in place.
                    string encVal = StringTools.EncryptMessage(_password, Constants.Base.OfficeKeyPW);
                    if (encVal != null)
                    {
                        if (encVal.Length <= 255)   // VBA-wordDoc.BuitID-Member kann nur max. 255 Zeichen
                        {
                            _wpc.SetProperty("dvDocPW", encVal);
                        }
                        else
                        {
                            _logger.WriteError(string.Format("WordDocumentAdapter: Das verschlüsselte Passwort war länger als {0} Zeichen und konnte darum nicht in den Dokumenteigenschaften gespeichert werden.", encVal.Length));
                        }
                    }
                    else
                    {
                        _logger.WriteError("WordDocumentAdapter: Fehler beim verschlüsseln des Passwortes.");
                    }                    
                }
            }
        }

        /// <summary>
        /// Gets the custom title of the document window. For default its the document name
        /// but this title is user changeable
        /// </summary>
        public string Caption
        {
            // Uses this document's active window, so the caption applies to the window that shows
            // this document.
            get { return _wordDocument.ActiveWindow.Caption; }
            set { _wordDocument.ActiveWindow.Caption = value; }
        }

        /// <summary>
        /// Name of the document, e.g. "report2012-08.doc"
        /// </summary>
        public string Name
        { 
            get { return _wordDocument.Name; }
        }

        /// <summary>
        /// Path of the document, e.g. "C:\temp"
        /// </summary>
        public string Path
        { 
            get { return _wordDocument.Path; }
        }

        /// <summary>
        /// Fullname of the document, e.g. "C:\temp\report2012-08.doc"
        /// </summary>
        public string FullName
        { 
            get { return _wordDocument.FullName; }
        }

        /// <summary>
        /// Returns the document saved state 
        /// </summary>
        public bool Saved 
        {
            get { return _wordDocument.Saved; }
            set { _wordDocument.Saved = value; }
        }

        public bool ScreenUpdating
        {
            // This is an application-wide setting; it affects every open document, not just this
            // one.
            get { return _wordDocument.Application.ScreenUpdating; }
            set { _wordDocument.Application.ScreenUpdating = value; }
        }

        public int Zoom
        {
            // Goes through the application's active window, which may belong to another document
            // when this one is not in front.
            get { return _wordDocument.Application.ActiveWindow.View.Zoom.Percentage; }
            set { _wordDocument.Application.ActiveWindow.View.Zoom.Percentage = value;}
        }

        #region document-functions

        public void Close(bool saveChanges)
        {
            // When a WordAdapter exists, whether assigned or created by reading TextProcessor, the
            // close is handed to it and _wordDocument is not cleared here. Otherwise the document
            // is closed directly with the given save option and the reference is dropped.
            if (_wordAdapter != null)
            {
                _wordAdapter.Close(this, saveChanges);
            }
            else
            {
                object saveOption = saveChanges;
                object obomitted = Type.Missing;
                _wordDocument.Close(ref saveOption, ref obomitted, ref obomitted);
                _wordDocument = null;
            }
        }

        public void SaveAs(string filename)
        {
            // WordBase works out the save format from the file name's extension, and the overload
            // below then performs the save.
            Word.WdSaveFormat saveFormat = WordBase.GetSaveFormatByFileExtension(filename);
            SaveAs(filename, saveFormat);
        }

        public void SaveAs(string filename, Word.WdSaveFormat fileFormat)
        {
            object name = filename;
            object format = fileFormat;
            try
            {
                // Runs first so that a document marked as saved gets a no-op edit before SaveAs.
                // The save passes only the name and format; every other SaveAs argument is left at
                // its default.
                DoSaveWorkaround();
                _wordDocument.SaveAs(ref name, ref format, ref mis, ref mis, ref mis, ref mis, ref mis, ref mis, ref mis, ref mis, ref mis, ref mis, ref mis, ref mis, ref mis, ref mis);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Save()
        {
            // Exceptions from Word go back to the caller through the catch block.
            try
            {
                _wordDocument.Save();                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SelectDocumentInWindowsExplorer()
        {
            // An unsaved document has an empty Path and no file to show, so nothing happens in
            // that case.
            if (!string.IsNullOrEmpty(_wordDocument.Path))
            {
                WinTools.SelectFileInExplorer(_wordDocument.FullName);
            }
        }

        private void DoSaveWorkaround()
        {
            // Acts only when Word reports no pending changes. A document that already has changes
            // is left untouched.
            if (_wordDocument.Saved == true)
            {
                // Protection is lifted with the stored password so the edit below is allowed, and
                // the same protection type is put back at the end.
                Word.WdProtectionType protectionType = _wordDocument.ProtectionType;
                if (protectionType != Word.WdProtectionType.wdNoProtection)
                {
                    WordBase.ProtectDocument(_wordDocument, Word.WdProtectionType.wdNoProtection, true, this.Password);
                }

                // This is the position just before the last character of the main story, which is
                // the final paragraph mark; for a story ending at 10 it is 9. A space is inserted
                // there and one character deleted again, so the text is unchanged but the edit
                // clears the Saved flag.
                object myMis = _wordDocument.Range(ref mis, ref mis).End - 1;
                _wordDocument.Range(ref myMis, ref myMis).InsertAfter(" ");
                object nrToSkip = 1;
                object WordUnitForSkip = Word.WdUnits.wdCharacter;
                _wordDocument.Range(ref myMis, ref myMis).Delete(ref WordUnitForSkip, ref nrToSkip);

                if (protectionType != Word.WdProtectionType.wdNoProtection)
                {
                    WordBase.ProtectDocument(_wordDocument, protectionType, true, this.Password);
                }
            }
        }

        /// <summary>
        /// Both overloads pass the value of the Password property, so a password stored in dvDocPW
        /// is used for protection.
        /// </summary>
        public void ProtectDocument(DocumentProtectionType protectionType, bool noReset)
        {
            WordBase.ProtectDocument(_wordDocument, protectionType, noReset, this.Password);
        }

        public void ProtectDocument(Word.WdProtectionType protectionType, bool noReset)
        {
            WordBase.ProtectDocument(_wordDocument, protectionType, noReset, this.Password);
        }

        public bool UnProtectDocument()
        {
            try
            {
                // Protection is removed through WordBase with wdNoProtection and the stored
                // password. Any exception is reported as false.
                WordBase.ProtectDocument(_wordDocument, Word.WdProtectionType.wdNoProtection, true, this.Password);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool UnProtectDocument(string pw)
        {
            try
            {
                // Calls Word's Unprotect directly with the given password instead of the stored
                // one; failure returns false.
                object password = pw;
                _wordDocument.Unprotect(ref password);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool TryToUnprotectDocument(ref string pw)
        {
            try
            {
                // An already unprotected document counts as success without using pw, which then
                // stays as it was.
                if (_wordDocument.ProtectionType == Word.WdProtectionType.wdNoProtection)
                {
                    return true;
                }
                // A null password becomes string.Empty. Because pw is passed by ref, the caller
                // sees that change even if Unprotect fails afterwards.
                if (pw == null)
                {
                    pw = string.Empty;
                }
                object password = pw;
                _wordDocument.Unprotect(ref password);
                return true;
            }
            catch (Exception)
            {
                return false;                
            }
        }

        public bool IsDocumentProtected()
        {
            return _wordDocument.ProtectionType != Word.WdProtectionType.wdNoProtection;
        }

        public void ShowDocumentProtectionForm()
        {
            // Shown modally, so the call returns only after the protection form has been closed.
            frmProtection docfrm = new frmProtection(this);
            docfrm.ShowDialog();
        }

        #endregion

        #region Document-Properties Versionsabhängige Daten

        public string GetDocumentLanguage()
        {
            // The document language is kept in the dvTemplateLanguage custom property; an absent
            // property gives string.Empty.
            return _wpc.GetProperty<string>("dvTemplateLanguage", string.Empty);
        }

        public void SetDocumentLanguage(string language, bool setSpellCheckerLanguage)
        {
            _wpc.SetProperty("dvTemplateLanguage", language);
            // Besides storing the name, the whole main story gets the matching Word language ID
            // from DVLanguage.
            _wordDocument.Content.LanguageID = (Word.WdLanguageID)DVLanguage.LanguageNameToLanguageID(language);
            if (setSpellCheckerLanguage)
            {
                // NoProofing uses Word's integer booleans: 0 keeps proofing on, so the spell
                // checker runs with the new language, and -1 (true) turns proofing off for the
                // content.
                _wordDocument.Content.NoProofing = 0;
            }
            else
            {
                _wordDocument.Content.NoProofing = -1;
            }
        }

        #endregion

        #region LetterDate - should be obsolete

        /// <summary>
        /// Formatiert das Datum (DV-LetterDate) im Dokument nachträglich anhand der übergebenen Sprache
        /// Gibt es kein DV-Date im Dokument, bleibt Funktion ohne Auswirkung und reagiert in diesem Fall
        /// mit "0" in der Rückgabe, wenn DV-Date-Felder im Dokument gefunden wurden, dann Rückgabe ungleich "0"
        /// </summary>
        /// <param name="language">ISO-Sprachcode, z.B. en-US</param>
        /// <returns>Anzahl erfolgreich gefundener DV-Date-Felder</returns>
        public int Format_dvLetterDate(string language)
        {
            // Returns -1 when neither the argument nor the stored document language supplies a
            // language, and 0 when the main story has no date or time field. Otherwise it returns
            // how many of those fields are styled dvLetterDate.
            int iCount = 0;
            if (string.IsNullOrEmpty(language))
            {
                language = this.GetDocumentLanguage();
                if (string.IsNullOrEmpty(language))
                    return -1;
            }

            bool blnProtectionChanged = false;  // muss das Doc wieder zurückgeschützt werden?

            // noch festzustellen: gibt's im Doc dvLetterDate?
            List<Word.Field> lofields = new List<Word.Field>(5) ;
            // Collects each field of the main story whose type is one of the five date or time
            // kinds. Document.Fields covers only the main story, so header and footer fields are
            // not examined.
            for (int i = 1; i <= _wordDocument.Fields.Count; i++)
            {
                Word.Field field = _wordDocument.Fields[i];
                switch (field.Type)
                {
                    case Word.WdFieldType.wdFieldDate:
                    case Word.WdFieldType.wdFieldTime:
                    case Word.WdFieldType.wdFieldPrintDate:
                    case Word.WdFieldType.wdFieldCreateDate:
                    case Word.WdFieldType.wdFieldSaveDate:
                        lofields.Add(field);
                        break;

                    default:
                        break;
                }
                
            }

            if (lofields.Count == 0)
                return 0;

            // muss das Doc erst entschützt werden?
            if (IsDocumentProtected())
            {
                    // Protection is lifted only when candidate fields exist, and
                    // blnProtectionChanged records this so protection can be set again at the end.
                    this.ProtectDocument(DocumentProtectionType.NoProtection, true);
                    blnProtectionChanged = true;
            }

            string newFormat;

            // Felder im Doc durchsuchen, ob es ein DV-LetterDate ist
            foreach (Word.Field dvFeld in lofields)
            {
                // Only fields whose result carries the style named dvLetterDate are changed. The
                // cast expects Result.Style to yield a Word.Style.
                if ((dvFeld.Result.Style as Word.Style).NameLocal == "dvLetterDate")  // okay, es ist ein dvLetterDate
                {
                    // Keeps the field code up to its first backslash, which drops any existing
                    // switches; a code ' DATE \@ "d.M.yyyy" ' becomes ' DATE '. A backslash at
                    // index 0, or no backslash at all, keeps the whole code.
                    int switchStartIndex = dvFeld.Code.Text.IndexOf("\\");
                    if (switchStartIndex > 0)
                    {
                        newFormat = dvFeld.Code.Text.Substring(0, switchStartIndex);
                    }
                    else
                    {
                        newFormat = dvFeld.Code.Text;
                    }

                    dvFeld.Code.Text = newFormat + "\\@ \"dd.MM.yyyy\""; // Default, falls Sprache nicht gefunden
                    dvFeld.Code.LanguageID = Word.WdLanguageID.wdGerman;

                    // verschiedene Datumsformate für Sprachen anlegen...
                    switch (language.Substring(0, 2))
                    {
                        // The switch uses the first two letters, so fr-CH and fr-FR both take the
                        // French branch. A language shorter than two characters throws in
                        // Substring, and codes other than de, fr, it and en keep the German
                        // default set just above.
                        case "de":
                            dvFeld.Code.Text = newFormat + "\\@ \"d. MMMM yyyy\"";  // 20. Oktober 2010
                            dvFeld.Code.LanguageID = Word.WdLanguageID.wdGerman;
                            break;
                        case "fr":
                            dvFeld.Code.Text = newFormat + "\\@ \"d\"";
                            // The French picture depends on the day. A day-only picture is written
                            // first, and the field result is then compared with "1" to choose
                            // between the ordinal form and the plain form.
                            if (dvFeld.Result.Text == "1")
                            {
                                dvFeld.Code.Text = newFormat + "\\@ \"'le 'd'er' MMMM yyyy\"";  // le 1er octobre 2010
                            }
                            else
                            {
                                dvFeld.Code.Text = newFormat + "\\@ \"'le 'd MMMM yyyy\"";  // le 20 octobre 2010
                            }
                            dvFeld.Code.LanguageID = Word.WdLanguageID.wdFrench;
                            break;
                        case "it":
                            dvFeld.Code.Text = newFormat + "\\@ \"d MMMM yyyy\"";  // 20 ottobre 2010
                            dvFeld.Code.LanguageID = Word.WdLanguageID.wdItalian;
                            break;
                        case "en":
                            dvFeld.Code.Text = newFormat + "\\@ \"d MMMM yyyy\"";   // 20 October 2010
                            dvFeld.Code.LanguageID = Word.WdLanguageID.wdEnglishUS;
                            break;
                    }
                    iCount++;   // okay, ein DV-LetterDate gefunden; ggf. ist's nur eins;-)
                }
            }

            // muss das Doc wieder zurückgeschützt werden?
            if (blnProtectionChanged)
            {
                // Protection is set back as AllowOnlyFormFields whenever it was lifted above,
                // whatever type the document had before.
                this.ProtectDocument(DocumentProtectionType.AllowOnlyFormFields, true);
            }

            return iCount;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Update all document fields
        /// </summary>
        public void UpdateAllFields()
        {
            // Updates fields in the body and in every existing header and footer, without text
            // frames and without switching the view.
            UpdateAllFields(false, false);
        }

        /// <summary>
        /// Updates all document fields and optional; switch shortly the view to force a update of PAGETEXT fields
        /// which are (perhaps) not updatable in all other situations
        /// </summary>
        /// <param name="onlySwitchView"></param>
        public void UpdateAllFields(bool onlySwitchView, bool updateTextFrames)
        {
            if (_wordDocument == null)
            {
                return;
            }

            object myMis = System.Type.Missing;

            // With onlySwitchView false, fields are updated in the main story and then in the
            // first-page, primary and even-page header and footer of every section where they
            // exist. With updateTextFrames, fields inside text-frame shapes anchored in each of
            // those ranges are updated as well.
            if (!onlySwitchView)
            {
                _wordDocument.Range(ref myMis, ref myMis).Fields.Update();

                if (updateTextFrames)
                {
                    UpdateTextFramesFields(_wordDocument.Content);
                }

                for (int sectionIndex = 1; sectionIndex <= _wordDocument.Sections.Count; sectionIndex++)
                {
                    if (_wordDocument.Sections[sectionIndex].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Exists)
                    {
                        _wordDocument.Sections[sectionIndex].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Fields.Update();
                        if (updateTextFrames)
                        {
                            UpdateTextFramesFields(_wordDocument.Sections[sectionIndex].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range);
                        }
                    }
                    if (_wordDocument.Sections[sectionIndex].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Exists)
                    {
                        _wordDocument.Sections[sectionIndex].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields.Update();
                        if (updateTextFrames)
                        {
                            UpdateTextFramesFields(_wordDocument.Sections[sectionIndex].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range);
                        }
                    }
                    if (_wordDocument.Sections[sectionIndex].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Exists)
                    {
                        _wordDocument.Sections[sectionIndex].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.Fields.Update();
                        if (updateTextFrames)
                        {
                            UpdateTextFramesFields(_wordDocument.Sections[sectionIndex].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range);
                        }
                    }
                    if (_wordDocument.Sections[sectionIndex].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Exists)
                    {
                        _wordDocument.Sections[sectionIndex].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Fields.Update();
                        if (updateTextFrames)
                        {
                            UpdateTextFramesFields(_wordDocument.Sections[sectionIndex].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range);
                        }
                    }
                    if (_wordDocument.Sections[sectionIndex].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Exists)
                    {
                        _wordDocument.Sections[sectionIndex].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields.Update();
                        if (updateTextFrames)
                        {
                            UpdateTextFramesFields(_wordDocument.Sections[sectionIndex].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range);
                        }
                    }
                    if (_wordDocument.Sections[sectionIndex].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Exists)
                    {
                        _wordDocument.Sections[sectionIndex].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.Fields.Update();
                        if (updateTextFrames)
                        {
                            UpdateTextFramesFields(_wordDocument.Sections[sectionIndex].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range);
                        }
                    }
                }
            }
            else
            {
                // In view-switch mode no field is updated directly. The active window flips
                // briefly to another view type (normal view from print layout, print preview
                // otherwise) and then back to the view it started in.
                Word.WdViewType lastView = _wordDocument.ActiveWindow.View.Type;

                if (lastView == Word.WdViewType.wdPrintView)
                {
                    _wordDocument.ActiveWindow.View.Type = Word.WdViewType.wdNormalView;
                }
                else
                {
                    _wordDocument.ActiveWindow.View.Type = Word.WdViewType.wdPrintPreview;
                }

                _wordDocument.ActiveWindow.View.Type = lastView;
            }
        }

        private void UpdateTextFramesFields(Word.Range myRange)
        {
            // Shape indexes are 1-based, and the count is read once. Frames whose HasText is 0 are
            // skipped.
            int shapeCount = myRange.ShapeRange.Count;
            for (int i = 1; i <= shapeCount; i++)
            {
                if (myRange.ShapeRange[i].TextFrame.HasText != 0)
                {
                    myRange.ShapeRange[i].TextFrame.TextRange.Fields.Update();
                }
            }
        }

        public bool HasTextFramesWithFields()
        {
            bool result = false;
            // The main story is checked first and returns at once on a hit. Otherwise each used
            // header and footer range is checked until one holds a text frame with a field.
            if (HasTextFramesWithFields(_wordDocument.Content))
            {
                return true;
            }
            List<Word.Range> headerFooterRanges = this.GetAllUsedHeaderOrFooterRanges(EHeaderFooterRange.HeaderAndFooter);

            for (int i = 0; i < headerFooterRanges.Count; i++)
            {
                if (HasTextFramesWithFields(headerFooterRanges[i]))
                {
                    result = true;
                    break;
                }
            }
            // Clears the list entries before returning; the list is local, so this only drops the
            // range references it holds.
            for (int myIndex = 0; myIndex < headerFooterRanges.Count; myIndex++)
            {
                headerFooterRanges[myIndex] = null;
            }
            return result;
        }

        public bool HasTextFramesWithFields(Word.Range myRange)
        {
            // Returns true as soon as one shape anchored in the range has a text frame with text
            // and at least one field. Shapes without text are not inspected further.
            int shapeCount = myRange.ShapeRange.Count;
            for (int i = 1; i <= shapeCount; i++)
            {
                if (myRange.ShapeRange[i].TextFrame.HasText != 0)
                {
                    if (myRange.ShapeRange[i].TextFrame.TextRange.Fields.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Toggles the field shading from showing to hidden, from shown to showing
        /// and from hidden to shown
        /// </summary>
        public void ShowHideFieldShading()
        {
            // Cycles the active window's field shading: when-selected and never both go to always,
            // always goes to when-selected, and any other value is left unchanged.
            Word.WdFieldShading newShadingSetting = _wordDocument.Application.ActiveWindow.View.FieldShading;
            switch (newShadingSetting)
            {
                case Word.WdFieldShading.wdFieldShadingWhenSelected:
                    _wordDocument.Application.ActiveWindow.View.FieldShading = Word.WdFieldShading.wdFieldShadingAlways;
                    break;
                case Word.WdFieldShading.wdFieldShadingNever:
                    _wordDocument.Application.ActiveWindow.View.FieldShading = Word.WdFieldShading.wdFieldShadingAlways;
                    break;
                case Word.WdFieldShading.wdFieldShadingAlways:
                    _wordDocument.Application.ActiveWindow.View.FieldShading = Word.WdFieldShading.wdFieldShadingWhenSelected;
                    break;
                default:
                    break;
            }

            // After the toggle, form-field shading and bookmark display are turned on only when
            // field shading is always, and off otherwise. Both act on the application's active
            // document and window.
            bool show = _wordDocument.Application.ActiveWindow.View.FieldShading == Word.WdFieldShading.wdFieldShadingAlways;
            _wordDocument.Application.ActiveDocument.FormFields.Shaded = show;
            _wordDocument.Application.ActiveWindow.View.ShowBookmarks = show;

        }

        #endregion

        #region autoformat methods

        /// <summary>
        /// Performs a word autoformat process only for hyperlinks
        /// </summary>
        /// <param name="myRange"></param>
        /// <param name="ReplaceHyperlinks"></param>
        public void AutoFormat(Word.Range myRange, bool ReplaceHyperlinks = false)
        {
            // Saves the application-wide AutoFormat options. They are written back after
            // AutoFormat, so the user's settings end as they were.
            bool optFormatHeadings = _wordDocument.Application.Options.AutoFormatApplyHeadings;
            bool optFormatLists = _wordDocument.Application.Options.AutoFormatApplyLists;
            bool optFormatBulletLists = _wordDocument.Application.Options.AutoFormatApplyBulletedLists;
            bool optFormatOtherParagraphs = _wordDocument.Application.Options.AutoFormatApplyOtherParas;
            bool optReplacequotations = _wordDocument.Application.Options.AutoFormatReplaceQuotes;
            bool optReplaceSymbols = _wordDocument.Application.Options.AutoFormatReplaceSymbols;
            bool optReplaceOrdinals = _wordDocument.Application.Options.AutoFormatReplaceOrdinals;
            bool optReplaceFractions = _wordDocument.Application.Options.AutoFormatReplaceFractions;
            bool optReplacePlainTextEmphasis = _wordDocument.Application.Options.AutoFormatReplacePlainTextEmphasis;
            bool optReplaceHyperlinks = _wordDocument.Application.Options.AutoFormatReplaceHyperlinks;
            bool optPreserveStyles = _wordDocument.Application.Options.AutoFormatPreserveStyles;

            // Every listed replacement and formatting option is turned off, except hyperlink
            // replacement, which follows ReplaceHyperlinks, and style preservation, which is
            // forced on. With the default argument false, AutoFormat runs with all replacements
            // off.
            _wordDocument.Application.Options.AutoFormatApplyHeadings = false;
            _wordDocument.Application.Options.AutoFormatApplyLists = false;
            _wordDocument.Application.Options.AutoFormatApplyBulletedLists = false;
            _wordDocument.Application.Options.AutoFormatApplyOtherParas = false;
            _wordDocument.Application.Options.AutoFormatReplaceQuotes = false;
            _wordDocument.Application.Options.AutoFormatReplaceSymbols = false;
            _wordDocument.Application.Options.AutoFormatReplaceOrdinals = false;
            _wordDocument.Application.Options.AutoFormatReplaceFractions = false;
            _wordDocument.Application.Options.AutoFormatReplacePlainTextEmphasis = false; // keinsesfalls Word-inline-Formate beeinflussen!!!
            _wordDocument.Application.Options.AutoFormatReplaceHyperlinks = ReplaceHyperlinks;  // nur in der engeren Auswahl berücksichtigen ...
            _wordDocument.Application.Options.AutoFormatPreserveStyles = true;

            // Kind is changed on the range's document and, unlike the options, is not put back
            // after the call.
            myRange.Document.Kind = Word.WdDocumentKind.wdDocumentNotSpecified;    // es ist eine Steuerungsmöglichkeit, bestimmt aber keine AutoFormatOptions; könnte für Überschriften wichtig sein... 
            myRange.AutoFormat();

            _wordDocument.Application.Options.AutoFormatApplyHeadings = optFormatHeadings;
            _wordDocument.Application.Options.AutoFormatApplyLists = optFormatLists;
            _wordDocument.Application.Options.AutoFormatApplyBulletedLists = optFormatBulletLists;
            _wordDocument.Application.Options.AutoFormatApplyOtherParas = optFormatOtherParagraphs;
            _wordDocument.Application.Options.AutoFormatReplaceQuotes = optReplacequotations;
            _wordDocument.Application.Options.AutoFormatReplaceSymbols = optReplaceSymbols;
            _wordDocument.Application.Options.AutoFormatReplaceOrdinals = optReplaceOrdinals;
            _wordDocument.Application.Options.AutoFormatReplaceFractions = optReplaceFractions;
            _wordDocument.Application.Options.AutoFormatReplacePlainTextEmphasis = optReplacePlainTextEmphasis; // keinsesfalls Word-inline-Formate beeinflussen!!!
            _wordDocument.Application.Options.AutoFormatReplaceHyperlinks = optReplaceHyperlinks;  // nur in der engeren Auswahl berücksichtigen
            _wordDocument.Application.Options.AutoFormatPreserveStyles = optPreserveStyles;
        }

        public int ChangeHyperlinkText(Word.Range myRange, string addressFilter, string linkTextFilder, string newLinkText)
        {
            // Counts the hyperlink fields in the range whose address and shown text both pass
            // their filters, and replaces their shown text. An empty filter or "*" accepts
            // everything, and fields of other types are skipped.
            int result = 0;
            int linkCount = myRange.Fields.Count;
            if (linkCount == 0)
            {
                return result;
            }
            if (linkCount > 0)
            {
                bool match = false;
                Word.Field currField = null;
                for (int fieldIndex = 1; fieldIndex <= linkCount; fieldIndex++)
                {
                    if (myRange.Fields[fieldIndex].Type == Word.WdFieldType.wdFieldHyperlink)
                    {
                        currField = myRange.Fields[fieldIndex];
                        match = true;

                        // Filtervorgaben für Link-Addresse und Linktext prüfen
                        if (!string.Equals(addressFilter, "") && !string.Equals(addressFilter, "*"))
                        {
                            // The address tested is the first quoted part of the field code, as
                            // extracted by GetHyperLinkAddressFromCode.
                            if (!StringTools.MatchSearchStringEx(this.GetHyperLinkAddressFromCode(currField.Code.Text), addressFilter, false))
                            {
                                match = false;
                            }
                        }

                        if (!string.Equals(linkTextFilder, "") && !string.Equals(linkTextFilder, "*"))
                        {
                            if (!StringTools.MatchSearchStringEx(currField.Result.Text, linkTextFilder, false))
                            {
                                match = false;
                            }
                        }

                        // Test auf das Link-Text-Match nach den Filtervorgaben für Adresse und Text
                        if (match)
                        {
                            // Setting Result.Text changes only the displayed text; the field code,
                            // and with it the link target, stays as it was.
                            currField.Result.Text = newLinkText;
                            result++;
                        }
                    }
                }
            }
            return result;
        }

        private string GetHyperLinkAddressFromCode(string codeText)
        {
            // Returns the text between the first two double quotes of the code; for HYPERLINK
            // "target" \o "tip" this is target. A code with no quote, or only one, yields
            // string.Empty.
            int myStart = codeText.IndexOf("\"", 0);
            int myEnd = -1;
            if (myStart >= 0)
            {
                myEnd = codeText.IndexOf("\"", myStart + 1);
                if (myEnd > 0)
                {
                    return codeText.Substring(myStart + 1, myEnd - myStart - 1);
                }
            }
            return string.Empty;
        }

        #endregion

        #region FormFields

        /// <summary>
        /// Inserts a formfield at the selected position and automaticly updates
        /// the fieldnumber if the autoNumber flag is true
        /// </summary>
        /// <param name="formfieldName">the name of the formfield, like "ueberschrift"</param>
        /// <param name="autoNumber">If true, adds a number at the end of the formfield name e.g. "ueberschrift0023"</param>
        [Obsolete("Veraltet; nur noch für Raldetec. Neu InsertFormField2 verwenden")]
        public void InsertFormField(string formfieldName, bool autoNumber)
        {
            // Adds a text-input form field at the selection. With autoNumber, the pseudo-unique
            // number is appended directly to the name with no separator.
            Word.FormField myField = _wordDocument.Application.Selection.FormFields.Add(_wordDocument.Application.Selection.Range, Word.WdFieldType.wdFieldFormTextInput);
            if (!autoNumber)
            {
                myField.Name = formfieldName;
            }
            else
            {
                myField.Name = formfieldName + NumberTools.CreatePseudoUniqueID().ToString();
            }
        }
        public Word.FormField InsertFormField2(string formfieldName, bool autoID)
        {
            // Same insertion as InsertFormField, but with autoID the name is formfieldName, two
            // underscores and an ID from StringTools.CreateUniqueID3. The new field is returned.
            Word.FormField ff = _wordDocument.Application.Selection.FormFields.Add(_wordDocument.Application.Selection.Range, Word.WdFieldType.wdFieldFormTextInput);
            if (!autoID)
            {
                ff.Name = formfieldName;
            }
            else
            {
                ff.Name = formfieldName + "__" + StringTools.CreateUniqueID3();
            }
            return ff;
        }

        public void JumpToNextFF() 
        {
            // A new FFHelper looks up the form field after the current selection; if there is
            // none, nothing is selected.
            FFHelper ffEngine = new FFHelper();
            Word.FormField nextff = ffEngine.GetNextFormField(this.GetSelectedRange());
            if (nextff != null)
            {
                nextff.Range.Select();
            }
        }

        public void JumpToPrevFF()
        {
            FFHelper ffEngine = new FFHelper();
            Word.FormField prevff = ffEngine.GetPrevFormField(this.GetSelectedRange());
            if (prevff != null)
            {
                prevff.Range.Select();
            }
        }

        #endregion

        #region Docproperty-Fields

        public Word.Field InsertDocPropertyField(string name, int count)
        {
            // Returns null when there is no document. Otherwise it writes the property values,
            // inserts DOCPROPERTY fields at the selection and returns the last field added.
            if (_wordDocument == null)
            {
                return null;
            }
            string mergeText = string.Empty;
            object propName;
            object missObj = true;

            object _docPropertyField = Word.WdFieldType.wdFieldDocProperty;
            Word.Field oField = null;

            // Numbered fields are supported only in the two custom-property modes; in any other
            // mode count is forced to 1 and a single field is inserted.
            if (count > 1)
            {
                if (_wpc.Mode != OfficePropertiesCollectionMode.CustomDocumentProperties && _wpc.Mode != OfficePropertiesCollectionMode.CustomPropertiesVariableString)
                {
                    count=1;
                }
            }

            if (count > 1)
            {
                // Wenn numbered Suffix, dann bestehende löschen; ansonsten interpretiert CustomDocProp-Setzmethode das erhöhen des Suffix als UpdateValue etc.
                _wpc.Remove(name);

                // In variable-string mode the property key places the marker string between the
                // name and the number. In the other custom-property mode the key is just the name
                // followed by the number.
                if (_wpc.Mode == OfficePropertiesCollectionMode.CustomPropertiesVariableString)
                {
                    mergeText = "_##@@!";    // just a string defining the end of variablename, e.g. "MyFruits01", "Name-2" etc.
                }

                // For name Fruit and count 3 in CustomDocumentProperties mode, this writes Fruit1,
                // Fruit2 and Fruit3 with the values "Fruit1" to "Fruit3". It also inserts three
                // fields whose code names Fruit1 to Fruit3, each at the current selection range.
                for (int i = 1; i <= count; i++)
                {
                    _wpc.SetProperty(name + mergeText + i.ToString(), name + i.ToString());
                    propName = name + i.ToString();
                    oField = _wordDocument.Application.Selection.Fields.Add(_wordDocument.Application.Selection.Range,
                                                                               ref _docPropertyField, ref propName, ref missObj);
                }
            }
            else
            {
                // Single field: the variable is named after the property and holds its own name as
                // the value, and the field code is the bare name.
                _wpc.SetVariable(name, name);

                propName = name;
                oField = _wordDocument.Application.Selection.Fields.Add(_wordDocument.Application.Selection.Range,
                                                                           ref _docPropertyField, ref propName, ref missObj);
            }
            return oField;
        }

        public void InsertDocPropertyFieldTT(string name, object value)
        {
            InsertDocPropertyField2(name, value);
        }

        public Word.Field InsertDocPropertyField2(string name, object value)
        {
            if (_wordDocument == null)
            {
                return null;
            }
            // Unlike InsertDocPropertyField, the field code is the quoted name, and the stored
            // value is the caller's object, written through SetVariable before the field is
            // inserted.
            object mergeText = StringTools.StringToQuotedString( name);
            object preserveFormatting = true;
            object fieldType = Word.WdFieldType.wdFieldDocProperty;
            _wpc.SetVariable<object>(name, value);
            
            return _wordDocument.Application.Selection.Fields.Add(_wordDocument.Application.Selection.Range, ref fieldType, ref mergeText, ref preserveFormatting);
        }

        #endregion

        #region DV-LetterDate Link

        public void InsertDVLetterDateLink()
        {
            // The user chooses the date picture first; an empty answer cancels without changing
            // the document.
            string format = ShowDialog.DateFormat("");
            if (format == string.Empty)
            {
                return;
            }

            try
            {
                object fieldType = Word.WdFieldType.wdFieldDocProperty;
                // The field code names the dvLetterDate property followed by a date-picture switch
                // with the chosen format. The property is created with the current time only when
                // it does not exist yet, so an existing letter date is kept.
                object mergeText = "\"dvLetterDate\"  \\@ \"" + format + "\"";
                if (!_wpc.ContainsProperty("dvLetterDate"))
                {
                    _wpc.SetProperty("dvLetterDate", DateTime.Now);
                }
                object preserveFormatting = true;
                _wordDocument.Fields.Add(this.GetSelectedRange(), ref fieldType, ref mergeText, ref preserveFormatting);
            }
            catch (Exception e)
            {
                // Any failure is shown to the user and not rethrown.
                WinTools.DisplayErrorMsg(e, Properties.Resources.msgErrorInsertField);
            }
        }

        #endregion

        #region Bookmark

        public void InsertBookmarkTT(string bookmarkName, bool autoID, object value)
        {
            // Adds the bookmark at the selection and then writes value.ToString() into it; a null
            // value throws there.
            Word.Bookmark mark = this.InsertBookmark2(bookmarkName, autoID);
            this.UpdateBookmarkText(mark, value.ToString());
        }

        public Word.Bookmark InsertBookmark2(string bookmarkName, bool autoID)
        {
            Word.Bookmark mark;
            // With autoID the name gets two underscores and a generated ID appended before the
            // bookmark is added over the selection.
            object oRange = _wordDocument.Application.Selection.Range;
            if (!autoID)
            {
                mark = _wordDocument.Bookmarks.Add(bookmarkName, ref oRange);
            }
            else
            {
                mark = _wordDocument.Bookmarks.Add(bookmarkName + "__" + StringTools.CreateUniqueID3(), ref oRange);
            }
            return mark;
        }

        public void UpdateBookmarkText(Word.Bookmark myBookmark, string value)
        {
            // Setting Range.Text replaces the bookmarked content, after which the bookmark no
            // longer spans the new text. Adding it again under the same name over the new range
            // makes it enclose the value again.
            string tempName = myBookmark.Name;
            Word.Range tempRange = myBookmark.Range;
            tempRange.Text = value;
            object oRange = tempRange;
            _wordDocument.Bookmarks.Add(tempName, ref oRange);
        }

        #endregion

        #region Shapes

        public List<Word.Shape> SelectShapesByName(string namePrefix, bool includeHeaderFooter)
        {
            // Shapes from the main story come first. With includeHeaderFooter, matches from each
            // used header and footer range are appended in the order
            // GetAllUsedHeaderOrFooterRanges returns them.
            var sch = new ShapeHelper();

            var result = sch.SelectShapesByName(_wordDocument.Content, namePrefix);
            if (includeHeaderFooter)
            {
                List<Word.Shape> shapeList;
                List<Word.Range> hfs = this.GetAllUsedHeaderOrFooterRanges(EHeaderFooterRange.HeaderAndFooter);

                for (int myI = 0; myI < hfs.Count; myI++)
                {
                    shapeList = sch.SelectShapesByName(hfs[myI], namePrefix);
                    if (shapeList.Count > 0)
                    {
                        result.AddRange(shapeList);
                    }
                }
            }

            return result;
        }

        #endregion

        #region ContentControls

        public Word.ContentControl InsertCCTT(string ccTag, string ccTitle, string ccText)
        {
            // Wraps the current selection in a rich-text content control, sets its tag and title,
            // and replaces its content with ccText.
            Word.Range myRange = _wordDocument.Application.Selection.Range;
            Word.ContentControl ccObj = myRange.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText, myRange);
            ccObj.Tag = ccTag;
            ccObj.Title = ccTitle;
            ccObj.Range.Text = ccText;
            return ccObj;
        }

        public int FillCCsTT(VariableCollection vc, string fieldPrefix, bool removePrefixForKeyName)
        {
            // Uses its own CCHelper built without a document. The count is the sum of controls
            // updated in the body and in every used header and footer range.
            CCHelper ccEngine = new CCHelper();
            int count = ccEngine.UpdateCCs(_wordDocument.Content, vc, fieldPrefix, removePrefixForKeyName, false);

            List<Word.Range> hfs = this.GetAllUsedHeaderOrFooterRanges(EHeaderFooterRange.HeaderAndFooter);

            for (int myI = 0; myI < hfs.Count; myI++) 
            {
                count += ccEngine.UpdateCCs(hfs[myI], vc, fieldPrefix, removePrefixForKeyName, false);
            }
            return count;
        }

        public int InitializeCCsTT(string prefix, bool withFieldName, bool deleteNamePrefix)
        {
            // An empty prefix returns -1 before anything is changed. Otherwise the result is the
            // number of rich-text controls found, including those in headers and footers.
            if (string.IsNullOrEmpty(prefix))
            {
                return -1;
            }

            // Without withFieldName each matched control gets a single space. With it, the control
            // gets its tag, optionally minus its first prefix.Length characters, so tag dv_Name
            // with prefix dv_ becomes Name.
            string fieldName = " ";
            List<Word.ContentControl> contentControls = SelectCCByTypeAndTag(Word.WdContentControlType.wdContentControlRichText, prefix, true);
            for (int i = 0; i < contentControls.Count; i++)
            {
                // Locked controls are unlocked for the write and locked again afterwards, so each
                // control keeps its lock state.
                bool locked = contentControls[i].LockContents;
                if (locked)
                {
                    contentControls[i].LockContents = false;
                }

                if (withFieldName)
                {
                    fieldName = contentControls[i].Tag;
                    if (deleteNamePrefix)
                    {
                        fieldName = fieldName.Substring(prefix.Length);
                    }
                }
                contentControls[i].Range.Text = fieldName;

                if (locked)
                {
                    contentControls[i].LockContents = true;
                }
            }
            return contentControls.Count;
        }

        public List<string> GetAllContentControlsTT(string prefix)
        {
            List<string> result;
            List<string> hfLst;
            CCHelper ccEngine = new CCHelper();
            // Names from the body come first, followed by those from each used header and footer
            // range.
            result = ccEngine.GetCCNamesByTag(_wordDocument.Content, prefix);

            List<Word.Range> hfs = this.GetAllUsedHeaderOrFooterRanges(EHeaderFooterRange.HeaderAndFooter);
            for (int myI = 0; myI < hfs.Count; myI++)
            {
                hfLst = ccEngine.GetCCNamesByTag(hfs[myI], prefix);
                if (hfLst.Count > 0)
                {
                    result.AddRange(hfLst);
                }
            }

            return result;
        }

        /// <summary>
        /// Searches all containercontrols with the given tag (prefix), optional also in Header und Footers
        /// and return istr
        /// </summary>
        /// <param name="type"></param>
        /// <param name="namePrefix"></param>
        /// <param name="includeHeaderFooter"></param>
        /// <returns></returns>
        public List<Word.ContentControl> SelectCCByTypeAndTag(Word.WdContentControlType type, string namePrefix, bool includeHeaderFooter) 
        {
            // Searches the main story and, with includeHeaderFooter, appends results from each
            // used header and footer range. The body list is extended in place and returned.
            var cch = new CCHelper();

            var result = cch.SelectCCByTypeAndTag(_wordDocument.Content, type, namePrefix);

            if (includeHeaderFooter)
            {
                List<Word.ContentControl> addRes;
                List<Word.Range> hfs = this.GetAllUsedHeaderOrFooterRanges(EHeaderFooterRange.HeaderAndFooter);

                for (int myI = 0; myI < hfs.Count; myI++)
                {
                    addRes = cch.SelectCCByTypeAndTag(hfs[myI], type, namePrefix);
                    if (addRes.Count > 0)
                    {
                        result.AddRange(addRes);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts a date field and returns the added ContentControl
        /// </summary>
        /// <param name="position">Wo soll es eingefügt werden?</param>
        /// <param name="withXMLStore">Soll zusätzlich ein CustomXMLPart mit den Datentogether abgelegt werden?</param>
        /// <param name="format">if ommitted, you will be asked for filling the letter date format; e.g. "dd.MM.yyyy"</param>
        /// <returns></returns>
        public Word.ContentControl InsertDVLetterDate(Word.Range position, bool withXMLStore = true, string format = "")
        {
            // An empty format makes the method ask the user; cancelling returns null before
            // anything is inserted.
            if (string.IsNullOrEmpty(format))
            {
                format = ShowDialog.DateFormat("");
                if (format == string.Empty)
                {
                    return null;
                }
            }

            Word.ContentControl result = null;
            try
            {
                Word.ContentControls ccs = position.ContentControls;
                // The date control is added at position with the tag dvLetterDate, the same name
                // the XML part and UpdateDVLetterDate use. It stores its value as a date and shows
                // it with the chosen picture.
                result = ccs.Add(Word.WdContentControlType.wdContentControlDate);
                result.Tag = "dvLetterDate";   
                result.DateStorageFormat = Word.WdContentControlDateStorageFormat.wdContentControlDateStorageDate;
                result.DateDisplayFormat = format;

                if (withXMLStore)
                {
                    this.BuildXMLPartForDVLetterDate(position.Document, result);
                }

                // The dvLetterDate property is set to the current time even if a value was already
                // present. On any exception the error is shown, and the control created so far, or
                // null, is returned.
                this.CustomDocProperties.SetProperty("dvLetterDate", DateTime.Now);
            }
            catch (Exception e)
            {
                WinTools.DisplayErrorMsg(e, Properties.Resources.msgErrorInsertCC);
            }
            return result;
        }

        public void UpdateDVLetterDate(DateTime newDate, bool updateXMLStore = true)
        {
            // With updateXMLStore, the root element of the dvLetterDate part gets the date as
            // yyyy-MM-dd, the same form used when the part is built; a missing part is skipped.
            // The custom property is set to the new date in both cases.
            if (updateXMLStore)
            {
                CustomXMLHelper cxh = new CustomXMLHelper();
                string myDvLetterDate = "dvLetterDate";
                MSCore.CustomXMLPart myPart = cxh.GetCustomXMLPartByBasename(_wordDocument.CustomXMLParts, myDvLetterDate);
                if (myPart != null)
                {
                    myPart.SelectSingleNode("/" + myDvLetterDate).Text = newDate.ToString("yyyy-MM-dd");
                }
            }
            this.CustomDocProperties.SetProperty("dvLetterDate", newDate);
        }

        private MSCore.CustomXMLPart BuildXMLPartForDVLetterDate(Word.Document doc, Word.ContentControl myCC) 
        {
            // template für den content der Custom XML part erstellen
            
            // gleichnamige alte part löschen
            CustomXMLHelper cxh = new CustomXMLHelper();
            string myDvLetterDate = "dvLetterDate";

            // An existing part found under the dvLetterDate base name is deleted first, so the new
            // part below replaces it.
            MSCore.CustomXMLPart myPart = cxh.GetCustomXMLPartByBasename(doc.CustomXMLParts, myDvLetterDate);

            if (myPart != null)
            {
                // alte Daten löschen
                myPart.Delete();
            }

            // The new part holds only a root element with today's date as yyyy-MM-dd. The control
            // is mapped to it through the XPath /dvLetterDate with no namespace prefixes.
            string xmlDate = DateTime.Now.ToString("yyyy-MM-dd");
            // neue part anlegen
            myPart = doc.CustomXMLParts.Add("<" + myDvLetterDate + ">" + xmlDate + "</" + myDvLetterDate + ">");
            string xPath = "/" + myDvLetterDate;  // only the element...

            // und im ContentControl das CustomXMLMapping einstellen
            myCC.XMLMapping.SetMapping(xPath, string.Empty, null);

            // CustomXMLPart zurückgeben, falls noch gebraucht
            return myPart;
        }


        public Word.ContentControl InsertPictureCC(string tag, string title, string filename = "", int width = -1, int height = -1, int factor = -1)
        {
            Word.ContentControl myCC = null;

            // Tracked changes are switched off while the control is built, and switched back on at
            // the end only if they were on before.
            bool trackChanges = _wordDocument.TrackRevisions;
            if (trackChanges)
            {
                _wordDocument.TrackRevisions = false;
            }

            Word.Range contentRange = _wordDocument.Application.Selection.Range;
            // The range is collapsed to the end of the selection, so the control goes after the
            // selected content instead of replacing it.
            contentRange.Start = contentRange.End;

            try
            {
                myCC = contentRange.ContentControls.Add(Word.WdContentControlType.wdContentControlPicture, contentRange);
                myCC.Tag = tag;
                myCC.Title = title;

                // Without an existing file, the control's placeholder picture is sized freely to
                // width and height, using 140 by 40 points when -1 is passed.
                if (string.IsNullOrEmpty(filename) || !System.IO.File.Exists(filename))
                {
                    // Form anlegen
                    myCC.Range.InlineShapes[1].LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoFalse;
                    if (width == -1)
                        width = 140;
                    if (height == -1)
                        height = 40;
                    myCC.Range.InlineShapes[1].Width = width;
                    myCC.Range.InlineShapes[1].Height = height;
                }
                else
                {
                    // Bild einsetzen
                    myCC.Range.InlineShapes[1].Delete();
                    // With a file, the placeholder is removed and the picture is inserted with its
                    // aspect ratio locked. Height takes precedence over width, and width over
                    // factor. The factor is a percentage of the inserted width: 200 points at
                    // factor 50 gives 200 / 100 * 50 = 100.
                    Word.InlineShape myImg = myCC.Range.InlineShapes.AddPicture(filename, false);
                    myImg.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoTrue;
                    if (height > 0)
                        myImg.Height = height;
                    else
                        if (width > 0)
                            myImg.Width = width;
                        else
                            if (factor > 0)
                                myImg.Width = myImg.Width / 100 * factor;
                }
                // The control is locked once filled. Errors are logged, shown and swallowed, and
                // the control is returned in whatever state it reached.
                myCC.LockContents = true;
            }
            catch (Exception ex)
            {
                _logger.WriteError(ex);
                WinTools.DisplayErrorMsg(ex);
            }
            if (trackChanges)
            {
                _wordDocument.TrackRevisions = true;
            }
            return myCC;
        }

        /// <summary>
        /// Sizing choices for UpdatePictureCC: keep the old box, keep the old width or old height
        /// with the picture's proportions, scale by a percentage, or keep the picture's own size.
        /// </summary>
        public enum CCPictureSizeMode
        {
            None = 0,
            UseOldSize = 1,
            UseOldWidth = 2,
            UseOldHeight = 3,
            UsePercentFactor = 4
        }

        public void UpdatePictureCC(string tag, string filename, int pictureSizeMode, int factor = 100)
        {
            // The integer is cast straight to CCPictureSizeMode, so 0 to 4 map to the members in
            // order. Any other number falls to the default case, and the picture keeps its
            // inserted size.
            this.UpdatePictureCC(tag, filename, (CCPictureSizeMode)pictureSizeMode, factor);
        }

        public void UpdatePictureCC(string tag, string filename, CCPictureSizeMode pictureSizeMode, int factor = 100)
        {
            // Only picture controls in the main story are processed; header and footer controls
            // are not included. With no match, the method returns before protection or tracking is
            // touched.
            List<Word.ContentControl> myCCs = this.SelectCCByTypeAndTag(Word.WdContentControlType.wdContentControlPicture, tag, false);
            if (myCCs.Count == 0)
            {
                return;
            }

            // Doc entschützen, falls erforderlich; danach ggf wieder ...
            Word.WdProtectionType oldProtType = Word.WdProtectionType.wdNoProtection;
            // The original protection type is remembered so the same type can be restored after
            // the loop.
            oldProtType = _wordDocument.ProtectionType;
            if (this.IsDocumentProtected())
            {
                this.ProtectDocument(DocumentProtectionType.NoProtection, true);
            }

            bool trackChanges = _wordDocument.TrackRevisions;
            // Tracking is off for all replacements and is switched back on only if it was on.
            _wordDocument.TrackRevisions = false;

            for (int i = 0; i < myCCs.Count; i++)
            {
                Word.ContentControl cc = myCCs[i];
                bool locked = cc.LockContents;
                if (locked)
                {
                    cc.LockContents = false;
                }

                // alte Bildbreite und Höhe auslesen
                float optWidth = cc.Range.InlineShapes[1].Width;
                float optHeight = cc.Range.InlineShapes[1].Height;

                // Without a readable file, the existing picture stays and only gets its old width
                // and height again, with the aspect ratio unlocked.
                if (string.IsNullOrEmpty(filename) || !System.IO.File.Exists(filename))
                {
                    // Form anlegen
                    Word.InlineShape myImg = cc.Range.InlineShapes[1];
                    myImg.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoFalse;
                    myImg.Width = optWidth;
                    myImg.Height = optHeight;
                }
                else
                {
                    // altes Bild löschen
                    cc.Range.InlineShapes[1].Delete();

                    // Bild einsetzen
                    Word.InlineShape myImg =cc.Range.InlineShapes.AddPicture(filename, false);
                    myImg.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoTrue;

                    // vom Image die Größe übernehmen?
                    switch (pictureSizeMode)
                    {
                        case CCPictureSizeMode.UseOldSize:
                            // UseOldSize unlocks the aspect ratio so both old width and old height
                            // can be applied. The other old-dimension modes keep it locked, so the
                            // side that is not set follows the picture's proportions.
                            myImg.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoFalse;
                            SetCCPictureWidthAndHeight(myImg, optWidth, optHeight);
                            break;
                        case CCPictureSizeMode.UseOldHeight:
                            SetCCPictureWidthAndHeight(myImg, -1, optHeight);
                            break;
                        case CCPictureSizeMode.UseOldWidth:
                            SetCCPictureWidthAndHeight(myImg, optWidth, -1);
                            break;
                        case CCPictureSizeMode.UsePercentFactor:
                            // ScaleWidth is a percentage of the picture's original width, so the
                            // default factor 100 keeps its natural width.
                            myImg.ScaleWidth = factor;
                            break;
                        default:
                            break;
                    }
                }
                if (locked)
                {
                    cc.LockContents = true;
                }
            }

            // Doc wieder schützen, falls nötig
            if (trackChanges)
            {
                _wordDocument.TrackRevisions = true;
            }

            // Protection is restored with the type read before the loop, using the stored
            // password.
            if (oldProtType != Word.WdProtectionType.wdNoProtection)
            {
                this.ProtectDocument(oldProtType, true);
            }

        }

        public void SetCCPictureWidthAndHeight(Word.InlineShape myShape, float width = -1f, float height = -1f)
        {
            Word.Range selRange = null;
            // Widths and heights of zero or less are ignored. If the shape does not end up within
            // one point of the requested width, it is selected and the width set again; a request
            // of 200 that reads back as 150 triggers this second attempt.
            if (width > 0)
            {
                myShape.Width = width;
                if ((myShape.Width > width + 1f) || ((myShape.Width < width - 1f)))
                {
                    selRange = myShape.Application.Selection.Range;
                    myShape.Select();
                    myShape.Width = width;
                }
            }
            if (height > 0)
            {
                myShape.Height = height;
                if ((myShape.Height > height + 1f) || ((myShape.Height < height - 1f)))
                {
                    // The selection from before the first second attempt is kept once and restored
                    // at the end, so the user's selection is unchanged afterwards.
                    if (selRange == null)
                    {
                        selRange = myShape.Application.Selection.Range;
                    }
                    myShape.Select();
                    myShape.Height = height;
                }
            }
            if (selRange != null)
            {
                selRange.Select();
            }
        }

        #endregion

        #region CCs and form field navigation

        /// <summary>
        /// Jump to the next CC
        /// </summary>
        public void JumpToNextCC()
        {
            // Takes the content control after the selection and asks the manager for the next
            // unprotected one from there; nothing is selected when none is left. Relies on
            // _ccManager, which exists only while a document is assigned.
            Word.ContentControl cc = _ccManager.GetNextCC(this.GetSelectedRange());
            cc = _ccManager.GetNextUnprotectedCC(cc);
            if (cc != null)
            {
                cc.Range.Select();
            }
        }

        /// <summary>
        /// Jump to the previous CC
        /// </summary>
        public void JumpToPrevCC()
        {
            // Same lookup as JumpToNextCC, but toward the start of the document.
            Word.ContentControl cc = _ccManager.GetPrevCC(this.GetSelectedRange());
            cc = _ccManager.GetPrevUnprotectedCC(cc);
            if (cc != null)
            {
                cc.Range.Select();
            }
        }


        /// <summary>
        /// Jump to the next "input control"; Its looking for the next CC and the next FormField after the selection or insert point and selects the next furthest item
        /// </summary>
        public void JumpToNextInputField()
        {
            Word.ContentControl cc = _ccManager.GetNextCC(this.GetSelectedRange());
            cc = _ccManager.GetNextUnprotectedCC(cc);

            FFHelper ffh = new FFHelper();
            Word.FormField ff = ffh.GetNextFormField(this.GetSelectedRange());
            ff = ffh.GetNextUnprotectedFormField(ff);
            
            // With no editable item after the selection, the selection stays as it is.
            if (cc == null && ff == null)
            {
                // kein weiteres Editierfeld 
                return;
            }

            // When both exist, the one that starts first wins, and a tie goes to the form field: a
            // control at 120 and a form field at 80 select the form field.
            if (cc != null && ff != null)
            {
                // In CC oder FF (ggf dann im Hyperlink) springen?
                if (cc.Range.Start < ff.Range.Start)
                {
                    cc.Range.Select();
                }
                else
                {
                    ff.Range.Select();
                }
            }
            else
            {
                // In entweder CC oder FF (ggf dann im Hyperlink) springen
                if (cc != null)
                {
                    cc.Range.Select();
                }
                else
                {
                    ff.Range.Select();
                }
            }

        }

        /// <summary>
        /// Jump to the previous "input control"; Its looking for a CC and a FormField before the selection or insert point and selects the nearest of both items
        /// </summary>
        public void JumpToPrevInputField()
        {
            Word.ContentControl cc = _ccManager.GetPrevCC(this.GetSelectedRange());
            cc = _ccManager.GetPrevUnprotectedCC(cc);

            FFHelper ffh = new FFHelper();
            Word.FormField ff = ffh.GetPrevFormField(this.GetSelectedRange());
            // The nearest unprotected form field before the selection is taken, starting from the
            // previous one.
            ff = ffh.GetPrevUnprotectedFormField(ff);


            if (cc == null && ff == null)
            {
                // kein weiteres Editierfeld vor der akt. Position
                return;
            }

            // Backwards, the item that ends later is the nearer one, and equal ends select the
            // content control: a control ending at 300 and a form field ending at 250 select the
            // control.
            if (cc != null && ff != null)
            {
                // In CC oder FF (ggf dann im Hyperlink) springen?
                if (cc.Range.End < ff.Range.End)
                {
                    ff.Range.Select();
                }
                else
                {
                    cc.Range.Select();
                }
            }
            else
            {
                // In entweder CC oder FF (ggf dann im Hyperlink) springen
                if (cc != null)
                {
                    cc.Range.Select();
                }
                else
                {
                    ff.Range.Select();
                }
            }


        }

        /// <summary>
        /// Markiert unentschützte CC-Felder und FFs als editierbar mit einen (grauen) Hintergrund
        /// </summary>
        /// <param name="iStatus">Wenn gleich "-1" => alle editierbaren Bereiche im Dokument rücksetzen; wenn "1" => alle editierbaren Bereiche setzen; wenn "0" dann an/aus (wenn 1, dann hintergründig eingeschaltet usw</param>
        public void MarkUnMarkInputFields(int iStatus = 1)
        {
            // A document with no content control and no form field is left unchanged, and the
            // stored state is not written.
            if ((_wordDocument.ContentControls.Count == 0) && (_wordDocument.FormFields.Count == 0))
            {
                return;
            }

            bool newValue = false;

            // Status 0 toggles the stored state and 1 sets it to true; any other value, including
            // -1, sets form field shading to false.
            if (iStatus == 0)
            {
                newValue = !GetDocVariable<bool>("MarkUnprotectedCCFields", false);
            }
            else if (iStatus == 1)
            {
                newValue = true;
            }

            // The raw iStatus goes to the content-control manager. Form-field shading and the
            // MarkUnprotectedCCFields document variable get the resolved boolean, which status 0
            // inverts on the next call.
            this.ContentControlManager.MarkUnprotectedCCFields(iStatus);
                
            _wordDocument.FormFields.Shaded = newValue;

            this.SetDocVariable("MarkUnprotectedCCFields", newValue);
        }

        #endregion

        #region company logo

        public void ShowHideCompanyLogos(bool show, bool color, bool bw, bool showNoImageFoundInfo = false, bool autoHide = false)
        {
            // String auf kleingeschrieben einstellen; ermöglicht ggf. spätere Erweiterung in case-insensitive suche
            string colorTag = "CompanyLogoColor".ToLower();
            // Tags are compared in lower case against the first characters of a shape name or
            // control tag, so CompanyLogoColor2 counts as a colour logo.
            int colorTagLength = colorTag.Length;

            string bwTag = "CompanyLogoBW".ToLower();
            int bwTagLength = bwTag.Length;

            int colorLogosFound = 0;   // count of matching color logos
            int bwLogosFound = 0;      // count of matching black/white logos

            // The defaults mean hidden: msoFalse for floating shapes and -1, Word's true, for
            // Font.Hidden on inline controls. Only a type requested while show is true gets the
            // visible values.
            MSCore.MsoTriState visibleTriState = MSCore.MsoTriState.msoFalse;
            MSCore.MsoTriState visibleTriStateBW = MSCore.MsoTriState.msoFalse;

            int visibleInt = -1;
            int visibleIntBW = -1;

            // The requested types are copied for the not-found messages, because color and bw may
            // be widened below.
            bool showColor = color;
            bool showBW = bw;

            if (show)
            {
                if (color)
                {
                    visibleTriState = MSCore.MsoTriState.msoTrue;
                    visibleInt = 0;
                }
                if (bw)
                {
                    visibleTriStateBW = MSCore.MsoTriState.msoTrue;
                    visibleIntBW = 0;
                }

                // With autoHide both types are processed, and the type not requested keeps its
                // hidden values. So showing colour only with autoHide hides every black-and-white
                // logo. Without show, only the types passed as true are hidden.
                if (autoHide)
                {
                    color = true;
                    bw = true;
                }
            }

            // Candidates are the shapes and picture controls returned for CompanyLogo from the
            // body, headers and footers. The loops then narrow them down by the colour or
            // black-and-white tag.
            List<Word.Shape> shapes = SelectShapesByName("CompanyLogo", true);
            List<Word.ContentControl> cc = SelectCCByTypeAndTag(Word.WdContentControlType.wdContentControlPicture, "CompanyLogo", true);
            if (shapes.Count > 0 || cc.Count > 0)
            {
                try
                {
                    // ggf. entschützen
                    Word.WdProtectionType oldProtType = _wordDocument.ProtectionType;
                    // Protection is lifted for the changes and restored with its previous type.
                    // Any exception is shown to the user and not rethrown.
                    if (oldProtType != Word.WdProtectionType.wdNoProtection)
                    {
                        this.ProtectDocument(DocumentProtectionType.NoProtection, true);
                    }
                    for (int i = 0; i < shapes.Count; i++)
                    {
                        if (color && StringTools.Left(shapes[i].Name.ToLower(), colorTagLength) == colorTag)
                        {
                            shapes[i].Visible = visibleTriState;
                            colorLogosFound++;
                        }
                        if (bw && StringTools.Left(shapes[i].Name.ToLower(), bwTagLength) == bwTag)
                        {
                            shapes[i].Visible = visibleTriStateBW;
                            bwLogosFound++;
                        }
                    }
                    for (int i = 0; i < cc.Count; i++)
                    {
                        if (color && StringTools.Left(cc[i].Tag.ToLower(), colorTagLength) == colorTag)
                        {
                            cc[i].Range.Font.Hidden = visibleInt;
                            colorLogosFound++;
                        }
                        if (bw && StringTools.Left(cc[i].Tag.ToLower(), bwTagLength) == bwTag)
                        {
                            cc[i].Range.Font.Hidden = visibleIntBW;
                            bwLogosFound++;
                        }

                    }
                    if (oldProtType != Word.WdProtectionType.wdNoProtection)
                    {
                        this.ProtectDocument(oldProtType, true);
                    }
                }
                catch (Exception ex)
                {
                    WinTools.DisplayErrorMsg(ex);
                }
            }

            // Messages appear only while showing, and only for a requested type that had no match
            // across shapes and controls.
            if (showNoImageFoundInfo & show)
            {
                if (showColor && colorLogosFound == 0)
                {
                    MessageBox.Show(Resources.msgNoCompanyLogoColorFound, Resources.Info,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                if (showBW && bwLogosFound == 0)
                {
                    MessageBox.Show(Resources.msgNoCompanyLogoBWFound, Resources.Info,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

        }

        public void ShowHideCompanyLogos2(bool show, bool color, bool showNoImageFoundInfo = false)
        {
            // All company logos get the same visibility. When shown, each is rendered in colour
            // (automatic) or greyscale according to color; hidden logos keep their colour mode.
            MSCore.MsoTriState visibleTriState = MSCore.MsoTriState.msoFalse;

            int visibleInt = -1;

            if (show)
            {
                visibleTriState = MSCore.MsoTriState.msoTrue;
                visibleInt = 0;
            }

            List<Word.Shape> shapes = SelectShapesByName("CompanyLogo", true);
            List<Word.ContentControl> cc = SelectCCByTypeAndTag(Word.WdContentControlType.wdContentControlPicture, "CompanyLogo", true);
            if (shapes.Count > 0 || cc.Count > 0)
            {
                try
                {
                    // ggf. entschützen
                    Word.WdProtectionType oldProtType = _wordDocument.ProtectionType;
                    if (oldProtType != Word.WdProtectionType.wdNoProtection)
                    {
                        this.ProtectDocument(DocumentProtectionType.NoProtection, true);
                    }

                    for (int i = 0; i < shapes.Count; i++)
                    {
                        shapes[i].Visible = visibleTriState;
                        if (show)
                        {
                            if (color)
                            {
                                shapes[i].PictureFormat.ColorType = Microsoft.Office.Core.MsoPictureColorType.msoPictureAutomatic;
                            }
                            else
                            {
                                shapes[i].PictureFormat.ColorType = Microsoft.Office.Core.MsoPictureColorType.msoPictureGrayscale;
                            }
                        }
                    }

                    for (int i = 0; i < cc.Count; i++)
                    {
                        // Inline logos are hidden through the font's Hidden flag (-1 hides, 0
                        // shows). Their colour mode is set on the first inline picture in the
                        // control.
                        cc[i].Range.Font.Hidden = visibleInt;
                        if (show)
                        {
                            if (color)
                            {
                                cc[i].Range.InlineShapes[1].PictureFormat.ColorType = Microsoft.Office.Core.MsoPictureColorType.msoPictureAutomatic;
                            }
                            else
                            {
                                cc[i].Range.InlineShapes[1].PictureFormat.ColorType = Microsoft.Office.Core.MsoPictureColorType.msoPictureGrayscale;
                            }
                        }
                    }

                    if (oldProtType != Word.WdProtectionType.wdNoProtection)
                    {
                        this.ProtectDocument(oldProtType, true);
                    }
                }
                catch (Exception ex)
                {
                    WinTools.DisplayErrorMsg(ex);
                }
            }

            // The not-found message depends only on the number of candidates, whether logos are
            // being shown or hidden.
            if (showNoImageFoundInfo && (cc.Count + shapes.Count) == 0)
            {
                MessageBox.Show(Resources.msgNoCompanyLogoFound, Resources.Info,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void InsertCompanyLogoTT(string filename, bool color, int position)
        {
            Word.Range position1;
            string tagName = string.Empty;
            // The tag or shape name marks the logo as colour or black-and-white, matching the
            // prefixes ShowHideCompanyLogos compares against.
            if (color)
            {
                tagName = "CompanyLogoColor";
            }
            else
            {
                tagName = "CompanyLogoBW";
            }
            position1 = _wordDocument.Application.Selection.Range;
            // Collapse with no direction given collapses to the start, so the logo goes before the
            // selected content.
            position1.Collapse(ref mis);
            // Position 0 inserts a picture content control inline, 1 a floating shape in front of
            // the text, and any other value a floating shape behind the text. In both cases the
            // picture is embedded, not linked.
            if (position == 0)
            {
                Word.ContentControl myCC;
                myCC = position1.Document.ContentControls.Add(Word.WdContentControlType.wdContentControlPicture, position1);
                myCC.Range.InlineShapes.AddPicture(filename, false, true, ref mis);
                myCC.Tag = tagName;
            }
            else
            {
                Word.Shape myShape;
                myShape = _wordDocument.Shapes.AddPicture(filename, false, true, ref mis, ref mis, ref mis, ref mis, position1);
                if (position == 1)
                {
                    myShape.WrapFormat.Type = Word.WdWrapType.wdWrapFront;
                }
                else
                {
                    myShape.WrapFormat.Type = Word.WdWrapType.wdWrapBehind;
                }
                myShape.Name = tagName;
            }
        }

        #endregion

        #region special ranges

        /// <summary>
        /// returns a range at the end of the document
        /// </summary>
        public Word.Range EndOfDoc
        {
            get
            {
                // Content returns a new range on each read, so collapsing it moves nothing else;
                // the result is an empty range at the end of the main story.
                Word.Range range = _wordDocument.Content;
                range.Start = range.End;
                return range;
            }
        }

        public Word.Range GetSelectedRange()
        {
            Word.Range myRange = null;
            try
            {
                // Any exception while reading the selection is swallowed and null is returned;
                // callers such as ToggleListStyle check for it.
                myRange = _wordDocument.Application.Selection.Range;
            }
            catch { }

            return myRange;
        }

        public List<Word.Range> GetAllUsedHeaderOrFooterRanges(EHeaderFooterRange searchRange)
        {
            List<Word.Range> ranges = new List<Word.Range>();

            // Indexes 1 to 3, cast to WdHeaderFooterIndex, cover the primary, first-page and
            // even-page kinds. Section 1 adds all of its existing ones; later sections add only
            // those not linked to the previous section.
            for (int myI = 1; myI <= _wordDocument.Sections.Count; myI++)
            {
                for (int wIndex = 1; wIndex <= 3; wIndex++)
                {
                    if (searchRange == EHeaderFooterRange.Header || searchRange == EHeaderFooterRange.HeaderAndFooter)
                    {
                        if (_wordDocument.Sections[myI].Headers[(Word.WdHeaderFooterIndex)wIndex].Exists)
                        {
                            if (myI == 1 || !_wordDocument.Sections[myI].Headers[(Word.WdHeaderFooterIndex)wIndex].LinkToPrevious)
                            {
                                // Duplicate returns an independent range, so a caller can change
                                // it without moving the story's own range.
                                ranges.Add(_wordDocument.Sections[myI].Headers[(Word.WdHeaderFooterIndex)wIndex].Range.Duplicate);
                            }
                        }
                    }
                    if (searchRange == EHeaderFooterRange.Footer || searchRange == EHeaderFooterRange.HeaderAndFooter)
                    {
                        if (_wordDocument.Sections[myI].Footers[(Word.WdHeaderFooterIndex)wIndex].Exists)
                        {
                            if (myI == 1 || !_wordDocument.Sections[myI].Footers[(Word.WdHeaderFooterIndex)wIndex].LinkToPrevious)
                            {
                                ranges.Add(_wordDocument.Sections[myI].Footers[(Word.WdHeaderFooterIndex)wIndex].Range.Duplicate);
                            }
                        }
                    }
                }
            }
            return ranges;
        }

        public List<Word.Range> GetAllUsedHeaderOrFooterRangesOptimized(EHeaderFooterRange searchRange)
        {
            List<Word.Range> ranges = new List<Word.Range>();
            Word.Range myRange = null;

            // Instead of looping over sections, it starts at section 1's header or footer of each
            // kind and follows NextStoryRange until it returns null, adding a duplicate of each
            // range it reaches. A kind missing in section 1 is skipped.
            for (int wIndex = 1; wIndex <= 3; wIndex++)
            {
                if (searchRange == 
                    EHeaderFooterRange.Header || searchRange == EHeaderFooterRange.HeaderAndFooter)
                {
                    if (_wordDocument.Sections[1].Headers[(Word.WdHeaderFooterIndex)wIndex].Exists)
                    {
                        myRange = _wordDocument.Sections[1].Headers[(Word.WdHeaderFooterIndex)wIndex].Range;
                        while (myRange != null)
                        {
                            ranges.Add(myRange.Duplicate);
                            myRange = myRange.NextStoryRange;
                        }
                    }
                }
                if (searchRange == EHeaderFooterRange.Footer || searchRange == EHeaderFooterRange.HeaderAndFooter)
                {
                    if (_wordDocument.Sections[1].Footers[(Word.WdHeaderFooterIndex)wIndex].Exists)
                    {
                        myRange = _wordDocument.Sections[1].Footers[(Word.WdHeaderFooterIndex)wIndex].Range;
                        while (myRange != null)
                        {
                            ranges.Add(myRange.Duplicate);
                            myRange = myRange.NextStoryRange;
                        }
                    }
                }
            }
            return ranges;
        }

        #endregion

        #region MyRegion

        #region bullet and number lists

        /// <summary>
        /// A flags enum, so FormFields and Bookmarks can be combined: FormFields | Bookmarks is 3.
        /// </summary>
        [Flags]
        public enum FillFieldType
        {
            FormFields = 0x01,
            Bookmarks = 0x02
        }

        public enum FillFieldOrder
        {
            FillAllWordFields,
            FillAllVCFields
        }

        /// <summary>
        /// Creates or removes a bullet or number list for the given Range
        /// </summary>
        public void ToggleBulletListStyle(Word.Range myFullRange = null)
        {
            // The style name comes from dvDefaultBulletStyleName, with DV Aufzählung as the
            // fallback when the property is absent or empty.
            string styleName = this.CustomDocProperties.GetProperty<string>("dvDefaultBulletStyleName", string.Empty);
            if (styleName == string.Empty)
            {
                styleName = "DV Aufzählung";
            }
            ToggleListStyle(styleName, myFullRange);
        }

        public void ToggleNumberListStyle(Word.Range myFullRange = null)
        {
            // Same lookup using dvDefaultNumberStyleName, with DV Nummerierung as the fallback.
            string styleName = this.CustomDocProperties.GetProperty<string>("dvDefaultNumberStyleName", string.Empty);
            if (styleName == string.Empty)
            {
                styleName = "DV Nummerierung";
            }
            ToggleListStyle(styleName, myFullRange);
        }

        public void ToggleListStyle(string listStyleName, Word.Range myFullRange = null)
        {
            // Without a range the current selection is used, and currSelection makes
            // ApplyListStyle below receive null instead of the range.
            bool currSelection = false;
            if (myFullRange == null)
            {
                myFullRange = this.GetSelectedRange();
                currSelection = true;
            }
            if (myFullRange == null)
            {
                return;
            }
            // Only the first paragraph decides the toggle. Its range is cut by one character so
            // the paragraph mark is left out before ListStyle is read. A case-insensitive match
            // removes numbering from the whole range; otherwise the list style is applied.
            Word.Range myPara = myFullRange.Paragraphs[1].Range;
            myPara.End = myPara.End - 1;
            if ((myPara.ListStyle as Word.Style).NameLocal.ToLower() == listStyleName.ToLower()) //'wdBulletLIst-Stil hei0t eig "Aufzählung Punkt" im DV-Schmu...
            {
                object myNrType = Word.WdNumberType.wdNumberParagraph;
                myFullRange.ListFormat.RemoveNumbers(ref myNrType);
            }
            else
            {
                if (currSelection)
                {
                    ApplyListStyle(listStyleName, 0, null);
                }
                else
                {
                    ApplyListStyle(listStyleName, 0, myFullRange);
                }
            }
        }

        /// <summary>
        /// Increase/decrease the indent level of an existing list
        /// </summary>
        /// <param name="increase"></param>
        /// <param name="myFullRange"></param>
        public void IncreaseListLevelInRange(bool increase, Word.Range myFullRange = null)
        {
            if (myFullRange == null)
            {
                myFullRange = this.GetSelectedRange();
            }
            if (myFullRange == null)
            {
                return;
            }

            Word.Range para;
            // Each paragraph with a list style other than an empty name or keine liste moves one
            // level. Levels stay within Word's 1 to 9, so level 9 is not raised and level 1 is not
            // lowered.
            for (int paraIndex = 1; paraIndex <= myFullRange.Paragraphs.Count; paraIndex++)
            {
                para = myFullRange.Paragraphs[paraIndex].Range;
                string typ = (para.ListStyle as Word.Style).NameLocal.ToLower();
                if (typ != "" && typ != "keine liste")
                {
                    if (increase)
                    {
                        if (para.ListFormat.ListLevelNumber < 9)
                        {
                            para.ListFormat.ListLevelNumber++;
                        }
                    }
                    else
                    {
                        if (para.ListFormat.ListLevelNumber > 1)
                        {
                            para.ListFormat.ListLevelNumber--;
                        }
                    }
                }
            }
        }

        #endregion

        #region docProp -> do not use it anymore !!! We have coll.GetVariableEx<T> and so on!!!

        public bool DocVariableExists(string varName)
        {
            // A variable counts as present when GetDocVariableIndex returns a value above zero.
            return GetDocVariableIndex(varName) > 0;
        }

        /// <summary>
        /// The TT members pass their arguments straight to the matching main methods.
        /// </summary>
        public bool DocVariableExistsTT(string varName)
        {
            return DocVariableExists(varName);
        }

        public T GetDocVariable<T>(string varName)
        {
            // A missing variable gives default(T), for example false for bool or null for string.
            return this.GetDocVariable<T>(varName, default(T));
        }

        public T GetDocVariableTT<T>(string varName, T defaultValue)
        {
            return this.GetDocVariable<T>(varName, defaultValue);
        }

        public void SetDocVariableTT(string varName, object value)
        {
            SetDocVariable(varName, value);
        }

        public bool DeleteDocVariableTT(string varName)
        {
            return DeleteDocVariable(varName);
        }

        #endregion

        #region Stylemanagement

        public string DocInfo_StylePrefix
        { 
            // The default style prefix is stored in the dvDefaultStyleNamePrefix custom property;
            // an absent property reads as string.Empty.
            get { return _wpc.GetProperty<string>("dvDefaultStyleNamePrefix", string.Empty); }
            set { _wpc.SetProperty("dvDefaultStyleNamePrefix", value); }
        }

        public List<string> GetAuthorStyleNames()
        {
            // Author styles are stored as dvAuthorStylesCount plus dvAuthorStyle1 to N. Empty
            // entries are skipped, so the list can be shorter than the count.
            int count = _wpc.GetProperty<int>("dvAuthorStylesCount", 0);
            List<string> result = new List<string>(count);
            string item;
            for (int i = 1; i <= count; i++)
            {
                item = _wpc.GetProperty<string>("dvAuthorStyle" + i.ToString(), string.Empty);
                if (item != string.Empty)
                {
                    result.Add(item);
                }
            }
            return result;
        }

        public void SetAuthorStyleNames(List<string> styleNames)
        {
            // Writes 1-based entries and then the count. Entries beyond a smaller new count remain
            // as properties but are not read back, because GetAuthorStyleNames stops at the count.
            for (int i = 0; i < styleNames.Count; i++)
            {
                _wpc.SetProperty("dvAuthorStyle" + (i + 1).ToString(), styleNames[i]);
            }
            _wpc.SetProperty("dvAuthorStylesCount", styleNames.Count);
        }

        public Word.Style GetStyleFromCache(string styleName, bool showWarning = false)
        {
            Word.Style result = null;
            // Names are lower-cased for both the cache key and the lookup. A missing style is
            // cached as null. With showWarning, the message box appears only on the call that
            // first caches that name; later calls are answered from the cache without a message.
            styleName = styleName.ToLower();
            if (_styleCache.ContainsKey(styleName))
            {
                result = _styleCache[styleName];
            }
            else
            {
                result = GetStyle(styleName);
                _styleCache.Add(styleName, result);
                if (result == null)
                {
                    if (showWarning && !_styleCacheWarning.ContainsKey(styleName))
                    {
                        System.Windows.Forms.MessageBox.Show("Warnung, der Style " + styleName + " existiert nicht!", "Warnung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        _styleCacheWarning.Add(styleName, true);
                    }
                }
            }
            return result;
        }

        public StyleInfo GetStyleInfo(string styleName)
        {
            // Wraps whatever GetStyle returns, which may be null for an unknown name.
            return new StyleInfo(GetStyle(styleName));
        }

        public bool CreateOrUpdateStyle(StyleInfo styleInfo)
        {
            try
            {
                // Adds the style with the requested type when the document lacks it, then applies
                // every setting from styleInfo. Any failure shows a message with the style, base
                // and next-paragraph names and returns false.
                Word.Style existingStyle = GetStyle(styleInfo.NameLocal);
                if (existingStyle == null)
                {
                    object newStyleType = styleInfo.StyleType;
                    existingStyle = _wordDocument.Styles.Add(styleInfo.NameLocal, ref newStyleType);
                }
                styleInfo.Apply(existingStyle);
                existingStyle = null;
            }
            catch (Exception e)
            {
                MessageBox.Show(
                    String.Format(Resources.msgErrorCreateStyle, styleInfo.NameLocal, styleInfo.BaseStyle, styleInfo.NextParagraphStyle, e.Message),
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public bool IsTableStyleInUse(string styleName)
        {
            // An unknown style is treated as not in use. Otherwise table style names are compared
            // case-insensitively, first for the body's top-level tables and then for those in each
            // used header and footer; nested tables are not checked.
            if (!this.StyleExists(styleName))
            {
                return false;
            }
            styleName = styleName.ToLower();

            for (int myIndex = 1; myIndex <= _wordDocument.Tables.Count; myIndex++)
            {
                if ((_wordDocument.Tables[myIndex].Style as Word.Style).NameLocal.ToLower() == styleName)
                {
                    return true;
                }
            }

            List<Word.Range> hfs = this.GetAllUsedHeaderOrFooterRanges(EHeaderFooterRange.HeaderAndFooter);    
            for (int hfIndex = 0; hfIndex < hfs.Count; hfIndex++) 
            {
                for (int myIndex = 1; myIndex <= hfs[hfIndex].Tables.Count; myIndex++)
                {
                    if ((hfs[hfIndex].Tables[myIndex].Style as Word.Style).NameLocal.ToLower() == styleName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public DialogResult ShowDeleteStyleDialog()
        {
            Forms.frmDeleteStyles frm = new EvviMex.OfficeTools.Word.Forms.frmDeleteStyles(this);
            // The dialog's result is returned to the caller.
            return frm.ShowDialog();
        }

        public void ShowAuthorStyles()
        {
            List<string> authorStyles = this.GetAuthorStyleNames();
            // With no author styles defined a message is shown. Otherwise the style display is
            // reset without theme locking and then limited to the author styles.
            if (authorStyles.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("In diesem Dokument wurden keine Autoren-Formatvorlagen definiert.", Resources.Info, 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                this.ShowOnlyDirectStyles(false);
                this.ShowOnlyPreferedStyles(authorStyles);
            }
        }

        public void ShowDefineAutorStylesDialog()
        {
            Forms.frmAuthorStyles frm = new EvviMex.OfficeTools.Word.Forms.frmAuthorStyles(this);
            frm.ShowDialog();
        }

        /// <summary>
        /// Shows only direct formatting, all other displaying elements are hidden
        /// </summary>
        public void ShowOnlyDirectStyles(bool lockTheme = false)
        {
            try
            {
                // Sets the document's formatting display: clear formatting shown; font, paragraph,
                // numbering and next-level formatting hidden; recommended styles listed by name.
                // lockTheme locks both the theme and the quick style set, and any error is shown
                // and swallowed.
                _wordDocument.FormattingShowClear = true;
                _wordDocument.FormattingShowFont = false;
                _wordDocument.FormattingShowParagraph = false;
                _wordDocument.FormattingShowNumbering = false;
                _wordDocument.FormattingShowNextLevel = false;
                _wordDocument.FormattingShowUserStyleName = false;
                _wordDocument.FormattingShowFilter = Word.WdShowFilter.wdShowFilterFormattingRecommended;
                _wordDocument.StyleSortMethod = Word.WdStyleSort.wdStyleSortByName;
                _wordDocument.EnforceStyle = false;
                _wordDocument.AutoFormatOverride = false;

                _wordDocument.LockTheme = lockTheme;
                _wordDocument.LockQuickStyleSet = lockTheme;
            }
            catch (Exception e)
            {
                WinTools.DisplayErrorMsg(e);
            }
        }

        public void ShowSimpleBulletStyleDialog(string listStyleName = "")
        {
            // The name comes from dvDefaultBulletStyleName through GetVariable, with DV Aufzählung
            // as the fallback. The form's third argument is true here and false in
            // ShowSimpleNumberStyleDialog.
            if (string.IsNullOrEmpty(listStyleName))
            {
                listStyleName = CustomDocProperties.GetVariable<string>("dvDefaultBulletStyleName", string.Empty);
                if (string.IsNullOrEmpty(listStyleName))
                {
                    listStyleName = "DV Aufzählung";
                }
            }
			Forms.frmListStyle frm = new EvviMex.OfficeTools.Word.Forms.frmListStyle(this, listStyleName, true);
			frm.ShowDialog();
		}

        public void ShowSimpleNumberStyleDialog(string listStyleName = "")
        {
            if (string.IsNullOrEmpty(listStyleName))
            {
                // The name comes from dvDefaultNumberStyleName, with DV Nummerierung as the
                // fallback.
                listStyleName = CustomDocProperties.GetVariable<string>("dvDefaultNumberStyleName", string.Empty);
                if (string.IsNullOrEmpty(listStyleName))
                {
                    listStyleName = "DV Nummerierung";
                }
            }
			Forms.frmListStyle frm = new EvviMex.OfficeTools.Word.Forms.frmListStyle(this, listStyleName, false);
			frm.ShowDialog();
		}

        public void ShowSimpleHeaderStyleDialog(string listStyleName = "")
        {
            if (string.IsNullOrEmpty(listStyleName))
            {
                // The name comes from dvDefaulHeadingStyleName, with DV Gliederung as the
                // fallback.
                listStyleName = CustomDocProperties.GetVariable<string>("dvDefaulHeadingStyleName", string.Empty);
                if (string.IsNullOrEmpty(listStyleName))
                {
                    listStyleName = "DV Gliederung";
                }
            }
			Forms.frmHeaderStyle frm = new EvviMex.OfficeTools.Word.Forms.frmHeaderStyle(this, listStyleName);
			frm.ShowDialog();
		}

        /// <summary>
        /// Clears all character and parapgraph style as well as all additional formatting settings
        /// back to "Standard Style"
        /// </summary>
        public void ClearAllFormatting()
        {
            // Any error from Word is swallowed, so a failed call simply does nothing.
            try
            {
                _wordDocument.Application.Selection.ClearFormatting();
            }
            catch
            {
            }
        }

        /// <summary>
        /// clears the character or paragraph style to default
        /// </summary>
        public void ClearManualFormatting(bool removeCharacterStyles, bool removeParagraphStyles)
        {
            // Each kind is cleared in its own try block, so a failure on character formatting does
            // not stop the paragraph step.
            if (removeCharacterStyles)
            {
                try
                {
                    _wordDocument.Application.Selection.ClearCharacterDirectFormatting();
                }
                catch
                {
                }
            }

            if (removeParagraphStyles)
            {
                try
                {
                    _wordDocument.Application.Selection.ClearParagraphDirectFormatting();
                }
                catch
                {
                }
            }
        }

        public void ClearStyleFormatting(bool removeCharacterStyles, bool removeParagraphStyles) 
        {
            // Same pattern, but it clears character and paragraph styles instead of direct
            // formatting.
            if (removeCharacterStyles)
            {
                try
                {
                    _wordDocument.Application.Selection.ClearCharacterStyle();
                }
                catch
                {
                }
            }

            if (removeParagraphStyles)
            {
                try
                {
                    _wordDocument.Application.Selection.ClearParagraphStyle();
                }
                catch
                {
                }
            }
		}

		#endregion

        #region CreateMail

        public string SaveAsPDF (bool displayAfter = false) 
        {
            // An unsaved document (empty Path) is exported to the temp folder as Name plus .pdf,
            // for example Document1.pdf. A saved one is exported next to its file with the
            // extension replaced, so report.docx gives report.pdf.
            string targetPDFFile;
            // bevorzugt ggf temporären Pfad nehmen
            if (string.IsNullOrEmpty(_wordDocument.Path))
            {
                targetPDFFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), _wordDocument.Name + ".pdf");
            }
            else
            {
                targetPDFFile = System.IO.Path.Combine(_wordDocument.Path, System.IO.Path.ChangeExtension(_wordDocument.Name, ".pdf"));
            }
            try
            {
                // The Saved flag is read before the export and written back afterwards, so the
                // export leaves the document's change state as it was.
                bool oldSavedState = _wordDocument.Saved;

                // Exports the whole document content as a PDF optimized for print, without
                // bookmarks, and opens it afterwards when displayAfter is true.
                _wordDocument.ExportAsFixedFormat(targetPDFFile,
                    Word.WdExportFormat.wdExportFormatPDF, displayAfter, Word.WdExportOptimizeFor.wdExportOptimizeForPrint, Word.WdExportRange.wdExportAllDocument, 1, 1, 
                    Word.WdExportItem.wdExportDocumentContent,  false, true, Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks, true, true, 
                   false, ref mis);

                _wordDocument.Saved = oldSavedState;

                return targetPDFFile;
            }
            catch
            {
                // Any export failure shows the target path in an error and returns string.Empty,
                // which CreateMailTT treats as failure.
                MessageBox.Show(string.Format(Resources.MsgErrorSaveDocumentAsPDF, targetPDFFile), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }

        }

        public bool CreateMailTT(bool asPDF)
        {
            string fileToSend = string.Empty;
            // Recipients come from GetCusMailAddress and are used for both the PDF and the
            // document attachment.
            string addresses = GetCusMailAddress();
            if (asPDF)
            {
                fileToSend = this.SaveAsPDF(false);
                if (string.IsNullOrEmpty(fileToSend))
                {
                    return false;
                }
            }
            else
            {
                // A document without a path is sent through Word's own SendMail, which skips the
                // addresses and the Outlook path. A saved document is saved first so the attached
                // file matches its current content.
                if (string.IsNullOrEmpty(_wordDocument.Path))
                {
                    // kein Pfad => kein Filename => Eigenbau umständlich (Weiterrleiten als HTML geht nicht, da der Content ggf. häppchenweise nachgeladen wird!). Darum nutze builtin-method
                    try
                    {
                        _wordDocument.SendMail();
                        return true;
                    }
                    catch
                    {
                        MessageBox.Show(Resources.MsgErrorSendMail, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    _wordDocument.Save();
                    fileToSend = _wordDocument.FullName;
                }
            }

            //! Mail versenden
            return OutlookBase.CreateMail(null, addresses, string.Empty, fileToSend) != null;
        }
        #endregion

        #region special methods for dating objects

        /// <summary>
        /// Searches tables by the given id and opional in header or footer.
        /// The id is true, if the table holds the given string in its Description-Tag
        /// </summary>
        /// <param name="id">the string to match</param>
        /// <param name="casesensitiv">matches the string by case sensitiv </param>
        /// <param name="onlyFirstOne">if only the first found should be returned then search will be interrupted</param>
        /// <param name="inclHeaderFooter">Declares whether the search should also be contains the header and / or footer sections or not</param>
        /// <returns></returns>
        public List<Word.Table> SelectTablesById(string id, bool casesensitiv = false, bool onlyFirstOne = false, EHeaderFooterRange inclHeaderFooter = EHeaderFooterRange.None)
        {
            // Searches the body first, and with onlyFirstOne a hit there ends the search. Header
            // and footer ranges come from the NextStoryRange-based walk, and the same list is
            // passed into each range search so results accumulate.
            List<Word.Table> result = new List<Word.Table>();

            result = this.SelectTablesByIdInRange(_wordDocument.Content, id, casesensitiv, onlyFirstOne);

            if (onlyFirstOne && result.Count > 0)
            {
                return result;
            }

            if (inclHeaderFooter != EHeaderFooterRange.None)
            {
                List<Word.Range> hfs = this.GetAllUsedHeaderOrFooterRangesOptimized(inclHeaderFooter);
                for (int myI = 0; myI < hfs.Count; myI++)
                {
                    result = this.SelectTablesByIdInRange(hfs[myI], id, casesensitiv, onlyFirstOne, result);
                    if (onlyFirstOne && result.Count > 0)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        public List<Word.Table> SelectTablesByIdInRange(Word.Range myRange, string id, bool casesensitiv = false, bool onlyFirstOne = false, List<Word.Table> myList = null)
        {
            if (myList == null)
            {
                myList = new List<Word.Table>();
            }
            // Case-sensitive matching uses the current culture and case-insensitive matching the
            // invariant culture. The whole description must equal id, and a table with a null
            // description never matches.
            StringComparison mode = StringComparison.CurrentCulture;
            if (!casesensitiv)
            {
                mode = StringComparison.InvariantCultureIgnoreCase;
            }
            for (int myIndex = 1; myIndex <= myRange.Tables.Count; myIndex++)
            {
                if (myRange.Tables[myIndex].Descr != null && myRange.Tables[myIndex].Descr.Equals(id, mode))
                {
                    myList.Add(myRange.Tables[myIndex]);
                    if (onlyFirstOne)
                    {
                        return myList;
                    }
                }
                // One level of tables nested inside each top-level table is checked as well;
                // deeper nesting is not visited.
                for (int mySubIndex = 1; mySubIndex <= myRange.Tables[myIndex].Tables.Count; mySubIndex++)
                {
                    if (myRange.Tables[myIndex].Tables[mySubIndex].Descr != null && myRange.Tables[myIndex].Tables[mySubIndex].Descr.Equals(id, mode))
                    {
                        myList.Add(myRange.Tables[myIndex].Tables[mySubIndex]);
                        if (onlyFirstOne)
                        {
                            return myList;
                        }
                    }
                }
            }

            return myList;
        }

        #endregion

        #region compatibilitymode (do not use it anymore)

        public void DeleteAssemblyReferences()
        {
            try
            {
                // Both properties are deleted in one try block, so an exception on the first skips
                // the second and is swallowed.
                this.CustomDocProperties.DeleteProperty("_AssemblyName");
                this.CustomDocProperties.DeleteProperty("_AssemblyLocation");
            }
            catch { }
        }

        #endregion

        public void Dispose()
        {
            // Only references are dropped; the Word document itself stays open.
            _wordDocument = null;
            _wordAdapter = null;
            _wpc = null;
            _ccManager = null;
        }

        public override string ToString()
        {
            // Combines the document's Path and Name. An unsaved document has an empty Path, so
            // only its name is returned.
            return System.IO.Path.Combine(_wordDocument.Path, _wordDocument.Name);
        }

        #endregion


    }
}
