using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace OfficeTextExpress.Common.Caches.CacheElements
{
    /// <summary>
    /// A folder of the repository. FolderPath is the folder that contains it, FolderName its own
    /// name, so both combined give the full path (the key).
    /// </summary>
    public class CacheFolder : CacheItem
    {
        #region Private member variables
        private readonly List<CacheItem> _children = new List<CacheItem>();
        private readonly bool _isRepositoryFolder;
        private bool _hasTextBlocks;
        #endregion Private member variables

        #region Constructor
        public CacheFolder(string fullPath, string name, CacheItem parent, CacheItemType type, bool isRepositoryFolder)
            : base(fullPath, name, parent, type)
        {
            FolderPath = Path.GetDirectoryName(fullPath);
            FolderName = name;
            _isRepositoryFolder = isRepositoryFolder;
        }
        #endregion Constructor

        #region Public properties
        public string FolderPath { get; set; }

        public string FolderName { get; set; }

        /// <summary>
        /// True for the top folder of a repository (company, department or private).
        /// </summary>
        public bool IsRepositoryFolder
        {
            get { return _isRepositoryFolder; }
        }
        #endregion Public properties

        #region Public methods
        public void AddChild(CacheItem child)
        {
            _children.Add(child);
        }

        /// <summary>
        /// Removes the child with this key (full path, ignoring case); nothing happens when none
        /// matches.
        /// </summary>
        public void RemoveChild(string keyName)
        {
            CacheItem child = FindChild(keyName);
            if (child != null)
            {
                _children.Remove(child);
            }
        }

        /// <summary>
        /// Gives the child with this key its new full path and display name.
        /// </summary>
        public void RenameChild(string keyName, string newFullPath, string newName)
        {
            CacheItem child = FindChild(keyName);
            if (child != null)
            {
                child.SetNames(newFullPath, newName);
            }
        }

        /// <summary>
        /// After a rename of this folder: sets its own path and name and moves every descendant
        /// under the new full path.
        /// </summary>
        public void UpdateChildren(string newPath, string newName)
        {
            SetNames(Path.Combine(newPath, newName), newName);
        }

        /// <summary>
        /// Text blocks of this folder whose file name matches the wildcard pattern (* and ?),
        /// ignoring case. Example: "*_de.rtf" matches "Offer_de.rtf".
        /// </summary>
        public List<CacheItem> GetLeafChildren(string pattern)
        {
            Regex regex = new Regex("^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            List<CacheItem> leaves = new List<CacheItem>();
            foreach (CacheItem child in _children)
            {
                if (child is CacheTextBlock && regex.IsMatch((child as CacheTextBlock).FileName))
                {
                    leaves.Add(child);
                }
            }
            return leaves;
        }

        public List<CacheItem> GetFolderChildren()
        {
            return _children.FindAll(child => child is CacheFolder);
        }

        public bool GetHasTextBlocks()
        {
            return _hasTextBlocks;
        }

        public void SetHasTextBlocks(bool hasTextBlocks)
        {
            _hasTextBlocks = hasTextBlocks;
        }
        #endregion Public methods

        #region Protected methods
        /// <summary>
        /// A new key moves the folder: name, path and all descendants follow.
        /// </summary>
        protected internal override void SetNames(string keyName, string displayName)
        {
            base.SetNames(keyName, displayName);
            FolderPath = Path.GetDirectoryName(keyName);
            FolderName = displayName;
            foreach (CacheItem child in _children)
            {
                child.SetNames(Path.Combine(keyName, Path.GetFileName(child.GetKeyName())), child.GetDisplayName());
            }
        }
        #endregion Protected methods

        #region Private methods
        private CacheItem FindChild(string keyName)
        {
            return _children.Find(child => string.Equals(child.GetKeyName(), keyName, System.StringComparison.OrdinalIgnoreCase));
        }
        #endregion Private methods
    }
}
