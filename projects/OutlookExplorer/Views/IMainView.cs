using OfficeTextExpress.Common.MVP;
using OutlookExplorer.CustomEventArgs;

namespace OutlookExplorer.Views
{
    /// <summary>
    /// Main pane of the explorer: tree, viewer and tabs, with the status line.
    /// </summary>
    public interface IMainView : IViewBase
    {
        void ShowStatusInfo(ShowStatusInfoEventArgs e);
    }
}
