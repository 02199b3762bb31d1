/*
 * Implements IStandardLog with empty methods, so callers needing a logger can pass one that
 * discards every entry.
 */
namespace EvviMex.Log
{
    /// <summary>
    /// A logger that writes nothing.
    /// </summary>
    public class DummyLog : IStandardLog
    {
        public void WriteInfo(string text)
        {
        }

        public void WriteError(string text)
        {
        }

        public void WriteError(System.Exception ex)
        {
        }

        /// <summary>
        /// The type is ignored too, so no level check happens here.
        /// </summary>
        public void WriteLogEntry(string text, LogEntryType type)
        {
        }
    }
}
