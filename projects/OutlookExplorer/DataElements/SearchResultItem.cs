/*
 * Read-only record of one search hit: file path, matched text line and line index, exposed through
 * getters only.
 */
namespace OutlookExplorer.DataElements
{
    public class SearchResultItem
    {
        #region Constructors

        public SearchResultItem(string fullFileName, string textLine, int lineIndex)
        {
            _fullFileName = fullFileName;
            _textLine = textLine;
            _lineIndex = lineIndex;
        }
        #endregion

        #region Public Fields

        public string FullFileName { get { return _fullFileName; } }
        public string TextLine { get { return _textLine; } }
        public int LineIndex { get { return _lineIndex; } }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // Example: text "foo", index 3 and file "C:\a.rtf" give "foo  3 \r\n  C:\a.rtf", a
            // two-line display.
            return string.Format("{0}  {1} \r\n  {2}", this.TextLine, this.LineIndex, this.FullFileName);
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// The field defaults are overwritten by the only constructor.
        /// </summary>
        private string _fullFileName = string.Empty;
        private string _textLine = string.Empty;
        private int _lineIndex = -1;
        #endregion
    }
}
