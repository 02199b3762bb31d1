/*
 * Text utilities for repository text blocks: wildcard search over RTF files, name checks, and path
 * and language-code helpers. FindTextIn appends hits to the SearchResults list, which keeps
 * growing across calls until ClearSearchResults empties it. Repository roots come from
 * RegistryHelper in the fixed order company, OE, private, and GetPathSequence uses the first root
 * that matches. Most failures are shown in a message box rather than thrown.
 */
using EvviMex;
using OutlookExplorer.DataElements;
using OfficeTextExpress.Common.Helpers;
using OutlookExplorer.Properties;
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace OutlookExplorer.Helpers
{
    public class TextHelper
    {
        #region Constructors

        public TextHelper()
        {
            _searchResults = new List<SearchResultItem>();
        }

        #endregion

        #region Public Fields

        public List<SearchResultItem> SearchResults
        {
            get { return _searchResults; }
        }

        public string SearchPattern
        {
            get { return _searchPattern; }
            set { _searchPattern = value; }
        }
        #endregion

        #region Private Fields
        
        private List<SearchResultItem> _searchResults;
        private string _searchPattern = string.Empty;

        #endregion

        #region Public Functions

        public void ClearSearchResults()
        {
            _searchResults.Clear();
        }

        /// <summary>
        /// Adds at most one hit per call, always with an empty text line and index 0. A hit is
        /// recorded if the file name without extension contains searchPattern ignoring case, or
        /// otherwise if the file's plain text matches the wildcard regex. An empty searchPattern
        /// matches every file name. Any failure, including one while reading the file, is shown in
        /// a message box and not rethrown.
        /// </summary>
        public void FindTextIn(string searchPattern, string fName)
        {
            RichTextBox rtb = new RichTextBox();
            System.Windows.Forms.Cursor currentCursor = System.Windows.Forms.Cursor.Current;
            string regexPattern = string.Empty;
            bool found = false;

            try
            {
                regexPattern = GetRegexPattern(searchPattern);
                
                // The cursor saved above is restored in finally, on success and failure alike.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // The raw searchPattern is used here, so * and ? are compared as literal
                // characters against the file name.
                if (Path.GetFileNameWithoutExtension(fName).IndexOf(searchPattern, 0, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    _searchResults.Add(new SearchResultItem(fName, string.Empty, 0));
                    found = true;
                }

                if (!found)
                {
                    // Loading the RTF into the off-screen RichTextBox turns the markup into plain
                    // text, so the regex sees the visible text and not RTF control words.
                    rtb.Rtf = IOHelper.ReadFile(fName);
                    if (Regex.IsMatch(rtb.Text, regexPattern, RegexOptions.IgnoreCase))
                    {
                        _searchResults.Add(new SearchResultItem(fName, string.Empty, 0));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = currentCursor;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Turns a wildcard pattern into a regex: one leading and one trailing * or ? is dropped,
        /// the rest is escaped, then * becomes any run of characters and ? any single character.
        /// Example: "*foo?bar*" becomes "foo?bar", then "foo\?bar", then ([^ ]*)foo([\w\W])bar([^
        /// \.]*).
        /// </summary>
        private string GetRegexPattern(string searchPattern)
        {
            string regexSearchPattern = searchPattern;

            // remove * and ? at beginning
            if (regexSearchPattern.StartsWith("*") || regexSearchPattern.StartsWith("?"))
            {
                regexSearchPattern = regexSearchPattern.Remove(0, 1);
            }

            // remove * and ? at end
            if (regexSearchPattern.EndsWith("*") || regexSearchPattern.EndsWith("?"))
            {
                regexSearchPattern = regexSearchPattern.Remove(regexSearchPattern.Length - 1, 1);
            }

            // [\w\W] matches any character including line breaks, which . would not do without
            // Singleline.
            regexSearchPattern = Regex.Escape(regexSearchPattern).Replace(@"\*", @"([\w\W]*)");
            regexSearchPattern = regexSearchPattern.Replace(@"\?", @"([\w\W])");

            // The pattern is escaped, so other regex metacharacters in the search text match
            // literally.
            regexSearchPattern = @"([^ ]*)" + regexSearchPattern + @"([^ \.]*)";

            return regexSearchPattern;
        }

        /// <summary>
        /// Returns false when name contains any invalid path character or a backslash, colon,
        /// asterisk, question mark or double quote. Regex.Escape keeps those characters literal
        /// inside the character class.
        /// </summary>
        public bool IsValidName(string name)
        {
            string regexSearch = new string(Path.GetInvalidPathChars()) + "\\:*?\"";
            Regex r = new Regex("[" + Regex.Escape(regexSearch) + "]");
            if (r.IsMatch(name))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the folder chain of path relative to the parent of its repository root, so the
        /// result starts with the root folder's own name. Example: root C:\Repo\Company and path
        /// C:\Repo\Company\Sales\Offer.rtf give dirName C:\Repo (7 chars), and Substring(8) of
        /// C:\Repo\Company\Sales is Company\Sales. If no root is a prefix of path, the result is an
        /// empty string.
        /// </summary>
        public string GetPathSequence(string path)
        {
            string sequence = string.Empty;

            try
            {
                foreach (string repoFolder in GetRepositoryList())
                {
                    if (path.StartsWith(repoFolder))
                    {
                        string dirName = Path.GetDirectoryName(repoFolder);
                        sequence = Path.GetDirectoryName(path).Substring(dirName.Length + 1);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }

            return sequence;
        }

        /// <summary>
        /// Gathers up to three repository root paths, skipping any marked invalid or empty. If
        /// reading fails, the error is shown and the paths gathered so far are returned.
        /// </summary>
        private List<string> GetRepositoryList()
        {
            List<string> retVal = new List<string>();
            string repoPath = string.Empty;

            try
            {
                if (RegistryHelper.Instance.RepositoryPathsValid["CompanyFolder"])
                {
                    repoPath = RegistryHelper.Instance.RepositoryPaths["CompanyFolder"];
                    if (!string.IsNullOrEmpty(repoPath))
                    {
                        retVal.Add(repoPath);
                    }
                }

                if (RegistryHelper.Instance.RepositoryPathsValid["OeFolder"])
                {
                    repoPath = RegistryHelper.Instance.RepositoryPaths["OeFolder"];
                    if (!string.IsNullOrEmpty(repoPath))
                    {
                        retVal.Add(repoPath);
                    }
                }

                if (RegistryHelper.Instance.RepositoryPathsValid["PrivateFolder"])
                {
                    repoPath = RegistryHelper.Instance.RepositoryPaths["PrivateFolder"];
                    if (!string.IsNullOrEmpty(repoPath))
                    {
                        retVal.Add(repoPath);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }

            return retVal;
        }

        /// <summary>
        /// Returns how many characters remain below 245 for a path, never negative: a 200-character
        /// path gives 45, and a 260-character path gives 0.
        /// </summary>
        public int GetPathRestLength(string path)
        {
            int retValue = 245 - path.Length;
            if (retValue < 0)
            {
                retValue = 0;
            }

            return retValue;
        }

        /// <summary>
        /// Maps each language code to the name DVLanguage.GetLanguageName returns for it. A code
        /// listed twice makes Dictionary.Add throw an ArgumentException, which is not caught here.
        /// </summary>
        public Dictionary<string, string> TranslateLangCodes(string[] langCodes)
        {
            Dictionary<string, string> retValue = new Dictionary<string, string>();

            foreach (var lc in langCodes)
            {
                retValue.Add(lc, DVLanguage.GetLanguageName(lc));
            }

            return retValue;
        }

        /// <summary>
        /// Reverse lookup by linear scan: returns the key of the first entry whose value equals
        /// value ignoring case, or an empty string if none does.
        /// </summary>
        public string GetKeyByValue(Dictionary<string, string> languages, string value)
        {
            foreach (var kvp in languages)
            {
                if (string.Equals(kvp.Value, value, StringComparison.OrdinalIgnoreCase))
                {
                    return kvp.Key;
                }
            }

            return string.Empty;
        }

        public string GetValueByKey(Dictionary<string, string> languages, string key)
        {
            string retVal = string.Empty;
            // On a missing key, TryGetValue sets retVal to null, so the method returns null there
            // and not the initial empty string.
            languages.TryGetValue(key, out retVal);

            return retVal;
        }

        /// <summary>
        /// Strips a language suffix from the file name without extension: Letter_.rtf gives Letter,
        /// Letter_de.rtf gives Letter, and Letter.rtf stays Letter. Only an underscore exactly
        /// three characters from the end counts as a code, so Letter_deu.rtf stays Letter_deu.
        /// </summary>
        public string GetRtfFileNameWithoutLangCode(string rtfFile)
        {
            string retVal = Path.GetFileNameWithoutExtension(rtfFile);
            if (retVal.EndsWith("_"))
            {
                return retVal.Substring(0, retVal.Length - 1);
            }

            if (retVal.Length >= 3 && retVal.LastIndexOf("_") == retVal.Length - 3)
            {
                return retVal.Substring(0, retVal.Length - 3);
            }

            return retVal;
        }
        #endregion
    }
}
