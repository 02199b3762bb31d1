/*
 * Code-behind for the add-in's Excel workbook ribbon. Click events from the designer-built
 * controls reach a handful of dispatchers: DoActionF, DoActionDevelop, DoActionAbsence and
 * DoIXTERENAction. Each switches on the control Id and hands the work to the shared MainHelper, or
 * to LegendHelper, TemplateCreator or the IXTEREN helper. Two fields carry state between calls:
 * the ribbon UI captured in the Load event, and the MainHelper supplied by ShowHideRibbon. Most
 * handlers dereference that helper, so ShowHideRibbon must have given a helper before the tab is
 * used. The class also switches the UI language, turns file logging on and off through registry
 * values, and opens new planner workbooks from .xltx templates.
 */
#pragma warning disable 1591

using System;

namespace LeavePlanner {
    
    
    public partial class Ribbon1 : Microsoft.Office.Tools.Ribbon.RibbonBase {
        
        /// <summary>
        /// Set only by Ribbon1_Load; UpdateRibbon and cmdTest_Click need the Load event to have run
        /// before they are called.
        /// </summary>
        private Microsoft.Office.Core.IRibbonUI myRibbonUI;
        /// <summary>
        /// The helper for the active planner workbook, replaced on every ShowHideRibbon call and
        /// possibly null; nearly every action handler below dereferences it without a check.
        /// </summary>
        private LeavePlanner.MainHelper _mainHelper;

        /// <summary>
        /// The base class receives the ribbon factory from Globals before any control is built;
        /// InitializeComponent must run before CreateActionButtons because the latter adds buttons
        /// into grpAbsence, which InitializeComponent creates.
        /// </summary>
        public Ribbon1()
            : base(Globals.Factory.GetRibbonFactory()) {
            InitializeComponent();
            // Fills the absence group with a default set of colour buttons at construction time;
            // the real workbook's actions replace them later through UpdateActionButtons.
            CreateActionButtons();
        }

        /// <summary>
        /// Keeps the IRibbonUI handed over at load time so later code can invalidate the ribbon or
        /// activate a tab by Id.
        /// </summary>
        private void Ribbon1_Load(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e) {
            this.myRibbonUI = e.RibbonUI;
        }

        /// <summary>
        /// Builds the initial absence buttons from LegendHelper's default actions and wires each
        /// one to DoActionAbsence, which later reads the action number back out of the button's Id.
        /// </summary>
        public void CreateActionButtons() {
            var myRibbonFactory = new LPRibbonFactory();
            var legendHelper = new LegendHelper();

            // The values 36 and 16 are passed through unchanged to the helper and the factory;
            // their meaning lives in those classes.
            var myActions = legendHelper.GetDefaultActions(36);
            myRibbonFactory.CreateColorButtons(grpAbsence, myActions, 16, this.DoActionAbsence);
        }
        
        /// <summary>
        /// Re-applies the current workbook's action list and icon size to the existing grpAbsence
        /// buttons; requires _mainHelper to be set.
        /// </summary>
        private void UpdateActionButtons() {
            var myRibbonFactory = new LPRibbonFactory();
            myRibbonFactory.UpdateColorButtons(grpAbsence, _mainHelper.MyActions, _mainHelper.IconSize);
        }

        /// <summary>
        /// Handles every absence colour button and the large clear button. After logging, it does
        /// nothing unless the calendar sheet is the active sheet.
        /// </summary>
        private void DoActionAbsence(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            MyGlobals.Instance.MyLogger.WriteInfo("AbsenceAction: " + e.Control.Id);

            if (!_mainHelper.CheckIsKalenderSheetActive()) {
                return;
            }

            // The action number is taken from the digits at the right end of the control Id, so
            // the Id naming of the generated buttons is what binds a button to its action.
            int actionId = EvviMex.DVConvert.ToInt(EvviMex.StringTools.GetNumbersFromRight(e.Control.Id));
            // A number of 0 means "clear": the selected cells get the standard format back, but
            // only when the calendar is not read-only.
            if (actionId == 0) {
                if (_mainHelper.CheckIsKalenderReadOnly()) {
                    return;
                }
                _mainHelper.SetStandardFormatForCells(null, true, false, false);
            }
            else {
                // Ids carry 1-based numbers while SetAction takes a 0-based index; for an Id
                // ending in 3, actionId is 3 and SetAction(2) is called.
                _mainHelper.SetAction(actionId - 1);
            }
        }

        /// <summary>
        /// Dispatcher for the developer tools, logging and repair commands. Unlike DoAction it has
        /// no try/catch, so an exception thrown by a helper is not caught here.
        /// </summary>
        private void DoActionDevelop(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            MyGlobals.Instance.MyLogger.WriteInfo("DevelopAction: " + e.Control.Id);
            switch (e.Control.Id) {
                case "cmdCreateNewTemplate":
                    var myCreator = new TemplateCreator(MyGlobals.Instance.MyApp);
                    myCreator.CreateTemplateMain();
                    break;
                case "cmdCleanWorkbookForProduction":
                    _mainHelper.CleanWorkbookForProduction();
                    break;
                // Rebuilding the default styles runs only between unprotecting the admin and
                // calendar sheets and protecting them again, so the style changes are made while
                // both sheets are open for editing.
                case "cmdRepairStyles":
                    _mainHelper.UnprotectSheet(_mainHelper.EWSAdmin.WS);
                    _mainHelper.UnprotectSheet(_mainHelper.EWSKalender.WS);                    
                    var creator = new TemplateCreator(MyGlobals.Instance.MyApp);
                    creator.PrepareDefaultStyles(_mainHelper.WB, _mainHelper.MyTemplateType);
                    // Protection is restored in the order calendar, then admin; an exception in
                    // PrepareDefaultStyles would leave both sheets unprotected, because nothing
                    // here catches it.
                    _mainHelper.Protect_CalendarSheet();
                    _mainHelper.Protect_AdminSheet();
                    break;
                case "cmdProtectSheet":
                    _mainHelper.ProtectSheet();
                    break;
                case "cmdUnprotectSheet":
                    _mainHelper.UnprotectSheet();
                    break;
                case "cmdShowHideAdminSheet":
                    _mainHelper.ShowHideAdminSheet();
                    break;
                case "cmdAddTestEmployees":
                	var testHelper = new TestHelper(_mainHelper);
                    testHelper.AddTestUsersMain();
                    break;
                case "cmdSetCalendarDate":
                    var myForm = new LeavePlanner.Forms.frmChangeCalendarDate(_mainHelper);
                    myForm.ShowDialog();
                    break;
                case "cmdOpenSettingsFolder":
                    EvviMex.WinTools.OpenWindowsExplorer(MyGlobals.Instance.MySettings.LocalPath);
                    break;
                    				
				// The two "on" commands differ only in the level written to the registry:
				// LoggingOnOff defaults to Info, and cmdLoggingOnDebug passes Debug.
				case "cmdLoggingOn":
                    LoggingOnOff(true);
                    break;
                case "cmdLoggingOnDebug":
                    LoggingOnOff(true, EvviMex.Log.LogEntryType.Debug);
                    break;
                case "cmdLoggingOff":
                    LoggingOnOff(false);
                    break;
                case "cmdOpenLogfile":
                    // The log path is fixed under %appdata% and resolved here rather than read
                    // from the logger. The file is opened only when FileExists reports it present.
                    string myLogFile = EvviMex.DVFile.ResolveEnvironVarAndSpecialFolders(@"%appdata%\EvviMex\LeavePlanner\Log.log");
                    if( EvviMex.DVFile.FileExists(myLogFile, true) == true) {
                        EvviMex.WinTools.OpenFileInExternalEditor(myLogFile);
                    }
                    break;

                case "cmdOpenLogfilePath":
                    string myLogFile3 = EvviMex.DVFile.ResolveEnvironVarAndSpecialFolders(@"%appdata%\EvviMex\LeavePlanner\Log.log");
                    // Unlike cmdOpenLogfile, this case selects the path in Explorer without first
                    // checking that the file exists.
                    EvviMex.WinTools.SelectFileInExplorer(myLogFile3);
                    break;

                case "cmdDeleteLogfile":
                    DeleteLogfile();
                    break;
                                        
                case "cmdChangeCalendarDesign":
                    _mainHelper.ChangeCalenderDesign();
                    break;

                // Any Id without a case here gets an error box naming the Id, which shows up a
                // designer button that is wired to this handler but has no case.
                default:
                    System.Windows.Forms.MessageBox.Show("Für den Button " + e.Control.Id + " wurde noch kein Befehl definiert.", "Fehler",
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
            }
        }

        /// <summary>
        /// Shared Click handler for most designer controls; it forwards only the control Id, so
        /// DoAction can be reused for any Id string.
        /// </summary>
        private void DoActionF(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            DoAction(e.Control.Id);
        }

        /// <summary>
        /// Main command switch. Many cases list two or more Ids because the same command is
        /// reachable from a menu item and from a split-button or duplicate entry. Ids ending in
        /// "__btn" are the main part of a split button, or a group's dialog launcher.
        /// </summary>
        private void DoAction(string id) {
            try {
                MyGlobals.Instance.MyLogger.WriteInfo("Action: " + id);

                switch (id) {
                    case "cmdFixHeaderRowsOnOff":
                        _mainHelper.FixHeaderRowsOnOff(0);
                        break;
                        
                    case "cmdShowHideEmpColumns":
                    case "cmdShowHideEmpColumns2":
                        _mainHelper.ShowHideEmpColumnsDialog();
                        break;

                    case "cmdShowHideStatColumns":
                        _mainHelper.ShowHideStatColumnsDialog();
                        break;

                    case "cmdRepairBorder":
                        _mainHelper.RepairBorder();
                        break;

                    case "cmdSetSundayBorder":
                        _mainHelper.SetBorderSunday();
                        break;

                    case "cmdSetMondayBorder":
                        _mainHelper.SetBorderMonday();
                        break;

                    // Both PDF buttons export through the calendar sheet wrapper with the same
                    // argument, whichever menu they come from.
                    case "cmdSaveAsPDF":
                    case "cmdSaveAsPDF2":
                        _mainHelper.EWSKalender.SaveAsPDF(true);
                        break;

                    case "cmdHideSaSo2":
                    case "cmdHideSaSo":
                        _mainHelper.ShowHideSaSoDialog();
                        break;
                        
                    case "cmdShowAllDays":
                        _mainHelper.SetFilterView();
                        break;

                    case "cmdEditComment2":
                    case "cmdEditComment":
                    // Clicking the main part of the comment split button edits the comment, the
                    // same as the menu item cmdEditComment.
                    case "spbEditComment__btn":
                        _mainHelper.EditComment();
                        break;
                            
                    case "cmdShowHideAllComments":
                    case "cmdShowHideAllComments2":
                        _mainHelper.ShowHideAllComments();
                        break;

                    case "cmdDeleteComment":
                    case "cmdDeleteComment2":
                        _mainHelper.DeleteComment();
                        break;

                    case "cmdAdjustAllComments2":
                    case "cmdAdjustAllComments":
                        _mainHelper.AdjustAllComments();
                        break;

                    case "cmdViewNormal":
                    case "cmdViewNormal2":
                        _mainHelper.ChangeViewNormal();
                        break;

                    case "cmdViewPagebreak":
                    case "cmdViewPagebreak2":
                        _mainHelper.ChangeViewPagebreak();
                        break;

                    case "cmdViewPrint":
                    case "cmdViewPrint2":
                        _mainHelper.ChangeViewPrint();
                        break;

                    case "cmdGotoToday":
                    	_mainHelper.GotoToday(0,0);
                        break;

                    case "spbUpdateStatistic__btn":
                        _mainHelper.UpdateStatistic();
                        break;
                            
                    case "cmdUpdateStatisticYear":
                        // The -1 arguments go unchanged to UpdateAbwesenheiten for the whole-year
                        // statistic; the bounds they stand for are set inside that method.
                        _mainHelper.UpdateAbwesenheiten(-1, -1, false);
                        break;

                    case "cmdUpdateStatisticSpecial":
                        _mainHelper.UpdateStatisticSpecial();
                        break;

                    case "cmdUpdateStatisticStartToNow":
                        _mainHelper.UpdateStatisticStartToNow();
                        break;

                    case "cmdCreateSerieAbsence":
                        // One method serves both entries: true writes the weekly series absence,
                        // false deletes it.
                        _mainHelper.CreateSerieAbsence(true);
                        break;

                    case "cmdDeleteSerieAbsence":
                        _mainHelper.CreateSerieAbsence(false);
                        break;

                    case "cmdPrepareForPrint":
                    case "spbOptimizeForPrint__btn":
                        _mainHelper.ShowPrepareForPrintDialog();
                        break;

                    case "cmdApplyAutoFilterSettings":
                        _mainHelper.ApplyAutoFilter(true);
                        break;

                    case "cmdClearAutoFilter":
                    case "sbnClearAutoFilter__btn":
                        _mainHelper.ClearAutoFilter();
                        break;

                    case "cmdAutoFilterOnOff":
                        _mainHelper.AutoFilterOnOff();
                        break;

                    case "sbnSaveAutoFilterSettings__btn":
                        _mainHelper.SaveAutoFilterSettings();
                        break;

                    case "cmdDeleteAutoFilterSettings":
                        _mainHelper.DeleteAutoFilterSettings();
                        break;

                    case "cmdAddUser":
                    case "cmdAddUser2":
                        _mainHelper.AddUserMain();
                        break;

                    case "cmdDeleteUser":
                    case "cmdDeleteUser2":
                        _mainHelper.DeleteUserMain();
                        break;

                    case "cmdShowSortDialog":
                        _mainHelper.SortEmployees();
                        break;

                    case "cmdLoginAsAdmin":
                        _mainHelper.LoginAsAdmin();
                        break;

                    case "cmdChangePassword":
                        _mainHelper.ChangePassword();
                        break;

                    case "cmdShowLogin":
                        _mainHelper.ShowLogin();
                        break;

                    // The Administration dialog launcher and the Options item open the same
                    // dialog. Follow-up work runs only when ShowOptions returns true.
                    case "grpAdministration__btn":
                    case "cmdOptions":
                        if (_mainHelper.ShowOptions()) {
                            UpdateStatisticButton();
                            // The resource-planning split button's visibility is re-read from the
                            // current-user registry after the options close, and it stays hidden
                            // when the value is missing (default false).
                            spbCreateResourceRow.Visible = EvviMex.DVRegistry.ReadValue<bool>(@"HKCU\Software\EvviMex\LeavePlanner", "ShowResourceplanningInRibbon", false);
                        }
                        break;
                            
                    case "cmdShowAllAbsenceCells":
                        _mainHelper.Bereinigen(true);
                        break;
                    case "cmdRepairRangeNames":
                        _mainHelper.RepairCalendar();
                        break;
                    // An import can change the action list and the statistic setting, so the
                    // absence buttons and the statistic tooltip are both rebuilt afterwards.
                    case "cmdImport":
       						_mainHelper.DoImport();
                        UpdateActionButtons();
                        UpdateStatisticButton();
                        break;

                    case "cmdChangeAbsenzArten":
                        _mainHelper.ShowLegendDialog();
                        break;

                    case "cmdShowHideHolidayRow":
                        ShowHideHolidayRow();
                        break;

                    case "cmdShowHideKWRow":
                        ShowHideKWRow();
                        break;

                    case "cmdPrepareForNextYear":
                        _mainHelper.ShowPrepreForNewYearDialog();
                        break;

                    case "cmdHolidayAssistant":
                        ShowHolidayAssistant();
                        break;
                            
                    case "cmdChangeColumnWidths":
                        _mainHelper.SetDataColumnWidth();
                        break;
                            
                   	case "cmdPrepareForMailMerge":
                        _mainHelper.PrepareAsMailMergeSource();
                        break;
                            
                   
                    // All the new-file Ids map onto four template choices, planner type A or B
                    // with 12 or 24 actions; CreateNewFile builds the template file name from that
                    // pair.
                    case "cmdCreateNewPlannerA12":
                    case "cmdCreateNewPlanner_A12":
                    case "cmdCreateNewFile_A12":
                        CreateNewFile(TemplateType.Calendar_A, 12);
                        break;

                    case "cmdCreateNewPlannerA24":
                    case "cmdCreateNewPlanner_A24":
                    case "cmdCreateNewFile_A24":
                        CreateNewFile(TemplateType.Calendar_A, 24);
                        break;

                    case "cmdCreateNewPlannerB12":
                    case "cmdCreateNewPlanner_B12":
                    case "cmdCreateNewFile_B12":
                        CreateNewFile(TemplateType.Calendar_B, 12);
                        break;

                    case "cmdCreateNewPlannerB24":
                    case "cmdCreateNewPlanner_B24":
                    case "cmdCreateNewFile_B24":
                        CreateNewFile(TemplateType.Calendar_B, 24);
                        break;

                    case "cmdInsertLegend":
                    case "cmdInsertLegend1":
                    	var helper = new LegendHelper();
                        helper.InsertLegend(_mainHelper);
                        break;

	            	// The second argument is 1 for the "every month (12x)" item and 2 for the
	            	// "every second month (6x)" item, matching the designer labels.
	            	case "cmdInsertLegendMulti12":
                        new LegendHelper().CreateLegendMulti(_mainHelper, 1);
                        break;

	            	case "cmdInsertLegendMulti6":
                        new LegendHelper().CreateLegendMulti(_mainHelper, 2);
                        break;

                    case "cmdShowHideLegend":
                        var lh = new LegendHelper();
                        lh.ShowHideLegendRows(_mainHelper.EWSKalender, 0, true);
                        break;

                    case "cmdDeleteAllLegends1":
                    case "cmdDeleteAllLegends":
                    	// Deleting all legends is limited to calendar admins. The early break
                    	// skips the deletion, and DeleteAllLegends itself asks the user to
                    	// confirm.
                    	if (_mainHelper.CheckIsCalendarAdmin() == false) {
	                        break;
	                    }                    	
                    	new LegendHelper().DeleteAllLegends(_mainHelper.EWSKalender, askUser:true);
                        break;

                    case "cmdLegendSettings":
                        if (_mainHelper.CheckIsCalendarAdmin() == true) {
                            if (_mainHelper.ShowOptions("TabLegende")) {
                                UpdateStatisticButton();
                            }
                        }
                        break;

                    // The Absences group's dialog launcher opens the legend dialog for admins
                    // only; the colour buttons are rebuilt only when the dialog reports a change.
                    case "grpAbsence__btn":
                        if (_mainHelper.CheckIsCalendarAdmin() == true) {
                            if(_mainHelper.ShowLegendDialog()) {
                                UpdateActionButtons();
                            }
                        }
                        break;

                    // For the selected-user overview, CheckActionAllowed is checked first. A false
                    // result returns from DoAction at once, still inside the try block.
                    case "spbCreateCalendar365__btn":
                    case "cmdMakeCalendar365ForSelectedUser": 
                        if (_mainHelper.CheckActionAllowed() == false) {
                            return;
                        }
                        if(_mainHelper.CreateCalendar365(false)) {
                            // After a successful overview build, workbook events are attached with
                            // false, and the planner tab is hidden with ShowHideRibbon(false,
                            // ...), which also replaces _mainHelper with the current helper.
                            _mainHelper.AddWorkbookEvents(false);
                            this.ShowHideRibbon(false, _mainHelper);
                        }
                        break;

                    case "cmdMakeCalendar365ForVisibleUsers":
                        if(_mainHelper.CreateCalendar365(true)) {
                            _mainHelper.AddWorkbookEvents(false);
                            this.ShowHideRibbon(false, _mainHelper);
                        } else {
                            // When the all-users overview is not created, the active workbook is
                            // activated again explicitly.
                            var wb1 = MyGlobals.Instance.MyApp.ActiveWorkbook as Microsoft.Office.Interop.Excel._Workbook;
                            wb1.Activate();
                        }
                        break;

                    case "cmdCreateResourceRow2": 
                    case "cmdCreateResourceRow":
                    case "spbCreateResourceRow__btn":
                        _mainHelper.CreateUpdateResourceRow();
                        break;

                    case "cmdPrepareCalendarForResourceplanning":
                    case "cmdPrepareCalendarForResourceplanning2":
                        _mainHelper.PrepareCalendarForResourceplanning();
                        break;

                    case "cmdDeleteResourceplanningRows2": 
                    case "cmdDeleteResourceplanningRows":
                        _mainHelper.DeleteResourceplanningRows(false);
                        break;

                    case "cmdCleanResourceplanningRows":
                    case "cmdCleanResourceplanningRows2":
                        _mainHelper.DeleteResourceplanningRows(true);
                        break;

                    case "cmdDeleteFormulaSaSoF":
                    case "cmdDeleteFormulaSaSoF2":
                        _mainHelper.DeleteValueOnSaSoF();
                        break;

                    case "cmdAddResourceplanningRows":
                    case "cmdAddResourceplanningRows2":
                        _mainHelper.AddResourceplanningRow();
                        break;

                    case "cmdShowHideResourceFormulaRows":
                    case "cmdShowHideResourceFormulaRows2":
                        _mainHelper.ShowHideResourceFormulaRows(null, true);
                        break;

                    case "cmdShowLZ2":
                    case "cmdShowLZ":
                        _mainHelper.CheckLizenz(true);
                        break;

                    case "cmdLanguageAuto":
                        this.SetLanguage(string.Empty);
                        break;
                    
                    case "cmdGerman":
                        this.SetLanguage("de");
                        break;

                    case "cmdEnglish":
                        this.SetLanguage("en");
                        break;

                    case "cmdHelp":
                    case "cmdHelp2":
                        _mainHelper.ShowHelpFile();
                        break;
                    
                    case "cmdAboutPlannerFile":
                        _mainHelper.ShowFileVersionInfo();
                        break;
                        
                    case "cmdAboutExcel":
                        Globals.ThisAddIn.Application.CommandBars.ExecuteMso("About");
                        break;

                    case "cmdHomepage":
                        _mainHelper.ShowHomepage();
                        break;

                    case "cmdUpdateSoftware":
                        EvviMex.WinTools.ShowClickOnceUpdateDlg(System.Reflection.Assembly.GetExecutingAssembly());
                        break;

                    // The Info and LeavePlaner dialog launchers and the About item share this
                    // case. The About dialog's result also decides debug mode: Yes turns it on and
                    // any other result turns it off.
                    case "grpInfo__btn":
                    case "grpDebug__btn":
                    case "cmdAboutSoftware":
                        string aboutExtraText = string.Empty;
                        bool origDebugValue = MyGlobals.Instance.DebugMode;
                        if (EvviMex.WinTools.ShowAboutDlg(System.Reflection.Assembly.GetExecutingAssembly(), null, false, aboutExtraText) == System.Windows.Forms.DialogResult.Yes)                        {
                            MyGlobals.Instance.DebugMode = true;
                        } else {
                            MyGlobals.Instance.DebugMode = false;
                        }
                        // The developer tools menu follows the debug flag, so it appears only
                        // after the About dialog has been closed with Yes.
                        this.mnuDebugTools.Visible = MyGlobals.Instance.DebugMode;

                        // Settings are saved only when the debug flag actually changed, so
                        // repeated About visits with the same answer write nothing.
                        if (origDebugValue != MyGlobals.Instance.DebugMode) {
                            MyGlobals.Instance.MySettings.Save();
                        }

                        break;

                    default:
                       System.Windows.Forms.MessageBox.Show("Für den Button " + id + " wurde noch kein Befehl definiert.", "Fehler",
                                       System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        break;
                }
             }
             catch (Exception e) {
                // Any exception from a command is shown to the user and its message logged, so one
                // failing action does not escape the ribbon event.
                EvviMex.WinTools.DisplayErrorMsg(e);
                MyGlobals.Instance.MyLogger.WriteError(e.Message);
            }
        }
        
        /// <summary>
        /// Forces Office to re-query every control's callbacks; myRibbonUI is null until
        /// Ribbon1_Load has run.
        /// </summary>
        public void UpdateRibbon() {
        	// Diese Methode aktualisiert die Ribbongestaltung, wenn eine Mitarbeiterhinzupfür oder löschfunktion mit dem Ribbon aufgerufen wird.
        	myRibbonUI.Invalidate();
        }
        
        /// <summary>
        /// Picks one of two resource tooltips for the statistics split button, depending on whether
        /// the admin settings auto-update the statistic up to today.
        /// </summary>
        public void UpdateStatisticButton() {
            if (_mainHelper.MyAdminSettings.AutoUpdateStatisticUntilNow) {
                spbUpdateStatistic.ScreenTip = Properties.Resources.spbUpdateStatistic_Tip2;
            } else {
                spbUpdateStatistic.ScreenTip = Properties.Resources.spbUpdateStatistic_Tip1;
            }
        }

        /// <summary>
        /// Shows the IXTEREN group and the IXTEREN tools menu only for IXTEREN templates, then puts
        /// the last SAP export into the export button's tips.
        /// </summary>
        private void UpdateIXTERENButtons() {
            // Aktualisiert IXTEREN-Button in Abhängig vom letztenm erolgten Export
            grpIXTEREN.Visible = _mainHelper.IsIXTERENTemplate;
            mnuToolsIXTEREN.Visible = grpIXTEREN.Visible;

            if (grpIXTEREN.Visible == false) {
                return;
            }

            // Cell L16 of the admin sheet holds the time of the last successful export; L18 and
            // L19 hold the start and end of the period that was exported.
            DateTime myDate = _mainHelper.EWSAdmin.GetCellValue<DateTime>("L16");

            // Only dates after 1 January 2020 count as a real export; any earlier value gives the
            // "no export yet" tip and a one-space SuperTip.
            if (myDate > new DateTime(2020, 1, 1)) {
                DateTime myStart = _mainHelper.EWSAdmin.GetCellValue<DateTime>("L18");
                DateTime myEnd = _mainHelper.EWSAdmin.GetCellValue<DateTime>("L19");
                this.spbSAPExport.ScreenTip = "Letzer erfolgreicher Export: " + myDate.ToShortDateString() + "  " +  myDate.ToShortTimeString();
                this.spbSAPExport.SuperTip = "Export Zeitraum: " + myStart.ToShortDateString() + " - " +  myEnd.ToShortDateString(); 
            } else {
                this.spbSAPExport.ScreenTip = "Noch kein Export ausgeführt";
                this.spbSAPExport.SuperTip = " ";
            }
        }
        
        /// <summary>
        /// Entry point for the rest of the add-in. It stores the helper first, even when it is
        /// null, and then shows or hides the planner tab.
        /// </summary>
        public void ShowHideRibbon(bool show, LeavePlanner.MainHelper helper) {
            _mainHelper = helper;
            // The tab is reached through Globals.Ribbons.Ribbon1 rather than through this
            // instance.
            Globals.Ribbons.Ribbon1.tabDVLeavePlanner.Visible = show;
            MyGlobals.Instance.MyLogger.WriteInfo(string.Format("ShowHideRibbon: {0}", show));

            // The button contents are refreshed only when showing, and only with a non-null
            // helper; hiding leaves the controls as they were.
            if (show == true && (_mainHelper != null)) {
                this.UpdateActionButtons();
                this.UpdateStatisticButton();
                this.UpdateIXTERENButtons();
            }
        }

        /// <summary>
        /// The holiday assistant is limited to calendar admins and opens as a modal dialog bound to
        /// the current helper.
        /// </summary>
        private void ShowHolidayAssistant() {
            if (_mainHelper.CheckIsCalendarAdmin() == false) {
                return;
            }
            var myForm = new LeavePlanner.Forms.frmHoliday(_mainHelper, null);
            myForm.ShowDialog();
        }

        private void ShowHideKWRow() {
            // Reads the hidden state of the whole row holding the named range range_KW, and writes
            // back its inverse, so repeated clicks alternate between hidden and shown.
            bool isHidden = EvviMex.DVConvert.ToBoolean(_mainHelper.EWSKalender.GetRange("range_KW").EntireRow.Hidden);
            // Anzeige-Status der Zeile umdrehen
            _mainHelper.EWSKalender.GetRange("range_KW").EntireRow.Hidden = !isHidden;
        }

        private void ShowHideHolidayRow() {
            // Same toggle for the holiday row, using range_Feiertage, which is looked up with
            // GetRangeByName instead of GetRange.
            bool isHidden = EvviMex.DVConvert.ToBoolean(_mainHelper.EWSKalender.GetRangeByName("range_Feiertage").EntireRow.Hidden);
            // Anzeige-Status der Zeile umdrehen
            _mainHelper.EWSKalender.GetRangeByName("range_Feiertage").EntireRow.Hidden = !isHidden;
        }

        /// <summary>
        /// Gibt den gewünschten String an der gewünschten Sprache zurück
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public string GetMLText(string keyName, System.Globalization.CultureInfo ci = null) {
            // Resource lookup without a culture uses the thread's current UI culture; with ci it
            // uses that culture and its fallback chain. A missing key returns null.
            string myResult = string.Empty;

            if(ci == null) {
                myResult = Properties.Resources.ResourceManager.GetString(keyName);
            } else {
                myResult = Properties.Resources.ResourceManager.GetString(keyName, ci);
            }            
            // The guard keeps a null or empty result from reaching Replace; stored texts use
            // "<br>" for line breaks, for example "A<br>B" becomes "A", CRLF, "B".
            if(string.IsNullOrEmpty(myResult) == false) {
                myResult = myResult.Replace("<br>", "\r\n");
            }
            return myResult;
        }

        /// <summary>
        /// Sets the ribbon language. An empty string means automatic; only "de" and "en" are
        /// supported. The choice is stored in MyGlobals, resource labels are re-applied to both
        /// tabs and the Office menu, and a check mark is put on the matching language item.
        /// </summary>
        public void SetLanguage(string language, bool force = false) {
            string usedLang;

            // In automatic mode the language comes from the thread's UI culture, for example "fr"
            // from French Windows, which the next check turns into "en".
            if (language == string.Empty) {
                // Automatisch
                usedLang = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                if ((usedLang != "de") && (usedLang != "en")) {
                    // Sprache ist nicht bekannt (deutsch oder englisch), dann default auf english
                    usedLang = "en";
                }
            } else {
                usedLang = language;
            }

            // This also catches explicit unsupported codes: SetLanguage("it") ends up with
            // usedLang "en".
            if ((usedLang != "de") && (usedLang != "en")) {
                // Sprache ist nicht bekannt (deutsch oder englisch), dann default auf english
                usedLang = "en";
            }


            // The comparison uses the raw argument, not usedLang. With a stored "de" and an
            // automatic call (""), mustSave is true and the settings are written again.
            bool mustSave = MyGlobals.Instance.UILanguage != language;
            MyGlobals.Instance.AutoLanguage = language == string.Empty;
            MyGlobals.Instance.UILanguage = usedLang;
            if(mustSave) {
                MyGlobals.Instance.MySettings.Save();
            }
            
            // Labels are looked up in the culture that MyGlobals derives from the language just
            // stored, not in the thread culture that is changed at the end.
            var myHelper = new EvviMex.OfficeTools.Ribbon.RibbonHelper();
            myHelper.UpdateRibbonLabels(this.tabDVLeavePlanner, Properties.Resources.ResourceManager, MyGlobals.Instance.UICulture);
            myHelper.UpdateRibbonLabels(this.tabDevelop, Properties.Resources.ResourceManager, MyGlobals.Instance.UICulture);
            myHelper.UpdateOfficeMenu(this.OfficeMenu, Properties.Resources.ResourceManager, MyGlobals.Instance.UICulture);

            // All three check images are cleared first, so exactly one language item has a check
            // after this method.
            this.cmdLanguageAuto.Image = null;
            this.cmdGerman.Image = null;
            this.cmdEnglish.Image = null;

            // Automatic mode checks only the Auto item and returns here, so the thread culture
            // switch below does not run in that case.
            if (language == string.Empty) {
                this.cmdLanguageAuto.Image = new System.Drawing.Bitmap(Properties.Resources.Check_32x32);
                return;
            }

            switch ( usedLang) {
                case "de" : 
                    this.cmdGerman.Image = new System.Drawing.Bitmap(Properties.Resources.Check_32x32);
                    break;

                case "en" :
                    this.cmdEnglish.Image = new System.Drawing.Bitmap(Properties.Resources.Check_32x32);
                    break;
            }

            // The thread's UI culture is changed only when it differs from the chosen language, so
            // later resource lookups without a culture (GetMLText) follow the choice.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName != MyGlobals.Instance.UILanguage) {
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(MyGlobals.Instance.UILanguage);
            }
        }
        
        /// <summary>
        /// Opens a new workbook from a planner template found relative to the executable's folder,
        /// in a subfolder per UI language.
        /// </summary>
        public void CreateNewFile(LeavePlanner.TemplateType myType, int maxActions) {
            // Externer Programmpfad Suffix "\Templates"
            String myPathStr = EvviMex.DVFile.GetExePath();
            myPathStr = EvviMex.DVFile.PathAddBackslashEx(myPathStr) + @"Templates";
            myPathStr = EvviMex.DVFile.PathAddBackslashEx(myPathStr) + @MyGlobals.Instance.UILanguage;
            myPathStr = EvviMex.DVFile.PathAddBackslashEx(myPathStr);
            // The path is <exe>\Templates\<UILanguage>\<CalendarFilename>_<type><maxActions>.xltx;
            // type Calendar_A with 24 gives "..._Calendar_A24.xltx".
            string myFileNameStr = myPathStr + Properties.Resources.CalendarFilename + @"_" + myType.ToString() + maxActions.ToString() + ".xltx";
            // Workbooks.Add with a template path creates a new, unsaved workbook based on that
            // template; a missing file only shows an error box with the full path.
            if( EvviMex.DVFile.FileExistsEx(myFileNameStr) == true) {
                MyGlobals.Instance.MyApp.Application.Workbooks.Add(myFileNameStr);

            } else {
                System.Windows.Forms.MessageBox.Show("Templatefile not found!" + "\r\n" + myFileNameStr, "Error",
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Logging is configured through registry values under the LeavePlanner Log key, and the
        /// logger reloads them at the end. The method assumes MyLogger is an EvviMex FileLog.
        /// </summary>
        public void LoggingOnOff(bool on, EvviMex.Log.LogEntryType logLevel = EvviMex.Log.LogEntryType.Info) {
            EvviMex.Log.FileLog myLog = MyGlobals.Instance.MyLogger as EvviMex.Log.FileLog;
            if(on == true) {
                // Logfile ist aus, also einschalten und verwenden des Standard-Files
                if (string.IsNullOrEmpty(myLog.FileName)) {
                    // The default file name is written only when the logger currently has none; an
                    // already configured log file is kept.
                    EvviMex.DVRegistry.WriteValue<string>(@"HKCU\Software\EvviMex\LeavePlanner\Log", "Filename", @"%appdata%\EvviMex\LeavePlanner\Log.log");
                }
                // The level is written on every "on" call, so switching from Info to Debug needs
                // no "off" first.
                EvviMex.DVRegistry.WriteValue<string>(@"HKCU\Software\EvviMex\LeavePlanner\Log", "Level", logLevel.ToString());
                
                // Format, MaxFileSize and Append get defaults only when empty, so values already
                // in the registry are kept.
                if(string.IsNullOrEmpty(EvviMex.DVRegistry.ReadValue<string>(@"HKCU\Software\EvviMex\LeavePlanner\Log", "Format"))) {
			                      EvviMex.DVRegistry.WriteValue<int>(@"HKCU\Software\EvviMex\LeavePlanner\Log", "Format", 15);
                }
                if(string.IsNullOrEmpty(EvviMex.DVRegistry.ReadValue<string>(@"HKCU\Software\EvviMex\LeavePlanner\Log", "MaxFileSize"))) {
                    EvviMex.DVRegistry.WriteValue<int>(@"HKCU\Software\EvviMex\LeavePlanner\Log", "MaxFileSize", 1000);
                }
                
                if(string.IsNullOrEmpty(EvviMex.DVRegistry.ReadValue<string>(@"HKCU\Software\EvviMex\LeavePlanner\Log", "Append"))) {
                    EvviMex.DVRegistry.WriteValue<int>(@"HKCU\Software\EvviMex\LeavePlanner\Log", "Append", 1);
                }

                // The new registry values take effect only through this reload into the running
                // logger.
                myLog.ReadSettingsFromRegistry( @"HKCU\Software\EvviMex\LeavePlanner");
            } else {
                // Logfile ist an, also ausschalten
                if (string.IsNullOrEmpty(myLog.FileName) == false) {
                    // Turning off closes the file and clears the name both in memory and in the
                    // registry, so the logger reloads with no file; when no file name is set,
                    // nothing happens.
                    myLog.close();
                    myLog.FileName = string.Empty;
                    EvviMex.DVRegistry.WriteValue<string>(@"HKCU\Software\EvviMex\LeavePlanner\Log", "Filename", string.Empty);
                }
            }
        }	

        /// <summary>
        /// Deletes the same fixed %appdata% log path that the open commands use.
        /// </summary>
        private void DeleteLogfile() {
            string myLogFile = EvviMex.DVFile.ResolveEnvironVarAndSpecialFolders(@"%appdata%\EvviMex\LeavePlanner\Log.log");
            EvviMex.DVFile.DeleteFile(myLogFile, false);		
        }
        /// <summary>
        /// Activates the planner tab by its Id through the IRibbonUI captured at load time.
        /// </summary>
        private void cmdTest_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            this.myRibbonUI.ActivateTab("tabDVLeavePlanner");
        }
        
        /// <summary>
        /// Dispatcher for the IXTEREN group and tools menu. The settings launcher, the SAP export
        /// and the two Explorer commands run on any sheet. Every other Id runs only while the
        /// calendar sheet is active, and exceptions are shown and logged.
        /// </summary>
        private void DoIXTERENAction(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            try {
                switch (e.Control.Id) {
                    // The group's dialog launcher opens the IXTEREN settings; the whole ribbon is
                    // invalidated only when the dialog reports a change.
                    case "grpIXTEREN__btn":
                        if (_mainHelper.MyIXTERENHelper.ShowSettingsDialog()) {
                            this.UpdateRibbon();
                        }
                        break;

                    case "cmdSAPExportDialog":
                    case "spbSAPExport__btn":
                        // One helper call serves both export entries. The flag is true only for
                        // the dialog item, which lets the user choose the period, and the export
                        // tooltips are refreshed after a successful export.
                        if (_mainHelper.MyIXTERENHelper.SAPExportMain( e.Control.Id == "cmdSAPExportDialog")) {
                            UpdateIXTERENButtons();
                        }
                        break;

                    case "cmdSAPBLSShowExportFileInExplorer":
                        _mainHelper.MyIXTERENHelper.SAPBLSShowExportFileInExplorer();
                        break;
                    
                    case "cmdSAPBLSShowQFileInExplorer":
                        _mainHelper.MyIXTERENHelper.SAPBLSShowQFileInExplorer();
                        break;

                    default: 
                        // When the calendar sheet is not active, the nested switch is skipped and
                        // nothing else happens in this handler.
                        if (_mainHelper.CheckIsKalenderSheetActive()) {

                            switch (e.Control.Id) {
                                
                                // The number passed is the count of weeks shown; 0 is "this week"
                                // and 1 is "next week", as the designer labels say. The false flag
                                // means no start week is chosen.
                                case "spbWeek0__btn":
                                    _mainHelper.ShowOnlyWeek(0, false);
                                    break;

                                case "spbWeek1__btn":
                                    _mainHelper.ShowOnlyWeek(1, false);
                                    break;

                                case "spbWeek2__btn":
                                    _mainHelper.ShowOnlyWeek(2, false);
                                    break;
                                
                                case "spbWeek3__btn":
                                    _mainHelper.ShowOnlyWeek(3, false);
                                    break;

                                case "spbWeek4__btn":
                                    _mainHelper.ShowOnlyWeek(4, false);
                                    break;
                                
                                // Each split button's settings item stores separate PDF settings
                                // for its week count, 0 to 4.
                                case "cmdDefineWeekSettings0":
                                    _mainHelper.MyIXTERENHelper.ShowWeekPDFSettings(0);
                                    break;
                                
                                case "cmdDefineWeekSettings1":
                                    _mainHelper.MyIXTERENHelper.ShowWeekPDFSettings(1);
                                    break;

                                case "cmdDefineWeekSettings2":
                                    _mainHelper.MyIXTERENHelper.ShowWeekPDFSettings(2);
                                    break;

                                case "cmdDefineWeekSettings3":
                                    _mainHelper.MyIXTERENHelper.ShowWeekPDFSettings(3);
                                    break;

                                case "cmdDefineWeekSettings4":
                                    _mainHelper.MyIXTERENHelper.ShowWeekPDFSettings(4);
                                    break;

                                case "cmdPDFWeek0":
                                    _mainHelper.CreatePDFWeek(0, false);
                                    break;

                                case "cmdPDFWeek1":
                                    _mainHelper.CreatePDFWeek(1, false);
                                    break;

                                case "cmdPDFWeek2":
                                    _mainHelper.CreatePDFWeek(2, false);
                                    break;

                                case "cmdPDFWeek3":
                                    _mainHelper.CreatePDFWeek(3, false);
                                    break;

                                case "cmdPDFWeek4":
                                    _mainHelper.CreatePDFWeek(4, false);
                                    break;


                                // The ChooseKW variants pass true, so ShowOnlyWeek works from a
                                // chosen start week; week 0 has no such variant.
                                case "cmdWeek1ChooseKW":
                                    _mainHelper.ShowOnlyWeek(1, true);
                                    break;

                                case "cmdWeek2ChooseKW":
                                    _mainHelper.ShowOnlyWeek(2, true);
                                    break;

                                case "cmdWeek3ChooseKW":
                                    _mainHelper.ShowOnlyWeek(3, true);
                                    break;

                                case "cmdWeek4ChooseKW":
                                    _mainHelper.ShowOnlyWeek(4, true);
                                    break;

                                case "cmdPDFWeek1ChooseKW":
                                    _mainHelper.CreatePDFWeek(1, true);
                                    break;

                                case "cmdPDFWeek2ChooseKW":
                                    _mainHelper.CreatePDFWeek(2, true);
                                    break;

                                case "cmdPDFWeek3ChooseKW":
                                    _mainHelper.CreatePDFWeek(3, true);
                                    break;

                                case "cmdPDFWeek4ChooseKW":
                                    _mainHelper.CreatePDFWeek(4, true);
                                    break;

                                case "cmdShowFormQualifikationen":
                                    _mainHelper.MyIXTERENHelper.ShowQualifikationenDialog();
                                    break;

                                case "cmdSwitchCalendarColumnWidth":
                                    _mainHelper.ToggleCalendarColumnWidth();
                                    break;

                                case "cmdShowHideCommentRows":
                                    _mainHelper.MyIXTERENHelper.ShowHideCommentRow();
                                    break;
                                
                                default:
                                    
                                    System.Windows.Forms.MessageBox.Show("Für den Button " + e.Control.Id + " wurde noch kein Befehl definiert.", "Fehler",
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    break;
                            }
                        }
                        
                        break;
                }
            } catch (Exception e1) {
                // Failures are shown to the user and logged by message only, as in DoAction.
                EvviMex.WinTools.DisplayErrorMsg(e1);
                MyGlobals.Instance.MyLogger.WriteError(e1.Message);
            }
        }
    }
}

#pragma warning restore 1591
