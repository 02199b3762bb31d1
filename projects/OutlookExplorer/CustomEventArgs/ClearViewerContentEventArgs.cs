/*
 * Wraps a single flag telling a receiver whether the viewer content should be cleared; the flag
 * stays settable.
 */
namespace OutlookExplorer.CustomEventArgs
{
    #region ClearViewerContentEventArgs
    public class ClearViewerContentEventArgs
    {
        public ClearViewerContentEventArgs(bool clearViewerContent)
        {
            this.ClearViewerContent = clearViewerContent;
        }

        public bool ClearViewerContent { get; set; }
    }
    #endregion
}
