using EvviMex;
using System.Data.Common;

namespace EvviMex
{
    /// <summary>
    /// INI section and key names for the common and database settings. Values are compared as
    /// literal key names, so changing one breaks existing INI files.
    /// </summary>
    public class KeyConstants
    {
        /// <summary>
        /// Ini Section
        /// </summary>
        public const string IniSection_Common = "Common";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string IniKey_DebugMode = "DebugMode";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string IniKey_GUILanguage = "GUILanguage";

        /// <summary>
        /// Ini Section
        /// </summary>
        public const string IniSection_Database = "DataBase";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string IniKey_DBType = "DBType";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string IniKey_DBFile = "DBFile";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string IniKey_ConnectionString = "ConnectionString";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string IniKey_TableName = "Tablename";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string IniKey_DBUsername = "Username";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string IniKey_DBPassword = "Password";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string IniKey_AutoCompact = "AutoCompact";

        /// <summary>
        /// Ini Key
        /// </summary>
        public const string IniKey_PingServerTimeout = "PingServerTimeout";

    }
}
