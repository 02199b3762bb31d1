/*
 * Holds the planner's process-wide state in one static instance: the settings object, a file
 * logger, the Excel application handle, the UI language and culture, and a drag-and-drop flag. The
 * private constructor copies the default settings into the local folder when they are missing and
 * reads them. On a read failure it replaces the file with the default and reads again. Only then
 * does it create the logger, so the failure can be logged, and Init applies the stored language.
 * IsLeavePlannerWorkbook checks an Excel workbook's custom document properties against this
 * assembly's major version.
 */
using System;
using System.IO;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;
using EvviMex;
using EvviMex.Log;
using EvviMex.OfficeTools.Excel;


namespace LeavePlanner
{
    public class MyGlobals
    {
        /// <summary>
        /// Built during the type's static initialization, so the private constructor runs once and
        /// every caller of Instance shares this object.
        /// </summary>
        private static readonly MyGlobals _myGlobals = new MyGlobals();
        private EvviMex.MyDVAppSettings _mySettings;
        private FileLog _myLogger;
        private Microsoft.Office.Interop.Excel.Application _myApp;
        private string _uiLanguage = string.Empty;
        private CultureInfo _uiCulture;
        private bool _enableCellDragDrop;

        private MyGlobals()
        {
            // The default culture until Init or the UILanguage setter replaces it; UILanguage
            // itself stays empty until then, so the two can differ.
            _uiCulture = new CultureInfo("de-CH");

            _mySettings = MyDVAppSettings.Instance;
            _mySettings.MasterPath = string.Empty;
            _mySettings.FileName = "Settings.xml";
            _mySettings.LocalPath = @"%appdata%\EvviMex\LeavePlanner";
            string filepath = Path.Combine(_mySettings.LocalPath, MySettings.FileName);
            string filenameShort;
            string fileOri;
            string error;

            // The copy source is the settings file name passed through ChangeFileExtension with
            // ".ini", looked up in a DefaultSettings folder under the executable's path.
            filenameShort = DVFile.ChangeFileExtension(_mySettings.FileName, ".ini");
            fileOri = Path.Combine(DVFile.GetExePath(), "DefaultSettings", filenameShort);
            error = string.Empty;
            //nur wenn noch nicht vorhanden soll das File von der EXE-Location kopiert werden!
            if (!DVFile.FileExists(filepath, false))
                DVFile.CopyFile(fileOri, filepath, false, true);
            try
            {
                _mySettings.Read(false, string.Empty);
            }
            catch (Exception)
            {
                // Stays -1 when the file size can't be read, so the logged message then shows -1
                // instead of a size.
                long length = -1;
                try
                {
                    FileInfo f = new System.IO.FileInfo(filepath);
                    length = f.Length;
                }
                catch
                {
                }
                // The message is kept in a string because the logger does not exist yet; it is
                // written once the logger is created below.
                error = string.Format("Fehler beim Lesen vom File {0}! Grösse des Files in Bytes: {1}. Das File wurde gelöscht.", filepath, length);
                DVFile.DeleteFile(filepath, false);
                DVFile.CopyFile(fileOri, filepath, false, true);
                // A failure of this second read is swallowed and not logged; only the first
                // failure's message reaches the log.
                try
                {
                    _mySettings.Read(false, string.Empty);
                }
                catch
                {
                }
            }

            _myLogger = new FileLog();
            _myLogger.ReadSettingsFromRegistry(@"HKCU\Software\EvviMex\LeavePlanner");
            if (!String.IsNullOrEmpty(error))
                _myLogger.WriteError(error);

            // Runs after the settings are read, since Init takes the stored language from them.
            Init();
        }

        private void Init()
        {
            // Only a non-empty stored language changes the UI; otherwise de-CH stays. A non-empty
            // value always differs from the empty start, so the setter also writes it back to the
            // store.
            string language = _mySettings.VC.GetVariable<string>("dvTemplateLanguage");
            if (!string.IsNullOrEmpty(language))
                UILanguage = language;
        }

        public static MyGlobals Instance
        {
            get { return _myGlobals; }
        }

        public MyDVAppSettings MySettings
        {
            get { return _mySettings; }
        }
        public IStandardLog MyLogger
        {
            get { return _myLogger; }
        }

        /// <summary>
        /// Null until a caller assigns it; nothing here creates or fetches the Excel application.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Application MyApp
        {
            get
            {
                return _myApp;
            }
            set
            {
                _myApp = value;
            }
        }


        public string AutoFilterFilename
        {
            get
            {
                // Uses LocalPath, the same folder as the settings file, with the fixed name
                // AutoFilterSettings.xml.
                return DVFile.PathAddBackslash(_mySettings.LocalPath) + "AutoFilterSettings.xml";
            }
        }

        public CultureInfo UICulture
        {
            get
            {
                return _uiCulture;
            }
        }

        public string UILanguage
        {
            set
            {
                //nur bei Sprachwechsler wird die Sprache inkl MyResources umgestellt
                if (_uiLanguage != value)
                {
                    // Assigning an equal value does nothing, so neither the culture nor the stored
                    // dvTemplateLanguage variable is touched.
                    _uiLanguage = value;
                    _uiCulture = new CultureInfo(_uiLanguage);
                    _mySettings.VC.SetVariable<string>("dvTemplateLanguage", _uiLanguage);
                }
            }

            get
            {
                return _uiLanguage;
            }
        }
        public bool AutoLanguage
        {
            set
            {
                _mySettings.VC.SetVariable<bool>("dvAutoLanguage", value);
            }
            get
            {
                // Kept in the settings' VC variables rather than a field, so its value follows
                // what the settings file held; the getter passes true along with the key.
                return _mySettings.VC.GetVariable<bool>("dvAutoLanguage", true);
            }
        }
        public bool DebugMode
        {
            set
            {
                // Debug mode has no state of its own; it is the settings' SuperUser flag.
                _mySettings.SuperUser = value;
            }
            get
            {
                return _mySettings.SuperUser;
            }
        }

        /// <summary>
        /// A workbook qualifies when dvTemplateType is "LeavePlanner" and its template major
        /// version is not above this assembly's major version. With checkIXTEREN, the PRG_IXTEREN property
        /// must also convert to true. For example, template version 2.x with assembly 3 passes, and
        /// 4.x fails.
        /// </summary>
        public bool IsLeavePlannerWorkbook(Excel.Workbook wb, bool checkIXTEREN = false)

        {
            bool isLeavePlanner = false;
            dynamic documentProperties;
            string templateType = string.Empty;
            string tv = string.Empty;
            string prgIXTEREN = "false";
            int majorVersion = 0;
            {
                // A missing property or failing conversion throws inside the try and is ignored,
                // leaving the defaults. An empty type fails the check. A matching type with an
                // unreadable version keeps majorVersion 0, which is never above the assembly's
                // major version.
                documentProperties = wb.CustomDocumentProperties;
                try
                {
                    templateType = documentProperties["dvTemplateType"].Value.ToString();

                    tv = documentProperties["dvTemplateVersion"].Value.ToString();
                    majorVersion = StringTools.ExtractMajorVersionFromAppVersionString(tv);
                }
                catch
                {
                }
                // The reference is dropped once the values are read; the block below fetches the
                // collection again.
                documentProperties = null;

                if (templateType == "LeavePlanner")
                {
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                    //hier auf den MajorVersion- Unterschied prüfen, da sqlite erst ab 2.* wegen yearmap Verwendung
                    //Versionen vor 2.* sind eh nicht mehr für PrintLeave geeignet
                    if (StringTools.CompareAppVersionString(majorVersion.ToString(), assembly.GetName().Version.Major.ToString()) <= 0)
                    {
                        isLeavePlanner = true;
                    }
                }

                // Both early returns give the type-and-version result. With checkIXTEREN, reaching
                // the code below means that check passed, and the result then depends only on
                // PRG_IXTEREN.
                if (!isLeavePlanner)
                {
                    return isLeavePlanner;
                }
                if (!checkIXTEREN)
                {
                    return isLeavePlanner;
                }
            }

            // A missing PRG_IXTEREN keeps "false", so a workbook without it is not treated as marked.
            try
            {
                documentProperties = wb.CustomDocumentProperties;
                //hier auf PRG_IXTEREN prüfen, das ist hier und nicht in MyGlobale, weil im MyGlobals falsche Settings geladen werden!
                prgIXTEREN = documentProperties["PRG_IXTEREN"].Value.ToString();
            }
            catch
            {
            }
            documentProperties = null;
            isLeavePlanner = DVConvert.ToBoolean(prgIXTEREN);

            return isLeavePlanner;
        }

        /// <summary>
        /// Held only in memory and not written to the settings store, unlike the language values,
        /// so it starts false on each run.
        /// </summary>
        public bool EnableCellDragDrop
        {
            get
            {
                return _enableCellDragDrop;
            }
            set
            {
                _enableCellDragDrop = value;
            }
        }
    }
}
