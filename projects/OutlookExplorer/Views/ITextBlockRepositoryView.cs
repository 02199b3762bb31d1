/*
 * View contract for the repository view. Each member takes one of the custom event args types:
 * search results, text block content, properties, or clearing the viewer.
 */
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.CustomEventArgs;

namespace OutlookExplorer.Views
{
    public interface ITextBlockRepositoryView : IViewBase
    {
        void ShowSearchResults(ShowSearchResultsEventArgs e);
        void ShowTextBlockContent(ShowTextBlockContentEventArgs e);
        void ShowItemProperties(ShowPropertiesEventArgs e);
        void ClearViewerContent(ClearViewerContentEventArgs e);
    }
}
