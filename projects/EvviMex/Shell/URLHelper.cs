/*
 * Loads the target address and icon settings of a Windows internet shortcut file from its
 * InternetShortcut section into three properties. The filename constructor resets the defaults and
 * then reads, while the parameterless one only resets them.
 */
using System;
using System.IO;
using EvviMex.Shell;

namespace EvviMex.Shell
{
    public class URLHelper
    {
        public URLHelper()
        {
            Init();
        }

        public URLHelper(string filename)
        {
            Init();
            Read(filename);
        }

        /// <summary>
        /// Read assigns only the keys it finds, so these empty strings and zero index remain for
        /// any missing key.
        /// </summary>
        private void Init()
        {
            Url = string.Empty;
            Iconfile = string.Empty;
            IconIndex = 0;
        }

        public string Url { get; set; }
        public string Iconfile { get; set; }
        public int IconIndex { get; set; }

        private const string csSection_InternetShortcut = "InternetShortcut";
        private const string csKey_URL = "URL";
        private const string csKey_IconFile = "IconFile";
        private const string csKey_IconIndex = "IconIndex";
        public void Read(string filename)
        {
            string ext = Path.GetExtension(filename).ToLower();
            // Lower-casing makes the check case-insensitive, so "LINK.URL" passes. Any other
            // extension throws before the file is opened.
            if(ext != ".url" && ext != ".website")
            {
                throw (new ArgumentException("Fehler, das File muss ein *.url oder *.website File sein!"));
            }
            IniFile iniFile = new IniFile(filename, true, IniFile.MultiLineType.mlNone);
            var section = iniFile.ReadSectionContentAsDictionary(csSection_InternetShortcut);

            if (section.ContainsKey(csKey_URL))
            {
                Url = section[csKey_URL];
            }
            if (section.ContainsKey(csKey_IconFile))
            {
                Iconfile = section[csKey_IconFile];
                // IconIndex is read only together with IconFile, so an index without a file keeps
                // its earlier value.
                if(section.ContainsKey(csKey_IconIndex))
                {
                    IconIndex = DVConvert.ToInt(section[csKey_IconIndex]);
                }
            }
        }
    }
}
