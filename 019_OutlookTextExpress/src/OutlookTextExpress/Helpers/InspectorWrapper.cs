using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;
using OfficeTextExpress.Common.DataModel.TextProvider;
using OfficeTextExpress.Common.Helpers;
using OfficeTextExpress.Common.TextProvider;
using OfficeTextExpress.Common.Tools;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Outlook.Application;
using EvviMex.OfficeTools.Outlook;

namespace OutlookTextExpress.Helpers
{
    /// <summary>
    /// Receives the Inspector whose wrapper closed, so the listener can find and drop that wrapper.
    /// </summary>
    internal delegate void InspectorWrapperClosedEventHandler(Inspector id);
}
