/*
 * Carries the CacheItem whose properties are to be shown; the constructor's repositoryItem
 * argument becomes the read-only CacheItem property.
 */
using OfficeTextExpress.Common.Caches.CacheElements;

namespace OutlookExplorer.CustomEventArgs
{
    #region ShowPropertiesEventArgs
    public class ShowPropertiesEventArgs
    {
        public ShowPropertiesEventArgs(CacheItem repositoryItem)
        {
            this.CacheItem = repositoryItem;
        }

        public CacheItem CacheItem { get; private set; }
    }
    #endregion
}
