/*
 * Presenter for the text-block repository tree. It forwards the view's requests to a
 * TextBlockRepositoryModel: rebuilding the cache for a MailSituation, refreshing or searching a
 * TreeView, counting text blocks, adding favourites, deleting or moving folders, and writing
 * content to mail or clipboard. The constructor subscribes to the model's four events, for search
 * results, text-block content, item properties and clearing the viewer, and relays them to the
 * view when the view implements ITextBlockRepositoryView. MyModel and Model name the same object,
 * and that object must be a TextBlockRepositoryModel for any forwarding call to work.
 */
using System.Windows.Forms;
using OfficeTextExpress.Common.MVP;
using OutlookExplorer.Common;
using OutlookExplorer.CustomEventArgs;
using OutlookExplorer.DataElements;
using OutlookExplorer.Model;
using OutlookExplorer.Views;

namespace OutlookExplorer.Presenter
{
    public class TextBlockRepositoryPresenter : PresenterBase
    {
        public TextBlockRepositoryPresenter()
        {
        }

        public TextBlockRepositoryPresenter(TextBlockRepositoryModel model)
            : base(model)
        {
            // The parameterless constructor skips this wiring, so a presenter built that way never
            // hears model events.
            model.ShowSearchResultsEvent += new TextBlockRepositoryModel.ShowSearchResultsEventHandler(ShowSearchResults);
            model.ShowTextBlockContentEvent += new TextBlockRepositoryModel.ShowTextBlockContentEventHandler(ShowTextBlockContent);
            model.ShowItemPropertiesEvent += new TextBlockRepositoryModel.ShowItemPropertiesEventHandler(ShowItemProperties);
            model.ClearViewerContentEvent += new TextBlockRepositoryModel.ClearViewerContentEventHandler(ClearViewerContent);
        }

        internal void Dispose(bool disposing)
        {
            // The model is disposed first, and only then are the four handlers detached; MyModel
            // is cleared last, so Dispose(true) cannot be repeated.
            if (disposing)
            {
                (Model as TextBlockRepositoryModel).Dispose(disposing);
                (Model as TextBlockRepositoryModel).ShowSearchResultsEvent -= new TextBlockRepositoryModel.ShowSearchResultsEventHandler(ShowSearchResults);
                (Model as TextBlockRepositoryModel).ShowTextBlockContentEvent -= new TextBlockRepositoryModel.ShowTextBlockContentEventHandler(ShowTextBlockContent);
                (Model as TextBlockRepositoryModel).ShowItemPropertiesEvent -= new TextBlockRepositoryModel.ShowItemPropertiesEventHandler(ShowItemProperties);
                (Model as TextBlockRepositoryModel).ClearViewerContentEvent -= new TextBlockRepositoryModel.ClearViewerContentEventHandler(ClearViewerContent);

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

        public void RebuildRepositoryCache(MailSituation situation)
        {
            (MyModel as TextBlockRepositoryModel).RebuildRepositoryCache(situation);
        }

        /// <summary>
        /// The TreeView is passed by ref, so the model may replace the caller's tree reference as
        /// well as fill it.
        /// </summary>
        public void RefreshRepositoryTree(ref TreeView tv)
        {
            (MyModel as TextBlockRepositoryModel).RefreshRepository(ref tv);
        }

        /// <summary>
        /// Maximum and actual counts come from separate model calls; this presenter does not relate
        /// them.
        /// </summary>
        public int GetMaxTextBlockCount()
        {
            return (MyModel as TextBlockRepositoryModel).GetMaxTextBlockCount();
        }

        public int GetActualTextBlockCount()
        {
            return (MyModel as TextBlockRepositoryModel).GetActualTextBlockCount();
        }

        /// <summary>
        /// Returns nothing; the model decides what is shown for the node.
        /// </summary>
        public void ShowTreeElementContent(RepositoryNode node)
        {
            (MyModel as TextBlockRepositoryModel).ShowTreeElementContent(node);
        }

        public void ShowSearchResults(object sender, ShowSearchResultsEventArgs e)
        {
            // Each of the four handlers makes the same is-check, so a view of another type or a
            // null view drops the event.
            if (MyView is ITextBlockRepositoryView)
            {
                (MyView as ITextBlockRepositoryView).ShowSearchResults(e);
            }

        }
        public void ShowTextBlockContent(object sender, ShowTextBlockContentEventArgs e)
        {
            if (MyView is ITextBlockRepositoryView)
            {
                (MyView as ITextBlockRepositoryView).ShowTextBlockContent(e);
            }

        }

        public void ShowItemProperties(object sender, ShowPropertiesEventArgs e)
        {
            if (MyView is ITextBlockRepositoryView)
            {
                (MyView as ITextBlockRepositoryView).ShowItemProperties(e);
            }

        }

        public void ClearViewerContent(object sender, ClearViewerContentEventArgs e)
        {
            if (MyView is ITextBlockRepositoryView)
            {
                (MyView as ITextBlockRepositoryView).ClearViewerContent(e);
            }

        }

        internal void WriteTextBlockContentToMail(string rtfFileName)
        {
            (MyModel as TextBlockRepositoryModel).WriteTextBlockContentToMail(rtfFileName);
        }

        internal void WriteTextBlockContentToClipboard(string fName)
        {
            (Model as TextBlockRepositoryModel).WriteTextBlockContentToClipboard(fName);
        }

        /// <summary>
        /// Unlike in RefreshRepositoryTree, the tree is passed by value here, so the model can
        /// change the tree's contents but not the caller's reference.
        /// </summary>
        internal void FindText(string searchPattern, TreeView tv)
        {
            (Model as TextBlockRepositoryModel).FindText(searchPattern, tv);
        }

        /// <summary>
        /// The place argument passes through unchanged; what it indexes is up to the model.
        /// </summary>
        internal void AddRtfFileToFavourites(string fName, int place)
        {
            (Model as TextBlockRepositoryModel).AddRtfFileToFavourites(fName, place);
        }
        internal void DeleteDirectoryStructure(string fullName)
        {
            (Model as TextBlockRepositoryModel).DeleteDirectoryStructure(fullName);
        }

        /// <summary>
        /// Both paths go to the model as given, old first and then new.
        /// </summary>
        internal void MoveDirectoryStructure(string oldFolderFullPath, string newFolderFullPath)
        {
            (Model as TextBlockRepositoryModel).MoveDirectoryStructure(oldFolderFullPath, newFolderFullPath);
        }

        /// <summary>
        /// Returns the model's result unchanged; note the argument order, with the candidate name
        /// first and the folder path second.
        /// </summary>
        internal int GetSameFolderNameCount(string newSubFolderText, string folderPath)
        {
            return (Model as TextBlockRepositoryModel).GetSameFolderNameCount(newSubFolderText, folderPath);
        }
    }
}
