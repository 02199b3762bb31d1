/*
 * Presenter linking a SearchResultModel to a search-result view. Write-to-mail, write-to-clipboard
 * and show-content requests go to the model by file name. The model's ShowTextBlockContentEvent
 * comes back through the handler overload of ShowTextBlockContent to the view, if the view
 * implements ISearchResultView.
 */
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.CustomEventArgs;
using OutlookExplorer.Model;
using OutlookExplorer.Views;

namespace OutlookExplorer.Presenter
{
    public class SearchResultPresenter : PresenterBase
    {
        public SearchResultPresenter()
        {
        }

        public SearchResultPresenter(SearchResultModel model)
            : base(model)
        {
            model.ShowTextBlockContentEvent += new SearchResultModel.ShowTextBlockContentEventHandler(ShowTextBlockContent);
        }

        internal void Dispose(bool disposing)
        {
            // The handler is detached before the model is disposed, and MyModel is then cleared,
            // so disposal runs once.
            if (disposing)
            {
                (Model as SearchResultModel).ShowTextBlockContentEvent -= new SearchResultModel.ShowTextBlockContentEventHandler(ShowTextBlockContent);
                (Model as SearchResultModel).Dispose(disposing);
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

        internal void WriteTextBlockContentToMail(string fullFileName)
        {
            (MyModel as SearchResultModel).WriteTextBlockContentToMail(fullFileName);
        }

        internal void WriteTextBlockContentToClipboard(string fullFileName)
        {
            (MyModel as SearchResultModel).WriteTextBlockContentToClipboard(fullFileName);
        }

        /// <summary>
        /// This has the same name as the event handler below but a different signature; this
        /// overload is the request into the model.
        /// </summary>
        internal void ShowTextBlockContent(string fullFileName)
        {
            (MyModel as SearchResultModel).ShowTextBlockContent(fullFileName);
        }

        public void ShowTextBlockContent(object sender, ShowTextBlockContentEventArgs e)
        {
            // A view that does not implement ISearchResultView, or a null view, receives nothing.
            if (MyView is ISearchResultView)
            {
                (MyView as ISearchResultView).ShowTextBlockContent(e);
            }

        }

    }
}
