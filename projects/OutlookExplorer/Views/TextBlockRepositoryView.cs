/*
 * A Windows Forms user control that shows a text-block repository as a sorted tree and carries out
 * file actions on the selected node through one shared context menu. The constructor chain builds
 * the controls, then the context menu and the node sorter, then resolves the event aggregator and
 * subscribes to rebuild requests, so that a RebuildRepositoryEvent rebuilds the presenter's cache
 * and redraws the tree. Rename, delete, new-folder and action-file commands first change the file
 * system, then the matching cache objects (CacheFolder, CacheTextBlock), then the tree node, so a
 * failed disk step leaves cache and tree as they were. The presenter supplies tree content, counts
 * and mail/clipboard output. The public Show… and Clear… methods only re-raise their arguments as
 * this view's own events.
 */
using EvviMex;
using OfficeTextExpress.Common.Caches;
using OfficeTextExpress.Common.Caches.CacheElements;
using OfficeTextExpress.Common.Container;
using OfficeTextExpress.Common.Eventaggregation.Events;
using OfficeTextExpress.Common.Eventaggregation.Presentation.Events;
using OfficeTextExpress.Common.Helpers;
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.Common;
using OutlookExplorer.CustomEventArgs;
using OutlookExplorer.DataElements;
using OutlookExplorer.Events;
using OutlookExplorer.Helpers;
using OutlookExplorer.Messages;
using OutlookExplorer.Presenter;
using OutlookExplorer.Windows;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OutlookExplorer.Views
{
    public partial class TextBlockRepositoryView : UserControl, ITextBlockRepositoryView
    {        
        /// <summary>
        /// Resolved from the container in Initializations and read in EventSubscription, so
        /// Initializations must run before EventSubscription or the subscription call dereferences
        /// null.
        /// </summary>
        private EventAggregator               _eventAggregator;
        /// <summary>
        /// Token of the current RebuildRepositoryEvent subscription; EventSubscription drops an
        /// existing one before subscribing again, so repeated calls leave only one live
        /// subscription.
        /// </summary>
        private SubscriptionToken             _token;
        /// <summary>
        /// Set only by the presenter-taking constructor through an "as" cast; if a different
        /// PresenterBase is passed it stays null, and every "(Presenter as
        /// TextBlockRepositoryPresenter).X()" call then throws NullReferenceException.
        /// </summary>
        private TextBlockRepositoryPresenter  _presenter;

        /// <summary>
        /// Built once in Initializations and shared by every node; RepositoryTreeView_AfterSelect
        /// switches item visibility for the selected node and attaches the menu to the tree.
        /// </summary>
        private ContextMenuStrip  _explorerMenu;
        /// <summary>
        /// Both counts are read from the presenter in RefreshTreeView and sent by
        /// PublishStatusInfo, so they reflect the last successful refresh.
        /// </summary>
        private int               _maxTextBlockCount;
        private int               _actualTextBlockCount;

        #region Delegate-Definitionen für die TextBlock-Repository-View

        /// <summary>
        /// These handlers take only the event arguments, without a sender object, unlike the
        /// standard EventHandler pattern.
        /// </summary>
        public delegate void ShowSearchResultsEventHandler(ShowSearchResultsEventArgs e);
        public delegate void ShowTextBlockContentEventHandler(ShowTextBlockContentEventArgs e);
        public delegate void ShowItemPropertiesEventHandler(ShowPropertiesEventArgs e);
        public delegate void ShowStatusInfoEventHandler(ShowStatusInfoEventArgs e);
        public delegate void ClearViewerContentEventHandler(ClearViewerContentEventArgs e);

        #endregion

        #region Eventdefinitionen für die TextBlock-Repository-View

        /// <summary>
        /// Raised only through the matching Raise… methods below, which are reached from the public
        /// Show… and ClearViewerContent methods and from PublishStatusInfo.
        /// </summary>
        public event ShowSearchResultsEventHandler ShowSearchResultsEvent;
        public event ShowTextBlockContentEventHandler ShowTextBlockContentEvent;
        public event ShowItemPropertiesEventHandler ShowItemPropertiesEvent;
        public event ShowStatusInfoEventHandler ShowStatusInfoEvent;
        public event ClearViewerContentEventHandler ClearViewerContentEvent;

        /// <summary>
        /// Each Raise… method checks for subscribers first, so raising with no handler attached
        /// does nothing instead of throwing.
        /// </summary>
        protected void RaiseShowSearchResultsEvent(ShowSearchResultsEventArgs e)
        {
            if (ShowSearchResultsEvent != null)
            {
                ShowSearchResultsEvent(e);
            }
        }

        protected void RaiseShowTextBlockContentEvent(ShowTextBlockContentEventArgs e)
        {
            if (ShowTextBlockContentEvent != null)
            {
                ShowTextBlockContentEvent(e);
            }
        }

        protected void RaiseShowItemPropertiesEvent(ShowPropertiesEventArgs e)
        {
            if (ShowItemPropertiesEvent != null)
            {
                ShowItemPropertiesEvent(e);
            }
        }

        protected void RaiseShowStatusInfoEvent(ShowStatusInfoEventArgs e)
        {
            if (ShowStatusInfoEvent != null)
            {
                ShowStatusInfoEvent(e);
            }
        }

        protected void RaiseClearViewerContentEvent(ClearViewerContentEventArgs e)
        {
            if (ClearViewerContentEvent != null)
            {
                ClearViewerContentEvent(e);
            }
        }

        #endregion
        /// <summary>
        /// The order matters: Initializations uses imageList1 and RepositoryTreeView created by
        /// InitializeComponent, and EventSubscription uses the _eventAggregator that
        /// Initializations resolves.
        /// </summary>
        public TextBlockRepositoryView()
        {
            InitializeComponent();
            Initializations();
            EventSubscription();
        }

        /// <summary>
        /// Chains to the default constructor, so the subscription to rebuild requests already
        /// exists before _presenter is assigned; a rebuild arriving in between reaches a null
        /// presenter, and RebuildTreeView and RefreshTreeView swallow the resulting exception.
        /// </summary>
        public TextBlockRepositoryView(PresenterBase presenter)
            : this()
        {
            _presenter  = presenter as TextBlockRepositoryPresenter;
        }

        protected override void Dispose(bool disposing)
        {
            // The presenter is disposed through the Presenter property, when one is held.
            if (disposing)
            {
                (this.Presenter as TextBlockRepositoryPresenter)?.Dispose(disposing);

                // References are cleared only after the presenter has been disposed through the
                // Presenter property, which reads _presenter.
                _eventAggregator = null;
                _presenter       = null;
                _explorerMenu    = null;
            }

            // components owns imageList1, which the designer code creates with this.components as
            // its container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Eigenschaften der TextBlock-Repository-View

        #region Presenter

        /// <summary>
        /// Read-only; returns null when no presenter was supplied or it was not a
        /// TextBlockRepositoryPresenter.
        /// </summary>
        public PresenterBase Presenter
        {
            get { return _presenter as TextBlockRepositoryPresenter; }
        }

        #endregion

        #endregion

        #region Methoden zur Initialisierung der TextBlock-Repository-View

        /// <summary>
        /// Builds the context menu with all its items and handlers, sets the tree's node sorter and
        /// resolves the event aggregator; runs once per instance from the default constructor.
        /// </summary>
        private void Initializations()
        {
            #region Im Designmodus setze die Bilder im 'imageList1'-Steuerelement

            // Only indices 0 to 4 are replaced in design mode; the sixth designer image at index 5
            // keeps its designer value.
            if (ApplicationHelper.DesignMode == EDesignMode.DesignMode)
            {
                imageList1.Images[0] = Properties.Resources.oaw_folder_16x16;
                imageList1.Images[1] = Properties.Resources.oaw_folder_zip_16x16;
                imageList1.Images[2] = Properties.Resources.oaw_folder_zip_16x16;
                imageList1.Images[3] = Properties.Resources.oaw_document_empty_16x16;
                imageList1.Images[4] = Properties.Resources.oaw_folders_16x16;
            }

            #endregion

            #region Explorer-ContextMenu mit allen Untermenuepunkten anlegen

            // One menu for all node kinds; which items are visible is decided per selection in
            // RepositoryTreeView_AfterSelect, not here.
            _explorerMenu = new ContextMenuStrip();

            ToolStripItem mnuShowWindowsExplorer   = new ToolStripMenuItem(Properties.Resources.mnuShowWindowsExplorer,
                                                                           null,
                                                                           ShowWindowsExplorerMenuItem_Click,
                                                                           "ShowWindowsExplorer");
            (mnuShowWindowsExplorer as ToolStripMenuItem).Image = Properties.Resources.Explorer_16x16;
            _explorerMenu.Items.Add(mnuShowWindowsExplorer);

            ToolStripMenuItem mnuAddToFavouriteCategory = new ToolStripMenuItem(Properties.Resources.mnuAddToFavourites);

            mnuAddToFavouriteCategory.Image = Properties.Resources.Favorit_blue_16x16;

			// Favourite slots are added in groups of three: MaxFavoriten above 0 gives slots 1–3,
			// at least 6 adds 4–6, at least 9 adds 7–9. For example, 5 yields three slots, 7
			// yields six, and 12 still yields nine, since no slot beyond 9 exists.
			ToolStripMenuItem mnuAddToFavourite;
            if (ApplicationHelper.MaxFavoriten > 0)
            {
                mnuAddToFavourite       = new ToolStripMenuItem(Properties.Resources.mnuAddToFavouriteX + " 1", 
                                                                null,
                                                                AddToFavourites1MenuItem_Click,
                                                                "AddToFavourites1");
                mnuAddToFavourite.Image = Properties.Resources.Favorit_blue_16x16;
                mnuAddToFavouriteCategory.DropDownItems.Add(mnuAddToFavourite);

                mnuAddToFavourite       = new ToolStripMenuItem(Properties.Resources.mnuAddToFavouriteX + " 2", 
                                                                null,
                                                                AddToFavourites2MenuItem_Click,
                                                                "AddToFavourites2");
                mnuAddToFavourite.Image = Properties.Resources.Favorit_blue_16x16;
                mnuAddToFavouriteCategory.DropDownItems.Add(mnuAddToFavourite);

                mnuAddToFavourite       = new ToolStripMenuItem(Properties.Resources.mnuAddToFavouriteX + " 3",
                                                                null,
                                                                AddToFavourites3MenuItem_Click,
                                                                "AddToFavourites3");
                mnuAddToFavourite.Image = Properties.Resources.Favorit_blue_16x16;
                mnuAddToFavouriteCategory.DropDownItems.Add(mnuAddToFavourite);
            }

            if (ApplicationHelper.MaxFavoriten >= 6)
            {
                mnuAddToFavourite       = new ToolStripMenuItem(Properties.Resources.mnuAddToFavouriteX + " 4", 
                                                                null,
                                                                AddToFavourites4MenuItem_Click,
                                                                "AddToFavourites4");
                mnuAddToFavourite.Image = Properties.Resources.Favorit_blue_16x16;
                mnuAddToFavouriteCategory.DropDownItems.Add(mnuAddToFavourite);

                mnuAddToFavourite       = new ToolStripMenuItem(Properties.Resources.mnuAddToFavouriteX + " 5", 
                                                                null, 
                                                                AddToFavourites5MenuItem_Click,
                                                                "AddToFavourites5");
                mnuAddToFavourite.Image = Properties.Resources.Favorit_blue_16x16;
                mnuAddToFavouriteCategory.DropDownItems.Add(mnuAddToFavourite);

                mnuAddToFavourite       = new ToolStripMenuItem(Properties.Resources.mnuAddToFavouriteX + " 6",
                                                                null,
                                                                AddToFavourites6MenuItem_Click,
                                                                "AddToFavourites6");
                mnuAddToFavourite.Image = Properties.Resources.Favorit_blue_16x16;
                mnuAddToFavouriteCategory.DropDownItems.Add(mnuAddToFavourite);
            }

            if (ApplicationHelper.MaxFavoriten >= 9)
            {
                mnuAddToFavourite       = new ToolStripMenuItem(Properties.Resources.mnuAddToFavouriteX + " 7", 
                                                                null,
                                                                AddToFavourites7MenuItem_Click,
                                                                "AddToFavourites7");
                mnuAddToFavourite.Image = Properties.Resources.Favorit_blue_16x16;
                mnuAddToFavouriteCategory.DropDownItems.Add(mnuAddToFavourite);

                mnuAddToFavourite       = new ToolStripMenuItem(Properties.Resources.mnuAddToFavouriteX + " 8", 
                                                                null,
                                                                AddToFavourites8MenuItem_Click,
                                                                "AddToFavourites8");
                mnuAddToFavourite.Image = Properties.Resources.Favorit_blue_16x16;
                mnuAddToFavouriteCategory.DropDownItems.Add(mnuAddToFavourite);

                mnuAddToFavourite       = new ToolStripMenuItem(Properties.Resources.mnuAddToFavouriteX + " 9", 
                                                                null,
                                                                AddToFavourites9MenuItem_Click,
                                                                "AddToFavourites9");
                mnuAddToFavourite.Image = Properties.Resources.Favorit_blue_16x16;
                mnuAddToFavouriteCategory.DropDownItems.Add(mnuAddToFavourite);
            }

            // The favourites submenu is added even when MaxFavoriten is 0 or less, in which case
            // it has no entries.
            _explorerMenu.Items.Add(mnuAddToFavouriteCategory);

            _explorerMenu.Items.Add(new ToolStripSeparator());

            // Copy-to-mail runs the same CopyAllContentToMail path as a double-click on a node.
            ToolStripItem mnuTakeContentToMail  = new ToolStripMenuItem(Properties.Resources.mnuExplorerCopyToMail, 
                                                                        null,
                                                                        TakeContentToMailMenuItem_Click,
                                                                        "CopyToMail");
            (mnuTakeContentToMail as ToolStripMenuItem).Image = Properties.Resources.CopyBSToMail_16x16;
            _explorerMenu.Items.Add(mnuTakeContentToMail);

            ToolStripItem mnuTakeContentToClipboard = new ToolStripMenuItem(Properties.Resources.mnuExplorerCopyToClipboard, 
                                                                            null,
                                                                            TakeContentToClipboardMenuItem_Click,
                                                                            "CopyToClipboard");
            (mnuTakeContentToClipboard as ToolStripMenuItem).Image = Properties.Resources.CopyBSToClipboard_16x16;
            _explorerMenu.Items.Add(mnuTakeContentToClipboard);

            _explorerMenu.Items.Add(new ToolStripSeparator());

            ToolStripItem mnuAddNewFolder = new ToolStripMenuItem(Properties.Resources.mnuAddNewFolder, 
                                                                  null,
                                                                  AddNewFolderMenuItem_Click,
                                                                  "AddNewFolder");
            (mnuAddNewFolder as ToolStripMenuItem).Image = Properties.Resources.Folder_Add_16x16;
            _explorerMenu.Items.Add(mnuAddNewFolder);

            ToolStripItem mnuFolderRename = new ToolStripMenuItem(Properties.Resources.mnuRename,
                                                                  null,
                                                                  RenameFolderMenuItem_Click,
                                                                  "RenameFolderMenuItem");
            (mnuFolderRename as ToolStripMenuItem).Image = Properties.Resources.Folder_Rename_16x16;
            _explorerMenu.Items.Add(mnuFolderRename);

            ToolStripItem mnuFolderDelete = new ToolStripMenuItem(Properties.Resources.mnuDelete, 
                                                                  null,
                                                                  DeleteFolderMenuItem_Click,
                                                                  "DeleteFolderMenuItem");
            (mnuFolderDelete as ToolStripMenuItem).Image = Properties.Resources.Folder_Delete_16x16;
            _explorerMenu.Items.Add(mnuFolderDelete);

            ToolStripItem mnuTextBlockRename = new ToolStripMenuItem(Properties.Resources.mnuRename, 
                                                                     null,
                                                                     RenameFileMenuItem_Click,
                                                                     "RenameFileMenuItem");
            (mnuTextBlockRename as ToolStripMenuItem).Image = Properties.Resources.BS_Rename_16x16;
            _explorerMenu.Items.Add(mnuTextBlockRename);

            // The text-block delete item is the only one here that is given shortcut keys.
            ToolStripItem mnuTextBlockDelete = new ToolStripMenuItem(Properties.Resources.mnuDelete,
                                                                     null,
                                                                     DeleteFileMenuItem_Click,
                                                                     "DeleteFileMenuItem");
            (mnuTextBlockDelete as ToolStripMenuItem).ShortcutKeys = Keys.Delete;
            (mnuTextBlockDelete as ToolStripMenuItem).Image = Properties.Resources.BS_Delete_16x16;
            _explorerMenu.Items.Add(mnuTextBlockDelete);

            // Start Änderung wegen Action-Dateien
            _explorerMenu.Items.Add(new ToolStripSeparator());

            // Action items edit the ".ini" file stored beside a text block; see AddActionFile.
            ToolStripItem mnuAddActionTextblock = new ToolStripMenuItem(Properties.Resources.mnuAddAction,
                                                                        null,
                                                                        AddActionItem_Click,
                                                                        "AddActionItem");
            (mnuAddActionTextblock as ToolStripMenuItem).Image = Properties.Resources.AddAction_16x16;
            _explorerMenu.Items.Add(mnuAddActionTextblock);

            ToolStripItem mnuRemoveActionTextblock = new ToolStripMenuItem(Properties.Resources.mnuRemoveAction,
                                                                           null,
                                                                           RemoveActionItem_Click,
                                                                           "RemoveActionItem");
            (mnuRemoveActionTextblock as ToolStripMenuItem).Image = Properties.Resources.RemoveAction_16x16;
            _explorerMenu.Items.Add(mnuRemoveActionTextblock);
            // Ende Änderung wegen Action-Dateien

            #region Im Designmodus setze die Bilder für alle Menuepunkte

            if (ApplicationHelper.DesignMode == EDesignMode.DesignMode)
            {
                // In design mode every top-level item, separators included, and every favourite
                // slot gets the transparent image, overriding the images set above.
                for (int x = 0; x < _explorerMenu.Items.Count; x++)
                {
                    _explorerMenu.Items[x].Image = Properties.Resources.transparent_16x16;
                }

                for (int x = 0; x < mnuAddToFavouriteCategory.DropDownItems.Count; x++)
                {
                    mnuAddToFavouriteCategory.DropDownItems[x].Image = Properties.Resources.transparent_16x16;
                }
            }

            #endregion

            #endregion

            // Sorting is applied only when RefreshTreeView calls Sort after the presenter has
            // filled the tree.
            RepositoryTreeView.TreeViewNodeSorter = new Helpers.TreeNodeSorter();
            // Looked up by the id "EventAggregator"; the "as" cast yields null if the entry is
            // missing or of another type, and EventSubscription then fails inside the constructor.
            _eventAggregator                      = OfficeTextExpress.Common.Container.Container.Instance.GetInstanceById<EventAggregator>("EventAggregator") as EventAggregator;
        }

        #endregion

        #region Methoden zur Eventverwaltung der TextBlock-Repository-View

        /// <summary>
        /// Unsubscribes any previous token and subscribes DoRebuildTreeView, so this view redraws
        /// whenever RebuildRepositoryEvent is published.
        /// </summary>
        private void EventSubscription()
        {
            RebuildRepositoryEvent eventToSubscribe = _eventAggregator.GetEvent<RebuildRepositoryEvent>();
            if (_token != null)
            {
                eventToSubscribe.Unsubscribe(_token);
            }

            // CanRebuildTreeView is passed as the last argument; it returns false for a null
            // message, and DoRebuildTreeView reads msg.DoRebuild without its own null check. The
            // handler touches controls directly, so it relies on being called on the UI thread.
            _token = eventToSubscribe.Subscribe(DoRebuildTreeView, ThreadOption.PublisherThread, false, CanRebuildTreeView);
        }

        #region Methoden für TextBlock-Repository-View-Events

        /// <summary>
        /// Detaches the context menu first, so a selection without a node leaves the tree with no
        /// menu; with a node, the presenter shows its content, then MenuHelper fills a fresh
        /// visibility map for that node and applies it to the shared menu before it is reattached.
        /// </summary>
        private void RepositoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Dictionary<int, bool> visibility = new Dictionary<int, bool>();
            RepositoryTreeView.ContextMenuStrip = null;

            if ((e != null) && (e.Node != null))
            {
                RepositoryNode repositoryNode = e.Node as RepositoryNode;

                (this.Presenter as TextBlockRepositoryPresenter).ShowTreeElementContent(repositoryNode);
                MenuHelper.SetContextMenuVisibility(repositoryNode, ref visibility);
                MenuHelper.ChangeContextMenuVisibility(ref _explorerMenu, visibility);
                RepositoryTreeView.ContextMenuStrip = _explorerMenu;
            }
        }

        /// <summary>
        /// The sender here is the tree itself, so GetRepositoryNode returns its selected node;
        /// double-clicking a folder does nothing because only text blocks are copied.
        /// </summary>
        private void RepositoryTreeView_DoubleClick(object sender, EventArgs e)
        {
            CopyAllContentToMail(sender, e);
        }

        /// <summary>
        /// Makes the clicked node, for any mouse button, the selected node, which the menu handlers
        /// act on through GetRepositoryNode, and which triggers AfterSelect to adjust menu
        /// visibility.
        /// </summary>
        private void RepositoryTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            RepositoryTreeView.SelectedNode = e.Node;
        }

        #endregion

        #region MenuItem-Events

        /// <summary>
        /// All menu handlers below forward the menu item as sender; GetRepositoryNode then falls
        /// back to RepositoryTreeView.SelectedNode.
        /// </summary>
        private void ShowWindowsExplorerMenuItem_Click(object sender, EventArgs e)
        {
            ShowWindowsExplorer(sender, e);
        }


        /// <summary>
        /// One handler per favourite slot, each passing its fixed place number 1 to 9 to
        /// AddToFavourites.
        /// </summary>
        private void AddToFavourites1MenuItem_Click(object sender, EventArgs e)
        {
            AddToFavourites(sender, e, 1);
        }

        private void AddToFavourites2MenuItem_Click(object sender, EventArgs e)
        {
            AddToFavourites(sender, e, 2);
        }

        private void AddToFavourites3MenuItem_Click(object sender, EventArgs e)
        {
            AddToFavourites(sender, e, 3);
        }

        private void AddToFavourites4MenuItem_Click(object sender, EventArgs e)
        {
            AddToFavourites(sender, e, 4);
        }

        private void AddToFavourites5MenuItem_Click(object sender, EventArgs e)
        {
            AddToFavourites(sender, e, 5);
        }

        private void AddToFavourites6MenuItem_Click(object sender, EventArgs e)
        {
            AddToFavourites(sender, e, 6);
        }

        private void AddToFavourites7MenuItem_Click(object sender, EventArgs e)
        {
            AddToFavourites(sender, e, 7);
        }

        private void AddToFavourites8MenuItem_Click(object sender, EventArgs e)
        {
            AddToFavourites(sender, e, 8);
        }

        private void AddToFavourites9MenuItem_Click(object sender, EventArgs e)
        {
            AddToFavourites(sender, e, 9);
        }


        private void TakeContentToClipboardMenuItem_Click(object sender, EventArgs e)
        {
            CopyAllContentToClipboard(sender, e);
        }

        private void TakeContentToMailMenuItem_Click(object sender, EventArgs e)
        {
            CopyAllContentToMail(sender, e);
        }


        /// <summary>
        /// Folder handlers follow; the node's cache item must be a CacheFolder or the called method
        /// does nothing.
        /// </summary>
        private void AddNewFolderMenuItem_Click(object sender, EventArgs e)
        {
            AddNewSubFolder(sender, e);
        }

        private void RenameFolderMenuItem_Click(object sender, EventArgs e)
        {
            RenameSelectedFolder(sender, e);
        }

        private void DeleteFolderMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedFolder(sender, e);
        }


        /// <summary>
        /// File handlers follow; the node's cache item must be a CacheTextBlock or the called
        /// method does nothing.
        /// </summary>
        private void RenameFileMenuItem_Click(object sender, EventArgs e)
        {
            RenameSelectedFile(sender, e);
        }

        private void DeleteFileMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedFile(sender, e);
        }

        // Start Änderung wegen Action-Dateien
        private void AddActionItem_Click(object sender, EventArgs e)
        {
            AddActionFile(sender, e);
        }

        private void RemoveActionItem_Click(object sender, EventArgs e)
        {
            RemoveActionFile(sender, e);
        }
        // Ende Änderung wegen Action-Dateien

        #endregion

        #endregion

        #region Öffentliche Methoden der TextBlock-Repository-View

        public void RebuildTreeView(MailSituation situation)
        {
            // Only rebuilds the presenter's cache; the tree is not redrawn here, so callers follow
            // with RefreshTreeView as DoRebuildTreeView does. Any exception, including a missing
            // presenter, is swallowed.
            try
            {
                (Presenter as TextBlockRepositoryPresenter).RebuildRepositoryCache(situation);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Clears the tree, lets the presenter refill it, sorts it with the TreeNodeSorter, then
        /// reads both counts and publishes them. An exception at any step is swallowed, which can
        /// leave the tree empty or partly filled and skip the status update.
        /// </summary>
        public void RefreshTreeView()
        {
            try
            {
                RepositoryTreeView.Nodes.Clear();
                (Presenter as TextBlockRepositoryPresenter).RefreshRepositoryTree(ref RepositoryTreeView);
                RepositoryTreeView.Sort();
                _maxTextBlockCount    = (Presenter as TextBlockRepositoryPresenter).GetMaxTextBlockCount();
                _actualTextBlockCount = (Presenter as TextBlockRepositoryPresenter).GetActualTextBlockCount();
                PublishStatusInfo();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Expands every level of the tree.
        /// </summary>
        public void ExpandAll()
        {
            RepositoryTreeView.ExpandAll();
        }

        /// <summary>
        /// Collapses everything and then expands the first root node so its direct children stay
        /// visible; this assumes the tree has at least one root node, since Nodes[0] throws on an
        /// empty collection.
        /// </summary>
        public void CollapseAll()
        {
            RepositoryTreeView.CollapseAll();
            RepositoryTreeView.Nodes[0].Expand();
        }

        #endregion

        #region Methoden zur Programmsteuerung der TextBlock-Repository-View

        /// <summary>
        /// Returns false only for a null message, which keeps DoRebuildTreeView from reading
        /// DoRebuild on null.
        /// </summary>
        public bool CanRebuildTreeView(RebuildRepositoryMessage msg)
        {
            return (msg != null);
        }

        /// <summary>
        /// With DoRebuild set, the cache is rebuilt as a manual refresh and the tree redrawn from
        /// it; otherwise the tree is only redrawn from the existing cache.
        /// </summary>
        public void DoRebuildTreeView(RebuildRepositoryMessage msg)
        {
            if (msg.DoRebuild)
            {
                RebuildTreeView(MailSituation.ManualRefresh);
                RefreshTreeView();
            }
            else
            {
                RefreshTreeView();
            }
        }

        /// <summary>
        /// The public Show… and Clear… methods only re-raise their arguments through this view's
        /// events; nothing happens if no handler is attached.
        /// </summary>
        public void ShowSearchResults(ShowSearchResultsEventArgs e) 
        {
            RaiseShowSearchResultsEvent(e);
        }

        public void ShowTextBlockContent(ShowTextBlockContentEventArgs e) 
        {
            RaiseShowTextBlockContentEvent(e);
        }

        public void ShowItemProperties(ShowPropertiesEventArgs e)
        {
            RaiseShowItemPropertiesEvent(e);
        }

        public void ClearViewerContent(ClearViewerContentEventArgs e)
        {
            RaiseClearViewerContentEvent(e);
        }

        #endregion

        #region Methoden zur Bearbeitung des Kontextmenues

        /// <summary>
        /// Passes the search pattern and the tree control to the presenter, which performs the
        /// search.
        /// </summary>
        internal void FindInAllTextBlocks(string searchPattern)
        {
            (this.Presenter as TextBlockRepositoryPresenter).FindText(searchPattern, RepositoryTreeView);
        }

        #endregion

        #region Private Methoden zur Dateiverwaltung des TextBlock-Repositories

        /// <summary>
        /// Returns the tree's selected node as a RepositoryNode when the sender is a TreeView or a
        /// ToolStripMenuItem; any other sender, or a selected node of another type, gives null.
        /// </summary>
        private RepositoryNode GetRepositoryNode(object sender)
        {
            RepositoryNode repositoryNode = null;

            if (sender is TreeView)
            {
                repositoryNode = (sender as TreeView).SelectedNode as RepositoryNode;
            }

            if (sender is ToolStripMenuItem)
            {
                repositoryNode = RepositoryTreeView.SelectedNode as RepositoryNode;
            }

            return repositoryNode;
        }

        #region ... für Dateien

        /// <summary>
        /// Renames the selected text block: after a confirmed dialog, the file is moved on disk,
        /// then the cache item, the parent folder's cache entry and the tree node are updated, and
        /// finally the companion ".ini" file is moved if one exists.
        /// </summary>
        private void RenameSelectedFile(object sender, EventArgs e)
        {
            RepositoryNode        repositoryNode = GetRepositoryNode(sender);
            RepositoryNode        parentNode     = repositoryNode.Parent as RepositoryNode;

            if (repositoryNode != null)
            {
                // Both casts yield null for other item types; only a text block proceeds.
                CacheTextBlock textBlock = repositoryNode.GetRepositoryItem() as CacheTextBlock;
                CacheFolder    folder    = parentNode.GetRepositoryItem() as CacheFolder;

                if (textBlock != null)
                {
                    RenameDialog        dialog      = new RenameDialog(Properties.Resources.txtRenameTextBlock, textBlock);
                    dialog.Icon                     = Properties.Resources.BS_Rename;
                    dialog.StartPosition            = FormStartPosition.CenterParent;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Old location is rebuilt from the cached directory and file name, which
                        // the existence check and the move both use.
                        string filePath = System.IO.Path.Combine(textBlock.FilePath, textBlock.FileName);
                        // The ".rtf" extension is always appended to the dialog's name, so "Offer"
                        // becomes "Offer.rtf" in the cache.
                        string fileName = dialog.NewName + ".rtf";

                        try
                        {
                            // If the file is gone, only a warning is shown and cache and tree stay
                            // unchanged.
                            if (System.IO.File.Exists(filePath))
                            {
                                // The move runs before any cache or tree change, so if it throws,
                                // the outer catch reports the error and nothing else has been
                                // modified.
                                System.IO.File.Move(filePath, dialog.NewFullPath);
                                textBlock.FileName = fileName;
                                folder.RenameChild(textBlock.GetKeyName(), dialog.NewFullPath, dialog.NewName);
                                RenameTreeNode(repositoryNode, dialog.NewFullPath, dialog.NewName);

                                // Anpassung der ini-Datei
                                try
                                {
                                    // The first path is derived from the old file path, the second
                                    // from the new one; both are given the ".ini" extension.
                                    string newIniFilePath = DVFile.ChangeFileExtension(filePath, ".ini");
                                    string fullIniFilePath = DVFile.ChangeFileExtension(dialog.NewFullPath, ".ini");

                                    // A missing companion file is skipped, and any failure moving
                                    // it is ignored, so the rename of the text block itself
                                    // stands.
                                    if (System.IO.File.Exists(newIniFilePath))
                                    {
                                        System.IO.File.Move(newIniFilePath, fullIniFilePath);
                                    }
                                }
                                catch
                                { }
                            }
                            else
                            {
                                // Warning text is filled with the missing file's full path.
                                MessageBox.Show(string.Format(OutlookExplorer.Properties.Resources.txtRenameTextBlockErrorMessage, filePath), OutlookExplorer.Properties.Resources.txtWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            }
                        }
                        catch (Exception exception)
                        {
                            // Shows the exception text for any failure of the move or cache
                            // update.
                            MessageBox.Show(exception.Message, Properties.Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the action editor for the ".ini" file that sits beside the selected text block,
        /// offering to create it first when it does not exist.
        /// </summary>
        private void AddActionFile(object sender, EventArgs e)
        {
            RepositoryNode repositoryNode = GetRepositoryNode(sender);

            if (repositoryNode != null)
            {
                CacheTextBlock textBlock = repositoryNode.GetRepositoryItem() as CacheTextBlock;

                if (textBlock != null)
                {
                    // Path.ChangeExtension swaps the extension, so "…\Offer.rtf" becomes
                    // "…\Offer.ini".
                    string filePath = System.IO.Path.Combine(textBlock.FilePath, textBlock.FileName);
                    filePath = System.IO.Path.ChangeExtension(filePath, ".ini");
                    if (DVFile.FileExists(filePath, false))
                    {
						// Shown modeless with this control as owner, so the tree stays usable
						// while the editor is open.
						frmActionDialog actionView = new frmActionDialog(filePath);
						actionView.Show(this);
                    }
					else
					{
						// Annahme, es ist kein Bearbeitungsverfahren angelegt, ggf. erst erstellen
						if (MessageBox.Show(Properties.Resources.msgCreateActionFile, Properties.Resources.titCreateActionFile, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							// The new file is written with MailHelper's default content as UTF-16,
							// replacing any file of that name, and the editor opens only if the
							// write succeeds.
							try
							{
								//Datei neu anlegen
								System.IO.File.WriteAllText(filePath, MailHelper.GetDefaultActionFileContent(), System.Text.Encoding.Unicode);

								//und Editor öffnen
								frmActionDialog actionView = new frmActionDialog(filePath);
								actionView.Show(this);
							}
							catch (Exception exception)
							{
								// A failed write or editor start is reported, and no editor is
								// opened.
								MessageBox.Show(exception.Message, Properties.Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}

					}
                }
            }
        }

        private void RemoveActionFile(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes the selected text block after a Yes confirmation: the ".rtf" file, then its
        /// ".ini" companion, then its cache entry, then its tree node, in that order.
        /// </summary>
        private void DeleteSelectedFile(object sender, EventArgs e)
        {
            RepositoryNode repositoryNode = GetRepositoryNode(sender);
            RepositoryNode parentNode     = repositoryNode.Parent as RepositoryNode;

            if (repositoryNode != null)
            {
                // Only text blocks are deleted here; the parent folder's cache item is used to
                // remove the entry.
                CacheTextBlock textBlock = repositoryNode.GetRepositoryItem() as CacheTextBlock;
                CacheFolder    folder    = parentNode.GetRepositoryItem() as CacheFolder;

                if (textBlock != null)
                {
                    if (MessageBox.Show(string.Format(Properties.Resources.txtDeleteTextBlock, textBlock.FileName), 
                                        Properties.Resources.txtTextBlockDelete, 
                                        MessageBoxButtons.YesNo, 
                                        MessageBoxIcon.Warning, 
                                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        // Full path from the cached directory and file name; a missing file gives
                        // only a warning.
                        string filePath = System.IO.Path.Combine(textBlock.FilePath, textBlock.FileName);

                        try
                        {
                            if (System.IO.File.Exists(filePath))
                            {
                                // If this delete throws, cache and tree are untouched; if the
                                // later ".ini" delete throws, the ".rtf" is already gone while the
                                // cache entry and node remain until the next refresh.
                                System.IO.File.Delete(filePath);
                                DVFile.DeleteFile(System.IO.Path.ChangeExtension(filePath, ".ini"), false);
                                folder.RemoveChild(textBlock.GetKeyName());
                                // Removes the tree's selected node, which is the node acted on
                                // here because GetRepositoryNode read SelectedNode.
                                DeleteTreeNode();
                            }
                            else
                            {
                                // Warning text is filled with the missing file's full path.
                                MessageBox.Show(string.Format(Properties.Resources.txtDeleteTextBlockErrorMessage, filePath), 
                                                Properties.Resources.txtWarning, 
                                                MessageBoxButtons.OK, 
                                                MessageBoxIcon.Warning, 
                                                MessageBoxDefaultButton.Button1);
                            }
                        }
                        catch (Exception exception)
                        {
                            // Shows the exception text of any failing step.
                            MessageBox.Show(exception.Message, Properties.Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }
                }
            }
        }

        #endregion

        #region ... für Ordner

        /// <summary>
        /// Renames the selected folder and, through the cache, updates the paths of everything
        /// beneath it; a folder whose parent item is not a CacheFolder cannot be renamed.
        /// </summary>
        private void RenameSelectedFolder(object sender, EventArgs e)
        {
            RepositoryNode repositoryNode = GetRepositoryNode(sender);
            RepositoryNode parentNode     = repositoryNode.Parent as RepositoryNode;

            if (repositoryNode != null)
            {
                CacheFolder folder = repositoryNode.GetRepositoryItem() as CacheFolder;
                CacheFolder parent = parentNode.GetRepositoryItem() as CacheFolder;

                if ((folder != null) && (parent != null))
                {
                    // The folder's path is recomputed from the parent's current path and name
                    // before the dialog opens, so the old full path matches where the parent
                    // really is now.
                    folder.FolderPath = System.IO.Path.Combine(parent.FolderPath, parent.FolderName);

                    RenameDialog dialog = new RenameDialog(Properties.Resources.txtRenameFolder, folder);
                    dialog.Icon                     = Properties.Resources.Folder_Rename;
                    dialog.StartPosition            = FormStartPosition.CenterParent;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Old full path from the refreshed FolderPath and the current name; the
                        // new values come from the dialog.
                        string oldFullPath = System.IO.Path.Combine(folder.FolderPath, folder.FolderName);
                        string newFullPath = dialog.NewFullPath;
                        string newPath     = dialog.NewPath;
                        string newName     = dialog.NewName;

                        try
                        {
                            // The old directory must exist and the new one must not; either
                            // failure shows a warning and changes nothing.
                            if (System.IO.Directory.Exists(oldFullPath))
                            {
                                if (System.IO.Directory.Exists(newFullPath))
                                {
                                    MessageBox.Show(string.Format(Properties.Resources.txtRenameFolderErrorMessage1, newFullPath), Properties.Resources.txtWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                }
                                else
                                {
                                    (this.Presenter as TextBlockRepositoryPresenter).MoveDirectoryStructure(oldFullPath, newFullPath);
                                    // Cache updates follow the directory move: the parent's entry
                                    // is renamed, UpdateChildren rewrites the descendants for the
                                    // new path and name, and only this node's Name and Text are
                                    // changed in the tree.
                                    parent.RenameChild(folder.GetKeyName(), newFullPath, newName);
                                    folder.UpdateChildren(newPath, newName);
                                    RenameTreeNode(repositoryNode, newFullPath, newName);
                                }
                            }
                            else
                            {
                                // Warning text is filled with the old folder path that was not
                                // found.
                                MessageBox.Show(string.Format(Properties.Resources.txtRenameFolderErrorMessage2, oldFullPath), Properties.Resources.txtWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            }
                        }
                        catch (Exception exception)
                        {
                            // Shows the exception text of any failing step, including the
                            // directory move.
                            MessageBox.Show(exception.Message, Properties.Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected folder with all its content after a Yes confirmation: the presenter
        /// removes the directory structure, then the parent's cache entry and the tree node are
        /// removed.
        /// </summary>
        private void DeleteSelectedFolder(object sender, EventArgs e)
        {
            RepositoryNode repositoryNode = GetRepositoryNode(sender);
            RepositoryNode parentNode     = repositoryNode.Parent as RepositoryNode;

            if (repositoryNode != null)
            {
                CacheFolder folder = repositoryNode.GetRepositoryItem() as CacheFolder;
                CacheFolder parent = parentNode.GetRepositoryItem() as CacheFolder;

                if (folder != null)
                {
                    if (MessageBox.Show(string.Format(Properties.Resources.txtDeleteFolder, folder.FolderName),
                                        Properties.Resources.txtFolderDelete,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        // Full path from the folder's cached path and name; a missing directory
                        // gives only a warning.
                        string filePath = System.IO.Path.Combine(folder.FolderPath, folder.FolderName);

                        try
                        {
                            if (System.IO.Directory.Exists(filePath))
                            {
                                (this.Presenter as TextBlockRepositoryPresenter).DeleteDirectoryStructure(filePath);
                                // Cache and tree are changed only after the presenter's delete
                                // returned without throwing.
                                parent.RemoveChild(folder.GetKeyName());
                                DeleteTreeNode();
                            }
                            else
                            {
                                // Warning text is filled with the folder path that was not found.
                                MessageBox.Show(string.Format(Properties.Resources.txtDeleteFolderErrorMessage, filePath),
                                                Properties.Resources.txtWarning,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Exclamation,
                                                MessageBoxDefaultButton.Button1);
                            }
                        }
                        catch (Exception exception)
                        {
                            // Shows the exception text of any failing step.
                            MessageBox.Show(exception.Message, Properties.Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a subfolder under the selected folder through NewFolderDialog, then adds it to the
        /// cache and redraws the whole tree.
        /// </summary>
        private void AddNewSubFolder(object sender, EventArgs e)
        {
            RepositoryNode repositoryNode = GetRepositoryNode(sender);

            if (repositoryNode != null)
            {
                CacheFolder folder = repositoryNode.GetRepositoryItem() as CacheFolder;

                if (folder != null)
                {
                    string filePath = System.IO.Path.Combine(folder.FolderPath, folder.FolderName);

                    if (System.IO.Directory.Exists(filePath))
                    {
                        // The count the presenter returns for the default new-folder name under
                        // this path is handed to the dialog along with the parent path.
                        int        counter        = (this.Presenter as TextBlockRepositoryPresenter).GetSameFolderNameCount(Properties.Resources.txtNewFolder1, filePath);
                        NewFolderDialog       dialog = new NewFolderDialog(counter, filePath);
                        dialog.StartPosition     = FormStartPosition.CenterParent;
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // The new cache folder takes the dialog's path and name and inherits
                            // the parent's repository type.
                            CacheFolder cachefolder = new CacheFolder(dialog.FolderPath, dialog.FolderName, folder, folder.GetRepositoryType(), false);
                            folder.AddChild(cachefolder);
                            // The whole tree is rebuilt from the cache rather than inserting one
                            // node, which also reapplies the sorting.
                            RefreshTreeView();
                        }
                    }
                    else
                    {
                        // The node's Name holds its full path, which is what the warning shows.
                        MessageBox.Show(string.Format(Properties.Resources.txtNewSubFolderErrorMessage, repositoryNode.Name), 
                                        Properties.Resources.txtWarning, 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Warning, 
                                        MessageBoxDefaultButton.Button1);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the node in step with the cache: Name stores the full path, Text the name shown to
        /// the user.
        /// </summary>
        private void RenameTreeNode(RepositoryNode node, string newPath, string newName)
        {
            node.Name = newPath;
            node.Text = newName;
        }

        /// <summary>
        /// Removes whatever node is selected; callers rely on it being the node they just acted on.
        /// </summary>
        private void DeleteTreeNode()
        {
            RepositoryTreeView.SelectedNode.Remove();
        }

        #endregion

        /// <summary>
        /// Only text blocks are copied; folders and a missing selection do nothing. The presenter
        /// receives the full ".rtf" path.
        /// </summary>
        private void CopyAllContentToMail(object sender, EventArgs e)
        {
            RepositoryNode repositoryNode = GetRepositoryNode(sender);

            if (repositoryNode != null)
            {
                CacheTextBlock textBlock = repositoryNode.GetRepositoryItem() as CacheTextBlock;

                if (textBlock != null)
                {
                    string filePath = System.IO.Path.Combine(textBlock.FilePath, textBlock.FileName);
                    (Presenter as TextBlockRepositoryPresenter).WriteTextBlockContentToMail(filePath);
                }
            }
        }

        /// <summary>
        /// Same selection rules as CopyAllContentToMail, but the presenter writes the content to
        /// the clipboard.
        /// </summary>
        private void CopyAllContentToClipboard(object sender, EventArgs e)
        {
            RepositoryNode repositoryNode = GetRepositoryNode(sender);

            if (repositoryNode != null)
            {
                CacheTextBlock textBlock = repositoryNode.GetRepositoryItem() as CacheTextBlock;

                if (textBlock != null)
                {
                    string filePath = System.IO.Path.Combine(textBlock.FilePath, textBlock.FileName);
                    (Presenter as TextBlockRepositoryPresenter).WriteTextBlockContentToClipboard(filePath);
                }
            }
        }

        /// <summary>
        /// For a folder, Explorer opens at the folder's key name; for a text block, Explorer opens
        /// with its file selected. Other item types do nothing.
        /// </summary>
        private void ShowWindowsExplorer(object sender, EventArgs e)
        {
            RepositoryNode repositoryNode = GetRepositoryNode(sender);

            if (repositoryNode != null)
            {
                CacheItem cachedItem = repositoryNode.GetRepositoryItem();

                if (cachedItem is CacheFolder)
                {
                    WinTools.OpenWindowsExplorer((cachedItem as CacheFolder).GetKeyName());
                }
                else if (cachedItem is CacheTextBlock)
                {
                    string fileName = (cachedItem as CacheTextBlock).FileName;
                    WinTools.SelectFileInExplorer(System.IO.Path.Combine((cachedItem as CacheTextBlock).FilePath, fileName));
                }
            }
        }

        /// <summary>
        /// Only text blocks produce a path; for folders filePath stays empty and nothing is added.
        /// The place number is the slot 1 to 9 chosen in the menu.
        /// </summary>
        private void AddToFavourites(object sender, EventArgs e, int place)
        {
            string filePath = string.Empty;
            RepositoryNode repositoryNode = GetRepositoryNode(sender);

            if (repositoryNode != null)
            {
                CacheItem cachedItem = repositoryNode.GetRepositoryItem();

                if (cachedItem is CacheTextBlock)
                {
                    filePath = (cachedItem as CacheTextBlock).GetKeyName();
                }
                
                if (!string.IsNullOrEmpty(filePath))
                {
                    (Presenter as TextBlockRepositoryPresenter).AddRtfFileToFavourites(filePath, place);
                }
            }
        }

        #endregion

        #region Methoden zum Update der StatusInfo

        /// <summary>
        /// Sends the counts stored by the last RefreshTreeView to subscribers of
        /// ShowStatusInfoEvent.
        /// </summary>
        private void PublishStatusInfo()
        {
            RaiseShowStatusInfoEvent(new ShowStatusInfoEventArgs(_maxTextBlockCount, _actualTextBlockCount));
        }

        #endregion

    }
}
