namespace EvviMex.Log
{
    /// <summary>
    /// The level of a log entry; a logger writes the entries of its level and above.
    /// </summary>
    public enum LogEntryType
    {
        Debug,
        Info,
        Error
    }

    /// <summary>
    /// A logger.
    /// </summary>
    public interface IStandardLog
    {
        void WriteInfo(string text);
        void WriteError(string text);
        void WriteError(System.Exception ex);
        void WriteLogEntry(string text, LogEntryType type);
    }
}
