/*
 * Builds a panel with a text-block tree, a rich-text viewer and a tab area for search results and
 * item properties, with toolbars for search, refresh and language filter, and keeps these parts in
 * step. Initializations creates each child view with its own presenter and model and subscribes to
 * their events, so the tree can drive the viewer, the result list, the properties pane and the
 * status bar through this class. The splitter positions are read from the registry as fractions of
 * height at startup and written back on dispose. The language filter is kept in the registry as a
 * language code, while the combo box shows translated names. The _initializing flag stays true
 * until setup ends, so handlers fired during construction skip their registry writes, tree
 * refreshes and tab changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OfficeTextExpress.Common.Eventaggregation.Events;
using OfficeTextExpress.Common.Helpers;
using OutlookExplorer.Common;

namespace OutlookExplorer.Views
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
                                                     Justification = "Completely ok!")]
    public class MainView : UserControl, OutlookExplorer.Views.IMainView, OfficeTextExpress.Common.MVP.IViewBase
    {
        private EventAggregator _eventAggregator;
        private OutlookExplorer.Presenter.MainPresenter _presenter;
        private PropertiesView _propertiesView;
        /// <summary>
        /// True while Initializations runs, so SelectedIndexChanged events raised by filling the
        /// combo box do not write the filter or refresh a tree that does not exist yet.
        /// </summary>
        private bool _initializing = true;
        private OutlookExplorer.Views.TextBlockRepositoryView _repositoryView;
        private RtfViewerControlView _rtfView;
        private SearchResultView _searchResultsView;
        private ToolTip _toolTip;
        private OutlookExplorer.Helpers.TextHelper _textHelper;
        /// <summary>
        /// Maps language code to display name; "All" is added first and "neutral" last, and the
        /// combo box items are the values.
        /// </summary>
        private Dictionary<string, string> _languages;
        /// <summary>
        /// Wanted visibility of the Properties and SearchResults tabs; the ShowHide methods turn
        /// each flag into an actual tab page.
        /// </summary>
        private bool _viewPropertiesToggle;
        private bool _viewResultsToggle;

        private IContainer components;
        private StatusStrip MainStatusStrip;
        private Panel MainPanel;
        private SplitContainer TreeSplitContainer;
        private SplitContainer RtfSplitContainer;
        private TabControl PropertiesTabControl;
        private Panel HeaderPanel;
        private Panel ToolbarPanel1;
        private Button RefreshButton;
        private ComboBox LanguageComboBox;
        private Label LanguageLabel;
        private Button ViewResultListButton;
        private Button ViewPropertiesButton;
        private Panel ToolbarPanel2;
        private Button FindSelectedButton;
        private Button FindAllButton;
        private TextBox SearchTextBox;
        private Label SearchLabel;
        private ToolStripStatusLabel StatusLabel;
        private Button cmdCollapseAll;

        #region Constructor and Dispose
            public MainView()
            {
                InitializeComponent();
                Initializations();
            }

            /// <summary>
            /// Initializations runs through this() before the presenter is stored, so setup must
            /// not rely on _presenter; a presenter that is not a MainPanel presenter type leaves
            /// _presenter null.
            /// </summary>
            public MainView(OfficeTextExpress.Common.MVP.PresenterBase presenter)
                : this()
            {
                this._presenter = presenter as OutlookExplorer.Presenter.MainPresenter;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // The splitter positions are stored as fractions of the container height, so
                    // they fit any window size on the next start; for example 166 / 514 is about
                    // 0.323.
                    double actualTreeSplitterDistance =
                        this.TreeSplitContainer.SplitterDistance / Convert.ToDouble(this.TreeSplitContainer.Height);
                    double actualRtfSplitterDistance =
                        this.RtfSplitContainer.SplitterDistance / Convert.ToDouble(this.RtfSplitContainer.Height);
                    RegistryHelper.Instance.WriteDoubleValue(
                        "HKCU", "\\Software\\EvviMex\\OutlookTextExpress", "ActualTreeSplitterDistance",
                        actualTreeSplitterDistance);
                    RegistryHelper.Instance.WriteDoubleValue("HKCU", "\\Software\\EvviMex\\OutlookTextExpress",
                                                             "ActualRtfSplitterDistance", actualRtfSplitterDistance);
                    if (this._presenter != null)
                    {
                        this._presenter.Dispose(disposing);
                    }
                    this._presenter = null;
                    this._propertiesView = null;
                    // Unsubscribing the handlers wired in AddTextBlockRepository and AddRtfViewer
                    // keeps the child views from calling back into this disposed control.
                    this._repositoryView.ShowSearchResultsEvent -= this.ShowSearchResults;
                    this._repositoryView.ShowTextBlockContentEvent -= this.ShowTextBlockContent;
                    this._repositoryView.ShowItemPropertiesEvent -= this.ShowItemProperties;
                    this._repositoryView.ShowStatusInfoEvent -= this.ShowStatusInfo;
                    this._repositoryView.ClearViewerContentEvent -= this.ClearViewerContent;
                    this._repositoryView = null;
                    this._rtfView.ShowSearchResultsEvent -= this.ShowSearchResults;
                    this._rtfView = null;
                    this._searchResultsView = null;
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
        #endregion

        #region Public Properties
            public OfficeTextExpress.Common.MVP.PresenterBase Presenter
            {
                get { return this._presenter; }
            }
        #endregion

        #region Public Methods
            public TextBlockRepositoryView GetTheTextBlockRepositoryView()
            {
                // Relies on AddTextBlockRepository having cleared Panel1 and added the repository
                // view as its only control.
                return this.TreeSplitContainer.Panel1.Controls[0] as TextBlockRepositoryView;
            }
        #endregion

        #region eventHandlers
            private void ViewPropertiesButton_Click(object sender, EventArgs e)
            {
                // Each click inverts the wanted state, so the Properties tab opens and closes on
                // alternate clicks.
                this._viewPropertiesToggle = !this._viewPropertiesToggle;
                this.ShowHidePropertiesView();
            }

            private void ViewResultListButton_Click(object sender, EventArgs e)
            {
                this._viewResultsToggle = !this._viewResultsToggle;
                this.ShowHideSearchResultView();
            }

            private void LanguageComboBox_SelectedIndexChanged(object sender, EventArgs e)
            {
                // Skipped during setup, because AddLanguageFilterItems sets the selection before
                // the repository view exists.
                if (this._initializing == false)
                {
                    // The combo box holds the translated display names, so the stored language
                    // code is found by reverse lookup in _languages. This requires the
                    // display names to be unique.
                    string language_code = this._textHelper.GetKeyByValue(_languages,
                                                                         this.LanguageComboBox.SelectedItem.ToString());
                    RegistryHelper.Instance.WriteStringValue(
                        "HKCU", "\\Software\\EvviMex\\OutlookTextExpress",
                        "TextBlockLanguageFilter", language_code);
                    // The stored filter is written in any case; the tree refresh happens only once
                    // the repository view has been created.
                    if (_repositoryView != null)
                    {
                        this._repositoryView.RefreshTreeView();
                    }
                }
            }

            private void RefreshButton_Click(object sender, EventArgs e)
            {
                // Rebuilding with a forced manual refresh, then refreshing the display, reloads
                // the tree from scratch instead of only redrawing it.
                this._repositoryView.RebuildTreeView(MailSituation.ManualRefreshForce);
                this._repositoryView.RefreshTreeView();
            }

            private void cmdCollapseAll_Click(object sender, EventArgs e)
            {
                this._repositoryView.CollapseAll();
            }

            private void cmdExpandAll_Click(object sender, EventArgs e)
            {
                this._repositoryView.ExpandAll();
            }

            private void FindSelectedButton_Click(object sender, EventArgs e)
            {
                this._rtfView.Find(this.SearchTextBox.Text);
                // Leaving focus on the button lets Space or Enter run the same search again.
                this.ActiveControl = this.FindSelectedButton;
            }

            private void FindAllButton_Click(object sender, EventArgs e)
            {
                this._repositoryView.FindInAllTextBlocks(this.SearchTextBox.Text);
            }

            private void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    // Plain Enter searches the shown text block; Ctrl+Enter or Shift+Enter
                    // searches all text blocks, the same as the Find All button.
                    if (e.Control || e.Shift)
                    {
                        this._repositoryView.FindInAllTextBlocks(this.SearchTextBox.Text);
                    }
                    else
                    {
                        this._rtfView.Find(this.SearchTextBox.Text);
                    }
                }
            }
        #endregion

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
                                                         Justification =
                                                             "Es gibt nach IMHO nichts daran auszusetzen!")]
        private void Initializations()
        {
            this._initializing = true;
            this._languages = new Dictionary<string, string>();
            this._textHelper = new OutlookExplorer.Helpers.TextHelper();
            this._toolTip = new ToolTip();
            this._toolTip.ShowAlways = true;
            this._toolTip.SetToolTip(this.LanguageComboBox, OutlookExplorer.Properties.Resources.ttpLanguageSelection);
            this._toolTip.SetToolTip(this.ViewPropertiesButton, OutlookExplorer.Properties.Resources.ttpShowProperties);
            this._toolTip.SetToolTip(this.ViewResultListButton, OutlookExplorer.Properties.Resources.ttpShowResults);
            this._toolTip.SetToolTip(this.RefreshButton, OutlookExplorer.Properties.Resources.ttpRefreshing);
            this._toolTip.SetToolTip(this.cmdCollapseAll, OutlookExplorer.Properties.Resources.ttpCollapseAll);
            this._toolTip.SetToolTip(this.SearchTextBox, OutlookExplorer.Properties.Resources.ttpSearchText);
            this._toolTip.SetToolTip(this.FindAllButton, OutlookExplorer.Properties.Resources.ttpFindAll);
            this._toolTip.SetToolTip(this.FindSelectedButton, OutlookExplorer.Properties.Resources.ttpFindSelected);
            this.StatusLabel.ToolTipText = OutlookExplorer.Properties.Resources.ttpStatusLabelInfo;
            this.StatusLabel.Text = string.Empty;
            // The properties button appears only when DebugMode is 1; otherwise the Properties tab
            // cannot be opened from the toolbar.
            this.ViewPropertiesButton.Visible = ApplicationHelper.DebugMode == 1;
            this.LanguageLabel.Text = OutlookExplorer.Properties.Resources.lblLanguageLabelText;
            this.SearchLabel.Text = OutlookExplorer.Properties.Resources.lblSearchLabelText;

            // The dark design swaps in the matching images for five of the toolbar buttons; the
            // properties button keeps its designer image.
            if (ApplicationHelper.DesignMode == OfficeTextExpress.Common.Helpers.EDesignMode.Dark)
            {
                this.ViewResultListButton.Image = OutlookExplorer.Properties.Resources.oaw_search_start_24x24;
                this.RefreshButton.Image = OutlookExplorer.Properties.Resources.oaw_arrow_circle2_24x24;
                this.cmdCollapseAll.Image = OutlookExplorer.Properties.Resources.oaw_navigate_open_24x24;
                this.FindSelectedButton.Image = OutlookExplorer.Properties.Resources.oaw_target_search_24x24;
                this.FindAllButton.Image = OutlookExplorer.Properties.Resources.oaw_magnifying_glass_24x24;
            }

            // Order matters: the language list must be filled before SetLanguageFilter, and the
            // filter must be in the registry before the repository view builds its tree. The
            // result and properties views are created after the tree, and the splitters are set
            // last.
            this.AddEventAggregator();
            this.AddLanguageFilterItems();
            this.SetLanguageFilter();
            this.AddTextBlockRepository();
            this.AddRtfViewer();
            this.CreatePropertiesView();
            this.CreateSearchResultsView();
            this.SetSplitContainer();
            this.LanguageComboBox_SelectedIndexChanged(this, null);
            this._initializing = false;
        }

        private void AddEventAggregator()
        {
            // Creates and registers the aggregator only once per instance, in the shared container
            // under the name "EventAggregator".
            if (this._eventAggregator == null)
            {
                this._eventAggregator = new EventAggregator();
                OfficeTextExpress.Common.Container.Container.Instance.RegisterInstance(
                    this._eventAggregator, "EventAggregator");
            }
        }

        private void AddLanguageFilterItems()
        {
            string supportedLanguages_string = string.Empty;
            // A missing or empty registry value falls back to the default list from the ini
            // settings. The list is semicolon-separated, and empty entries are dropped, so
            // "de;en;;fr" yields three codes.
            if (
                string.IsNullOrEmpty(
                    EvviMex.DVRegistry.ReadStringValue(
                        "HKCU\\Software\\EvviMex\\OutlookTextExpress", "SupportedLanguages", "")))
            {
                supportedLanguages_string = IniHelper.Instance.AppSettings.DefaultSupportedLanguages;
            }
            else
            {
                supportedLanguages_string = EvviMex.DVRegistry.ReadStringValue(
                    "HKCU\\Software\\EvviMex\\OutlookTextExpress", "SupportedLanguages", "");
            }
            string[] langCodeArray = supportedLanguages_string.Split(new[] { ';' },
                                                                     StringSplitOptions.RemoveEmptyEntries);
            // Dictionary.Add throws on a repeated key, so a translated entry whose key is "All" or
            // "neutral", or a repeated code, would stop initialization.
            this._languages.Clear();
            _languages.Add("All", OutlookExplorer.Properties.Resources.txtAll);
            foreach (KeyValuePair<string, string> item in this._textHelper.TranslateLangCodes(langCodeArray))
            {
                _languages.Add(item.Key, item.Value);
            }
            _languages.Add("neutral",OutlookExplorer.Properties.Resources.txtNeutral);
            
            this.LanguageComboBox.Items.AddRange(this._languages.Values.ToArray());
            string languageFilter =
                EvviMex.DVRegistry.ReadStringValue(
                    "HKCU\\Software\\EvviMex\\OutlookTextExpress", "TextBlockLanguageFilter", "");
            // A stored filter that is not in the list selects index 0, which is the "All" entry
            // because it is added first.
            if (_languages.ContainsKey(languageFilter))
            {
                this.LanguageComboBox.SelectedItem = _languages[languageFilter];
            }
            else
            {
                if (this.LanguageComboBox.Items.Count > 0)
                {
                    this.LanguageComboBox.SelectedIndex = 0;
                }
            }
        }

        private void AddTextBlockRepository()
        {
            OutlookExplorer.Presenter.TextBlockRepositoryPresenter textBlockRepositoryPresenter =
                new OutlookExplorer.Presenter.TextBlockRepositoryPresenter(
                    new OutlookExplorer.Model.TextBlockRepositoryModel());
            this._repositoryView =
                new TextBlockRepositoryView(textBlockRepositoryPresenter);
            // The presenter and the view refer to each other, so the view is handed back to the
            // presenter right after it is built.
            textBlockRepositoryPresenter.View = this._repositoryView;
            // The handlers are attached before the first RebuildTreeView, so events raised while
            // the tree is built are already routed here.
            this._repositoryView.ShowSearchResultsEvent += this.ShowSearchResults;
            this._repositoryView.ShowTextBlockContentEvent += this.ShowTextBlockContent;
            this._repositoryView.ShowItemPropertiesEvent += this.ShowItemProperties;
            this._repositoryView.ShowStatusInfoEvent += this.ShowStatusInfo;
            this._repositoryView.ClearViewerContentEvent += this.ClearViewerContent;
            this._repositoryView.RebuildTreeView(MailSituation.MailStart);
            this._repositoryView.RefreshTreeView();
            this.TreeSplitContainer.Panel1.Controls.Clear();
            this.TreeSplitContainer.Panel1.Controls.Add(this._repositoryView);
            this.TreeSplitContainer.Panel1.Controls[0].Dock = DockStyle.Fill;
        }

        private void AddRtfViewer()
        {
            OutlookExplorer.Presenter.RtfViewerControlPresenter rtfControlPresenter =
                new OutlookExplorer.Presenter.RtfViewerControlPresenter(
                    new OutlookExplorer.Model.RtfViewerControlModel());
            _rtfView = new RtfViewerControlView(rtfControlPresenter);
            rtfControlPresenter.View = _rtfView;
            _rtfView.ShowSearchResultsEvent += this.ShowSearchResults;
            this.RtfSplitContainer.Panel1.Controls.Clear();
            this.RtfSplitContainer.Panel1.Controls.Add(_rtfView);
            this.RtfSplitContainer.Panel1.Controls[0].Dock = DockStyle.Fill;
        }

        private void SetLanguageFilter()
        {
            // The language combo box is shown only when the licence allows language selection and
            // the LangIdentification registry flag is set.
            bool langIdent = Helpers.LicenceHelper.WithLanguageSelection &&
                             EvviMex.DVRegistry.ReadBoolValue(
                                 @"HKCU\Software\EvviMex\OutlookTextExpress", "LangIdentification", false);
            this.LanguageComboBox.Visible = langIdent;
            this.LanguageLabel.Visible = langIdent;
            // With the selector hidden, the stored filter is reset to "All" so the tree is not
            // limited by a filter the user can no longer change.
            if (langIdent == false)
            {
                RegistryHelper.Instance.WriteStringValue(
                    "HKCU", "\\Software\\EvviMex\\OutlookTextExpress",
                    "TextBlockLanguageFilter", "All");
            }
        }

        private void CreatePropertiesView()
        {
            OutlookExplorer.Presenter.PropertiesPresenter propertiesViewPresenter =
                new OutlookExplorer.Presenter.PropertiesPresenter(new OutlookExplorer.Model.PropertiesModel());
            _propertiesView = new PropertiesView(propertiesViewPresenter);
            propertiesViewPresenter.View = _propertiesView;
        }

        private void CreateSearchResultsView()
        {
            OutlookExplorer.Presenter.SearchResultPresenter searchResultsPresenter =
                new OutlookExplorer.Presenter.SearchResultPresenter(new OutlookExplorer.Model.SearchResultModel());
            _searchResultsView = new SearchResultView(searchResultsPresenter);
            // Choosing a search result opens its text block in the rich-text viewer through the
            // same handler the tree uses.
            this._searchResultsView.ShowTextBlockContentEvent += this.ShowTextBlockContent;
            searchResultsPresenter.View = _searchResultsView;
        }

        private void SetSplitContainer()
        {
            try
            {
                // The defaults 0.65 and 0.25 are fractions of height; for example 0.65 × 514 gives
                // a tree splitter at 334 pixels, and 0.25 × 344 gives an RTF splitter at 86.
                double actualTreeSplitterDistance = EvviMex.DVRegistry.ReadDoubleValue(
                    @"HKCU\Software\EvviMex\OutlookTextExpress",
                    "ActualTreeSplitterDistance", 0.65);
                double actualRtfSplitterDistance = EvviMex.DVRegistry.ReadDoubleValue(
                    @"HKCU\Software\EvviMex\OutlookTextExpress",
                    "ActualRtfSplitterDistance", 0.25);
                this.TreeSplitContainer.SplitterDistance =
                    Convert.ToInt32(actualTreeSplitterDistance * this.TreeSplitContainer.Height);
                this.RtfSplitContainer.SplitterDistance =
                    Convert.ToInt32(actualRtfSplitterDistance * this.RtfSplitContainer.Height);
                // The lower pane starts collapsed, because no tab pages exist yet at this point.
                this.RtfSplitContainer.Panel2Collapsed = (this.PropertiesTabControl.TabPages.Count == 0);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void ShowSearchResults(OutlookExplorer.CustomEventArgs.ShowSearchResultsEventArgs e)
        {
            // Setting the toggle to true, rather than inverting it, makes every new search show
            // the results tab; a later click on the result button hides it again.
            this._searchResultsView.ShowSearchResults(e.Header, e.SearchResults);
            this._viewResultsToggle = true;
            this.ShowHideSearchResultView();
        }

        private void ShowTextBlockContent(OutlookExplorer.CustomEventArgs.ShowTextBlockContentEventArgs e)
        {
            this._rtfView.ShowTextBlockContent(e.FileName);
        }

        private void ShowItemProperties(OutlookExplorer.CustomEventArgs.ShowPropertiesEventArgs e)
        {
            this._propertiesView.ShowItemProperties(e.CacheItem);
        }

        public void ShowStatusInfo(OutlookExplorer.CustomEventArgs.ShowStatusInfoEventArgs e)
        {
            // The resource format string gets the current and maximum text-block counts as its two
            // arguments.
            this.StatusLabel.Text = string.Format(OutlookExplorer.Properties.Resources.txtTextBlockStatus,
                                                  e.ActTBcount, e.MaxTBcount);
        }

        private void ClearViewerContent(OutlookExplorer.CustomEventArgs.ClearViewerContentEventArgs e)
        {
            this._rtfView.ClearViewerContent(e.ClearViewerContent);
        }

        private void ShowHidePropertiesView()
        {
            // During setup no tab pages are added or removed; only the collapsed state of the
            // lower pane is updated.
            if (this._initializing == false)
            {
                if (_viewPropertiesToggle)
                {
                    // Tab pages are found by their Name key, so repeated calls never add a second
                    // Properties page.
                    if (this.PropertiesTabControl.TabPages.ContainsKey("Properties") == false)
                    {
                        TabPage tabPage = new TabPage(OutlookExplorer.Properties.Resources.tbpPropertiesHeaderText);
                        tabPage.Name = "Properties";
                        tabPage.Controls.Add(this._propertiesView);
                        tabPage.Controls[0].Dock = DockStyle.Fill;
                        this.PropertiesTabControl.TabPages.Add(tabPage);
                    }
                }
                else
                {
                    if (this.PropertiesTabControl.TabPages.ContainsKey("Properties"))
                    {
                        this.PropertiesTabControl.TabPages.RemoveByKey("Properties");
                    }
                }
            }
            // The lower pane of the RTF splitter is shown only while at least one tab page exists,
            // whether Properties, SearchResults or both.
            this.RtfSplitContainer.Panel2Collapsed = (this.PropertiesTabControl.TabPages.Count == 0);
        }

        private void ShowHideSearchResultView()
        {
            if (this._initializing == false)
            {
                if (_viewResultsToggle)
                {
                    // Uses the same keyed add-or-remove pattern as ShowHidePropertiesView, with
                    // the key "SearchResults"; the two tabs share the tab control.
                    if (this.PropertiesTabControl.TabPages.ContainsKey("SearchResults") == false)
                    {
                        TabPage tabPage = new TabPage(OutlookExplorer.Properties.Resources.tbpSearchResultsHeaderText);
                        tabPage.Name = "SearchResults";
                        tabPage.Controls.Add(this._searchResultsView);
                        tabPage.Controls[0].Dock = DockStyle.Fill;
                        this.PropertiesTabControl.TabPages.Add(tabPage);
                    }
                }
                else
                {
                    if (this.PropertiesTabControl.TabPages.ContainsKey("SearchResults"))
                    {
                        this.PropertiesTabControl.TabPages.RemoveByKey("SearchResults");
                    }
                }
            }
            this.RtfSplitContainer.Panel2Collapsed = (this.PropertiesTabControl.TabPages.Count == 0);
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds a layout with the header panel holding two toolbars at the top, the status strip
        /// at the bottom, and MainPanel between them. MainPanel holds TreeSplitContainer, whose
        /// Panel1 later receives the tree and whose Panel2 holds RtfSplitContainer. That
        /// container's Panel1 later receives the viewer, and its Panel2 holds the tab control. Each
        /// splitter pane keeps at least 50 pixels, and the splitter distances set here serve only
        /// until SetSplitContainer applies the saved fractions.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainStatusStrip = new StatusStrip();
            this.StatusLabel = new ToolStripStatusLabel();
            this.MainPanel = new Panel();
            this.TreeSplitContainer = new SplitContainer();
            this.RtfSplitContainer = new SplitContainer();
            this.PropertiesTabControl = new TabControl();
            this.HeaderPanel = new Panel();
            this.ToolbarPanel1 = new Panel();
            this.cmdCollapseAll = new Button();
            this.RefreshButton = new Button();
            this.LanguageComboBox = new ComboBox();
            this.LanguageLabel = new Label();
            this.ViewResultListButton = new Button();
            this.ViewPropertiesButton = new Button();
            this.ToolbarPanel2 = new Panel();
            this.FindSelectedButton = new Button();
            this.FindAllButton = new Button();
            this.SearchTextBox = new TextBox();
            this.SearchLabel = new Label();
            this.MainStatusStrip.SuspendLayout();
            this.MainPanel.SuspendLayout();
            ((ISupportInitialize)(this.TreeSplitContainer)).BeginInit();
            this.TreeSplitContainer.Panel2.SuspendLayout();
            this.TreeSplitContainer.SuspendLayout();
            ((ISupportInitialize)(this.RtfSplitContainer)).BeginInit();
            this.RtfSplitContainer.Panel2.SuspendLayout();
            this.RtfSplitContainer.SuspendLayout();
            this.HeaderPanel.SuspendLayout();
            this.ToolbarPanel1.SuspendLayout();
            this.ToolbarPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainStatusStrip
            // 
            this.MainStatusStrip.BackColor = SystemColors.ControlLight;
            this.MainStatusStrip.Items.AddRange(new ToolStripItem[] { this.StatusLabel });
            this.MainStatusStrip.Location = new Point(0, 592);
            this.MainStatusStrip.Name = "MainStatusStrip";
            this.MainStatusStrip.ShowItemToolTips = true;
            this.MainStatusStrip.Size = new Size(316, 22);
            this.MainStatusStrip.TabIndex = 8;
            this.MainStatusStrip.Text = "statusStrip1";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new Size(67, 17);
            this.StatusLabel.Text = "StatusLabel";
            // 
            // MainPanel
            // 
            this.MainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.MainPanel.Controls.Add(this.TreeSplitContainer);
            this.MainPanel.Location = new Point(0, 78);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new Size(316, 514);
            this.MainPanel.TabIndex = 9;
            // 
            // TreeSplitContainer
            // 
            this.TreeSplitContainer.Dock = DockStyle.Fill;
            this.TreeSplitContainer.Location = new Point(0, 0);
            this.TreeSplitContainer.Name = "TreeSplitContainer";
            this.TreeSplitContainer.Orientation = Orientation.Horizontal;
            this.TreeSplitContainer.Panel1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.TreeSplitContainer.Panel1.Padding = new Padding(3);
            this.TreeSplitContainer.Panel1MinSize = 50;
            this.TreeSplitContainer.Panel2.Controls.Add(this.RtfSplitContainer);
            this.TreeSplitContainer.Panel2MinSize = 50;
            this.TreeSplitContainer.Size = new Size(316, 514);
            this.TreeSplitContainer.SplitterDistance = 166;
            this.TreeSplitContainer.TabIndex = 9;
            // 
            // RtfSplitContainer
            // 
            this.RtfSplitContainer.Dock = DockStyle.Fill;
            this.RtfSplitContainer.Location = new Point(0, 0);
            this.RtfSplitContainer.Name = "RtfSplitContainer";
            this.RtfSplitContainer.Orientation = Orientation.Horizontal;
            this.RtfSplitContainer.Panel1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.RtfSplitContainer.Panel1.Padding = new Padding(3);
            this.RtfSplitContainer.Panel1MinSize = 50;
            this.RtfSplitContainer.Panel2.BackColor = SystemColors.Control;
            this.RtfSplitContainer.Panel2.Controls.Add(this.PropertiesTabControl);
            this.RtfSplitContainer.Panel2MinSize = 50;
            this.RtfSplitContainer.Size = new Size(316, 344);
            this.RtfSplitContainer.SplitterDistance = 217;
            this.RtfSplitContainer.TabIndex = 0;
            // 
            // PropertiesTabControl
            // 
            this.PropertiesTabControl.Dock = DockStyle.Fill;
            this.PropertiesTabControl.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PropertiesTabControl.Location = new Point(0, 0);
            this.PropertiesTabControl.Name = "PropertiesTabControl";
            this.PropertiesTabControl.SelectedIndex = 0;
            this.PropertiesTabControl.Size = new Size(316, 123);
            this.PropertiesTabControl.TabIndex = 10;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.HeaderPanel.Controls.Add(this.ToolbarPanel1);
            this.HeaderPanel.Controls.Add(this.ToolbarPanel2);
            this.HeaderPanel.Location = new Point(0, 0);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new Size(316, 75);
            this.HeaderPanel.TabIndex = 10;
            // 
            // ToolbarPanel1
            // 
            this.ToolbarPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ToolbarPanel1.BackColor = SystemColors.ControlLight;
            this.ToolbarPanel1.BorderStyle = BorderStyle.FixedSingle;
            this.ToolbarPanel1.Controls.Add(this.cmdCollapseAll);
            this.ToolbarPanel1.Controls.Add(this.RefreshButton);
            this.ToolbarPanel1.Controls.Add(this.LanguageComboBox);
            this.ToolbarPanel1.Controls.Add(this.LanguageLabel);
            this.ToolbarPanel1.Controls.Add(this.ViewResultListButton);
            this.ToolbarPanel1.Controls.Add(this.ViewPropertiesButton);
            this.ToolbarPanel1.Location = new Point(0, 0);
            this.ToolbarPanel1.Name = "ToolbarPanel1";
            this.ToolbarPanel1.Padding = new Padding(3);
            this.ToolbarPanel1.Size = new Size(316, 38);
            this.ToolbarPanel1.TabIndex = 1;
            // 
            // cmdCollapseAll
            // 
            this.cmdCollapseAll.Image = OutlookExplorer.Properties.Resources.arrow_blue_up_16x16;
            this.cmdCollapseAll.Location = new Point(78, 3);
            this.cmdCollapseAll.Name = "cmdCollapseAll";
            this.cmdCollapseAll.Size = new Size(30, 30);
            this.cmdCollapseAll.TabIndex = 7;
            this.cmdCollapseAll.UseVisualStyleBackColor = true;
            this.cmdCollapseAll.Click += new EventHandler(this.cmdCollapseAll_Click);
            // 
            // RefreshButton
            // 
            this.RefreshButton.Image = OutlookExplorer.Properties.Resources.Refresh_24x24;
            this.RefreshButton.Location = new Point(42, 3);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new Size(30, 30);
            this.RefreshButton.TabIndex = 3;
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new EventHandler(this.RefreshButton_Click);
            // 
            // LanguageComboBox
            // 
            this.LanguageComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LanguageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LanguageComboBox.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.LanguageComboBox.FormattingEnabled = true;
            this.LanguageComboBox.Location = new Point(222, 9);
            this.LanguageComboBox.Name = "LanguageComboBox";
            this.LanguageComboBox.Size = new Size(86, 23);
            this.LanguageComboBox.TabIndex = 5;
            this.LanguageComboBox.SelectedIndexChanged += new EventHandler(this.LanguageComboBox_SelectedIndexChanged);
            // 
            // LanguageLabel
            // 
            this.LanguageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LanguageLabel.AutoSize = true;
            this.LanguageLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.LanguageLabel.Location = new Point(161, 15);
            this.LanguageLabel.Margin = new Padding(3, 6, 3, 0);
            this.LanguageLabel.Name = "LanguageLabel";
            this.LanguageLabel.RightToLeft = RightToLeft.Yes;
            this.LanguageLabel.Size = new Size(53, 15);
            this.LanguageLabel.TabIndex = 6;
            this.LanguageLabel.Text = "Sprache";
            this.LanguageLabel.TextAlign = ContentAlignment.TopRight;
            // 
            // ViewResultListButton
            // 
            this.ViewResultListButton.Image = OutlookExplorer.Properties.Resources.SearchResults_24x24;
            this.ViewResultListButton.Location = new Point(6, 3);
            this.ViewResultListButton.Name = "ViewResultListButton";
            this.ViewResultListButton.Size = new Size(30, 30);
            this.ViewResultListButton.TabIndex = 2;
            this.ViewResultListButton.UseVisualStyleBackColor = true;
            this.ViewResultListButton.Click += new EventHandler(this.ViewResultListButton_Click);
            // 
            // ViewPropertiesButton
            // 
            this.ViewPropertiesButton.Image = OutlookExplorer.Properties.Resources.Properties_24x24;
            this.ViewPropertiesButton.Location = new Point(114, 3);
            this.ViewPropertiesButton.Name = "ViewPropertiesButton";
            this.ViewPropertiesButton.Size = new Size(30, 30);
            this.ViewPropertiesButton.TabIndex = 4;
            this.ViewPropertiesButton.UseVisualStyleBackColor = true;
            this.ViewPropertiesButton.Click += new EventHandler(this.ViewPropertiesButton_Click);
            // 
            // ToolbarPanel2
            // 
            this.ToolbarPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ToolbarPanel2.BackColor = SystemColors.ControlLight;
            this.ToolbarPanel2.BorderStyle = BorderStyle.FixedSingle;
            this.ToolbarPanel2.Controls.Add(this.FindSelectedButton);
            this.ToolbarPanel2.Controls.Add(this.FindAllButton);
            this.ToolbarPanel2.Controls.Add(this.SearchTextBox);
            this.ToolbarPanel2.Controls.Add(this.SearchLabel);
            this.ToolbarPanel2.Location = new Point(0, 37);
            this.ToolbarPanel2.Name = "ToolbarPanel2";
            this.ToolbarPanel2.Size = new Size(316, 38);
            this.ToolbarPanel2.TabIndex = 2;
            // 
            // FindSelectedButton
            // 
            this.FindSelectedButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.FindSelectedButton.Image = OutlookExplorer.Properties.Resources.Search_BS_24x24;
            this.FindSelectedButton.Location = new Point(245, 4);
            this.FindSelectedButton.Name = "FindSelectedButton";
            this.FindSelectedButton.Size = new Size(30, 30);
            this.FindSelectedButton.TabIndex = 7;
            this.FindSelectedButton.UseVisualStyleBackColor = true;
            this.FindSelectedButton.Click += new EventHandler(this.FindSelectedButton_Click);
            // 
            // FindAllButton
            // 
            this.FindAllButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.FindAllButton.Image = OutlookExplorer.Properties.Resources.Search_All_BS_24x24;
            this.FindAllButton.Location = new Point(281, 4);
            this.FindAllButton.Name = "FindAllButton";
            this.FindAllButton.Size = new Size(30, 30);
            this.FindAllButton.TabIndex = 8;
            this.FindAllButton.UseVisualStyleBackColor = true;
            this.FindAllButton.Click += new EventHandler(this.FindAllButton_Click);
            // 
            // SearchTextBox
            // 
            this.SearchTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.SearchTextBox.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SearchTextBox.Location = new Point(64, 10);
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new Size(175, 22);
            this.SearchTextBox.TabIndex = 6;
            this.SearchTextBox.KeyDown += new KeyEventHandler(this.SearchTextBox_KeyDown);
            // 
            // SearchLabel
            // 
            this.SearchLabel.AutoSize = true;
            this.SearchLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SearchLabel.Location = new Point(3, 11);
            this.SearchLabel.Name = "SearchLabel";
            this.SearchLabel.Size = new Size(45, 16);
            this.SearchLabel.TabIndex = 3;
            this.SearchLabel.Text = "Suche";
            // 
            // MainView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.HeaderPanel);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.MainStatusStrip);
            this.MinimumSize = new Size(200, 0);
            this.Name = "MainView";
            this.Size = new Size(316, 614);
            this.MainStatusStrip.ResumeLayout(false);
            this.MainStatusStrip.PerformLayout();
            this.MainPanel.ResumeLayout(false);
            this.TreeSplitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.TreeSplitContainer)).EndInit();
            this.TreeSplitContainer.ResumeLayout(false);
            this.RtfSplitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.RtfSplitContainer)).EndInit();
            this.RtfSplitContainer.ResumeLayout(false);
            this.HeaderPanel.ResumeLayout(false);
            this.ToolbarPanel1.ResumeLayout(false);
            this.ToolbarPanel1.PerformLayout();
            this.ToolbarPanel2.ResumeLayout(false);
            this.ToolbarPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
