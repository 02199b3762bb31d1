using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using EvviMex;
using OfficeTextExpress.Common.Caches.CacheElements;
using OfficeTextExpress.Common.Helpers;
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.Common;
using OutlookExplorer.CustomEventArgs;
using OutlookExplorer.DataElements;
using OutlookExplorer.Helpers;

namespace OutlookExplorer.Model
{
    /// <summary>
    /// Model of the text block tree: builds cache and tree, searches all blocks, writes blocks to
    /// the mail or the clipboard, keeps favourites and changes the folders on disk.
    /// </summary>
    public class TextBlockRepositoryModel : ModelBase
    {
        #region Events
        public delegate void ShowSearchResultsEventHandler(object sender, ShowSearchResultsEventArgs e);
        public delegate void ShowTextBlockContentEventHandler(object sender, ShowTextBlockContentEventArgs e);
        public delegate void ShowItemPropertiesEventHandler(object sender, ShowPropertiesEventArgs e);
        public delegate void ClearViewerContentEventHandler(object sender, ClearViewerContentEventArgs e);

        public event ShowSearchResultsEventHandler ShowSearchResultsEvent;
        public event ShowTextBlockContentEventHandler ShowTextBlockContentEvent;
        public event ShowItemPropertiesEventHandler ShowItemPropertiesEvent;
        public event ClearViewerContentEventHandler ClearViewerContentEvent;
        #endregion

        #region Fields
        /// <summary>
        /// Registry key of the favourites: Favorit1..n hold the block paths, FavoritName1..n their
        /// names.
        /// </summary>
        public const string FavouritesRegistryPath = RegistryHelper.RegistryPath + @"\Favorites";
        private TreeHelper _treeHelper = new TreeHelper();
        private TextHelper _textHelper = new TextHelper();
        private MailHelper _mailHelper = new MailHelper();
        #endregion

        internal void Dispose(bool disposing)
        {
            if (disposing)
            {
                _textHelper.ClearSearchResults();
            }
        }

        /// <summary>
        /// A new mail and a manual refresh read the repository folders again; the forced refresh
        /// first reads the repository paths from the registry.
        /// </summary>
        public void RebuildRepositoryCache(MailSituation situation)
        {
            if (situation != MailSituation.None)
            {
                _treeHelper.RebuildCache(situation == MailSituation.ManualRefreshForce);
            }
        }

        /// <summary>
        /// Fills the tree from the cache with the stored language filter and expands the folders
        /// holding blocks.
        /// </summary>
        public void RefreshRepository(ref TreeView tv)
        {
            _treeHelper.RebuildTree(ref tv);
            _treeHelper.ExpandTree(ref tv);
            LicenceHelper.GetActualTBcount = _treeHelper.ActualTBcounter;
        }

        /// <summary>
        /// The licence's text block limit.
        /// </summary>
        public int GetMaxTextBlockCount()
        {
            return LicenceHelper.MaxTBcount;
        }

        /// <summary>
        /// Text blocks in the tree after the last refresh.
        /// </summary>
        public int GetActualTextBlockCount()
        {
            return _treeHelper.ActualTBcounter;
        }

        /// <summary>
        /// A text block goes to the viewer, anything else empties it; the properties always show
        /// the selected item.
        /// </summary>
        public void ShowTreeElementContent(RepositoryNode node)
        {
            if (node == null)
            {
                return;
            }
            CacheItem item = node.GetRepositoryItem();
            if (item is CacheTextBlock)
            {
                ShowTextBlockContentEvent?.Invoke(this, new ShowTextBlockContentEventArgs(item.GetKeyName()));
            }
            else
            {
                ClearViewerContentEvent?.Invoke(this, new ClearViewerContentEventArgs(true));
            }
            ShowItemPropertiesEvent?.Invoke(this, new ShowPropertiesEventArgs(item));
        }

        public void WriteTextBlockContentToMail(string rtfFileName)
        {
            _mailHelper.WriteRtfFileToMailEditor(rtfFileName);
        }

        public void WriteTextBlockContentToClipboard(string rtfFileName)
        {
            _mailHelper.WriteRtfFileToClipboard(rtfFileName);
        }

        /// <summary>
        /// Searches the name and text of every block in the tree and raises the result list.
        /// </summary>
        public void FindText(string searchPattern, TreeView tv)
        {
            _textHelper.ClearSearchResults();
            string languageFilter = DVRegistry.ReadStringValue(RegistryHelper.RegistryPath, "TextBlockLanguageFilter", "All");
            foreach (RepositoryNode node in _treeHelper.GetAllLeafNodes(tv, languageFilter))
            {
                _textHelper.FindTextIn(searchPattern, node.GetRepositoryItem().GetKeyName());
            }
            string header = string.Format(Properties.Resources.txtSearchResultsTitel, searchPattern, _textHelper.SearchResults.Count);
            ShowSearchResultsEvent?.Invoke(this, new ShowSearchResultsEventArgs(header, new List<SearchResultItem>(_textHelper.SearchResults)));
        }

        /// <summary>
        /// Stores the block as favourite number place; its name is the file name without the
        /// language code.
        /// </summary>
        public void AddRtfFileToFavourites(string fName, int place)
        {
            DVRegistry.WriteStringValue(FavouritesRegistryPath, "Favorit" + place, fName);
            DVRegistry.WriteStringValue(FavouritesRegistryPath, "FavoritName" + place, _textHelper.GetRtfFileNameWithoutLangCode(fName));
        }

        public void DeleteDirectoryStructure(string fullName)
        {
            Directory.Delete(fullName, true);
        }

        public void MoveDirectoryStructure(string oldFolderFullPath, string newFolderFullPath)
        {
            Directory.Move(oldFolderFullPath, newFolderFullPath);
        }

        /// <summary>
        /// Number of subfolders of folderPath whose name starts with newSubFolderText.
        /// </summary>
        public int GetSameFolderNameCount(string newSubFolderText, string folderPath)
        {
            return Directory.GetDirectories(folderPath, newSubFolderText + "*").Length;
        }
    }
}
