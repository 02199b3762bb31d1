/*
 * Builds an in-memory tree of repository folders and their RTF text blocks, capped by a folder
 * limit and a licence limit on text blocks. RebuildCache zeroes two shared counters,
 * CreateCacheRootAndFolders makes a fresh root with one folder node per repository, and
 * BuildCacheTree recurses depth-first through each repository, adding files and subfolders while
 * raising the counters. After the recursion, RebuildCache compares the counters with the limits,
 * reports any overrun in a message box, and returns the new root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using OfficeTextExpress.Common.Caches.CacheElements;
using OfficeTextExpress.Common.Helpers;
using OfficeTextExpress.Common.Properties;

namespace OfficeTextExpress.Common.Caches.RepositoryCache
{
    public class RepositoryCache : IRepositoryCache
    {
        #region Private member variables
        /// <summary>
        /// Created lazily by Instance; the private constructor means every caller shares this one
        /// cache, its root and its counters.
        /// </summary>
        private static RepositoryCache _instance = null;
        private CacheRoot _rootItem;
        /// <summary>
        /// Running totals for one rebuild across all repositories; repository folders themselves
        /// are not added to _directoryCounter, only folders found beneath them.
        /// </summary>
        private int _directoryCounter;
        private int _fileCounter;
        #endregion Private member variables
        #region Constructor
        private RepositoryCache()
        {

        }
        #endregion Constructor
        #region Public methods

        public static RepositoryCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RepositoryCache();
                }
                return _instance;
            }
        }


        public void ClearCache()
        {
            // Before the first rebuild there is no root, so this does nothing.
            _rootItem?.RemoveChildren();
        }

        public CacheRoot RebuildCache(List<DirectoryInfo> repositories, int directoryCountLimit, int licenceMaxTbCount)
        {
            // Zeroed here because BuildCacheTree only adds to the counters and they persist
            // between rebuilds.
            _directoryCounter = 0;
            _fileCounter = 0;

            CreateCacheRootAndFolders(repositories, directoryCountLimit, licenceMaxTbCount);

            if (_directoryCounter > directoryCountLimit)
            {
                MessageBox.Show(string.Format(Resources.txtFolderLimitMessage, directoryCountLimit), Resources.txtOTEerror, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // A negative licenceMaxTbCount means no file limit. BuildCacheTree raises the counter
            // before testing it, so an overrun shows here: with a limit of 2 and three files, the
            // third raises it to 3, is not added, and this message appears.
            if (((licenceMaxTbCount >= 0) && (_fileCounter > licenceMaxTbCount)))
            {
                MessageBox.Show(string.Format(Resources.txtFileLimitMessage, licenceMaxTbCount, licenceMaxTbCount), Resources.txtOTEerror, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return _rootItem;
        }
        #endregion Public methods
        #region  Private members
        private void CreateCacheRootAndFolders(List<DirectoryInfo> repositories, int directoryCountLimit, int licenceMaxTbCount)
        {
            // A new root replaces the previous tree on each rebuild.
            _rootItem = new CacheRoot("Root", Resources.txtRootNodeText, null, CacheItemType.Root);
            foreach (DirectoryInfo repository in repositories)
            {
                // The repository's type is worked out once and passed unchanged to every folder
                // beneath it.
                CacheItemType type = GetCacheItemType(repository);

                var childFolder = new CacheFolder(repository.FullName, repository.Name, _rootItem, type, true);
                _rootItem.AddChild(childFolder);
                BuildCacheTree(repository, childFolder, type, directoryCountLimit, licenceMaxTbCount);
            }
        }

        private void BuildCacheTree(DirectoryInfo dir, CacheFolder parentFolder, CacheItemType type, int directoryCountLimit, int licenceMaxTbCount)
        {

            // Once the file limit is used up, this folder's files are skipped, but its subfolders
            // are still listed and added below.
            if ((licenceMaxTbCount < 0) || (_fileCounter <= licenceMaxTbCount))
            {

                try
                {
                    List<FileInfo> files = new List<FileInfo>();
                    foreach (var fileName in dir.GetFiles("*.rtf"))
                    {
                        FileInfo fn = fileName;
                        //File ~$ can exist, if a RTF-file was opened, but not closed.
                        if (!fn.Name.StartsWith(@"~$"))
                        {
                            files.Add(fn);

                        }
                    }

                    // Set as soon as any RTF file is found, before the loop decides how many are
                    // actually added.
                    if (files.Count > 0)
                    {
                        parentFolder.SetHasTextBlocks(true);
                    }

                    for (int i = 0; i < files.Count; i++)
                    {
                        _fileCounter++;
                        if ((licenceMaxTbCount >= 0) && (_fileCounter > licenceMaxTbCount))
                        {
                            break;
                        }
                        FileInfo fileName = files[i];
                        var childFile = new CacheTextBlock(fileName.FullName, Path.GetFileNameWithoutExtension(fileName.Name), parentFolder, CacheItemType.None);
                        parentFolder.AddChild(childFile);
                    }

                }
                catch (Exception ex)
                {

                    MessageBox.Show(string.Format(Resources.txtNoAccessOnThisFolder.Replace("<br>", Environment.NewLine), dir.FullName, ex.Message), Resources.txtAccessError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // A folder whose files cannot be read also loses its subfolders, since this
                    // returns before they are listed.
                    return;
                }
            }


            // An exception listing subfolders shows the access message and leaves them unvisited.
            DirectoryInfo[] subDirectories;
            try
            {
                subDirectories = dir.GetDirectories();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Resources.txtNoAccessOnThisFolder.Replace("<br>", Environment.NewLine), dir.FullName, ex.Message), Resources.txtAccessError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // All subfolders of this folder are counted at once. With a limit of 10, a folder
            // holding 12 subfolders raises the counter to 12 and none of them are added; the
            // counter never drops, so every later folder also returns here after listing.
            _directoryCounter = _directoryCounter + subDirectories.Length;
            if (_directoryCounter > directoryCountLimit)
            {
                return;
            }

            foreach (var subDir in subDirectories)
            {
                // The last argument is false for these nested folders and true for the repository
                // nodes made in CreateCacheRootAndFolders.
                var childFolder = new CacheFolder(subDir.FullName, subDir.Name, parentFolder, type, false);
                parentFolder.AddChild(childFolder);
                BuildCacheTree(subDir, childFolder, type, directoryCountLimit, licenceMaxTbCount);
            }
        }



        private CacheItemType GetCacheItemType(DirectoryInfo repository)
        {
           
            // Paths are compared with the registry entries case-insensitively; a repository
            // matching none of them gets None.
            if (string.Equals(repository.FullName, RegistryHelper.Instance.RepositoryPaths["CompanyFolder"], StringComparison.OrdinalIgnoreCase))
            {
                return CacheItemType.Company;
            }

            if (string.Equals(repository.FullName, RegistryHelper.Instance.RepositoryPaths["OeFolder"], StringComparison.OrdinalIgnoreCase))
            {
                return CacheItemType.OE;
            }

            if (string.Equals(repository.FullName, RegistryHelper.Instance.RepositoryPaths["PrivateFolder"], StringComparison.OrdinalIgnoreCase))
            {
                return CacheItemType.Private;
            }
           
            return CacheItemType.None;
        }
        #endregion  Private members
    }
}
