/*
 * Hosts a docked PropertyGrid that shows the public properties of a CacheItem passed to
 * ShowItemProperties. The control's lifetime is tied to a PropertiesPresenter, which arrives
 * through the second constructor and is released in Dispose.
 */
using System.Windows.Forms;
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.Presenter;
using OfficeTextExpress.Common.Caches.CacheElements;

namespace OutlookExplorer.Views
{
	public partial class PropertiesView : UserControl, IPropertiesView
	{
		#region Fields (1) 

		private PropertiesPresenter _presenter;

		#endregion Fields 

		#region Constructors (2) 

		public PropertiesView()
		{
			InitializeComponent();
		}

		public PropertiesView(PresenterBase presenter)
			: this()
		{
			// The `as` cast leaves the field null when the presenter is of another type, so
			// Presenter then returns null and Dispose skips it.
			_presenter = presenter as PropertiesPresenter;
		}

		#endregion Constructors 

		#region Properties (1) 

		public PresenterBase Presenter { get { return _presenter; } }

		#endregion Properties 

		#region Methods (2) 

		/// <summary>
		/// Calls the presenter's Dispose for both disposing values, when a presenter is held.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.Presenter != null)
			{
				(this.Presenter as PropertiesPresenter).Dispose(disposing);
			}
			// Dropping the reference after disposing keeps the presenter from being reached again
			// through this control.
			_presenter = null;

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void ShowItemProperties(CacheItem repositoryItem)
		{
			// Assigning a new object rebinds the whole grid to it, and null empties the grid.
			PropertyGrid.SelectedObject = repositoryItem;
		}

		#endregion Methods 
	}
}
