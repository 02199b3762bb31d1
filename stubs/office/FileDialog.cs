// Stand-in for office.dll (Microsoft.Office.Core): the host's file dialog, shown as a Windows Forms dialog.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// A file or folder dialog. Show returns -1 when the user confirmed and 0 when cancelled;
    /// Execute hands the selection to the host that created the dialog.
    /// </summary>
    public class FileDialog
    {
        private readonly Action<FileDialog> _execute;

        /// <param name="dialogType">kind of dialog</param>
        /// <param name="execute">what the host does with the selection on Execute (open or save)</param>
        public FileDialog(MsoFileDialogType dialogType, Action<FileDialog> execute = null)
        {
            DialogType = dialogType;
            _execute = execute;
        }

        public MsoFileDialogType DialogType { get; }

        public string Title { get; set; }

        public string InitialFileName { get; set; }

        public bool AllowMultiSelect { get; set; }

        public int FilterIndex { get; set; } = 1;

        public FileDialogFilters Filters { get; } = new FileDialogFilters();

        public FileDialogSelectedItems SelectedItems { get; } = new FileDialogSelectedItems();

        public virtual int Show()
        {
            SelectedItems.Clear();
            if (DialogType == MsoFileDialogType.msoFileDialogFolderPicker)
            {
                using (FolderBrowserDialog folderDialog = new FolderBrowserDialog { Description = Title, SelectedPath = InitialFileName })
                {
                    if (folderDialog.ShowDialog() != DialogResult.OK)
                        return 0;
                    SelectedItems.Add(folderDialog.SelectedPath);
                    return -1;
                }
            }

            System.Windows.Forms.FileDialog dialog = DialogType == MsoFileDialogType.msoFileDialogSaveAs
                ? (System.Windows.Forms.FileDialog)new SaveFileDialog()
                : new OpenFileDialog { Multiselect = AllowMultiSelect };
            using (dialog)
            {
                dialog.Title = Title;
                if (!string.IsNullOrEmpty(InitialFileName))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(InitialFileName);
                    dialog.FileName = Path.GetFileName(InitialFileName);
                }
                if (Filters.Count > 0)
                {
                    dialog.Filter = string.Join("|", Filters.Cast<FileDialogFilter>().Select(f => f.Description + "|" + f.Extensions));
                    dialog.FilterIndex = FilterIndex;
                }
                if (dialog.ShowDialog() != DialogResult.OK)
                    return 0;
                FilterIndex = dialog.FilterIndex;
                foreach (string file in dialog.FileNames)
                    SelectedItems.Add(file);
                return -1;
            }
        }

        /// <summary>
        /// With no execute action given, this does nothing. In Office, Execute opens or saves the
        /// selected file for Open and SaveAs dialogs.
        /// </summary>
        public void Execute()
        {
            _execute?.Invoke(this);
        }
    }

    /// <summary>
    /// The file type filters of a dialog, 1-based.
    /// </summary>
    public class FileDialogFilters : IEnumerable
    {
        private readonly List<FileDialogFilter> _items = new List<FileDialogFilter>();

        public int Count
        {
            get { return _items.Count; }
        }

        public FileDialogFilter Item(int Index)
        {
            return _items[Index - 1];
        }

        /// <summary>
        /// Appends the filter, or inserts it at Position when that is a number.
        /// </summary>
        public FileDialogFilter Add(string Description, string Extensions, object Position)
        {
            FileDialogFilter filter = new FileDialogFilter { Description = Description, Extensions = Extensions };
            if (Position is int position)
                _items.Insert(position - 1, filter);
            else
                _items.Add(filter);
            return filter;
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class FileDialogFilter
    {
        public string Description { get; set; }

        public string Extensions { get; set; }
    }

    /// <summary>
    /// The paths the user chose, 1-based.
    /// </summary>
    public class FileDialogSelectedItems : IEnumerable
    {
        private readonly List<string> _items = new List<string>();

        public int Count
        {
            get { return _items.Count; }
        }

        public string Item(int Index)
        {
            return _items[Index - 1];
        }

        public void Add(string path)
        {
            _items.Add(path);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
