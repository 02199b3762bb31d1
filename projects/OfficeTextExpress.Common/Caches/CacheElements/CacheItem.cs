namespace OfficeTextExpress.Common.Caches.CacheElements
{
    /// <summary>
    /// Base of every element in the repository cache. The key is the element's full path (or
    /// "Root" for the root), the display text is what the tree shows.
    /// </summary>
    public abstract class CacheItem
    {
        #region Private member variables
        private string _keyName;
        private string _displayName;
        private CacheItemType _type;
        #endregion Private member variables

        #region Constructor
        /// <summary>
        /// parent is the item that holds this one; the tree keeps the relation, so it is not stored.
        /// </summary>
        protected CacheItem(string keyName, string displayName, CacheItem parent, CacheItemType type)
        {
            _keyName = keyName;
            _displayName = displayName;
            _type = type;
        }
        #endregion Constructor

        #region Public methods
        public string GetDisplayName()
        {
            return _displayName;
        }

        /// <summary>
        /// Full path of the folder or file; "Root" for the root.
        /// </summary>
        public string GetKeyName()
        {
            return _keyName;
        }

        public CacheItemType GetRepositoryType()
        {
            return _type;
        }
        #endregion Public methods

        #region Protected methods
        /// <summary>
        /// Sets key and display text together, as a rename or a move of the parent changes both.
        /// </summary>
        protected internal virtual void SetNames(string keyName, string displayName)
        {
            _keyName = keyName;
            _displayName = displayName;
        }
        #endregion Protected methods
    }
}
