/*
 * Singleton that keeps application settings in a variable collection and keeps them in step
 * between a local XML file and an optional master copy of the same file name. The master folder
 * starts from WinTools.GetClickOnceVSTOPath for the executing assembly. It can be replaced through
 * MasterPath or with a value found by GetMasterPathFromRegistry. LocalPath must be set before
 * Read, which loads the local file and then overlays the master file when the master is newer than
 * the stored LastUpdate stamp or when forced. Several methods report problems through German
 * message boxes instead of throwing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EvviMex.Collections;

namespace EvviMex
{
    public sealed class MyDVAppSettings
    {
        /// <summary>
        /// Created eagerly when the class is first used; the private constructor leaves Instance as
        /// the only way to reach it.
        /// </summary>
        private static readonly MyDVAppSettings _mySettings = new MyDVAppSettings();

        private VariableCollection _vc;
        private const string Key_LastUpdate = "LastUpdate";
        private const string Key_SuperUser = "SuperUser";
        private const string RegKey_SettingsMasterPath = "SettingsMasterPath";

        private string _globalPath = string.Empty;
        private string _localPath = string.Empty;
        private string _fileName = string.Empty;

        private MyDVAppSettings()
        {
            _vc = new VariableCollection(false, 30);
            _globalPath = WinTools.GetClickOnceVSTOPath(Assembly.GetExecutingAssembly());
            // Default name shared by the local and master locations; each full path joins its own
            // folder with this name.
            _fileName = "settings.xml";
        }

        /// <summary>
        /// ensure instance creation
        /// </summary>
        public static MyDVAppSettings Instance => _mySettings;

        /// <summary>
        /// get the global path
        /// </summary>
        public string MasterPath
        {
            get { return _globalPath; }
            // Stores the result of DVFile.GetExpandedFileName, so the getter can return a
            // different string from the one assigned.
            set { _globalPath = DVFile.GetExpandedFileName(value, false); }            
        }

        /// <summary>
        /// get the local dir
        /// </summary>
        public string LocalPath
        {
            get { return _localPath; }
            set { _localPath = DVFile.GetExpandedFileName(value, false); }            
        }

        /// <summary>
        /// get or set the filename
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }            
        }

        /// <summary>
        /// get the variable collection
        /// </summary>
        public IVariableCollection VC => _vc;
             

        public string GetLocalFullFilename()
        {
            // Returns empty rather than a bare file name: Path.Combine("", "settings.xml") would
            // yield "settings.xml", which resolves against the current directory.
            if (!string.IsNullOrEmpty(_localPath))
                return Path.Combine(_localPath, _fileName);
            else
                return string.Empty;
        }

        public string GetMasterFullFilename()
        {
            if (!string.IsNullOrEmpty(_globalPath))
                return Path.Combine(_globalPath, _fileName);
            return string.Empty;
        }

        /// <summary>
        /// A hive-prefixed RegPath is read directly. Otherwise HKCU\Software, HKLM\Software and
        /// HKLM\Software\WOW6432Node are tried in that order, and the first non-empty
        /// SettingsMasterPath wins.
        /// </summary>
        public string GetMasterPathFromRegistry(string RegPath, string defaultValue)
        {
            //if the whole Path was given directly read it out; otherwise make all options for the path
            string MasterPath = defaultValue;

            // Prefix tests ignore case, so "hkcu\..." is treated as a full path.
            if (RegPath.StartsWith("HKLM", StringComparison.CurrentCultureIgnoreCase) || RegPath.StartsWith("HKCU", StringComparison.CurrentCultureIgnoreCase) ||
                RegPath.StartsWith("HKEY_LOCAL_MACHINE", StringComparison.CurrentCultureIgnoreCase) || RegPath.StartsWith("HKEY_CURRENT_USER", StringComparison.CurrentCultureIgnoreCase))
            {
                MasterPath = DVRegistry.ReadValue<string>(RegPath, RegKey_SettingsMasterPath, defaultValue);
                // An empty stored value also falls back to defaultValue.
                if (MasterPath == string.Empty)
                    MasterPath = defaultValue;
            }
            else
            {
                string[] LookupPath = new string[] { @"HKCU\Software", @"HKLM\Software", @"HKLM\Software\WOW6432Node" };

                // Path.Combine gets one string that is already concatenated, so RegPath needs its
                // own leading backslash: @"\Vendor\App" gives @"HKCU\Software\Vendor\App".
                MasterPath = DVRegistry.ReadValue<string>(Path.Combine(LookupPath[0] + RegPath), RegKey_SettingsMasterPath, string.Empty);
                if (!string.IsNullOrEmpty(MasterPath))
                    return MasterPath;
                MasterPath = DVRegistry.ReadValue<string>(Path.Combine(LookupPath[1] + RegPath), RegKey_SettingsMasterPath, string.Empty);
                if (!string.IsNullOrEmpty(MasterPath))
                    return MasterPath;
                MasterPath = DVRegistry.ReadValue<string>(Path.Combine(LookupPath[2] + RegPath), RegKey_SettingsMasterPath, string.Empty);
                if (!string.IsNullOrEmpty(MasterPath))
                    return MasterPath;

                // Reached only when none of the three keys holds a value.
                MasterPath = defaultValue;
            }
            return MasterPath;
        }

        /// <summary>
        /// Read settings from xml file
        /// </summary>
        /// <param name="forceUpdate">forces update from global master file</param>
        /// <param name="myAppVersion">current appversion which gets written into settings file</param>
        public void Read(bool forceUpdate, string myAppVersion = "")
        {
            // Read needs both the folder and the file name, because the local file is always read
            // or created here.
            if (string.IsNullOrEmpty(_localPath))
                throw (new Exception("LocalPath not initialized!"));
            if (string.IsNullOrEmpty(_fileName))
                throw (new Exception("FileName not initialized!"));

            //Set file and filepath
            var localFilename = Path.Combine(_localPath, _fileName);
            var globalFilename = string.Empty;
            if (!string.IsNullOrEmpty(_globalPath))
                globalFilename = Path.Combine(_globalPath, _fileName);

            DateTime globalTime = new DateTime(2000, 1, 1);

            //Load local first since SuperUser saved local!
            //Load global later if necessary for other settings!
            if (File.Exists(localFilename))
            {
                _vc.LoadFromXML(localFilename, true);
            }
            else
            {
                // Creating the folder lets the later SaveToXML write the first local copy.
                DVFile.CreateDirectory(_localPath, false);
            }

            //Check global file timestamp but only if filename is not empty
            if (!string.IsNullOrEmpty(globalFilename) && System.IO.File.Exists(globalFilename))
            {
                globalTime = System.IO.File.GetLastWriteTime(globalFilename);
                // LastUpdate holds the master's write time from the last copy. The 2000-01-01
                // default makes any existing master count as newer on a first run.
                DateTime localTime = _vc.GetVariable<DateTime>(Key_LastUpdate, new DateTime(2000, 1, 1));
                //global Filedate - 1 Minute newer than local (or forced) -> then transfer global settings
                if (globalTime.AddMinutes(-1) > localTime | forceUpdate)
                {
                    // With the one-minute margin, a master written at 10:05:00 against a stored
                    // 10:04:30 tests 10:04:00 > 10:04:30, which is false, so nothing is copied
                    // unless forceUpdate is set.
                    _vc.LoadFromXML(globalFilename, true);
                    // Recording the master time stops later Reads from copying again until the
                    // master file changes.
                    _vc.SetVariable(Key_LastUpdate, globalTime);
                    //Set appversion
                    if (!string.IsNullOrEmpty(myAppVersion) && myAppVersion != "0.0.0.0")
                        _vc.SetVariable("AppVersion", myAppVersion);

                    //Save local settings
                    _vc.SaveToXML(localFilename, true);
                }
            }
        }

        /// <summary>
        /// Save the settings in a local file
        /// </summary>        
        public void Save()
        {
            var localFilename = Path.Combine(_localPath, _fileName);
            // Writes only when DVFile.CreateDirectory returns true; otherwise the call does
            // nothing.
            if (DVFile.CreateDirectory(_localPath, false))
            {
                _vc.SaveToXML(localFilename, true);
            }
        }

        /// <summary>
        /// Exports the settings without the per-user SuperUser and LastUpdate entries, then puts
        /// them back so the in-memory collection keeps them.
        /// </summary>
        public void SaveAs(string fullFilename, bool clearSuperUser = true, bool clearLastUpdate = true)
        {
            bool SuperUserFlag = false;
            DateTime lastUpdate = new DateTime(2000, 1, 1);
            if (clearSuperUser)
            {
                SuperUserFlag = SuperUser;
                _vc.Remove(Key_SuperUser);
            }
            if (clearLastUpdate)
            {
                // A missing key is read as 2000-01-01, and that value is written back afterwards,
                // so the key then exists.
                lastUpdate = _vc.GetVariable<DateTime>(Key_LastUpdate, new DateTime(2000, 1, 1));
                _vc.Remove(Key_LastUpdate);
            }

            _vc.SaveToXML(fullFilename, true);

            if (clearSuperUser)
            {
                // Restoring through the property turns an absent SuperUser key into an explicit
                // false.
                SuperUser = SuperUserFlag;
            }
            if(clearLastUpdate)
            {
                _vc.SetVariable(Key_LastUpdate, lastUpdate);
            }
        }

        public void OpenInEditor()
        {
            var LocalFilename = Path.Combine(_localPath, _fileName);
            if (!DVFile.FileExists(LocalFilename, false))
            {
                // Reports a missing local file in a message box and returns without opening
                // anything.
                MessageBox.Show("Das lokale Konfigurationsfile existiert nicht!\r\n" + LocalFilename, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            WinTools.OpenFileInExternalEditor(LocalFilename);
        }

        public void OpenMasterInEditor()
        {
            var GlobalFilename = GetMasterFullFilename();
            // MasterFileExists(true) shows its own message when the file or master path is
            // missing, so no extra message is needed here.
            if (MasterFileExists(true))
            {
                WinTools.OpenFileInExternalEditor(GlobalFilename);
            }
        }

        public void SelectFileInExplorer()
        {
            WinTools.SelectFileInExplorer(Path.Combine(_localPath, _fileName));
        }

        public bool LocalFileExists(bool showWarning = false)
        {
            return DVFile.FileExists(Path.Combine(_localPath, _fileName), showWarning);            
        }

        public bool MasterFileExists(bool showWarning = false)
        {
            if (string.IsNullOrEmpty(_globalPath))
            {
                // An empty master path means the application works without a master file, which is
                // reported as information rather than an error.
                if (showWarning)
                    MessageBox.Show("Diese Applikation arbeitet nicht mit einem Masterfile.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return DVFile.FileExists(Path.Combine(_globalPath, _fileName), showWarning);
        }

        public bool ResetSettings(bool showWanring = true)
        {
            // Read(true) copies the master over the local settings and saves them. It throws if
            // LocalPath is not set.
            if (MasterFileExists())
            {
                Read(true);
                return true;
            }
            if (showWanring)
                MessageBox.Show("Die Einstellungen können nicht zurückgesetzt werden, da kein Masterfile vorhanden ist.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        public bool SuperUser
        {
            // Reads false when the key is absent. A change is held only in memory until Save or a
            // Read that writes the file.
            get { return _vc.GetVariable<bool>(Key_SuperUser, false); }
            set {_vc.SetVariable (Key_SuperUser, value);}
        }

    }
}
