using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;
using OfficeTextExpress.Common.Helpers;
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

    /// <summary>
    /// Follows one inspector window: derived classes hook the window's item in Initialize and let
    /// it go in Close; Closed is raised when the window has closed.
    /// </summary>
    internal abstract class InspectorWrapper
    {
        protected InspectorWrapper(Inspector inspector)
        {
            Inspector = inspector;
            ((InspectorEvents_10_Event)Inspector).Close += Inspector_Close;
            Initialize();
        }

        public event InspectorWrapperClosedEventHandler Closed;

        public Inspector Inspector { get; private set; }

        /// <summary>
        /// Runs in the constructor, once Inspector is set.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Runs when the window closes, before Closed is raised.
        /// </summary>
        protected virtual void Close()
        {
        }

        private void Inspector_Close()
        {
            Close();
            ((InspectorEvents_10_Event)Inspector).Close -= Inspector_Close;
            Closed?.Invoke(Inspector);
            Inspector = null;
        }
    }
}
