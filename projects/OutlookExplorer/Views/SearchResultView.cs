/*
 * Lists search hits as rows of block name and path under a read-only header. Choosing a row asks
 * SearchResultPresenter to show that file's content, and a double-click or the context menu sends
 * the whole file to mail or to the clipboard. Each row keeps its SearchResultItem in Tag, and
 * every handler reads the file name back from that Tag. The context menu starts with its items
 * disabled and is attached, with the items enabled, only once a non-empty result list has been
 * shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using OutlookExplorer.Presenter;
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.DataElements;
using OutlookExplorer.CustomEventArgs;
using OfficeTextExpress.Common.Helpers;
using OutlookExplorer.Helpers;

namespace OutlookExplorer.Views
{
	public partial class SearchResultView : UserControl, ISearchResultView
	{
		#region Fields (2) 

		private SearchResultPresenter _presenter;
		private ContextMenuStrip _viewerMenu;

		#endregion Fields 

		#region Fields (1) 

		/// <summary>
		/// Created in Initializations and used to turn each result's full file name into the path
		/// column text.
		/// </summary>
		private TextHelper _textHelper;

		#endregion Fields 

		#region Constructors (2) 

		public SearchResultView()
		{
			InitializeComponent();
			Initializations();
		}

		public SearchResultView(PresenterBase presenter)
			: this()
		{
			// Runs after the parameterless constructor has built the menu and TextHelper; a
			// presenter of another type leaves the field null.
			_presenter = presenter as SearchResultPresenter;
		}

		#endregion Constructors 

		#region Events (1) 

		// Define a delegate type for the event
		public delegate void ShowTextBlockContentEventHandler(ShowTextBlockContentEventArgs e);

		// ShowTextBlockContent event 
		public event ShowTextBlockContentEventHandler ShowTextBlockContentEvent;

		/// <summary>
		/// Raises only when at least one handler is subscribed.
		/// </summary>
		protected void RaiseShowTextBlockContentEvent(ShowTextBlockContentEventArgs e)
		{
			if (ShowTextBlockContentEvent != null)
				ShowTextBlockContentEvent(e);
		}

		#endregion Events 

		#region Properties (1) 

		public PresenterBase Presenter { get { return _presenter; } }

		#endregion Properties 

		#region Methods (18) 

		protected override void Dispose(bool disposing)
		{
			(this.Presenter as SearchResultPresenter)?.Dispose(disposing);
			_presenter = null;

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void ShowSearchResults(string header, List<SearchResultItem> searchResults)
		{
			HeaderTextBox.Text = header;
			SearchResultsListView.Items.Clear();

			// The cursor is saved so the finally block can restore it whether the fill succeeds or
			// throws.
			var cursorF1 = Cursor.Current;
			try
			{
				// Called before filling, so an empty list leaves no context menu attached; a null
				// list throws here and is reported by the catch block.
				EnableContextMenu(searchResults.Count);
				Cursor.Current = Cursors.WaitCursor;
				
				// Columns are added only on the first call and reused after that. In the ListView
				// API, width -1 sizes a column to its content and -2 sizes it to its header.
				if (SearchResultsListView.Columns.Count == 0)
				{
					SearchResultsListView.Columns.Add(Properties.Resources.titSearchResultTextblockName, -1, HorizontalAlignment.Left);
					SearchResultsListView.Columns.Add(Properties.Resources.titSearchResultTextblockPath, -2, HorizontalAlignment.Left);
				}

				SearchResultsListView.Items.Clear();
				foreach (SearchResultItem searchResult in searchResults)
				{
					string textBlockName = Path.GetFileNameWithoutExtension(searchResult.FullFileName);
					string textBlockPath = _textHelper.GetPathSequence(searchResult.FullFileName);

					ListViewItem tlvi = new ListViewItem(new string[] { textBlockName, textBlockPath});
					// The Tag is how the selection, double-click and menu handlers get back to the
					// file name.
					tlvi.Tag = searchResult;
					SearchResultsListView.Items.Add(tlvi);
				}

				// The name column fits its content and is then clamped to the INI minimum and
				// maximum. For example, a content width of 40 with a minimum of 80 becomes 80.
				SearchResultsListView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
				if (SearchResultsListView.Columns[0].Width < IniHelper.Instance.AppSettings.MinNameLengthListViewCol)
					SearchResultsListView.Columns[0].Width = IniHelper.Instance.AppSettings.MinNameLengthListViewCol;
				else if (SearchResultsListView.Columns[0].Width > IniHelper.Instance.AppSettings.MaxNameLengthListViewCol)
					SearchResultsListView.Columns[0].Width = IniHelper.Instance.AppSettings.MaxNameLengthListViewCol;

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				Cursor.Current = cursorF1;
			}
		}

		public void ShowTextBlockContent(ShowTextBlockContentEventArgs e)
		{
			RaiseShowTextBlockContentEvent(e);
		}

		private void TakeAllTextToMailMenuItem_Click(object sender, EventArgs e)
		{
			CopyAllTextToMail(sender, e);
		}

		private void TakeAllTextToClipboardMenuItem_Click(object sender, EventArgs e)
		{
			CopyAllTextToClipboard(sender, e);
		}

		private void Initializations()
		{
			// Created before the menu, since ShowSearchResults needs it for every row.
			_textHelper = new TextHelper();
			_viewerMenu = new ContextMenuStrip();
			ToolStripMenuItem menuItem;

			menuItem = new ToolStripMenuItem(Properties.Resources.mnuAllTextToMail, null, TakeAllTextToMailMenuItem_Click);
			menuItem.Image = Properties.Resources.CopyBSToMail_16x16;
			// Items stay disabled until EnableContextMenu sees at least one result.
			menuItem.Enabled = false;
			_viewerMenu.Items.Add(menuItem);

			menuItem = new ToolStripMenuItem(Properties.Resources.mnuAllTextToClipboard, null, TakeAllTextToClipboardMenuItem_Click);
			menuItem.Image = Properties.Resources.CopyBSToClipboard_16x16;
			menuItem.Enabled = false;
			_viewerMenu.Items.Add(menuItem);

			// In Production mode the icons are replaced by a transparent image.
			if (ApplicationHelper.DesignMode == EDesignMode.Production)
				for (int indexMenu = 0; indexMenu < _viewerMenu.Items.Count; indexMenu++)
					_viewerMenu.Items[indexMenu].Image = Properties.Resources.transparent_16x16;
		}

		private void SearchResultsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The event also fires when the selection is cleared, so the count check avoids
			// indexing an empty selection.
			if (SearchResultsListView.SelectedItems.Count > 0)
			{
				ListViewItem tlvi = SearchResultsListView.SelectedItems[0];
				SearchResultItem sri = tlvi.Tag as SearchResultItem;
				(this.Presenter as SearchResultPresenter).ShowTextBlockContent(sri.FullFileName);
			}
		}

		private void SearchResultsListView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Sends the selected row's file to mail through the presenter.
			ListViewItem tlvi = SearchResultsListView.SelectedItems[0];
			SearchResultItem sri = tlvi.Tag as SearchResultItem;
			(this.Presenter as SearchResultPresenter).WriteTextBlockContentToMail(sri.FullFileName);
		}

		private void EnableContextMenu(int searchResultsCount)
		{
			// The menu is detached first, so a list with zero results ends with no context menu at
			// all.
			SearchResultsListView.ContextMenuStrip = null;
			if (searchResultsCount > 0)
			{
				// Both items in this menu are ToolStripMenuItems, so the foreach cast holds for
				// every item.
				foreach (ToolStripMenuItem imenu in _viewerMenu.Items)
					imenu.Enabled = true;

				SearchResultsListView.ContextMenuStrip = _viewerMenu;
			}
		}

		private void CopyAllTextToMail(object sender, EventArgs e)
		{
			// Does nothing when no row is selected; the same check guards CopyAllTextToClipboard.
			if (SearchResultsListView.SelectedItems.Count > 0)
			{
				ListViewItem tlvi = SearchResultsListView.SelectedItems[0];
				SearchResultItem sri = tlvi.Tag as SearchResultItem;
				(this.Presenter as SearchResultPresenter).WriteTextBlockContentToMail(sri.FullFileName);
			}
		}

		private void CopyAllTextToClipboard(object sender, EventArgs e)
		{
			if (SearchResultsListView.SelectedItems.Count > 0)
			{
				ListViewItem tlvi = SearchResultsListView.SelectedItems[0];
				SearchResultItem sri = tlvi.Tag as SearchResultItem;
				(this.Presenter as SearchResultPresenter).WriteTextBlockContentToClipboard(sri.FullFileName);
			}
		}

		#endregion Methods 
	}
}
