/*
 * Presenter pairing a PropertiesModel with a view through PresenterBase's View and Model, exposed
 * as MyView and MyModel; disposing also disposes the model.
 */
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.Model;

namespace OutlookExplorer.Presenter
{
    public class PropertiesPresenter : PresenterBase
    {
        public PropertiesPresenter()
        {
        }

        public PropertiesPresenter(PropertiesModel model)
            : base(model)
        {
        }

        internal void Dispose(bool disposing)
        {
            if (disposing)
            {
                (Model as PropertiesModel).Dispose(disposing);
                // The model reference is cleared after disposal, so Dispose(true) can run only
                // once before the cast finds null.
                MyModel = null;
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
