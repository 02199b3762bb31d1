/*
 * Builds the repository cache and turns it into WinForms tree nodes. RebuildCache must run first:
 * it stores the cache in a static field shared by every TreeHelper instance, and RebuildTree does
 * nothing while that field is null. RebuildTree turns a registry language filter into a file
 * pattern and walks the cache recursively, counting text blocks and no longer adding subfolders
 * once a directory limit is passed. ExpandTree and GetAllLeafNodes then walk the finished tree,
 * and TreeNodeSorter orders siblings with folders first.
 */
using OfficeTextExpress.Common.Caches.CacheElements;
using OfficeTextExpress.Common.Caches.RepositoryCache;
using OfficeTextExpress.Common.Helpers;
using OutlookExplorer.DataElements;
using OutlookExplorer.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using EvviMex;

namespace OutlookExplorer.Helpers
{
    public class TreeHelper
    {
        #region Public Properties

        public int ActualTBcounter
        {
            get { return _actualTBcounter; }
        }

        public CacheRoot Cache
        {
            get { return _cache; }
        }

        #endregion

        #region Constructors

        public TreeHelper()
        {
            _rtfFolders = new List<TreeNode>();
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Static, so one rebuild replaces the cache seen by all instances.
        /// </summary>
        private static CacheRoot _cache;
        /// <summary>
        /// Scratch list filled by CollectRtfFolders and cleared at the start of each ExpandTree
        /// call.
        /// </summary>
        private List<TreeNode> _rtfFolders;
        /// <summary>
        /// Running total of subfolders met during one tree build, compared against
        /// DirectoryCountLimit.
        /// </summary>
        private int _directoryCounter;
        private int _fileCounter;
        private int _actualTBcounter;
        #endregion

        #region Private Methods

        /// <summary>
        /// Picks repository roots by licence. A MaxRepositoryCount of 1 allows only the private
        /// root, 2 adds the OE root, and 3 or more also adds the company root. Each root must also
        /// be marked valid and be non-empty. Results come in the order company, OE, private, and
        /// this method does not check that the folders exist.
        /// </summary>
        private List<DirectoryInfo> GetRepositories()
        {
            List<DirectoryInfo> retVal = new List<DirectoryInfo>();
            string repoPath = string.Empty;
            try
            {
                if (RegistryHelper.Instance.RepositoryPathsValid["CompanyFolder"])
                {
                    repoPath = RegistryHelper.Instance.RepositoryPaths["CompanyFolder"];
                    if (!string.IsNullOrEmpty(repoPath) && LicenceHelper.MaxRepositoryCount > 2)
                    {
                        retVal.Add(new DirectoryInfo(repoPath));
                    }
                }

                if (RegistryHelper.Instance.RepositoryPathsValid["OeFolder"])
                {
                    repoPath = RegistryHelper.Instance.RepositoryPaths["OeFolder"];
                    if (!string.IsNullOrEmpty(repoPath) && LicenceHelper.MaxRepositoryCount > 1)
                    {
                        retVal.Add(new DirectoryInfo(repoPath));
                    }
                }

                if (RegistryHelper.Instance.RepositoryPathsValid["PrivateFolder"])
                {
                    repoPath = RegistryHelper.Instance.RepositoryPaths["PrivateFolder"];
                    if (!string.IsNullOrEmpty(repoPath) && LicenceHelper.MaxRepositoryCount > 0)
                    {
                        retVal.Add(new DirectoryInfo(repoPath));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }


            return retVal;
        }

        /// <summary>
        /// Image list index by repository type: 0 company, 1 OE, 2 private, 3 anything else. Text
        /// block nodes also use 3, and the root node uses 4.
        /// </summary>
        private int GetImageIndex(CacheItem repoItem)
        {
            if (repoItem.GetRepositoryType() == CacheItemType.Company)
            {
                return 0;
            }

            if (repoItem.GetRepositoryType() == CacheItemType.OE)
            {
                return 1;
            }

            if (repoItem.GetRepositoryType() == CacheItemType.Private)
            {
                return 2;
            }

            return 3;
        }

        /// <summary>
        /// With force, the registry paths are re-read before the repositories are chosen. The
        /// singleton cache is cleared, then rebuilt with the INI directory limit and the licence
        /// text block maximum.
        /// </summary>
        public void RebuildCache(bool force = false)
        {
            if (force == true)
            {
                RegistryHelper.Instance.ReadRepositoryPaths();
            }

            List<DirectoryInfo> repositories = GetRepositories();
            int directoryCountLimit = IniHelper.Instance.AppSettings.DirectoryCountLimit;
            int maxTbCount = LicenceHelper.MaxTBcount;

            RepositoryCache.Instance.ClearCache();
            _cache = RepositoryCache.Instance.RebuildCache(repositories, directoryCountLimit, maxTbCount);
        }

        /// <summary>
        /// Converts the language filter to a file pattern: an empty value counts as All and gives
        /// *.rtf, neutral gives *_.rtf, and any other value, such as de, gives *_de.rtf. Both
        /// comparisons ignore case.
        /// </summary>
        public void RebuildTree(ref TreeView tv)
        {
            if (_cache != null)
            {
                string langFilter = DVRegistry.ReadStringValue("HKCU\\Software\\EvviMex\\OutlookTextExpress", "TextBlockLanguageFilter", Resources.txtAll);
                if (langFilter == string.Empty)
                {
                    langFilter = "All";
                }

                if (string.Equals(langFilter, "All", StringComparison.OrdinalIgnoreCase))
                {
                    langFilter = "*.rtf";
                }
                else if (string.Equals(langFilter, "neutral", StringComparison.OrdinalIgnoreCase))
                {
                    langFilter = "*_.rtf";
                }
                else
                {
                    langFilter = string.Format("*_{0}.rtf", langFilter);
                }

                // Both counters restart at zero for each build, since BuildVisualTree only adds to
                // them.
                _actualTBcounter = 0;
                _directoryCounter = 0;
                BuildRootNodesAndSubNodes(ref tv, langFilter);
            }
        }

        /// <summary>
        /// Creates a root node for the cache itself, with image 4, and one pseudo-root node for
        /// each top-level CacheFolder, filled recursively before it is attached. Top-level children
        /// that are not folders get no node. The root is added to the TreeView only after its whole
        /// subtree is built.
        /// </summary>
        private void BuildRootNodesAndSubNodes(ref TreeView tv, string searchPattern)
        {
            RepositoryNode parentNode;

            // Root Node
            RepositoryNode rootNode = new RepositoryNode(_cache);
            rootNode.ImageIndex = 4; // set the root node image for opened and selected nodes manually
            rootNode.SelectedImageIndex = 4;

            foreach (CacheItem repoItem in _cache.GetChildren())
            {
                if (repoItem is CacheFolder == true)
                {
                    // Pseudo-Root-Nodes 
                    parentNode = new RepositoryNode(repoItem);
                    parentNode.ImageIndex = GetImageIndex(repoItem as CacheFolder);
                    parentNode.SelectedImageIndex = GetImageIndex(repoItem as CacheFolder);

                    // child nodes of Pseudo-Root-Nodes
                    BuildVisualTree(searchPattern, repoItem as CacheFolder, ref parentNode);

                    rootNode.Nodes.Add(parentNode);
                }
            }

            tv.Nodes.Add(rootNode);
        }

        /// <summary>
        /// Fills parentNode depth first: text blocks come first, then subfolders, and each
        /// subfolder node is attached to its parent before its own children are added. The two try
        /// blocks fail independently, so an error among the text blocks still lets the folders be
        /// added, and nodes added before an error stay in the tree.
        /// </summary>
        private void BuildVisualTree(string searchPattern, CacheFolder parentCacheItem, ref RepositoryNode parentNode)
        {
            // add children of type CacheTextBlock
            try
            {
                List<CacheItem> leafChildren = parentCacheItem.GetLeafChildren(searchPattern);
                for (int i = 0; i < leafChildren.Count; i++)
                {
                    _fileCounter++;
                    _actualTBcounter++;
                    RepositoryNode cacheItemNode = new RepositoryNode(leafChildren[i] as CacheTextBlock);
                    cacheItemNode.ImageIndex = 3;
                    cacheItemNode.SelectedImageIndex = 3;
                    parentNode.Nodes.Add(cacheItemNode);
                }
            }
            catch (Exception ex)
            {
            }

            // add children of type CacheFolder
            try
            {
                List<CacheItem> folderChildren = parentCacheItem.GetFolderChildren();
                // The counter is shared across the whole build and grows before any node is added.
                // Example: with a limit of 100 and the counter at 98, a folder with 5 subfolders
                // brings it to 103, so none of the 5 is added. Every later folder in the walk also
                // loses its subfolders, as the counter never goes back down.
                _directoryCounter += folderChildren.Count;
                if (_directoryCounter > IniHelper.Instance.AppSettings.DirectoryCountLimit)
                {
                    return;
                }

                for (int i = 0; i < folderChildren.Count; i++)
                {
                    CacheFolder folderChild = folderChildren[i] as CacheFolder;
                    RepositoryNode directoryNode = new RepositoryNode(folderChild);
                    directoryNode.ImageIndex = GetImageIndex(folderChild);
                    directoryNode.SelectedImageIndex = GetImageIndex(folderChild);
                    parentNode.Nodes.Add(directoryNode);
                    BuildVisualTree(searchPattern, folderChild, ref directoryNode);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Counts every .rtf file on disk under the licensed roots, including subfolders, without
        /// the cache, language filter or directory limit, and stores the total in
        /// LicenceHelper.TextBlockCount. Errors from GetFiles, such as a missing folder, reach the
        /// caller, because nothing here catches them.
        /// </summary>
        public int GetAllTextBlocksCount()
        {
            int counter = 0;

            List<DirectoryInfo> repositories = GetRepositories();
            string searchPattern = "*.rtf";

            foreach (DirectoryInfo directoryInfo in repositories)
            {
                FileInfo[] fileInfos = directoryInfo.GetFiles(searchPattern, System.IO.SearchOption.AllDirectories);
                counter += fileInfos.Length;
            }

            LicenceHelper.TextBlockCount = counter;
            return counter;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Expands every folder node whose cache folder reports text blocks, together with all its
        /// ancestors, so each such folder becomes visible. Other branches keep their current state.
        /// </summary>
        public void ExpandTree(ref TreeView tv)
        {
            _rtfFolders.Clear();

            foreach (TreeNode aNode in tv.Nodes)
            {
                CollectRtfFolders(aNode);
            }

            foreach (TreeNode aNode in _rtfFolders)
            {
                ExpandNodePath(aNode);
            }
        }

        private void CollectRtfFolders(TreeNode node)
        {
            if (node.Tag is CacheFolder == true
                && (node.Tag as CacheFolder).GetHasTextBlocks() == true)
            {
                _rtfFolders.Add(node);
            }


            foreach (TreeNode subnode in node.Nodes)
            {
                CollectRtfFolders(subnode);
            }
        }

        /// <summary>
        /// Walks up through Parent until the root's null parent, expanding each node on the way.
        /// </summary>
        private void ExpandNodePath(TreeNode node)
        {
            if (node != null)
            {
                node.Expand();
                ExpandNodePath(node.Parent);
            }
        }

        /// <summary>
        /// Returns every node tagged with a CacheTextBlock, in depth-first pre-order. Every node in
        /// the view must be a RepositoryNode, because the foreach loops here and in
        /// CollectLeafNodes cast each one.
        /// </summary>
        public List<RepositoryNode> GetAllLeafNodes(TreeView tv, string languageFilter)
        {
            List<RepositoryNode> allLeafNodes = new List<RepositoryNode>();
            foreach (RepositoryNode node in tv.Nodes)
            {
                CollectLeafNodes(ref allLeafNodes, node, languageFilter);
            }

            return allLeafNodes;
        }

        private void CollectLeafNodes(ref List<RepositoryNode> allLeafNodes, RepositoryNode parentNode, string languageFilter)
        {
            if (parentNode.Tag is CacheTextBlock == true)
            {

                if (string.Equals(languageFilter, "Alle", StringComparison.OrdinalIgnoreCase))
                {
                    allLeafNodes.Add(parentNode);
                }
                else if (string.Equals(languageFilter, "Ohne", StringComparison.OrdinalIgnoreCase))
                {
                    allLeafNodes.Add(parentNode);
                }
                else
                {
                    allLeafNodes.Add(parentNode);
                }
            }

            foreach (RepositoryNode subnode in parentNode.Nodes)
            {
                CollectLeafNodes(ref allLeafNodes, subnode, languageFilter);
            }
        }
        #endregion


    }

    /// <summary>
    /// Orders sibling nodes by SortOrder first, so folders ("a") come before text blocks ("b")
    /// whatever their names, then by Text using a culture-sensitive comparison. Example: folder
    /// Zeta sorts before text block Alpha. Both arguments must be RepositoryNode instances.
    /// </summary>
    public class TreeNodeSorter : System.Collections.IComparer
    {

        public int Compare(object x, object y)
        {
            RepositoryNode repositoryNodeX = x as RepositoryNode;
            RepositoryNode repositoryNodeY = y as RepositoryNode;

            if (repositoryNodeX.SortOrder.Equals(repositoryNodeY.SortOrder) == false)
            {
                return string.Compare(repositoryNodeX.SortOrder.ToString(), repositoryNodeY.SortOrder.ToString());
            }
            else
            {
                return string.Compare(repositoryNodeX.Text, repositoryNodeY.Text);
            }
        }
    }
}
