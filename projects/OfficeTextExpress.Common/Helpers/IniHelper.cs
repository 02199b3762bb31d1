using System.IO;
using EvviMex;

namespace OfficeTextExpress.Common.Helpers
{
    /// <summary>
    /// Application settings from OfficeTextExpress.ini, which ships next to this assembly (in the
    /// folder it was installed to, not in the shadow copy it may run from).
    /// </summary>
    public class IniHelper
    {
        public const string IniFileName = "OfficeTextExpress.ini";

        #region Private member variables
        private static IniHelper _instance = null;
        private readonly AppSettings _appSettings;
        #endregion Private member variables

        #region Constructor
        private IniHelper(string iniFile)
        {
            _appSettings = new AppSettings(new IniFile(iniFile, true));
        }
        #endregion Constructor

        #region Public properties
        /// <summary>
        /// Reads the INI file on first use.
        /// </summary>
        public static IniHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IniHelper(Path.Combine(WinTools.GetClickOnceVSTOPath(typeof(IniHelper).Assembly), IniFileName));
                }
                return _instance;
            }
        }

        public AppSettings AppSettings
        {
            get { return _appSettings; }
        }
        #endregion Public properties
    }

    /// <summary>
    /// Values of the [AppSettings] section; a missing key gives the default named here.
    /// </summary>
    public class AppSettings
    {
        private const string Section = "AppSettings";

        public AppSettings(IniFile ini)
        {
            Placeholder = ini.ReadValue(Section, "Placeholder", "[[..]]");
            PlaceholderSearchPattern = ini.ReadValue(Section, "PlaceholderSearchPattern", @"\[\[*\]\]");
            DefaultSupportedLanguages = ini.ReadValue(Section, "DefaultSupportedLanguages", "de;en;fr;it");
            MinNameLengthListViewCol = ini.ReadIntValue(Section, "MinNameLengthListViewCol", 100);
            MaxNameLengthListViewCol = ini.ReadIntValue(Section, "MaxNameLengthListViewCol", 300);
            DirectoryCountLimit = ini.ReadIntValue(Section, "DirectoryCountLimit", 500);
        }

        /// <summary>
        /// Text inserted as a placeholder into the mail.
        /// </summary>
        public string Placeholder { get; private set; }

        /// <summary>
        /// Word wildcard pattern that finds placeholders.
        /// </summary>
        public string PlaceholderSearchPattern { get; private set; }

        /// <summary>
        /// Language codes separated by semicolons, used when the registry names none.
        /// </summary>
        public string DefaultSupportedLanguages { get; private set; }

        public int MinNameLengthListViewCol { get; private set; }

        public int MaxNameLengthListViewCol { get; private set; }

        /// <summary>
        /// Most folders the repository tree reads and shows.
        /// </summary>
        public int DirectoryCountLimit { get; private set; }
    }
}
