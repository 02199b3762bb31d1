using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using EvviMex.OfficeTools.Office;
using EvviMex.OfficeTools.Word.Properties;

namespace EvviMex.OfficeTools.Word
{
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// Static helpers around the Word application: finding, opening and adding documents, document
    /// protection, unit conversion, bookmark names and saving the clipboard around Word actions.
    /// </summary>
    public static class WordBase
    {
        /// <summary>
        /// 72 points make an inch of 2.54 cm.
        /// </summary>
        private const float PointsPerCentimeter = 72f / 2.54f;
        /// <summary>
        /// Word counts a line as 12 points.
        /// </summary>
        private const float PointsPerLine = 12f;
        /// <summary>
        /// Word accepts bookmark names of at most 40 characters.
        /// </summary>
        private const int MaxBookmarkNameLength = 40;

        #region documents

        /// <summary>
        /// The active document, or null when no document is open or none can be read.
        /// </summary>
        public static Word.Document ActiveDocument(Word.Application app)
        {
            try
            {
                return app.Documents.Count > 0 ? app.ActiveDocument : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The 1-based index of the open document with this file name, 0 when it is not open. A
        /// name with a folder is compared with the full name, a bare name with the document name;
        /// both ignore case.
        /// </summary>
        public static int GetDocumentIndex(Word.Application app, string file)
        {
            bool withFolder = !string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(file));
            for (int i = 1; i <= app.Documents.Count; i++)
            {
                Word.Document doc = app.Documents[i];
                if (string.Equals(withFolder ? doc.FullName : doc.Name, file, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// The open document with this file name (see GetDocumentIndex), or null.
        /// </summary>
        public static Word.Document GetDocument(Word.Application app, string file)
        {
            int index = GetDocumentIndex(app, file);
            return index > 0 ? app.Documents[index] : null;
        }

        /// <summary>
        /// Opens a document; errors are passed on to the caller.
        /// </summary>
        public static Word.Document OpenDocument(Word.Application app, string file, bool readOnly, bool repair, bool addToRecentFiles)
        {
            return app.Documents.Open(FileName: file, ReadOnly: readOnly, AddToRecentFiles: addToRecentFiles, OpenAndRepair: repair);
        }

        /// <summary>
        /// Adds a document based on the template, or on the normal template when none is given.
        /// </summary>
        public static Word.Document AddDocument(Word.Application app, string template)
        {
            object templateFile = string.IsNullOrEmpty(template) ? Type.Missing : template;
            return app.Documents.Add(templateFile, Type.Missing, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// The Word save format that belongs to the file's extension; unknown extensions give the
        /// default format of the Word version.
        /// </summary>
        public static Word.WdSaveFormat GetSaveFormatByFileExtension(string filename)
        {
            switch (System.IO.Path.GetExtension(filename).ToLowerInvariant())
            {
                case ".doc":
                    return Word.WdSaveFormat.wdFormatDocument;
                case ".dot":
                    return Word.WdSaveFormat.wdFormatTemplate;
                case ".txt":
                    return Word.WdSaveFormat.wdFormatText;
                case ".rtf":
                    return Word.WdSaveFormat.wdFormatRTF;
                case ".htm":
                case ".html":
                    return Word.WdSaveFormat.wdFormatHTML;
                case ".xml":
                    return Word.WdSaveFormat.wdFormatXML;
                case ".docx":
                    return Word.WdSaveFormat.wdFormatXMLDocument;
                case ".docm":
                    return Word.WdSaveFormat.wdFormatXMLDocumentMacroEnabled;
                case ".dotx":
                    return Word.WdSaveFormat.wdFormatXMLTemplate;
                case ".dotm":
                    return Word.WdSaveFormat.wdFormatXMLTemplateMacroEnabled;
                case ".pdf":
                    return Word.WdSaveFormat.wdFormatPDF;
                case ".xps":
                    return Word.WdSaveFormat.wdFormatXPS;
                case ".odt":
                    return Word.WdSaveFormat.wdFormatOpenDocumentText;
                default:
                    return Word.WdSaveFormat.wdFormatDocumentDefault;
            }
        }

        #endregion

        #region protection

        /// <summary>
        /// Sets the protection; DocumentProtectionType has Word's WdProtectionType numbers.
        /// </summary>
        public static void ProtectDocument(Word.Document doc, DocumentProtectionType protectionType, bool noReset, string password)
        {
            ProtectDocument(doc, (Word.WdProtectionType)(int)protectionType, noReset, password);
        }

        /// <summary>
        /// Removes an existing protection with the password, then protects with the new type
        /// unless it is wdNoProtection. A failure (e.g. a wrong password) is thrown as an
        /// MSOfficeException with the original error inside.
        /// </summary>
        public static void ProtectDocument(Word.Document doc, Word.WdProtectionType protectionType, bool noReset, string password)
        {
            object pw = password ?? string.Empty;
            try
            {
                if (doc.ProtectionType != Word.WdProtectionType.wdNoProtection)
                {
                    doc.Unprotect(ref pw);
                }
                if (protectionType != Word.WdProtectionType.wdNoProtection)
                {
                    object reset = noReset;
                    object mis = Type.Missing;
                    doc.Protect(protectionType, ref reset, ref pw, ref mis, ref mis);
                }
            }
            catch (Exception ex)
            {
                throw new MSOfficeException(Resources.WordBase_ProtectErr, ex);
            }
        }

        #endregion

        #region units

        public static float CentimetersToPoints(float centimeters)
        {
            return centimeters * PointsPerCentimeter;
        }

        public static float PointsToCentimeters(float points)
        {
            return points / PointsPerCentimeter;
        }

        public static float LinesToPoints(float lines)
        {
            return lines * PointsPerLine;
        }

        public static float PointsToLines(float points)
        {
            return points / PointsPerLine;
        }

        #endregion

        #region bookmarks

        /// <summary>
        /// Makes a valid bookmark name: characters other than letters, digits and '_' become '_',
        /// a name not starting with a letter gets the prefix "BM", and the result is cut to 40
        /// characters. E.g. "2. Adresse" gives "BM2__Adresse".
        /// </summary>
        public static string CheckAndCorrectBookmarkname(string name)
        {
            StringBuilder sb = new StringBuilder(name ?? string.Empty);
            for (int i = 0; i < sb.Length; i++)
            {
                if (!char.IsLetterOrDigit(sb[i]) && sb[i] != '_')
                {
                    sb[i] = '_';
                }
            }
            if (sb.Length == 0 || !char.IsLetter(sb[0]))
            {
                sb.Insert(0, "BM");
            }
            return sb.Length > MaxBookmarkNameLength ? sb.ToString(0, MaxBookmarkNameLength) : sb.ToString();
        }

        #endregion

        #region clipboard

        /// <summary>
        /// Copies every format on the clipboard into a new data object, so Word actions that use
        /// the clipboard can be followed by RestoreWordClipBoardData. Null when the clipboard is
        /// empty.
        /// </summary>
        public static IDataObject SaveWordClipBoardData()
        {
            IDataObject source = Clipboard.GetDataObject();
            if (source == null)
            {
                return null;
            }
            DataObject copy = new DataObject();
            foreach (string format in source.GetFormats(false))
            {
                // Formats that cannot be read (e.g. private formats of other programs) are left out.
                try
                {
                    object data = source.GetData(format, false);
                    if (data != null)
                    {
                        copy.SetData(format, false, data);
                    }
                }
                catch
                {
                }
            }
            return copy;
        }

        /// <summary>
        /// Puts the data saved by SaveWordClipBoardData back on the clipboard; null does nothing.
        /// </summary>
        public static void RestoreWordClipBoardData(IDataObject data)
        {
            if (data != null)
            {
                Clipboard.SetDataObject(data, true);
            }
        }

        #endregion
    }
}
