/*
 * Tracks the mail item shown in one Outlook inspector window and can give that window its own
 * custom task pane. Initialize hooks the item's Open and Write events. Item_Open adds the pane
 * only when the item's search-key property is empty and the licence check passes. The pane's width
 * is read from the registry when the pane is created and written back whenever the pane is hidden.
 * Close unhooks the events and removes the pane.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools;
using OutlookExplorer.Helpers;
using OutlookTextExpress.Views;

namespace OutlookTextExpress.Helpers
{
  internal class MailItemWrapper : InspectorWrapper
  {
    #region constructors
    public MailItemWrapper (Inspector inspector) : base (inspector)
    {
    }

    #endregion

    #region private-member-vars

    /// <summary>
    /// Null until Item_Open adds a pane, and stays null when Item_Open returns early, which is why
    /// Close tests it.
    /// </summary>
    private CustomTaskPane _taskPane;
    #endregion

    public MailItem Item { get; private set; }
    public CustomTaskPane MyCustomTaskPane => _taskPane;

    /// <summary>
    /// Takes the window's mail and follows its Open and Write.
    /// </summary>
    protected override void Initialize ()
    {
      Item = (MailItem)Inspector.CurrentItem;
      ((ItemEvents_10_Event)Item).Open += Item_Open;
      ((ItemEvents_10_Event)Item).Write += Item_Write;
    }

    /// <summary>
    /// Lets the mail go and removes the window's task pane.
    /// </summary>
    protected override void Close ()
    {
      ((ItemEvents_10_Event)Item).Open -= Item_Open;
      ((ItemEvents_10_Event)Item).Write -= Item_Write;
      if (_taskPane != null)
        Globals.ThisAddIn.CustomTaskPanes.Remove (_taskPane);
      _taskPane = null;
      Item = null;
    }

    private void Item_Write (ref bool Cancel)
    {
    }

    public void Item_Open (ref bool Cancel)
    {
      // Only if item is new!

      const string PR_SEARCH_KEY = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";

      // Any non-empty search key, or an invalid licence, skips pane creation entirely, so this
      // window gets no pane.
      if ((string)Item.PropertyAccessor.GetProperty(PR_SEARCH_KEY) != "" 
          || !LicenceHelper.IsLicenceValid)
        return;

      var view = new TaskPaneControl ();
      _taskPane = Globals.ThisAddIn.CustomTaskPanes.Add (view, Properties.Resources.hdrExplorer, Inspector);
      // 340 is the fallback width passed for when no width has been stored yet.
      _taskPane.Width = EvviMex.DVRegistry.ReadIntValue ("HKCU\\Software\\EvviMex\\OutlookTextExpress", "TaskPaneWidth", 340);

      _taskPane.Visible = SettingsHelper.ShowTaskPane ();

      // Attached only after Visible is set, so setting the initial visibility does not trigger a
      // width save.
      _taskPane.VisibleChanged += TaskPane_VisibleChanged;
    }

    private void TaskPane_VisibleChanged (object sender, System.EventArgs e)
    {
      int taskPaneWidth = 0;

      // Only hiding stores the width, so the next pane created in Item_Open opens at the last size
      // the user left.
      if (!_taskPane.Visible)
      {
        taskPaneWidth = _taskPane.Width;
        OfficeTextExpress.Common.Helpers.RegistryHelper.Instance.WriteIntValue (
                 "HKCU",
                 "\\Software\\EvviMex\\OutlookTextExpress",
                 "TaskPaneWidth", taskPaneWidth);
      }

    }
  }
}
