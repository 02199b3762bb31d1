/*
 * Shows an RTF file in a read-only rich text box and highlights search matches in it. A context
 * menu sends all text or the selected text to mail or to the clipboard through
 * RtfViewerControlPresenter. LoadFile records the file name that the "all text" actions later pass
 * on, while the "selected text" actions pass the RTF of the current selection. Find clears earlier
 * highlights, marks and counts every match, and then reports the pattern and the count to the
 * presenter. ShowSearchResults only relays its argument to subscribers of ShowSearchResultsEvent.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using OfficeTextExpress.Common.Helpers;
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.CustomEventArgs;
using OutlookExplorer.Presenter;

namespace OutlookExplorer.Views
{
	public partial class RtfViewerControlView : UserControl, IRtfViewerControlView
	{
		#region Fields (3) 

		private RtfViewerControlPresenter _presenter;
		private ContextMenuStrip _viewerMenu;
		/// <summary>
		/// Holds the path of the last loaded file, or empty after ClearViewerContent, and is what
		/// the "all text" menu actions send to the presenter.
		/// </summary>
		private string _fullFileName = string.Empty;
		/// <summary>
		/// Holds the box's initial background colour, used to wipe yellow search highlights before
		/// each new search.
		/// </summary>
		private Color _backColor;
		/// <summary>
		/// Holds the match count from the last search, read by Find right after FindTextLocalyNew
		/// sets it.
		/// </summary>
		private int _occuranceCounter;

		#endregion Fields 

		#region Constructors (2) 

		public RtfViewerControlView()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it uses RichTextBoxPrintCtrl, which is
			// created there.
			Initializations();
		}

		public RtfViewerControlView(PresenterBase presenter)
			: this()
		{
			// Chains to the parameterless constructor first, so the menu exists before the
			// presenter is stored; a presenter of another type leaves the field null.
			_presenter = presenter as RtfViewerControlPresenter;
		}

		#endregion Constructors 

		#region Properties (1) 

		public PresenterBase Presenter { get { return _presenter; } }

		#endregion Properties 

		#region Events (1) 

		// Define a delegate type for the event
		public delegate void ShowSearchResultsEventHandler(ShowSearchResultsEventArgs e);

		// ShowSearchResults event 
		public event ShowSearchResultsEventHandler ShowSearchResultsEvent;

		protected void RaiseShowSearchResultsEvent(ShowSearchResultsEventArgs e)
		{
			if (ShowSearchResultsEvent != null)
				ShowSearchResultsEvent(e);
		}

		#endregion Events 

		#region Methods (19) 

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				(this.Presenter as RtfViewerControlPresenter)?.Dispose(disposing);
				_presenter = null;

				// The menu is only dropped here, not disposed.
				_viewerMenu = null;
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void LoadFile(string fullFileName)
		{
			// The name is stored before reading, so it stays set even when the read fails and the
			// error box is shown.
			_fullFileName = fullFileName;

			try
			{
				RichTextBoxPrintCtrl.Clear();
				// The placeholder text is shown first and stays visible if ReadFile or the Rtf
				// assignment throws.
				RichTextBoxPrintCtrl.Text = Properties.Resources.txtViewTextBlockContent;
				RichTextBoxPrintCtrl.Rtf = IOHelper.ReadFile(fullFileName);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Resources.txtError, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1); 
			} 
		}

		public void ShowSearchResults(ShowSearchResultsEventArgs e)
		{
			RaiseShowSearchResultsEvent(e);
		}

		public void ShowTextBlockContent(string fileName)
		{
			LoadFile(fileName);
		}

		private void TakeAllTextToMailMenuItem_Click(object sender, EventArgs e)
		{
			CopyAllTextToMail(sender, e);
		}

		private void TakeSelectedTextToMailMenuItem_Click(object sender, EventArgs e)
		{
			CopySelectedTextToMail(sender, e);
		}

		private void TakeAllTextToClipboardMenuItem_Click(object sender, EventArgs e)
		{
			CopyAllTextToClipboard(sender, e);
		}

		private void TakeSelectedTextToClipboardMenuItem_Click(object sender, EventArgs e)
		{
			CopySelectedTextToClipboard(sender, e);
		}

		private void RichTextBoxPrintCtrl_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				// Opens the clicked link with the shell; any failure to start it is ignored so a
				// bad link does not break the viewer.
				Process.Start(e.LinkText);
			}
			catch
			{ }
		}

		private void Initializations()
		{
			_viewerMenu = new ContextMenuStrip();
			ToolStripMenuItem menuItem;

			// Four items are added, with a separator between the two mail actions and the two
			// clipboard actions.
			menuItem = new ToolStripMenuItem(Properties.Resources.mnuAllTextToMail, null, TakeAllTextToMailMenuItem_Click);
			menuItem.Image = Properties.Resources.CopyBSToMail_16x16;
			_viewerMenu.Items.Add(menuItem);

			menuItem = new ToolStripMenuItem(Properties.Resources.mnuSelectedTextToMail, null, TakeSelectedTextToMailMenuItem_Click);
			menuItem.Image = Properties.Resources.CopyBSTextToMail_16x16;
			_viewerMenu.Items.Add(menuItem);

			_viewerMenu.Items.Add(new ToolStripSeparator());

			menuItem = new ToolStripMenuItem(Properties.Resources.mnuAllTextToClipboard, null, TakeAllTextToClipboardMenuItem_Click);
			menuItem.Image = Properties.Resources.CopyBSToClipboard_16x16;
			_viewerMenu.Items.Add(menuItem);

			menuItem = new ToolStripMenuItem(Properties.Resources.mnuSelectedTextToClipboard, null, TakeSelectedTextToClipboardMenuItem_Click);
			menuItem.Image = Properties.Resources.CopyBSTextToClipboard_16x16;
			_viewerMenu.Items.Add(menuItem);

			// In Production mode every item's icon, including the separator's, is replaced by a
			// transparent image, leaving blank icon space.
			if (ApplicationHelper.DesignMode == EDesignMode.Production)
				for (int indexMenu = 0; indexMenu < _viewerMenu.Items.Count; indexMenu++)
					_viewerMenu.Items[indexMenu].Image = Properties.Resources.transparent_16x16;

			RichTextBoxPrintCtrl.ContextMenuStrip = _viewerMenu;

			// Captured after the designer set BackColor, so it is the ControlLight colour that
			// highlights are reset to.
			_backColor = RichTextBoxPrintCtrl.BackColor;

			//initial text in control
			RichTextBoxPrintCtrl.Text = Properties.Resources.txtViewTextBlockContent;
		}

		/// <summary>
		/// Passes the stored file name rather than the displayed text.
		/// </summary>
		private void CopyAllTextToMail(object sender, EventArgs e)
		{
			(this.Presenter as RtfViewerControlPresenter).WriteTextBlockContentToMail(_fullFileName);
		}

		private void CopyAllTextToClipboard(object sender, EventArgs e)
		{
			(this.Presenter as RtfViewerControlPresenter).WriteTextBlockContentToClipboard(_fullFileName);
		}

		private void CopySelectedTextToMail(object sender, EventArgs e)
		{
			// An empty or null selection sends nothing to the presenter.
			string rtfText = RichTextBoxPrintCtrl.SelectedRtf;

			if (!String.IsNullOrEmpty(rtfText))
				(this.Presenter as RtfViewerControlPresenter).WriteSelectedRtfToMail(rtfText);
		}

		private void CopySelectedTextToClipboard(object sender, EventArgs e)
		{
			string rtfText = RichTextBoxPrintCtrl.SelectedRtf;

			if (!String.IsNullOrEmpty(rtfText))
				(this.Presenter as RtfViewerControlPresenter).WriteSelectedRtfToClipboard(rtfText);
		}

		public void ClearViewerContent(bool doClear)
		{
			// The doClear argument is not read; the file name is always reset and the placeholder
			// shown.
			_fullFileName = string.Empty;
			RichTextBoxPrintCtrl.Clear();
			RichTextBoxPrintCtrl.Text = Properties.Resources.txtViewTextBlockContent;
		}


		/// <summary>
		/// Searches and highlights first so that _occuranceCounter holds this search's count when
		/// it is passed to ShowResult.
		/// </summary>
		internal void Find(string searchPattern)
		{
			FindTextLocalyNew(searchPattern);

			(this.Presenter as RtfViewerControlPresenter).ShowResult(searchPattern, _occuranceCounter);
		}

		/// <summary>
		/// Each Find call selects the match it returns, so setting SelectionBackColor colours that
		/// match. For example, text "abcabc" with pattern "bc" finds index 1, sets the start to 3
		/// and the count to 1; then it finds 4, sets the start to 6 and the count to 2; the loop
		/// stops because 6 is not less than 6.
		/// </summary>
		private void FindTextLocalyNew(string searchPattern)
		{
			int numStartPos = 0;
			int textEnd = RichTextBoxPrintCtrl.Text.Length;
			int prewPos = 0;
			_occuranceCounter = 0;

			// select whole richtextbox and apply backgroundcolor
			RichTextBoxPrintCtrl.SelectAll();
			// Resetting the whole text clears the yellow marks left by the previous search.
			RichTextBoxPrintCtrl.SelectionBackColor = _backColor;
			RichTextBoxPrintCtrl.DeselectAll();

			try
			{
				// do while all text are readed
				while (prewPos >= 0 && numStartPos < textEnd)
				{
					// search text
					prewPos = this.RichTextBoxPrintCtrl.Find(searchPattern, numStartPos, -1, RichTextBoxFinds.None);

					//if founded
					if (prewPos >= 0)
					{
						// mark backcolor
						RichTextBoxPrintCtrl.SelectionBackColor = Color.Yellow;

						// set next start position
						numStartPos = prewPos + (searchPattern.Length);
						// The loop ends when Find returns -1 or the start reaches the text end; an
						// exception leaves the count found so far.
						_occuranceCounter++;
					}
				}
			}
			catch
			{ }

			// Removes the last match's selection so only the colouring remains.
			RichTextBoxPrintCtrl.DeselectAll();
		}

		#endregion Methods 
	}
}
