namespace EvviMex.Log
{
    /// <summary>
    /// The process's file logger. Nothing is written until its settings are read
    /// (FileLog.ReadSettingsFromRegistry) or a FileName is set.
    /// </summary>
    public static class DVLogger
    {
        private static readonly FileLog _instance = new FileLog();

        public static FileLog Instance
        {
            get { return _instance; }
        }
    }
}
