using System.Collections.Generic;
using System.IO;
using EvviMex;

namespace OfficeTextExpress.Common.Helpers
{
    /// <summary>
    /// Settings kept in HKCU\Software\EvviMex\OutlookTextExpress: the three repository folders
    /// (values PrivateFolder, OeFolder, CompanyFolder) and the values the views store.
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// Key of the add-in's settings.
        /// </summary>
        public const string RegistryPath = @"HKCU\Software\EvviMex\OutlookTextExpress";

        #region Private member variables
        private static readonly string[] RepositoryKeys = { "PrivateFolder", "OeFolder", "CompanyFolder" };
        private static RegistryHelper _instance = null;
        private readonly Dictionary<string, string> _repositoryPaths = new Dictionary<string, string>();
        private readonly Dictionary<string, bool> _repositoryPathsValid = new Dictionary<string, bool>();
        #endregion Private member variables

        #region Constructor
        /// <summary>
        /// Reads the repository paths once, so the dictionaries hold all three keys from the start.
        /// </summary>
        private RegistryHelper()
        {
            ReadRepositoryPaths();
        }
        #endregion Constructor

        #region Public properties
        public static RegistryHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RegistryHelper();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Repository folder per key (PrivateFolder, OeFolder, CompanyFolder); empty when not set.
        /// </summary>
        public Dictionary<string, string> RepositoryPaths
        {
            get { return _repositoryPaths; }
        }

        /// <summary>
        /// True per key when the folder is set and exists at the last read.
        /// </summary>
        public Dictionary<string, bool> RepositoryPathsValid
        {
            get { return _repositoryPathsValid; }
        }
        #endregion Public properties

        #region Public methods
        public void ReadRepositoryPaths()
        {
            foreach (string key in RepositoryKeys)
            {
                string path = DVRegistry.ReadStringValue(RegistryPath, key, string.Empty).Trim();
                _repositoryPaths[key] = path;
                _repositoryPathsValid[key] = !string.IsNullOrEmpty(path) && Directory.Exists(path);
            }
        }

        /// <summary>
        /// hive is "HKCU" or "HKLM", key the path below it starting with a backslash.
        /// </summary>
        public bool WriteIntValue(string hive, string key, string name, int value)
        {
            return DVRegistry.WriteValue(hive + key, name, value);
        }

        public bool WriteDoubleValue(string hive, string key, string name, double value)
        {
            return DVRegistry.WriteValue(hive + key, name, value);
        }

        public bool WriteStringValue(string hive, string key, string name, string value)
        {
            return DVRegistry.WriteStringValue(hive + key, name, value);
        }
        #endregion Public methods
    }
}
