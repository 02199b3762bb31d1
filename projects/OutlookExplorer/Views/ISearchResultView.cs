/*
 * View contract for search results: it shows a header with a SearchResultItem list, and shows a
 * text block's content from a file name.
 */
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.CustomEventArgs;
using OutlookExplorer.DataElements;
using System.Collections.Generic;

namespace OutlookExplorer.Views
{
    public interface ISearchResultView : IViewBase
    {
        void ShowTextBlockContent(ShowTextBlockContentEventArgs e);
        void ShowSearchResults(string header, List<SearchResultItem> searchResults);
    }
}
