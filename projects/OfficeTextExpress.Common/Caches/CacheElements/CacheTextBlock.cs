using System.IO;

namespace OfficeTextExpress.Common.Caches.CacheElements
{
    /// <summary>
    /// One text block (.rtf file). FilePath is its folder, FileName its name with extension; the
    /// display text is the name without extension.
    /// </summary>
    public class CacheTextBlock : CacheItem
    {
        #region Constructor
        public CacheTextBlock(string fullPath, string nameNoExt, CacheItem parent, CacheItemType type)
            : base(fullPath, nameNoExt, parent, type)
        {
            FilePath = Path.GetDirectoryName(fullPath);
            FileName = Path.GetFileName(fullPath);
        }
        #endregion Constructor

        #region Public properties
        public string FilePath { get; set; }

        public string FileName { get; set; }
        #endregion Public properties

        #region Protected methods
        protected internal override void SetNames(string keyName, string displayName)
        {
            base.SetNames(keyName, displayName);
            FilePath = Path.GetDirectoryName(keyName);
            FileName = Path.GetFileName(keyName);
        }
        #endregion Protected methods
    }
}
