/*
 * View contract, built on IViewBase, for showing one CacheItem's properties.
 */
using OfficeTextExpress.Common.Caches.CacheElements;
using OfficeTextExpress.Common.MVP;

namespace OutlookExplorer.Views
{
    public interface IPropertiesView : IViewBase
    {
        void ShowItemProperties(CacheItem repositoryItem);
    }
}
