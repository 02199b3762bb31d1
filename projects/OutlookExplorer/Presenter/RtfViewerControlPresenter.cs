/*
 * Presenter between an RtfViewerControlModel and an RTF viewer view. The model raises load-file
 * and search-result events, and this class relays them to the view when the view implements
 * IRtfViewerControlView. Calls from the view to show results or to write text-block or selected
 * RTF content to mail or clipboard go straight to the model. MyModel and Model refer to the same
 * object, so casts through either are interchangeable.
 */
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.CustomEventArgs;
using OutlookExplorer.Model;
using OutlookExplorer.Views;

namespace OutlookExplorer.Presenter
{
    public class RtfViewerControlPresenter : PresenterBase
    {
        public RtfViewerControlPresenter()
        {
        }

        public RtfViewerControlPresenter(RtfViewerControlModel model)
            : base(model)
        {
            // Only presenters built with a model are wired here; the parameterless constructor
            // subscribes to nothing.
            model.LoadFileEvent += new RtfViewerControlModel.LoadFileEventHandler(LoadFile);
            model.ShowSearchResultsEvent += new RtfViewerControlModel.ShowSearchResultsEventHandler(ShowSearchResults);
        }

        internal void Dispose(bool disposing)
        {
            // Handlers are removed with fresh delegates, which works because delegate equality
            // compares target and method. The model is disposed first, then unsubscribed, then
            // released.
            if (disposing)
            {
                (Model as RtfViewerControlModel).Dispose(disposing);
                (MyModel as RtfViewerControlModel).LoadFileEvent -= new RtfViewerControlModel.LoadFileEventHandler(LoadFile);
                (MyModel as RtfViewerControlModel).ShowSearchResultsEvent -= new RtfViewerControlModel.ShowSearchResultsEventHandler(ShowSearchResults);

                MyModel = null;
            }
        }

        public void LoadFile(object sender, LoadFileEventArgs e)
        {
            // The is-check skips views of other types and a null view, so events that arrive
            // before MyView is set are dropped.
            if (MyView is IRtfViewerControlView)
            {
                (MyView as IRtfViewerControlView).LoadFile(e.FullFileName);
            }
        }

        public void ShowSearchResults(object sender, ShowSearchResultsEventArgs e)
        {
            if (MyView is IRtfViewerControlView)
            {
                (MyView as IRtfViewerControlView).ShowSearchResults(e);
            }
        }

        public void ShowResult(string searchPattern, int occurances)
        {
            (Model as RtfViewerControlModel).ShowResult(searchPattern, occurances);
        }

        internal void WriteTextBlockContentToMail(string rtfFileName)
        {
            (MyModel as RtfViewerControlModel).WriteTextBlockContentToMail(rtfFileName);
        }

        internal void WriteTextBlockContentToClipboard(string rtfFileName)
        {
            (Model as RtfViewerControlModel).WriteTextBlockContentToClipboard(rtfFileName);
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

        internal void WriteSelectedRtfToMail(string selectedRtf)
        {
            (Model as RtfViewerControlModel).WriteSelectedRtfToMail(selectedRtf);
        }

        internal void WriteSelectedRtfToClipboard(string selectedRtf)
        {
            (Model as RtfViewerControlModel).WriteSelectedRtfToClipboard(selectedRtf);
        }
    }
}
