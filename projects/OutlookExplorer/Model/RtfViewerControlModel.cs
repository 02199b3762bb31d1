using System.Collections.Generic;
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.CustomEventArgs;
using OutlookExplorer.DataElements;
using OutlookExplorer.Helpers;

namespace OutlookExplorer.Model
{
    /// <summary>
    /// Model of the RTF viewer: reports the search in the shown block and writes the block or its
    /// selection to the mail or the clipboard.
    /// </summary>
    public class RtfViewerControlModel : ModelBase
    {
        public delegate void LoadFileEventHandler(object sender, LoadFileEventArgs e);
        public delegate void ShowSearchResultsEventHandler(object sender, ShowSearchResultsEventArgs e);

        public event LoadFileEventHandler LoadFileEvent;
        public event ShowSearchResultsEventHandler ShowSearchResultsEvent;

        private MailHelper _mailHelper = new MailHelper();

        internal void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Raises the hit count of the search in the shown block as a result header without list
        /// entries.
        /// </summary>
        public void ShowResult(string searchPattern, int occurances)
        {
            string header = string.Format(Properties.Resources.txtSearchResultsTitel2, searchPattern, occurances);
            ShowSearchResultsEvent?.Invoke(this, new ShowSearchResultsEventArgs(header, new List<SearchResultItem>()));
        }

        /// <summary>
        /// An empty name means no block is shown; then nothing is written.
        /// </summary>
        public void WriteTextBlockContentToMail(string rtfFileName)
        {
            if (!string.IsNullOrEmpty(rtfFileName))
            {
                _mailHelper.WriteRtfFileToMailEditor(rtfFileName);
            }
        }

        public void WriteTextBlockContentToClipboard(string rtfFileName)
        {
            if (!string.IsNullOrEmpty(rtfFileName))
            {
                _mailHelper.WriteRtfFileToClipboard(rtfFileName);
            }
        }

        public void WriteSelectedRtfToMail(string selectedRtf)
        {
            _mailHelper.WriteSelectedRtfToMailEditor(selectedRtf);
        }

        public void WriteSelectedRtfToClipboard(string selectedRtf)
        {
            System.Windows.Forms.Clipboard.SetText(selectedRtf, System.Windows.Forms.TextDataFormat.Rtf);
        }
    }
}
