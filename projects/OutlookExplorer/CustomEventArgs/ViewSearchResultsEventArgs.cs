/*
 * EventArgs subclass carrying one read-only flag on whether search results should be shown.
 */
using System;

namespace OutlookExplorer.CustomEventArgs
{
    public class ViewSearchResultsEventArgs : EventArgs
    {
        public ViewSearchResultsEventArgs(bool viewSearchResults)
        {
            this.ViewSearchResults = viewSearchResults;
        }

        public bool ViewSearchResults { get; private set; }
    }
}
