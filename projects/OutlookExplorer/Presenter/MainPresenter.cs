/*
 * Presenter that ties a MainModel to a view, re-exposing PresenterBase's View and Model as MyView
 * and MyModel; Dispose(true) forwards disposal to the model.
 */
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.Model;

namespace OutlookExplorer.Presenter
{
    public class MainPresenter : PresenterBase
    {
        public MainPresenter()
        {
        }

        public MainPresenter(MainModel model)
            : base(model)
        {
        }

        internal void Dispose(bool disposing)
        {
            // Requires Model to be a MainModel here, because the as-cast otherwise yields null.
            if (disposing)
            {
                (Model as MainModel).Dispose(disposing);
            }
        }

        public IViewBase MyView
        {
            get { return View; }
            set { View = value; }
        }

        public ModelBase MyModel
        {
            get { return Model; }
            set { Model = value; }
        }
    }
}
