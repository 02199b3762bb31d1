/*
 * Bundles a header and a list of SearchResultItem objects, both fixed at construction. The list
 * reference itself is stored, so later changes to that list show through SearchResults.
 */
using OutlookExplorer.DataElements;
using System.Collections.Generic;

namespace OutlookExplorer.CustomEventArgs
{
    #region ShowSearchResultsEventArgs
    public class ShowSearchResultsEventArgs
    {
        #region Constructors

        public ShowSearchResultsEventArgs(string header, List<SearchResultItem> results)
        {
            this.Header = header;
            this.SearchResults = results;
        }

        #endregion

        #region Public Fields
        public string Header { get; private set; }
        public List<SearchResultItem> SearchResults { get; private set; }
        #endregion
    }
    #endregion
}
