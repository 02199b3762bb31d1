using System.IO;
using System.Text;

namespace OfficeTextExpress.Common.Helpers
{
    /// <summary>
    /// File access of the text blocks.
    /// </summary>
    public static class IOHelper
    {
        /// <summary>
        /// Whole content of a text file (RTF is read in the system's ANSI code page).
        /// </summary>
        public static string ReadFile(string fileName)
        {
            return File.ReadAllText(fileName, Encoding.Default);
        }
    }
}
