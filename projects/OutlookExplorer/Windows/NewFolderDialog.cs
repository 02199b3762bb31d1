using System;
using System.IO;
using OutlookExplorer.Helpers;
using OutlookExplorer.Properties;

namespace OutlookExplorer.Windows
{
    /// <summary>
    /// Asks for the name of a new subfolder and creates it. counter is the number of folders
    /// already named like the default, so the proposal is the first free "New folder (n)".
    /// FolderPath is the new folder's full path.
    /// </summary>
    public class NewFolderDialog : NameInputDialog
    {
        private readonly string _parentPath;

        public NewFolderDialog(int counter, string parentPath)
            : base(Resources.titNewFolder, Resources.lblNameLabelText, counter == 0 ? Resources.txtNewFolder1 : string.Format(Resources.txtNewFolder2, counter + 1))
        {
            _parentPath = parentPath;
        }

        public string FolderPath { get; private set; }

        public string FolderName { get; private set; }

        protected override bool Accept(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return Refuse(Resources.txtFolderNameException);
            }
            if (!new TextHelper().IsValidName(name))
            {
                return Refuse(Resources.txtFolderInvalidNameException);
            }
            string path = Path.Combine(_parentPath, name);
            if (Directory.Exists(path))
            {
                return Refuse(string.Format(Resources.txtFolderExistsException, name));
            }
            try
            {
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                return Refuse(ex.Message);
            }
            FolderPath = path;
            FolderName = name;
            return true;
        }
    }
}
