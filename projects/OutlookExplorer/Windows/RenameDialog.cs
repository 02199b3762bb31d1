using System.IO;
using OfficeTextExpress.Common.Caches.CacheElements;
using OutlookExplorer.Helpers;
using OutlookExplorer.Properties;

namespace OutlookExplorer.Windows
{
    /// <summary>
    /// Asks for the new name of a folder or text block. NewPath is the folder holding the item,
    /// NewFullPath its new full path (a text block keeps ".rtf"). The dialog renames nothing.
    /// </summary>
    public class RenameDialog : NameInputDialog
    {
        private readonly CacheItem _item;

        public RenameDialog(string title, CacheItem item)
            : base(title, Resources.lblNewNameLabelText, item.GetDisplayName())
        {
            _item = item;
            NewPath = item is CacheFolder ? (item as CacheFolder).FolderPath : (item as CacheTextBlock).FilePath;
        }

        public string NewName { get; private set; }

        public string NewPath { get; private set; }

        public string NewFullPath { get; private set; }

        protected override bool Accept(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return Refuse(Resources.txtEmptyNameException);
            }
            if (!new TextHelper().IsValidName(name))
            {
                return Refuse(Resources.txtNameHasInvalidChars);
            }
            NewName = name;
            NewFullPath = Path.Combine(NewPath, _item is CacheTextBlock ? name + ".rtf" : name);
            return true;
        }
    }
}
