using System.Collections.Generic;
using System.IO;
using OfficeTextExpress.Common.Caches.CacheElements;

namespace OfficeTextExpress.Common.Caches
{
    /// <summary>
    /// Builder of the text block cache from the repository folders.
    /// </summary>
    public interface IRepositoryCache
    {
        void ClearCache();
        CacheRoot RebuildCache(List<DirectoryInfo> repositories, int directoryCountLimit, int licenceMaxTbCount);
    }
}
