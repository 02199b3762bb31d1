/*
 * View contract for the RTF viewer: load a file by full name, clear its content on a flag, and
 * show search results.
 */
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.CustomEventArgs;

namespace OutlookExplorer.Views
{
    public interface IRtfViewerControlView : IViewBase
    {
        void LoadFile(string fullFileName);
        void ClearViewerContent(bool doClear);
        void ShowSearchResults(ShowSearchResultsEventArgs e);
    }
}
