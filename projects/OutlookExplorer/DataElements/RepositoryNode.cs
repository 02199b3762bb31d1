/*
 * Wraps a CacheItem as a WinForms TreeNode: the node shows the item's display name, uses its key
 * name as Name, and keeps the item both in Tag and in a private field. It also holds a sort key,
 * "a" for folders and "b" for everything else, which TreeNodeSorter compares first.
 */
using OfficeTextExpress.Common.Caches.CacheElements;
using System.Windows.Forms;

namespace OutlookExplorer.DataElements
{
    public class RepositoryNode : TreeNode
    {
        #region Constructors

        public RepositoryNode(CacheItem item)
            : base(item.GetDisplayName())
        {
            this.Name = item.GetKeyName();
            this.Tag = item;

            _item = item;
            _sortOrder = "b";

            // folders are sorted before text blocks
            if (item is CacheFolder)
            {
                _sortOrder = "a";
            }
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// Returns the actual used RepositoryItem
        /// </summary>
        public CacheItem GetRepositoryItem()
        {
            return _item;
        }

        public string SortOrder { get { return _sortOrder; } }
        #endregion

        #region Private Fields
        private CacheItem _item;
        private string _sortOrder;
        #endregion
    }
}
