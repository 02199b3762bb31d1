using EvviMex;
using OfficeTextExpress.Common.Properties;

namespace OfficeTextExpress.Common.Helpers
{
    /// <summary>
    /// Application-wide values: the Outlook application and the modes stored in the registry
    /// (DebugMode, DesignMode under HKCU\Software\EvviMex\OutlookTextExpress).
    /// </summary>
    public static class ApplicationHelper
    {
        /// <summary>
        /// The running Outlook, set by the add-in at startup.
        /// </summary>
        public static Microsoft.Office.Interop.Outlook.Application myApp;

        private static int _maxFavoriten = 6;

        /// <summary>
        /// 1 shows the debug functions (for example the properties tab).
        /// </summary>
        public static int DebugMode
        {
            get { return DVRegistry.ReadIntValue(RegistryHelper.RegistryPath, "DebugMode", 0); }
        }

        public static EDesignMode DesignMode
        {
            get { return (EDesignMode)DVRegistry.ReadIntValue(RegistryHelper.RegistryPath, "DesignMode", (int)EDesignMode.Standard); }
        }

        /// <summary>
        /// Number of favourite places; 0 hides the favourites.
        /// </summary>
        public static int MaxFavoriten
        {
            get { return _maxFavoriten; }
            set { _maxFavoriten = value; }
        }

        /// <summary>
        /// Message for the text block limit, with the limit as {0} and {1}.
        /// </summary>
        public static string GetLocalizedFileLimitMessage()
        {
            return Resources.txtFileLimitMessage;
        }
    }
}
