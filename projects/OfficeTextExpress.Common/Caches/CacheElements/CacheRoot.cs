using System.Collections.Generic;

namespace OfficeTextExpress.Common.Caches.CacheElements
{
    /// <summary>
    /// Top of the cache; its children are the repository folders.
    /// </summary>
    public class CacheRoot : CacheItem
    {
        #region Private member variables
        private readonly List<CacheItem> _children = new List<CacheItem>();
        #endregion Private member variables

        #region Constructor
        public CacheRoot(string keyName, string text, CacheItem parent, CacheItemType type)
            : base(keyName, text, parent, type)
        {
        }
        #endregion Constructor

        #region Public methods
        public void AddChild(CacheItem child)
        {
            _children.Add(child);
        }

        /// <summary>
        /// Returns a copy, so callers may change the cache while walking the list.
        /// </summary>
        public List<CacheItem> GetChildren()
        {
            return new List<CacheItem>(_children);
        }

        public void RemoveChildren()
        {
            _children.Clear();
        }
        #endregion Public methods
    }
}
