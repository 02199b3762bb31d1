using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace LeavePlanner
{
    /// <summary>
    /// The add-in: on start-up it reads the settings and sets the ribbon's language, then follows
    /// the workbooks. While a LeavePlanner workbook is active it has a MainHelper and the
    /// LeavePlanner tab is shown; on deactivate or close both go again.
    /// </summary>
    public partial class ThisAddIn
    {
        /// <summary>
        /// The helper of the active LeavePlanner workbook; null while no such workbook is active.
        /// </summary>
        private MainHelper _mainHelper;

        /// <summary>
        /// Workbooks that have had their first start (MainStart) in this session; a reactivated
        /// one only gets SecondStart.
        /// </summary>
        private readonly HashSet<Excel.Workbook> _startedWorkbooks = new HashSet<Excel.Workbook>();

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            // The first access to MyGlobals reads the settings (copying the shipped defaults on
            // first start) and sets up the log.
            MyGlobals.Instance.MyApp = this.Application;
            Globals.Ribbons.Ribbon1.SetLanguage(MyGlobals.Instance.AutoLanguage ? string.Empty : MyGlobals.Instance.UILanguage);
            Globals.Ribbons.Ribbon1.mnuDebugTools.Visible = MyGlobals.Instance.DebugMode;

            this.Application.WorkbookOpen += Application_WorkbookOpen;
            this.Application.WorkbookActivate += Application_WorkbookActivate;
            this.Application.WorkbookDeactivate += Application_WorkbookDeactivate;
            this.Application.WorkbookBeforeClose += Application_WorkbookBeforeClose;
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            if (_mainHelper != null)
            {
                StopWorkbook(_mainHelper.WB);
            }
        }

        private void Application_WorkbookOpen(Excel.Workbook Wb)
        {
            StartWorkbook(Wb);
        }

        private void Application_WorkbookActivate(Excel.Workbook Wb)
        {
            StartWorkbook(Wb);
        }

        private void Application_WorkbookDeactivate(Excel.Workbook Wb)
        {
            StopWorkbook(Wb);
        }

        private void Application_WorkbookBeforeClose(Excel.Workbook Wb, ref bool Cancel)
        {
            StopWorkbook(Wb);
            _startedWorkbooks.Remove(Wb);
        }

        /// <summary>
        /// Gives a LeavePlanner workbook its helper: the first time MainStart, later SecondStart;
        /// then its events and the tab. The helper is kept before the start, because the start
        /// activates the workbook and so comes back here.
        /// </summary>
        private void StartWorkbook(Excel.Workbook wb)
        {
            if (_mainHelper != null && _mainHelper.WB == wb)
            {
                // Back on the current planner (a 365 overview took its events and the tab away).
                _mainHelper.AddWorkbookEvents(true);
                Globals.Ribbons.Ribbon1.ShowHideRibbon(true, _mainHelper);
                return;
            }
            if (!MyGlobals.Instance.IsLeavePlannerWorkbook(wb))
            {
                return;
            }
            if (_mainHelper != null)
            {
                StopWorkbook(_mainHelper.WB);
            }
            _mainHelper = new MainHelper(wb);
            if (_startedWorkbooks.Add(wb))
            {
                _mainHelper.MainStart();
            }
            else
            {
                _mainHelper.SecondStart();
            }
            _mainHelper.AddWorkbookEvents(true);
            Globals.Ribbons.Ribbon1.ShowHideRibbon(true, _mainHelper);
        }

        /// <summary>
        /// Hides the tab and lets the helper go, if it belongs to the workbook.
        /// </summary>
        private void StopWorkbook(Excel.Workbook wb)
        {
            if (_mainHelper == null || _mainHelper.WB != wb)
            {
                return;
            }
            _mainHelper.AddWorkbookEvents(false);
            Globals.Ribbons.Ribbon1.ShowHideRibbon(false, null);
            _mainHelper.Dispose();
            _mainHelper = null;
        }

        /// <summary>
        /// The ribbons of the add-in, made when the runtime asks for them.
        /// </summary>
        protected override Microsoft.Office.Tools.Ribbon.IRibbonExtension[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.IRibbonExtension[] { new Ribbon1() };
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
