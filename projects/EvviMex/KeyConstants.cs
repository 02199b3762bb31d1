namespace EvviMex
{
    /// <summary>
    /// define constants
    /// </summary>
    public class KeyConstants
    {
        /// <summary>
        /// Common sectioon
        /// </summary>
        public const string IniSection_Common = "Common";
        /// <summary>
        /// Common-Application debug mode
        /// </summary>
        public const string IniKey_DebugMode = "DebugMode";
        /// <summary>
        /// Common-Language option for whole application
        /// </summary>
        public const string IniKey_GUILanguage = "GUILanguage";

        /// <summary>
        /// 资料库 section name
        /// </summary>
        public const string IniSection_Database = "DataBase";
        /// <summary>
        /// 资料库连接类型
        /// </summary>
        public const string IniKey_DBType = "DBType";
        /// <summary>
        /// 资料库文件名
        /// </summary>
        public const string IniKey_DBFile = "DBFile";
        /// <summary>
        /// 资料库连接字射
        /// </summary>
        public const string IniKey_ConnectionString = "ConnectionString";
        /// <summary>
        /// 資料表名稱
        /// </summary>
        public const string IniKey_TableName = "Tablename";
        /// <summary>
        /// 資料庫登入帐号
        /// </summary>
        public const string IniKey_DBUsername = "Username";
        /// <summary>
        /// 資料庫登入密碼
        /// </summary>
        public const string IniKey_DBPassword = "Password";
        /// <summary>
        /// 資料庫自動壓縮
        /// </summary>
        public const string IniKey_AutoCompact = "AutoCompact";
        /// <summary>
        /// 远端伺服器回覆超时
        /// </summary>
        public const string IniKey_PingServerTimeout = "PingServerTimeout";

        /// <summary>
        /// Every member is a compile-time const, so callers embed these strings when they are
        /// built. Changing a value needs a rebuild of every user and stops matching keys already
        /// written in existing settings files. Instances carry no state.
        /// </summary>
        public KeyConstants()
        {
        }
    }
}
