using OfficeTextExpress.Common.MVP;
using OutlookExplorer.CustomEventArgs;
using OutlookExplorer.Helpers;

namespace OutlookExplorer.Model
{
    /// <summary>
    /// Model of the search result list: shows a hit in the viewer and writes it to the mail or the
    /// clipboard.
    /// </summary>
    public class SearchResultModel : ModelBase
    {
        public delegate void ShowTextBlockContentEventHandler(object sender, ShowTextBlockContentEventArgs e);

        public event ShowTextBlockContentEventHandler ShowTextBlockContentEvent;

        private MailHelper _mailHelper = new MailHelper();

        internal void Dispose(bool disposing)
        {
        }

        public void ShowTextBlockContent(string fullFileName)
        {
            ShowTextBlockContentEvent?.Invoke(this, new ShowTextBlockContentEventArgs(fullFileName));
        }

        public void WriteTextBlockContentToMail(string fullFileName)
        {
            _mailHelper.WriteRtfFileToMailEditor(fullFileName);
        }

        public void WriteTextBlockContentToClipboard(string fullFileName)
        {
            _mailHelper.WriteRtfFileToClipboard(fullFileName);
        }
    }
}
