using System;
using System.IO;

namespace EvviMex.Log
{
    /// <summary>
    /// A logger that writes its entries as lines to a file. Nothing is written while FileName is empty.
    /// </summary>
    public class FileLog : IStandardLog
    {
        private StreamWriter _writer;
        private string _fileName = string.Empty;
        private LogEntryType _level = LogEntryType.Info;
        private int _maxFileSize;
        private bool _append = true;

        /// <summary>
        /// the log file (environment variables and special folders resolved); setting it closes the old one
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                close();
                _fileName = string.IsNullOrEmpty(value) ? string.Empty : DVFile.ResolveEnvironVarAndSpecialFolders(value);
            }
        }

        /// <summary>
        /// closes the log file; the next entry opens it again
        /// </summary>
        public void close()
        {
            _writer?.Dispose();
            _writer = null;
        }

        /// <summary>
        /// reads the settings of the key path\Log: Filename, Level (Debug, Info, Error),
        /// MaxFileSize (KB, 0 = no limit) and Append (0 = start a new file)
        /// </summary>
        public void ReadSettingsFromRegistry(string path)
        {
            string logPath = path + @"\Log";
            FileName = DVRegistry.ReadStringValue(logPath, "Filename", string.Empty);
            _level = DVConvert.ConvertVariable(DVRegistry.ReadStringValue(logPath, "Level", "Info"), LogEntryType.Info);
            _maxFileSize = DVRegistry.ReadValue(logPath, "MaxFileSize", 0);
            _append = DVRegistry.ReadValue(logPath, "Append", 1) != 0;
        }

        public void WriteInfo(string text)
        {
            WriteLogEntry(text, LogEntryType.Info);
        }

        public void WriteError(string text)
        {
            WriteLogEntry(text, LogEntryType.Error);
        }

        /// <summary>
        /// writes the exception's type and message as an error entry
        /// </summary>
        public void WriteError(Exception ex)
        {
            WriteLogEntry(ex.GetType().Name + ": " + ex.Message, LogEntryType.Error);
        }

        /// <summary>
        /// writes a line with date, time and type when the type reaches the level
        /// </summary>
        public void WriteLogEntry(string text, LogEntryType type)
        {
            if (string.IsNullOrEmpty(_fileName) || type < _level)
                return;
            if (_writer == null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_fileName)));
                _writer = new StreamWriter(_fileName, _append) { AutoFlush = true };
                _append = true;
            }
            _writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + type + "\t" + text);
            if (_maxFileSize > 0 && _writer.BaseStream.Length > _maxFileSize * 1024L)
            {
                close();
                DVFile.LimitFileSize(_fileName, _maxFileSize * 1024, 0.5f);
            }
        }
    }
}
