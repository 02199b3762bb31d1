using System.Collections.Generic;
using EvviMex;
using EvviMex.Log;
using Microsoft.Office.Interop.Outlook;
using OfficeTextExpress.Common.Helpers;
using OfficeTextExpress.Common.Tools;
using OutlookExplorer.Helpers;
using OutlookTextExpress.Helpers;

namespace OutlookTextExpress
{
    /// <summary>
    /// The add-in: on start-up it hands Outlook to the helpers, reads the settings, checks the
    /// licence and counts the text blocks; then each new mail window gets a MailItemWrapper, which
    /// adds the text block pane when the mail opens.
    /// </summary>
    public partial class ThisAddIn
    {
        /// <summary>
        /// Kept in a field, so the NewInspector handler stays hooked.
        /// </summary>
        private Inspectors _inspectors;

        private readonly Dictionary<Inspector, MailItemWrapper> _wrappers = new Dictionary<Inspector, MailItemWrapper>();

        /// <summary>
        /// The wrapper of a mail window; null for another window.
        /// </summary>
        internal MailItemWrapper GetWrapper(Inspector inspector)
        {
            MailItemWrapper wrapper;
            return inspector != null && _wrappers.TryGetValue(inspector, out wrapper) ? wrapper : null;
        }

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            ApplicationHelper.myApp = this.Application;
            MainHelper.myApp = this.Application;
            MyGlobals.Instance.OutlookApp = this.Application;
            DVLogger.Instance.ReadSettingsFromRegistry(RegistryHelper.RegistryPath);
            ReadSettings();
            LicenceHelper.DoLZCheck();
            new TreeHelper().GetAllTextBlocksCount();

            _inspectors = this.Application.Inspectors;
            ((InspectorsEvents_Event)_inspectors).NewInspector += Inspectors_NewInspector;
        }

        /// <summary>
        /// Reads the settings the helpers keep: the INI of the app settings (on first use), the
        /// number of favourites and the repository paths.
        /// </summary>
        internal static void ReadSettings()
        {
            _ = IniHelper.Instance;
            ApplicationHelper.MaxFavoriten = DVRegistry.ReadIntValue(RegistryHelper.RegistryPath, "MaxFavoriten", RibbonConst.ciMaxFavoriten);
            RegistryHelper.Instance.ReadRepositoryPaths();
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            ((InspectorsEvents_Event)_inspectors).NewInspector -= Inspectors_NewInspector;
            _wrappers.Clear();
        }

        private void Inspectors_NewInspector(Inspector inspector)
        {
            if (inspector.CurrentItem is MailItem)
            {
                MailItemWrapper wrapper = new MailItemWrapper(inspector);
                wrapper.Closed += Wrapper_Closed;
                _wrappers[inspector] = wrapper;
            }
        }

        private void Wrapper_Closed(Inspector inspector)
        {
            _wrappers.Remove(inspector);
        }

        /// <summary>
        /// The ribbon of the mail window, from Ribbon.xml.
        /// </summary>
        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon();
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
