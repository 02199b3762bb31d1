#pragma warning disable 1591

namespace LeavePlanner {

    partial class Ribbon1 {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            Microsoft.Office.Tools.Ribbon.RibbonDialogLauncher ribbonDialogLauncherImpl1 = this.Factory.CreateRibbonDialogLauncher();
            Microsoft.Office.Tools.Ribbon.RibbonDialogLauncher ribbonDialogLauncherImpl2 = this.Factory.CreateRibbonDialogLauncher();
            Microsoft.Office.Tools.Ribbon.RibbonDialogLauncher ribbonDialogLauncherImpl3 = this.Factory.CreateRibbonDialogLauncher();
            Microsoft.Office.Tools.Ribbon.RibbonDialogLauncher ribbonDialogLauncherImpl4 = this.Factory.CreateRibbonDialogLauncher();
            Microsoft.Office.Tools.Ribbon.RibbonDialogLauncher ribbonDialogLauncherImpl5 = this.Factory.CreateRibbonDialogLauncher();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ribbon1));
            this.tabDVLeavePlanner = this.Factory.CreateRibbonTab();
            this.grpAllgemein = this.Factory.CreateRibbonGroup();
            this.mnuAllgemein = this.Factory.CreateRibbonMenu();
            this.cmdFixHeaderRowsOnOff = this.Factory.CreateRibbonButton();
            this.separator6 = this.Factory.CreateRibbonSeparator();
            this.cmdRepairBorder = this.Factory.CreateRibbonButton();
            this.cmdSetSundayBorder = this.Factory.CreateRibbonButton();
            this.cmdSetMondayBorder = this.Factory.CreateRibbonButton();
            this.separator10 = this.Factory.CreateRibbonSeparator();
            this.cmdEditComment = this.Factory.CreateRibbonButton();
            this.cmdDeleteComment = this.Factory.CreateRibbonButton();
            this.cmdShowHideAllComments = this.Factory.CreateRibbonButton();
            this.cmdAdjustAllComments = this.Factory.CreateRibbonButton();
            this.separator17 = this.Factory.CreateRibbonSeparator();
            this.mnuView = this.Factory.CreateRibbonMenu();
            this.cmdViewNormal = this.Factory.CreateRibbonButton();
            this.cmdViewPagebreak = this.Factory.CreateRibbonButton();
            this.separator11 = this.Factory.CreateRibbonSeparator();
            this.cmdViewPrint = this.Factory.CreateRibbonButton();
            this.separator21 = this.Factory.CreateRibbonSeparator();
            this.cmdSaveAsPDF2 = this.Factory.CreateRibbonButton();
            this.cmdHelp2 = this.Factory.CreateRibbonButton();
            this.mnuShowHideColumns = this.Factory.CreateRibbonMenu();
            this.cmdShowHideEmpColumns = this.Factory.CreateRibbonButton();
            this.cmdShowHideStatColumns = this.Factory.CreateRibbonButton();
            this.cmdHideSaSo = this.Factory.CreateRibbonButton();
            this.spbEditComment = this.Factory.CreateRibbonSplitButton();
            this.cmdDeleteComment2 = this.Factory.CreateRibbonButton();
            this.cmdShowHideAllComments2 = this.Factory.CreateRibbonButton();
            this.cmdAdjustAllComments2 = this.Factory.CreateRibbonButton();
            this.grpEdit = this.Factory.CreateRibbonGroup();
            this.spbUpdateStatistic = this.Factory.CreateRibbonSplitButton();
            this.cmdUpdateStatisticYear = this.Factory.CreateRibbonButton();
            this.cmdUpdateStatisticStartToNow = this.Factory.CreateRibbonButton();
            this.cmdUpdateStatisticSpecial = this.Factory.CreateRibbonButton();
            this.spbOptimizeForPrint = this.Factory.CreateRibbonSplitButton();
            this.cmdPrepareForPrint = this.Factory.CreateRibbonButton();
            this.separator12 = this.Factory.CreateRibbonSeparator();
            this.cmdViewPrint2 = this.Factory.CreateRibbonButton();
            this.cmdViewPagebreak2 = this.Factory.CreateRibbonButton();
            this.cmdViewNormal2 = this.Factory.CreateRibbonButton();
            this.separator13 = this.Factory.CreateRibbonSeparator();
            this.cmdSaveAsPDF = this.Factory.CreateRibbonButton();
            this.boxEdit1 = this.Factory.CreateRibbonButtonGroup();
            this.cmdGotoToday = this.Factory.CreateRibbonButton();
            this.xxx = this.Factory.CreateRibbonButton();
            this.cmdShowAllDays = this.Factory.CreateRibbonButton();
            this.grpIXTEREN = this.Factory.CreateRibbonGroup();
            this.spbSAPExport = this.Factory.CreateRibbonSplitButton();
            this.cmdSAPExportDialog = this.Factory.CreateRibbonButton();
            this.spbWeek0 = this.Factory.CreateRibbonSplitButton();
            this.cmdDefineWeekSettings0 = this.Factory.CreateRibbonButton();
            this.cmdPDFWeek0 = this.Factory.CreateRibbonButton();
            this.spbWeek1 = this.Factory.CreateRibbonSplitButton();
            this.cmdDefineWeekSettings1 = this.Factory.CreateRibbonButton();
            this.cmdPDFWeek1 = this.Factory.CreateRibbonButton();
            this.separator38 = this.Factory.CreateRibbonSeparator();
            this.cmdWeek1ChooseKW = this.Factory.CreateRibbonButton();
            this.cmdPDFWeek1ChooseKW = this.Factory.CreateRibbonButton();
            this.spbWeek2 = this.Factory.CreateRibbonSplitButton();
            this.cmdDefineWeekSettings2 = this.Factory.CreateRibbonButton();
            this.cmdPDFWeek2 = this.Factory.CreateRibbonButton();
            this.separator39 = this.Factory.CreateRibbonSeparator();
            this.cmdWeek2ChooseKW = this.Factory.CreateRibbonButton();
            this.cmdPDFWeek2ChooseKW = this.Factory.CreateRibbonButton();
            this.spbWeek3 = this.Factory.CreateRibbonSplitButton();
            this.cmdDefineWeekSettings3 = this.Factory.CreateRibbonButton();
            this.cmdPDFWeek3 = this.Factory.CreateRibbonButton();
            this.separator40 = this.Factory.CreateRibbonSeparator();
            this.cmdWeek3ChooseKW = this.Factory.CreateRibbonButton();
            this.cmdPDFWeek3ChooseKW = this.Factory.CreateRibbonButton();
            this.spbWeek4 = this.Factory.CreateRibbonSplitButton();
            this.cmdDefineWeekSettings4 = this.Factory.CreateRibbonButton();
            this.cmdPDFWeek4 = this.Factory.CreateRibbonButton();
            this.separator41 = this.Factory.CreateRibbonSeparator();
            this.cmdWeek4ChooseKW = this.Factory.CreateRibbonButton();
            this.cmdPDFWeek4ChooseKW = this.Factory.CreateRibbonButton();
            this.separator28 = this.Factory.CreateRibbonSeparator();
            this.cmdSwitchCalendarColumnWidth = this.Factory.CreateRibbonButton();
            this.cmdShowHideCommentRows = this.Factory.CreateRibbonButton();
            this.cmdShowFormQualifikationen = this.Factory.CreateRibbonButton();
            this.grpAutoFilter = this.Factory.CreateRibbonGroup();
            this.cmdApplyAutoFilterSettings = this.Factory.CreateRibbonButton();
            this.sbnClearAutoFilter = this.Factory.CreateRibbonSplitButton();
            this.cmdClearAutoFilter = this.Factory.CreateRibbonButton();
            this.cmdAutoFilterOnOff = this.Factory.CreateRibbonButton();
            this.sbnSaveAutoFilterSettings = this.Factory.CreateRibbonSplitButton();
            this.cmdDeleteAutoFilterSettings = this.Factory.CreateRibbonButton();
            this.grpCalendar365 = this.Factory.CreateRibbonGroup();
            this.spbCreateCalendar365 = this.Factory.CreateRibbonSplitButton();
            this.cmdMakeCalendar365ForSelectedUser = this.Factory.CreateRibbonButton();
            this.cmdMakeCalendar365ForVisibleUsers = this.Factory.CreateRibbonButton();
            this.spbCreateResourceRow = this.Factory.CreateRibbonSplitButton();
            this.cmdCreateResourceRow2 = this.Factory.CreateRibbonButton();
            this.separator31 = this.Factory.CreateRibbonSeparator();
            this.cmdAddResourceplanningRows2 = this.Factory.CreateRibbonButton();
            this.cmdDeleteResourceplanningRows2 = this.Factory.CreateRibbonButton();
            this.separator34 = this.Factory.CreateRibbonSeparator();
            this.cmdDeleteFormulaSaSoF2 = this.Factory.CreateRibbonButton();
            this.cmdCleanResourceplanningRows2 = this.Factory.CreateRibbonButton();
            this.separator35 = this.Factory.CreateRibbonSeparator();
            this.cmdShowHideResourceFormulaRows = this.Factory.CreateRibbonButton();
            this.separator32 = this.Factory.CreateRibbonSeparator();
            this.cmdPrepareCalendarForResourceplanning2 = this.Factory.CreateRibbonButton();
            this.grpAdministration = this.Factory.CreateRibbonGroup();
            this.mnuAdmin = this.Factory.CreateRibbonMenu();
            this.cmdAddUser2 = this.Factory.CreateRibbonButton();
            this.cmdDeleteUser2 = this.Factory.CreateRibbonButton();
            this.cmdShowSortDialog = this.Factory.CreateRibbonButton();
            this.separator19 = this.Factory.CreateRibbonSeparator();
            this.cmdCreateSerieAbsence = this.Factory.CreateRibbonButton();
            this.cmdDeleteSerieAbsence = this.Factory.CreateRibbonButton();
            this.separator26 = this.Factory.CreateRibbonSeparator();
            this.mnuLegende = this.Factory.CreateRibbonMenu();
            this.cmdInsertLegend = this.Factory.CreateRibbonButton();
            this.cmdInsertLegendMulti12 = this.Factory.CreateRibbonButton();
            this.cmdInsertLegendMulti6 = this.Factory.CreateRibbonButton();
            this.separator29 = this.Factory.CreateRibbonSeparator();
            this.cmdShowHideLegend = this.Factory.CreateRibbonButton();
            this.cmdDeleteAllLegends = this.Factory.CreateRibbonButton();
            this.separator15 = this.Factory.CreateRibbonSeparator();
            this.cmdLegendSettings = this.Factory.CreateRibbonButton();
            this.separator7 = this.Factory.CreateRibbonSeparator();
            this.cmdLoginAsAdmin = this.Factory.CreateRibbonButton();
            this.cmdChangePassword = this.Factory.CreateRibbonButton();
            this.cmdShowLogin = this.Factory.CreateRibbonButton();
            this.separator8 = this.Factory.CreateRibbonSeparator();
            this.cmdImport = this.Factory.CreateRibbonButton();
            this.separator14 = this.Factory.CreateRibbonSeparator();
            this.cmdOptions = this.Factory.CreateRibbonButton();
            this.mnuSetup = this.Factory.CreateRibbonMenu();
            this.cmdChangeAbsenzArten = this.Factory.CreateRibbonButton();
            this.separator16 = this.Factory.CreateRibbonSeparator();
            this.cmdShowHideKWRow = this.Factory.CreateRibbonButton();
            this.cmdShowHideHolidayRow = this.Factory.CreateRibbonButton();
            this.cmdHolidayAssistant = this.Factory.CreateRibbonButton();
            this.separator9 = this.Factory.CreateRibbonSeparator();
            this.cmdPrepareForNextYear = this.Factory.CreateRibbonButton();
            this.separator18 = this.Factory.CreateRibbonSeparator();
            this.cmdPrepareForMailMerge = this.Factory.CreateRibbonButton();
            this.cmdChangeColumnWidths = this.Factory.CreateRibbonButton();
            this.mnuResourceplanning = this.Factory.CreateRibbonMenu();
            this.cmdCreateResourceRow = this.Factory.CreateRibbonButton();
            this.cmdPrepareCalendarForResourceplanning = this.Factory.CreateRibbonButton();
            this.separator33 = this.Factory.CreateRibbonSeparator();
            this.cmdAddResourceplanningRows = this.Factory.CreateRibbonButton();
            this.cmdDeleteResourceplanningRows = this.Factory.CreateRibbonButton();
            this.separator36 = this.Factory.CreateRibbonSeparator();
            this.cmdDeleteFormulaSaSoF = this.Factory.CreateRibbonButton();
            this.cmdCleanResourceplanningRows = this.Factory.CreateRibbonButton();
            this.separator37 = this.Factory.CreateRibbonSeparator();
            this.cmdShowHideResourceFormulaRows2 = this.Factory.CreateRibbonButton();
            this.separator27 = this.Factory.CreateRibbonSeparator();
            this.mnuCleanAndRepair = this.Factory.CreateRibbonMenu();
            this.cmdChangeCalendarDesign = this.Factory.CreateRibbonButton();
            this.cmdShowAllAbsenceCells = this.Factory.CreateRibbonButton();
            this.cmdRepairRangeNames = this.Factory.CreateRibbonButton();
            this.separator20 = this.Factory.CreateRibbonSeparator();
            this.cmdShowLZ2 = this.Factory.CreateRibbonButton();
            this.cmdAddUser = this.Factory.CreateRibbonButton();
            this.cmdDeleteUser = this.Factory.CreateRibbonButton();
            this.grpAbsence = this.Factory.CreateRibbonGroup();
            this.cmdActionClear = this.Factory.CreateRibbonButton();
            this.separator3 = this.Factory.CreateRibbonSeparator();
            this.grpInfo = this.Factory.CreateRibbonGroup();
            this.cmdHelp = this.Factory.CreateRibbonButton();
            this.mnuInfo = this.Factory.CreateRibbonMenu();
            this.cmdAboutSoftware = this.Factory.CreateRibbonButton();
            this.cmdAboutPlannerFile = this.Factory.CreateRibbonButton();
            this.cmdAboutExcel = this.Factory.CreateRibbonButton();
            this.cmdUpdateSoftware = this.Factory.CreateRibbonButton();
            this.separator2 = this.Factory.CreateRibbonSeparator();
            this.cmdShowLZ = this.Factory.CreateRibbonButton();
            this.separator1 = this.Factory.CreateRibbonSeparator();
            this.cmdHomepage = this.Factory.CreateRibbonButton();
            this.mnuLanguage = this.Factory.CreateRibbonMenu();
            this.cmdLanguageAuto = this.Factory.CreateRibbonButton();
            this.cmdGerman = this.Factory.CreateRibbonButton();
            this.cmdEnglish = this.Factory.CreateRibbonButton();
            this.tabDevelop = this.Factory.CreateRibbonTab();
            this.grpDebug = this.Factory.CreateRibbonGroup();
            this.mnuDebugTools = this.Factory.CreateRibbonMenu();
            this.cmdCreateNewTemplate = this.Factory.CreateRibbonButton();
            this.cmdCleanWorkbookForProduction = this.Factory.CreateRibbonButton();
            this.separator30 = this.Factory.CreateRibbonSeparator();
            this.cmdRepairStyles = this.Factory.CreateRibbonButton();
            this.separator4 = this.Factory.CreateRibbonSeparator();
            this.cmdUnprotectSheet = this.Factory.CreateRibbonButton();
            this.cmdProtectSheet = this.Factory.CreateRibbonButton();
            this.cmdShowHideAdminSheet = this.Factory.CreateRibbonButton();
            this.separator5 = this.Factory.CreateRibbonSeparator();
            this.cmdSetCalendarDate = this.Factory.CreateRibbonButton();
            this.cmdAddTestEmployees = this.Factory.CreateRibbonButton();
            this.separator23 = this.Factory.CreateRibbonSeparator();
            this.cmdCreateNewFile_A12 = this.Factory.CreateRibbonButton();
            this.cmdCreateNewFile_A24 = this.Factory.CreateRibbonButton();
            this.cmdCreateNewFile_B12 = this.Factory.CreateRibbonButton();
            this.cmdCreateNewFile_B24 = this.Factory.CreateRibbonButton();
            this.separator22 = this.Factory.CreateRibbonSeparator();
            this.cmdOpenSettingsFolder = this.Factory.CreateRibbonButton();
            this.cmdTest = this.Factory.CreateRibbonButton();
            this.mnuToolsIXTEREN = this.Factory.CreateRibbonMenu();
            this.cmdSAPBLSShowExportFileInExplorer = this.Factory.CreateRibbonButton();
            this.cmdSAPBLSShowQFileInExplorer = this.Factory.CreateRibbonButton();
            this.mnuNewPlannerFile2 = this.Factory.CreateRibbonMenu();
            this.cmdCreateNewPlannerA24 = this.Factory.CreateRibbonButton();
            this.cmdCreateNewPlannerB24 = this.Factory.CreateRibbonButton();
            this.mnuLogging = this.Factory.CreateRibbonMenu();
            this.cmdLoggingOn = this.Factory.CreateRibbonButton();
            this.cmdLoggingOnDebug = this.Factory.CreateRibbonButton();
            this.cmdLoggingOff = this.Factory.CreateRibbonButton();
            this.separator24 = this.Factory.CreateRibbonSeparator();
            this.cmdOpenLogfile = this.Factory.CreateRibbonButton();
            this.cmdOpenLogfilePath = this.Factory.CreateRibbonButton();
            this.separator25 = this.Factory.CreateRibbonSeparator();
            this.cmdDeleteLogfile = this.Factory.CreateRibbonButton();
            this.mnuNewPlannerFile = this.Factory.CreateRibbonMenu();
            this.cmdCreateNewPlanner_A12 = this.Factory.CreateRibbonButton();
            this.cmdCreateNewPlanner_A24 = this.Factory.CreateRibbonButton();
            this.cmdCreateNewPlanner_B12 = this.Factory.CreateRibbonButton();
            this.cmdCreateNewPlanner_B24 = this.Factory.CreateRibbonButton();
            this.tabDVLeavePlanner.SuspendLayout();
            this.grpAllgemein.SuspendLayout();
            this.grpEdit.SuspendLayout();
            this.boxEdit1.SuspendLayout();
            this.grpIXTEREN.SuspendLayout();
            this.grpAutoFilter.SuspendLayout();
            this.grpCalendar365.SuspendLayout();
            this.grpAdministration.SuspendLayout();
            this.grpAbsence.SuspendLayout();
            this.grpInfo.SuspendLayout();
            this.tabDevelop.SuspendLayout();
            this.grpDebug.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabDVLeavePlanner
            // 
            this.tabDVLeavePlanner.Groups.Add(this.grpAllgemein);
            this.tabDVLeavePlanner.Groups.Add(this.grpEdit);
            this.tabDVLeavePlanner.Groups.Add(this.grpIXTEREN);
            this.tabDVLeavePlanner.Groups.Add(this.grpAutoFilter);
            this.tabDVLeavePlanner.Groups.Add(this.grpCalendar365);
            this.tabDVLeavePlanner.Groups.Add(this.grpAdministration);
            this.tabDVLeavePlanner.Groups.Add(this.grpAbsence);
            this.tabDVLeavePlanner.Groups.Add(this.grpInfo);
            this.tabDVLeavePlanner.Label = "Absenzkalender";
            this.tabDVLeavePlanner.Name = "tabDVLeavePlanner";
            this.tabDVLeavePlanner.Position = this.Factory.RibbonPosition.BeforeOfficeId("TabHome");
            this.tabDVLeavePlanner.Visible = false;
            // 
            // grpAllgemein
            // 
            this.grpAllgemein.Items.Add(this.mnuAllgemein);
            this.grpAllgemein.Items.Add(this.mnuShowHideColumns);
            this.grpAllgemein.Items.Add(this.spbEditComment);
            this.grpAllgemein.Label = "Allgemein";
            this.grpAllgemein.Name = "grpAllgemein";
            // 
            // mnuAllgemein
            // 
            this.mnuAllgemein.Items.Add(this.cmdFixHeaderRowsOnOff);
            this.mnuAllgemein.Items.Add(this.separator6);
            this.mnuAllgemein.Items.Add(this.cmdRepairBorder);
            this.mnuAllgemein.Items.Add(this.cmdSetSundayBorder);
            this.mnuAllgemein.Items.Add(this.cmdSetMondayBorder);
            this.mnuAllgemein.Items.Add(this.separator10);
            this.mnuAllgemein.Items.Add(this.cmdEditComment);
            this.mnuAllgemein.Items.Add(this.cmdDeleteComment);
            this.mnuAllgemein.Items.Add(this.cmdShowHideAllComments);
            this.mnuAllgemein.Items.Add(this.cmdAdjustAllComments);
            this.mnuAllgemein.Items.Add(this.separator17);
            this.mnuAllgemein.Items.Add(this.mnuView);
            this.mnuAllgemein.Items.Add(this.separator21);
            this.mnuAllgemein.Items.Add(this.cmdSaveAsPDF2);
            this.mnuAllgemein.Items.Add(this.cmdHelp2);
            this.mnuAllgemein.Label = "Allgemein";
            this.mnuAllgemein.Name = "mnuAllgemein";
            // 
            // cmdFixHeaderRowsOnOff
            // 
            this.cmdFixHeaderRowsOnOff.Label = "Kopfzeilen fixieren ein-/aus";
            this.cmdFixHeaderRowsOnOff.Name = "cmdFixHeaderRowsOnOff";
            this.cmdFixHeaderRowsOnOff.OfficeImageId = "FreezePanes";
            this.cmdFixHeaderRowsOnOff.ShowImage = true;
            this.cmdFixHeaderRowsOnOff.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator6
            // 
            this.separator6.Name = "separator6";
            // 
            // cmdRepairBorder
            // 
            this.cmdRepairBorder.Label = "Alle Gitternetzlinien neu zeichnen ";
            this.cmdRepairBorder.Name = "cmdRepairBorder";
            this.cmdRepairBorder.OfficeImageId = "BorderNone";
            this.cmdRepairBorder.ShowImage = true;
            this.cmdRepairBorder.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdSetSundayBorder
            // 
            this.cmdSetSundayBorder.Image = global::LeavePlanner.Properties.Resources.BorderRight_32;
            this.cmdSetSundayBorder.Label = "Dicke Linie an allen Sonntagen";
            this.cmdSetSundayBorder.Name = "cmdSetSundayBorder";
            this.cmdSetSundayBorder.ShowImage = true;
            this.cmdSetSundayBorder.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdSetMondayBorder
            // 
            this.cmdSetMondayBorder.Image = global::LeavePlanner.Properties.Resources.BorderRight_32;
            this.cmdSetMondayBorder.Label = "Dicke Linie an allen Montagen";
            this.cmdSetMondayBorder.Name = "cmdSetMondayBorder";
            this.cmdSetMondayBorder.ShowImage = true;
            this.cmdSetMondayBorder.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator10
            // 
            this.separator10.Name = "separator10";
            // 
            // cmdEditComment
            // 
            this.cmdEditComment.Label = "Kommentar einfügen/bearbeiten";
            this.cmdEditComment.Name = "cmdEditComment";
            this.cmdEditComment.OfficeImageId = "ReviewEditComment";
            this.cmdEditComment.ShowImage = true;
            this.cmdEditComment.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdDeleteComment
            // 
            this.cmdDeleteComment.Label = "Kommentar löschen";
            this.cmdDeleteComment.Name = "cmdDeleteComment";
            this.cmdDeleteComment.OfficeImageId = "ReviewDeleteComment";
            this.cmdDeleteComment.ShowImage = true;
            this.cmdDeleteComment.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdShowHideAllComments
            // 
            this.cmdShowHideAllComments.Label = "Alle Kommentare ein-/ausblenden";
            this.cmdShowHideAllComments.Name = "cmdShowHideAllComments";
            this.cmdShowHideAllComments.OfficeImageId = "ReviewShowAllComments";
            this.cmdShowHideAllComments.ShowImage = true;
            this.cmdShowHideAllComments.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdAdjustAllComments
            // 
            this.cmdAdjustAllComments.Label = "Alle Kommentare neu ausrichten...";
            this.cmdAdjustAllComments.Name = "cmdAdjustAllComments";
            this.cmdAdjustAllComments.ShowImage = true;
            this.cmdAdjustAllComments.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator17
            // 
            this.separator17.Name = "separator17";
            // 
            // mnuView
            // 
            this.mnuView.Items.Add(this.cmdViewNormal);
            this.mnuView.Items.Add(this.cmdViewPagebreak);
            this.mnuView.Items.Add(this.separator11);
            this.mnuView.Items.Add(this.cmdViewPrint);
            this.mnuView.Label = "Ansicht";
            this.mnuView.Name = "mnuView";
            this.mnuView.ShowImage = true;
            // 
            // cmdViewNormal
            // 
            this.cmdViewNormal.Label = "Normal";
            this.cmdViewNormal.Name = "cmdViewNormal";
            this.cmdViewNormal.OfficeImageId = "ViewNormalViewExcel";
            this.cmdViewNormal.ShowImage = true;
            this.cmdViewNormal.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdViewPagebreak
            // 
            this.cmdViewPagebreak.Label = "Seitenumbruchvorschau";
            this.cmdViewPagebreak.Name = "cmdViewPagebreak";
            this.cmdViewPagebreak.OfficeImageId = "ViewPageBreakPreviewView";
            this.cmdViewPagebreak.ShowImage = true;
            this.cmdViewPagebreak.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator11
            // 
            this.separator11.Name = "separator11";
            // 
            // cmdViewPrint
            // 
            this.cmdViewPrint.Label = "Seitenvorschau";
            this.cmdViewPrint.Name = "cmdViewPrint";
            this.cmdViewPrint.OfficeImageId = "FilePrintPreview";
            this.cmdViewPrint.ShowImage = true;
            this.cmdViewPrint.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator21
            // 
            this.separator21.Name = "separator21";
            // 
            // cmdSaveAsPDF2
            // 
            this.cmdSaveAsPDF2.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdSaveAsPDF2.Label = "Als PDF speichern und anzeigen";
            this.cmdSaveAsPDF2.Name = "cmdSaveAsPDF2";
            this.cmdSaveAsPDF2.ShowImage = true;
            this.cmdSaveAsPDF2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdHelp2
            // 
            this.cmdHelp2.Image = global::LeavePlanner.Properties.Resources.Help_32x32;
            this.cmdHelp2.Label = "Handbuch öffnen";
            this.cmdHelp2.Name = "cmdHelp2";
            this.cmdHelp2.ShowImage = true;
            this.cmdHelp2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // mnuShowHideColumns
            // 
            this.mnuShowHideColumns.Items.Add(this.cmdShowHideEmpColumns);
            this.mnuShowHideColumns.Items.Add(this.cmdShowHideStatColumns);
            this.mnuShowHideColumns.Items.Add(this.cmdHideSaSo);
            this.mnuShowHideColumns.Label = "Spalten ein-/ausblenden";
            this.mnuShowHideColumns.Name = "mnuShowHideColumns";
            this.mnuShowHideColumns.OfficeImageId = "TableInsert";
            this.mnuShowHideColumns.ShowImage = true;
            // 
            // cmdShowHideEmpColumns
            // 
            this.cmdShowHideEmpColumns.Label = "Mitarbeiterspalten";
            this.cmdShowHideEmpColumns.Name = "cmdShowHideEmpColumns";
            this.cmdShowHideEmpColumns.OfficeImageId = "TableInsert";
            this.cmdShowHideEmpColumns.ShowImage = true;
            this.cmdShowHideEmpColumns.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdShowHideStatColumns
            // 
            this.cmdShowHideStatColumns.Label = "Statistikspalten";
            this.cmdShowHideStatColumns.Name = "cmdShowHideStatColumns";
            this.cmdShowHideStatColumns.OfficeImageId = "TableInsert";
            this.cmdShowHideStatColumns.ShowImage = true;
            this.cmdShowHideStatColumns.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdHideSaSo
            // 
            this.cmdHideSaSo.Label = "Wochenenden";
            this.cmdHideSaSo.Name = "cmdHideSaSo";
            this.cmdHideSaSo.OfficeImageId = "TableInsert";
            this.cmdHideSaSo.ShowImage = true;
            this.cmdHideSaSo.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // spbEditComment
            // 
            this.spbEditComment.Items.Add(this.cmdDeleteComment2);
            this.spbEditComment.Items.Add(this.cmdShowHideAllComments2);
            this.spbEditComment.Items.Add(this.cmdAdjustAllComments2);
            this.spbEditComment.Label = "Kommentar bearbeiten";
            this.spbEditComment.Name = "spbEditComment";
            this.spbEditComment.OfficeImageId = "ReviewEditComment";
            this.spbEditComment.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdDeleteComment2
            // 
            this.cmdDeleteComment2.Label = "Kommentar löschen";
            this.cmdDeleteComment2.Name = "cmdDeleteComment2";
            this.cmdDeleteComment2.OfficeImageId = "ReviewDeleteComment";
            this.cmdDeleteComment2.ShowImage = true;
            this.cmdDeleteComment2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdShowHideAllComments2
            // 
            this.cmdShowHideAllComments2.Label = "Alle Kommentare ein/ausblenden";
            this.cmdShowHideAllComments2.Name = "cmdShowHideAllComments2";
            this.cmdShowHideAllComments2.OfficeImageId = "ReviewShowAllComments";
            this.cmdShowHideAllComments2.ShowImage = true;
            this.cmdShowHideAllComments2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdAdjustAllComments2
            // 
            this.cmdAdjustAllComments2.Label = "Alle Kommentare neu ausrichten";
            this.cmdAdjustAllComments2.Name = "cmdAdjustAllComments2";
            this.cmdAdjustAllComments2.ShowImage = true;
            this.cmdAdjustAllComments2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // grpEdit
            // 
            this.grpEdit.Items.Add(this.spbUpdateStatistic);
            this.grpEdit.Items.Add(this.spbOptimizeForPrint);
            this.grpEdit.Items.Add(this.boxEdit1);
            this.grpEdit.Label = "Bearbeiten";
            this.grpEdit.Name = "grpEdit";
            // 
            // spbUpdateStatistic
            // 
            this.spbUpdateStatistic.Image = global::LeavePlanner.Properties.Resources.MonthStatistics_32x32;
            this.spbUpdateStatistic.Items.Add(this.cmdUpdateStatisticYear);
            this.spbUpdateStatistic.Items.Add(this.cmdUpdateStatisticStartToNow);
            this.spbUpdateStatistic.Items.Add(this.cmdUpdateStatisticSpecial);
            this.spbUpdateStatistic.Label = "Statistik aktualisieren";
            this.spbUpdateStatistic.Name = "spbUpdateStatistic";
            this.spbUpdateStatistic.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdUpdateStatisticYear
            // 
            this.cmdUpdateStatisticYear.Image = global::LeavePlanner.Properties.Resources.MonthStatistics_32x32;
            this.cmdUpdateStatisticYear.Label = "Jahresstatistik";
            this.cmdUpdateStatisticYear.Name = "cmdUpdateStatisticYear";
            this.cmdUpdateStatisticYear.ShowImage = true;
            this.cmdUpdateStatisticYear.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdUpdateStatisticStartToNow
            // 
            this.cmdUpdateStatisticStartToNow.Image = global::LeavePlanner.Properties.Resources.YearStatistic_32x32;
            this.cmdUpdateStatisticStartToNow.Label = "Kalenderstart bis heute";
            this.cmdUpdateStatisticStartToNow.Name = "cmdUpdateStatisticStartToNow";
            this.cmdUpdateStatisticStartToNow.ShowImage = true;
            this.cmdUpdateStatisticStartToNow.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdUpdateStatisticSpecial
            // 
            this.cmdUpdateStatisticSpecial.Image = global::LeavePlanner.Properties.Resources.YearStatistic_32x32;
            this.cmdUpdateStatisticSpecial.Label = "Zeitfenster wählen...";
            this.cmdUpdateStatisticSpecial.Name = "cmdUpdateStatisticSpecial";
            this.cmdUpdateStatisticSpecial.ShowImage = true;
            this.cmdUpdateStatisticSpecial.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // spbOptimizeForPrint
            // 
            this.spbOptimizeForPrint.Items.Add(this.cmdPrepareForPrint);
            this.spbOptimizeForPrint.Items.Add(this.separator12);
            this.spbOptimizeForPrint.Items.Add(this.cmdViewPrint2);
            this.spbOptimizeForPrint.Items.Add(this.cmdViewPagebreak2);
            this.spbOptimizeForPrint.Items.Add(this.cmdViewNormal2);
            this.spbOptimizeForPrint.Items.Add(this.separator13);
            this.spbOptimizeForPrint.Items.Add(this.cmdSaveAsPDF);
            this.spbOptimizeForPrint.Label = "Für Ausdruck optimieren";
            this.spbOptimizeForPrint.Name = "spbOptimizeForPrint";
            this.spbOptimizeForPrint.OfficeImageId = "FilePrintQuick";
            this.spbOptimizeForPrint.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdPrepareForPrint
            // 
            this.cmdPrepareForPrint.Label = "Für den Ausdruck optimieren";
            this.cmdPrepareForPrint.Name = "cmdPrepareForPrint";
            this.cmdPrepareForPrint.OfficeImageId = "FilePrintQuick";
            this.cmdPrepareForPrint.ShowImage = true;
            this.cmdPrepareForPrint.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator12
            // 
            this.separator12.Name = "separator12";
            // 
            // cmdViewPrint2
            // 
            this.cmdViewPrint2.Label = "Seitenvorschau";
            this.cmdViewPrint2.Name = "cmdViewPrint2";
            this.cmdViewPrint2.OfficeImageId = "FilePrintPreview";
            this.cmdViewPrint2.ShowImage = true;
            this.cmdViewPrint2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdViewPagebreak2
            // 
            this.cmdViewPagebreak2.Label = "Seitenumbruchvorschau";
            this.cmdViewPagebreak2.Name = "cmdViewPagebreak2";
            this.cmdViewPagebreak2.OfficeImageId = "ViewPageBreakPreviewView";
            this.cmdViewPagebreak2.ShowImage = true;
            this.cmdViewPagebreak2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdViewNormal2
            // 
            this.cmdViewNormal2.Label = "Normal";
            this.cmdViewNormal2.Name = "cmdViewNormal2";
            this.cmdViewNormal2.OfficeImageId = "ViewNormalViewExcel";
            this.cmdViewNormal2.ShowImage = true;
            this.cmdViewNormal2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator13
            // 
            this.separator13.Name = "separator13";
            // 
            // cmdSaveAsPDF
            // 
            this.cmdSaveAsPDF.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdSaveAsPDF.Label = "Als PDF speichern";
            this.cmdSaveAsPDF.Name = "cmdSaveAsPDF";
            this.cmdSaveAsPDF.ShowImage = true;
            this.cmdSaveAsPDF.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // boxEdit1
            // 
            this.boxEdit1.Items.Add(this.cmdGotoToday);
            this.boxEdit1.Items.Add(this.xxx);
            this.boxEdit1.Items.Add(this.cmdShowAllDays);
            this.boxEdit1.Name = "boxEdit1";
            // 
            // cmdGotoToday
            // 
            this.cmdGotoToday.Label = "Heute2";
            this.cmdGotoToday.Name = "cmdGotoToday";
            this.cmdGotoToday.OfficeImageId = "HeaderFooterCurrentDate";
            this.cmdGotoToday.ShowImage = true;
            this.cmdGotoToday.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // xxx
            // 
            this.xxx.Label = " ";
            this.xxx.Name = "xxx";
            // 
            // cmdShowAllDays
            // 
            this.cmdShowAllDays.Image = global::LeavePlanner.Properties.Resources.Calendar365_32x32;
            this.cmdShowAllDays.Label = "Alle Tage2";
            this.cmdShowAllDays.Name = "cmdShowAllDays";
            this.cmdShowAllDays.ShowImage = true;
            this.cmdShowAllDays.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // grpIXTEREN
            // 
            ribbonDialogLauncherImpl1.ScreenTip = "SAP-Export-Einstellungen";
            this.grpIXTEREN.DialogLauncher = ribbonDialogLauncherImpl1;
            this.grpIXTEREN.Items.Add(this.spbSAPExport);
            this.grpIXTEREN.Items.Add(this.spbWeek0);
            this.grpIXTEREN.Items.Add(this.spbWeek1);
            this.grpIXTEREN.Items.Add(this.spbWeek2);
            this.grpIXTEREN.Items.Add(this.spbWeek3);
            this.grpIXTEREN.Items.Add(this.spbWeek4);
            this.grpIXTEREN.Items.Add(this.separator28);
            this.grpIXTEREN.Items.Add(this.cmdSwitchCalendarColumnWidth);
            this.grpIXTEREN.Items.Add(this.cmdShowHideCommentRows);
            this.grpIXTEREN.Items.Add(this.cmdShowFormQualifikationen);
            this.grpIXTEREN.Label = "IXTEREN";
            this.grpIXTEREN.Name = "grpIXTEREN";
            this.grpIXTEREN.DialogLauncherClick += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // spbSAPExport
            // 
            this.spbSAPExport.Image = global::LeavePlanner.Properties.Resources.SAPExport_32x32;
            this.spbSAPExport.Items.Add(this.cmdSAPExportDialog);
            this.spbSAPExport.Label = "SAP-Export";
            this.spbSAPExport.Name = "spbSAPExport";
            this.spbSAPExport.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdSAPExportDialog
            // 
            this.cmdSAPExportDialog.Image = global::LeavePlanner.Properties.Resources.SAPExport_32x32;
            this.cmdSAPExportDialog.Label = "SAP-Export (Zeitdauer kann gewählt werden)";
            this.cmdSAPExportDialog.Name = "cmdSAPExportDialog";
            this.cmdSAPExportDialog.ShowImage = true;
            this.cmdSAPExportDialog.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // spbWeek0
            // 
            this.spbWeek0.Image = global::LeavePlanner.Properties.Resources.week1_32x32;
            this.spbWeek0.Items.Add(this.cmdDefineWeekSettings0);
            this.spbWeek0.Items.Add(this.cmdPDFWeek0);
            this.spbWeek0.Label = "Diese Woche";
            this.spbWeek0.Name = "spbWeek0";
            this.spbWeek0.ScreenTip = "Nur die akuelle Woche anzeigen";
            this.spbWeek0.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdDefineWeekSettings0
            // 
            this.cmdDefineWeekSettings0.Image = global::LeavePlanner.Properties.Resources.Options2_32x32;
            this.cmdDefineWeekSettings0.Label = "Einstellungen festlegen";
            this.cmdDefineWeekSettings0.Name = "cmdDefineWeekSettings0";
            this.cmdDefineWeekSettings0.ShowImage = true;
            this.cmdDefineWeekSettings0.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdPDFWeek0
            // 
            this.cmdPDFWeek0.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdPDFWeek0.Label = "PDF erstellen";
            this.cmdPDFWeek0.Name = "cmdPDFWeek0";
            this.cmdPDFWeek0.ShowImage = true;
            this.cmdPDFWeek0.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // spbWeek1
            // 
            this.spbWeek1.Image = global::LeavePlanner.Properties.Resources._7d_32x32;
            this.spbWeek1.Items.Add(this.cmdDefineWeekSettings1);
            this.spbWeek1.Items.Add(this.cmdPDFWeek1);
            this.spbWeek1.Items.Add(this.separator38);
            this.spbWeek1.Items.Add(this.cmdWeek1ChooseKW);
            this.spbWeek1.Items.Add(this.cmdPDFWeek1ChooseKW);
            this.spbWeek1.Label = "Nächste Woche";
            this.spbWeek1.Name = "spbWeek1";
            this.spbWeek1.ScreenTip = "Nur die nächste Woche anzeigen";
            this.spbWeek1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdDefineWeekSettings1
            // 
            this.cmdDefineWeekSettings1.Image = global::LeavePlanner.Properties.Resources.Options2_32x32;
            this.cmdDefineWeekSettings1.Label = "Einstellungen festlegen";
            this.cmdDefineWeekSettings1.Name = "cmdDefineWeekSettings1";
            this.cmdDefineWeekSettings1.ShowImage = true;
            this.cmdDefineWeekSettings1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdPDFWeek1
            // 
            this.cmdPDFWeek1.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdPDFWeek1.Label = "PDF erstellen";
            this.cmdPDFWeek1.Name = "cmdPDFWeek1";
            this.cmdPDFWeek1.ShowImage = true;
            this.cmdPDFWeek1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // separator38
            // 
            this.separator38.Name = "separator38";
            this.separator38.Title = "Start-KW wählen";
            // 
            // cmdWeek1ChooseKW
            // 
            this.cmdWeek1ChooseKW.Image = global::LeavePlanner.Properties.Resources._7d_32x32;
            this.cmdWeek1ChooseKW.Label = "Nur eine Woche anzeigen";
            this.cmdWeek1ChooseKW.Name = "cmdWeek1ChooseKW";
            this.cmdWeek1ChooseKW.ShowImage = true;
            this.cmdWeek1ChooseKW.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdPDFWeek1ChooseKW
            // 
            this.cmdPDFWeek1ChooseKW.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdPDFWeek1ChooseKW.Label = "PDF erstellen";
            this.cmdPDFWeek1ChooseKW.Name = "cmdPDFWeek1ChooseKW";
            this.cmdPDFWeek1ChooseKW.ShowImage = true;
            this.cmdPDFWeek1ChooseKW.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // spbWeek2
            // 
            this.spbWeek2.Image = global::LeavePlanner.Properties.Resources._14d_32x32;
            this.spbWeek2.Items.Add(this.cmdDefineWeekSettings2);
            this.spbWeek2.Items.Add(this.cmdPDFWeek2);
            this.spbWeek2.Items.Add(this.separator39);
            this.spbWeek2.Items.Add(this.cmdWeek2ChooseKW);
            this.spbWeek2.Items.Add(this.cmdPDFWeek2ChooseKW);
            this.spbWeek2.Label = "2 Wochen";
            this.spbWeek2.Name = "spbWeek2";
            this.spbWeek2.ScreenTip = "Diese und nächste Woche anzeigen";
            this.spbWeek2.SuperTip = "Nur diese und nächste Woche anzeigen";
            this.spbWeek2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdDefineWeekSettings2
            // 
            this.cmdDefineWeekSettings2.Image = global::LeavePlanner.Properties.Resources.Options2_32x32;
            this.cmdDefineWeekSettings2.Label = "Einstellungen festlegen";
            this.cmdDefineWeekSettings2.Name = "cmdDefineWeekSettings2";
            this.cmdDefineWeekSettings2.ShowImage = true;
            this.cmdDefineWeekSettings2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdPDFWeek2
            // 
            this.cmdPDFWeek2.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdPDFWeek2.Label = "PDF erstellen";
            this.cmdPDFWeek2.Name = "cmdPDFWeek2";
            this.cmdPDFWeek2.ShowImage = true;
            this.cmdPDFWeek2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // separator39
            // 
            this.separator39.Name = "separator39";
            this.separator39.Title = "Start-KW wählen";
            // 
            // cmdWeek2ChooseKW
            // 
            this.cmdWeek2ChooseKW.Image = global::LeavePlanner.Properties.Resources._14d_32x32;
            this.cmdWeek2ChooseKW.Label = "Nur 2 Wochen anzeigen";
            this.cmdWeek2ChooseKW.Name = "cmdWeek2ChooseKW";
            this.cmdWeek2ChooseKW.ShowImage = true;
            this.cmdWeek2ChooseKW.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdPDFWeek2ChooseKW
            // 
            this.cmdPDFWeek2ChooseKW.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdPDFWeek2ChooseKW.Label = "PDF erstellen";
            this.cmdPDFWeek2ChooseKW.Name = "cmdPDFWeek2ChooseKW";
            this.cmdPDFWeek2ChooseKW.ShowImage = true;
            this.cmdPDFWeek2ChooseKW.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // spbWeek3
            // 
            this.spbWeek3.Image = global::LeavePlanner.Properties.Resources._21d_32x32;
            this.spbWeek3.Items.Add(this.cmdDefineWeekSettings3);
            this.spbWeek3.Items.Add(this.cmdPDFWeek3);
            this.spbWeek3.Items.Add(this.separator40);
            this.spbWeek3.Items.Add(this.cmdWeek3ChooseKW);
            this.spbWeek3.Items.Add(this.cmdPDFWeek3ChooseKW);
            this.spbWeek3.Label = "3 Wochen";
            this.spbWeek3.Name = "spbWeek3";
            this.spbWeek3.ScreenTip = "Diese und die nächsten 2 Wochen anzeigen";
            this.spbWeek3.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdDefineWeekSettings3
            // 
            this.cmdDefineWeekSettings3.Image = global::LeavePlanner.Properties.Resources.Options2_32x32;
            this.cmdDefineWeekSettings3.Label = "Einstellungen festlegen";
            this.cmdDefineWeekSettings3.Name = "cmdDefineWeekSettings3";
            this.cmdDefineWeekSettings3.ShowImage = true;
            this.cmdDefineWeekSettings3.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdPDFWeek3
            // 
            this.cmdPDFWeek3.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdPDFWeek3.Label = "PDF erstellen";
            this.cmdPDFWeek3.Name = "cmdPDFWeek3";
            this.cmdPDFWeek3.ShowImage = true;
            this.cmdPDFWeek3.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // separator40
            // 
            this.separator40.Name = "separator40";
            this.separator40.Title = "Start-KW wählen";
            // 
            // cmdWeek3ChooseKW
            // 
            this.cmdWeek3ChooseKW.Image = global::LeavePlanner.Properties.Resources._21d_32x32;
            this.cmdWeek3ChooseKW.Label = "Nur 3 Wochen anzeigen";
            this.cmdWeek3ChooseKW.Name = "cmdWeek3ChooseKW";
            this.cmdWeek3ChooseKW.ShowImage = true;
            this.cmdWeek3ChooseKW.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdPDFWeek3ChooseKW
            // 
            this.cmdPDFWeek3ChooseKW.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdPDFWeek3ChooseKW.Label = "PDF erstellen";
            this.cmdPDFWeek3ChooseKW.Name = "cmdPDFWeek3ChooseKW";
            this.cmdPDFWeek3ChooseKW.ShowImage = true;
            this.cmdPDFWeek3ChooseKW.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // spbWeek4
            // 
            this.spbWeek4.Image = global::LeavePlanner.Properties.Resources._28d_32x32;
            this.spbWeek4.Items.Add(this.cmdDefineWeekSettings4);
            this.spbWeek4.Items.Add(this.cmdPDFWeek4);
            this.spbWeek4.Items.Add(this.separator41);
            this.spbWeek4.Items.Add(this.cmdWeek4ChooseKW);
            this.spbWeek4.Items.Add(this.cmdPDFWeek4ChooseKW);
            this.spbWeek4.Label = "4 Wochen";
            this.spbWeek4.Name = "spbWeek4";
            this.spbWeek4.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdDefineWeekSettings4
            // 
            this.cmdDefineWeekSettings4.Image = global::LeavePlanner.Properties.Resources.Options2_32x32;
            this.cmdDefineWeekSettings4.Label = "Einstellungen festlegen";
            this.cmdDefineWeekSettings4.Name = "cmdDefineWeekSettings4";
            this.cmdDefineWeekSettings4.ShowImage = true;
            this.cmdDefineWeekSettings4.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdPDFWeek4
            // 
            this.cmdPDFWeek4.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdPDFWeek4.Label = "PDF erstellen";
            this.cmdPDFWeek4.Name = "cmdPDFWeek4";
            this.cmdPDFWeek4.ShowImage = true;
            this.cmdPDFWeek4.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // separator41
            // 
            this.separator41.Name = "separator41";
            this.separator41.Title = "Start-KW wählen";
            // 
            // cmdWeek4ChooseKW
            // 
            this.cmdWeek4ChooseKW.Image = global::LeavePlanner.Properties.Resources._28d_32x32;
            this.cmdWeek4ChooseKW.Label = "Nur 4 Wochen anzeigen";
            this.cmdWeek4ChooseKW.Name = "cmdWeek4ChooseKW";
            this.cmdWeek4ChooseKW.ShowImage = true;
            this.cmdWeek4ChooseKW.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdPDFWeek4ChooseKW
            // 
            this.cmdPDFWeek4ChooseKW.Image = global::LeavePlanner.Properties.Resources.PDF_32x32;
            this.cmdPDFWeek4ChooseKW.Label = "PDF erstellen";
            this.cmdPDFWeek4ChooseKW.Name = "cmdPDFWeek4ChooseKW";
            this.cmdPDFWeek4ChooseKW.ShowImage = true;
            this.cmdPDFWeek4ChooseKW.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // separator28
            // 
            this.separator28.Name = "separator28";
            // 
            // cmdSwitchCalendarColumnWidth
            // 
            this.cmdSwitchCalendarColumnWidth.Label = "Spaltenbreite umschalten (schmal / breit)";
            this.cmdSwitchCalendarColumnWidth.Name = "cmdSwitchCalendarColumnWidth";
            this.cmdSwitchCalendarColumnWidth.OfficeImageId = "ColumnWidth";
            this.cmdSwitchCalendarColumnWidth.ScreenTip = "Spaltenbreite umschalten (schmal / breit)";
            this.cmdSwitchCalendarColumnWidth.ShowImage = true;
            this.cmdSwitchCalendarColumnWidth.ShowLabel = false;
            this.cmdSwitchCalendarColumnWidth.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdShowHideCommentRows
            // 
            this.cmdShowHideCommentRows.Label = "Kommentarzeilen ein-/ausblenden";
            this.cmdShowHideCommentRows.Name = "cmdShowHideCommentRows";
            this.cmdShowHideCommentRows.OfficeImageId = "ShowNotesPage";
            this.cmdShowHideCommentRows.ScreenTip = "Kommentarzeilen ein-/ausblenden";
            this.cmdShowHideCommentRows.ShowImage = true;
            this.cmdShowHideCommentRows.ShowLabel = false;
            this.cmdShowHideCommentRows.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdShowFormQualifikationen
            // 
            this.cmdShowFormQualifikationen.Label = "Qualifikationen (Arbeitsplätze) ändern";
            this.cmdShowFormQualifikationen.Name = "cmdShowFormQualifikationen";
            this.cmdShowFormQualifikationen.OfficeImageId = "Q";
            this.cmdShowFormQualifikationen.ScreenTip = "Qualifikationen (Arbeitsplätze) ändern";
            this.cmdShowFormQualifikationen.ShowImage = true;
            this.cmdShowFormQualifikationen.ShowLabel = false;
            this.cmdShowFormQualifikationen.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // grpAutoFilter
            // 
            this.grpAutoFilter.Items.Add(this.cmdApplyAutoFilterSettings);
            this.grpAutoFilter.Items.Add(this.sbnClearAutoFilter);
            this.grpAutoFilter.Items.Add(this.sbnSaveAutoFilterSettings);
            this.grpAutoFilter.Label = "AutoFilter";
            this.grpAutoFilter.Name = "grpAutoFilter";
            // 
            // cmdApplyAutoFilterSettings
            // 
            this.cmdApplyAutoFilterSettings.Label = "Anwenden";
            this.cmdApplyAutoFilterSettings.Name = "cmdApplyAutoFilterSettings";
            this.cmdApplyAutoFilterSettings.OfficeImageId = "Filter";
            this.cmdApplyAutoFilterSettings.ShowImage = true;
            this.cmdApplyAutoFilterSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // sbnClearAutoFilter
            // 
            this.sbnClearAutoFilter.Items.Add(this.cmdClearAutoFilter);
            this.sbnClearAutoFilter.Items.Add(this.cmdAutoFilterOnOff);
            this.sbnClearAutoFilter.Label = "Aufheben";
            this.sbnClearAutoFilter.Name = "sbnClearAutoFilter";
            this.sbnClearAutoFilter.OfficeImageId = "SortClear";
            this.sbnClearAutoFilter.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdClearAutoFilter
            // 
            this.cmdClearAutoFilter.Label = "Aufheben";
            this.cmdClearAutoFilter.Name = "cmdClearAutoFilter";
            this.cmdClearAutoFilter.OfficeImageId = "SortClear";
            this.cmdClearAutoFilter.ShowImage = true;
            this.cmdClearAutoFilter.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdAutoFilterOnOff
            // 
            this.cmdAutoFilterOnOff.Label = "Ein / Aus";
            this.cmdAutoFilterOnOff.Name = "cmdAutoFilterOnOff";
            this.cmdAutoFilterOnOff.OfficeImageId = "Filters";
            this.cmdAutoFilterOnOff.ShowImage = true;
            this.cmdAutoFilterOnOff.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // sbnSaveAutoFilterSettings
            // 
            this.sbnSaveAutoFilterSettings.Items.Add(this.cmdDeleteAutoFilterSettings);
            this.sbnSaveAutoFilterSettings.Label = "Speichern";
            this.sbnSaveAutoFilterSettings.Name = "sbnSaveAutoFilterSettings";
            this.sbnSaveAutoFilterSettings.OfficeImageId = "SaveAsQuery";
            this.sbnSaveAutoFilterSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdDeleteAutoFilterSettings
            // 
            this.cmdDeleteAutoFilterSettings.Label = "Löschen";
            this.cmdDeleteAutoFilterSettings.Name = "cmdDeleteAutoFilterSettings";
            this.cmdDeleteAutoFilterSettings.OfficeImageId = "SortClear";
            this.cmdDeleteAutoFilterSettings.ShowImage = true;
            this.cmdDeleteAutoFilterSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // grpCalendar365
            // 
            this.grpCalendar365.Items.Add(this.spbCreateCalendar365);
            this.grpCalendar365.Items.Add(this.spbCreateResourceRow);
            this.grpCalendar365.Label = "Planer";
            this.grpCalendar365.Name = "grpCalendar365";
            // 
            // spbCreateCalendar365
            // 
            this.spbCreateCalendar365.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.spbCreateCalendar365.Image = global::LeavePlanner.Properties.Resources.Ferienkalender_32x32;
            this.spbCreateCalendar365.Items.Add(this.cmdMakeCalendar365ForSelectedUser);
            this.spbCreateCalendar365.Items.Add(this.cmdMakeCalendar365ForVisibleUsers);
            this.spbCreateCalendar365.Label = "Jahres Übersicht";
            this.spbCreateCalendar365.Name = "spbCreateCalendar365";
            this.spbCreateCalendar365.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdMakeCalendar365ForSelectedUser
            // 
            this.cmdMakeCalendar365ForSelectedUser.Image = global::LeavePlanner.Properties.Resources.Ferienkalender_32x32;
            this.cmdMakeCalendar365ForSelectedUser.Label = "Jahresübersicht (selektierter Mitarbeiter)";
            this.cmdMakeCalendar365ForSelectedUser.Name = "cmdMakeCalendar365ForSelectedUser";
            this.cmdMakeCalendar365ForSelectedUser.ShowImage = true;
            this.cmdMakeCalendar365ForSelectedUser.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdMakeCalendar365ForVisibleUsers
            // 
            this.cmdMakeCalendar365ForVisibleUsers.Image = global::LeavePlanner.Properties.Resources.Ferienkalender_32x32;
            this.cmdMakeCalendar365ForVisibleUsers.Label = "Jahresübersicht (alle Mitarbeiter)";
            this.cmdMakeCalendar365ForVisibleUsers.Name = "cmdMakeCalendar365ForVisibleUsers";
            this.cmdMakeCalendar365ForVisibleUsers.ShowImage = true;
            this.cmdMakeCalendar365ForVisibleUsers.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // spbCreateResourceRow
            // 
            this.spbCreateResourceRow.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.spbCreateResourceRow.Image = global::LeavePlanner.Properties.Resources.Ampel_32x32;
            this.spbCreateResourceRow.Items.Add(this.cmdCreateResourceRow2);
            this.spbCreateResourceRow.Items.Add(this.separator31);
            this.spbCreateResourceRow.Items.Add(this.cmdAddResourceplanningRows2);
            this.spbCreateResourceRow.Items.Add(this.cmdDeleteResourceplanningRows2);
            this.spbCreateResourceRow.Items.Add(this.separator34);
            this.spbCreateResourceRow.Items.Add(this.cmdDeleteFormulaSaSoF2);
            this.spbCreateResourceRow.Items.Add(this.cmdCleanResourceplanningRows2);
            this.spbCreateResourceRow.Items.Add(this.separator35);
            this.spbCreateResourceRow.Items.Add(this.cmdShowHideResourceFormulaRows);
            this.spbCreateResourceRow.Items.Add(this.separator32);
            this.spbCreateResourceRow.Items.Add(this.cmdPrepareCalendarForResourceplanning2);
            this.spbCreateResourceRow.Label = "Ressourcenplanung";
            this.spbCreateResourceRow.Name = "spbCreateResourceRow";
            this.spbCreateResourceRow.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdCreateResourceRow2
            // 
            this.cmdCreateResourceRow2.Image = global::LeavePlanner.Properties.Resources.Ampel_32x32;
            this.cmdCreateResourceRow2.Label = "Formel-Assistent...";
            this.cmdCreateResourceRow2.Name = "cmdCreateResourceRow2";
            this.cmdCreateResourceRow2.ShowImage = true;
            this.cmdCreateResourceRow2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator31
            // 
            this.separator31.Name = "separator31";
            // 
            // cmdAddResourceplanningRows2
            // 
            this.cmdAddResourceplanningRows2.Image = global::LeavePlanner.Properties.Resources.AddRessourceRow_32x32;
            this.cmdAddResourceplanningRows2.Label = "Leere Zeile an der aktuellen Position einfügen";
            this.cmdAddResourceplanningRows2.Name = "cmdAddResourceplanningRows2";
            this.cmdAddResourceplanningRows2.ShowImage = true;
            this.cmdAddResourceplanningRows2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdDeleteResourceplanningRows2
            // 
            this.cmdDeleteResourceplanningRows2.Image = global::LeavePlanner.Properties.Resources.DeleteRow_32x32;
            this.cmdDeleteResourceplanningRows2.Label = "Selektierte Zeile löschen";
            this.cmdDeleteResourceplanningRows2.Name = "cmdDeleteResourceplanningRows2";
            this.cmdDeleteResourceplanningRows2.ShowImage = true;
            this.cmdDeleteResourceplanningRows2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator34
            // 
            this.separator34.Name = "separator34";
            // 
            // cmdDeleteFormulaSaSoF2
            // 
            this.cmdDeleteFormulaSaSoF2.Image = global::LeavePlanner.Properties.Resources.DeleteFormula_SaSoF_32x32;
            this.cmdDeleteFormulaSaSoF2.Label = "Formel an Wochenenden und Feiertagen löschen";
            this.cmdDeleteFormulaSaSoF2.Name = "cmdDeleteFormulaSaSoF2";
            this.cmdDeleteFormulaSaSoF2.ShowImage = true;
            this.cmdDeleteFormulaSaSoF2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdCleanResourceplanningRows2
            // 
            this.cmdCleanResourceplanningRows2.Label = "Inhalt und Formatierung der selektierten Zellen löschen";
            this.cmdCleanResourceplanningRows2.Name = "cmdCleanResourceplanningRows2";
            this.cmdCleanResourceplanningRows2.OfficeImageId = "ClearMenu";
            this.cmdCleanResourceplanningRows2.ShowImage = true;
            this.cmdCleanResourceplanningRows2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator35
            // 
            this.separator35.Name = "separator35";
            // 
            // cmdShowHideResourceFormulaRows
            // 
            this.cmdShowHideResourceFormulaRows.Image = global::LeavePlanner.Properties.Resources.ShowHideLegend_32x32;
            this.cmdShowHideResourceFormulaRows.Label = "Ressourcenformelzeilen (Summenzeilen) ein-/ausblenden";
            this.cmdShowHideResourceFormulaRows.Name = "cmdShowHideResourceFormulaRows";
            this.cmdShowHideResourceFormulaRows.ShowImage = true;
            this.cmdShowHideResourceFormulaRows.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator32
            // 
            this.separator32.Name = "separator32";
            // 
            // cmdPrepareCalendarForResourceplanning2
            // 
            this.cmdPrepareCalendarForResourceplanning2.Image = global::LeavePlanner.Properties.Resources.Ampel_32x32;
            this.cmdPrepareCalendarForResourceplanning2.Label = "Kalender für die Ressourcenplanung vorbereiten";
            this.cmdPrepareCalendarForResourceplanning2.Name = "cmdPrepareCalendarForResourceplanning2";
            this.cmdPrepareCalendarForResourceplanning2.ShowImage = true;
            this.cmdPrepareCalendarForResourceplanning2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // grpAdministration
            // 
            this.grpAdministration.DialogLauncher = ribbonDialogLauncherImpl2;
            this.grpAdministration.Items.Add(this.mnuAdmin);
            this.grpAdministration.Items.Add(this.cmdAddUser);
            this.grpAdministration.Items.Add(this.cmdDeleteUser);
            this.grpAdministration.Label = "Administration";
            this.grpAdministration.Name = "grpAdministration";
            this.grpAdministration.DialogLauncherClick += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // mnuAdmin
            // 
            this.mnuAdmin.Items.Add(this.cmdAddUser2);
            this.mnuAdmin.Items.Add(this.cmdDeleteUser2);
            this.mnuAdmin.Items.Add(this.cmdShowSortDialog);
            this.mnuAdmin.Items.Add(this.separator19);
            this.mnuAdmin.Items.Add(this.cmdCreateSerieAbsence);
            this.mnuAdmin.Items.Add(this.cmdDeleteSerieAbsence);
            this.mnuAdmin.Items.Add(this.separator26);
            this.mnuAdmin.Items.Add(this.mnuLegende);
            this.mnuAdmin.Items.Add(this.separator7);
            this.mnuAdmin.Items.Add(this.cmdLoginAsAdmin);
            this.mnuAdmin.Items.Add(this.cmdChangePassword);
            this.mnuAdmin.Items.Add(this.cmdShowLogin);
            this.mnuAdmin.Items.Add(this.separator8);
            this.mnuAdmin.Items.Add(this.cmdImport);
            this.mnuAdmin.Items.Add(this.separator14);
            this.mnuAdmin.Items.Add(this.cmdOptions);
            this.mnuAdmin.Items.Add(this.mnuSetup);
            this.mnuAdmin.Items.Add(this.mnuResourceplanning);
            this.mnuAdmin.Items.Add(this.separator27);
            this.mnuAdmin.Items.Add(this.mnuCleanAndRepair);
            this.mnuAdmin.Items.Add(this.separator20);
            this.mnuAdmin.Items.Add(this.cmdShowLZ2);
            this.mnuAdmin.Label = "Administration";
            this.mnuAdmin.Name = "mnuAdmin";
            // 
            // cmdAddUser2
            // 
            this.cmdAddUser2.Label = "Person hinzufügen";
            this.cmdAddUser2.Name = "cmdAddUser2";
            this.cmdAddUser2.OfficeImageId = "DistributionListAddNewMember";
            this.cmdAddUser2.ShowImage = true;
            this.cmdAddUser2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdDeleteUser2
            // 
            this.cmdDeleteUser2.Label = "Person löschen";
            this.cmdDeleteUser2.Name = "cmdDeleteUser2";
            this.cmdDeleteUser2.OfficeImageId = "DistributionListRemoveMember";
            this.cmdDeleteUser2.ShowImage = true;
            this.cmdDeleteUser2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdShowSortDialog
            // 
            this.cmdShowSortDialog.Label = "Personen sortieren...";
            this.cmdShowSortDialog.Name = "cmdShowSortDialog";
            this.cmdShowSortDialog.OfficeImageId = "SortDialog";
            this.cmdShowSortDialog.ShowImage = true;
            this.cmdShowSortDialog.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator19
            // 
            this.separator19.Name = "separator19";
            // 
            // cmdCreateSerieAbsence
            // 
            this.cmdCreateSerieAbsence.Image = global::LeavePlanner.Properties.Resources.week1_32x32;
            this.cmdCreateSerieAbsence.Label = "Wochen-Absenz eintragen";
            this.cmdCreateSerieAbsence.Name = "cmdCreateSerieAbsence";
            this.cmdCreateSerieAbsence.ShowImage = true;
            this.cmdCreateSerieAbsence.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdDeleteSerieAbsence
            // 
            this.cmdDeleteSerieAbsence.Image = global::LeavePlanner.Properties.Resources.DeleteWeek1b_32x32;
            this.cmdDeleteSerieAbsence.Label = "Wochen-Absenz löschen";
            this.cmdDeleteSerieAbsence.Name = "cmdDeleteSerieAbsence";
            this.cmdDeleteSerieAbsence.ShowImage = true;
            this.cmdDeleteSerieAbsence.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator26
            // 
            this.separator26.Name = "separator26";
            // 
            // mnuLegende
            // 
            this.mnuLegende.Items.Add(this.cmdInsertLegend);
            this.mnuLegende.Items.Add(this.cmdInsertLegendMulti12);
            this.mnuLegende.Items.Add(this.cmdInsertLegendMulti6);
            this.mnuLegende.Items.Add(this.separator29);
            this.mnuLegende.Items.Add(this.cmdShowHideLegend);
            this.mnuLegende.Items.Add(this.cmdDeleteAllLegends);
            this.mnuLegende.Items.Add(this.separator15);
            this.mnuLegende.Items.Add(this.cmdLegendSettings);
            this.mnuLegende.Label = "Legende";
            this.mnuLegende.Name = "mnuLegende";
            this.mnuLegende.OfficeImageId = "CustomFooterGallery";
            this.mnuLegende.ShowImage = true;
            // 
            // cmdInsertLegend
            // 
            this.cmdInsertLegend.Label = "Legende an der aktuellen Position einfügen";
            this.cmdInsertLegend.Name = "cmdInsertLegend";
            this.cmdInsertLegend.OfficeImageId = "CustomFooterGallery";
            this.cmdInsertLegend.ShowImage = true;
            this.cmdInsertLegend.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdInsertLegendMulti12
            // 
            this.cmdInsertLegendMulti12.Label = "Legende alle Monate einfügen  (12x)";
            this.cmdInsertLegendMulti12.Name = "cmdInsertLegendMulti12";
            this.cmdInsertLegendMulti12.OfficeImageId = "CustomFooterGallery";
            this.cmdInsertLegendMulti12.ShowImage = true;
            this.cmdInsertLegendMulti12.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdInsertLegendMulti6
            // 
            this.cmdInsertLegendMulti6.Label = "Legende jeden zweiten Monat einfügen (6x)";
            this.cmdInsertLegendMulti6.Name = "cmdInsertLegendMulti6";
            this.cmdInsertLegendMulti6.OfficeImageId = "CustomFooterGallery";
            this.cmdInsertLegendMulti6.ShowImage = true;
            this.cmdInsertLegendMulti6.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator29
            // 
            this.separator29.Name = "separator29";
            // 
            // cmdShowHideLegend
            // 
            this.cmdShowHideLegend.Image = global::LeavePlanner.Properties.Resources.ShowHideLegend_32x32;
            this.cmdShowHideLegend.Label = "Legendenzeilen ein-/ausblenden";
            this.cmdShowHideLegend.Name = "cmdShowHideLegend";
            this.cmdShowHideLegend.ShowImage = true;
            this.cmdShowHideLegend.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdDeleteAllLegends
            // 
            this.cmdDeleteAllLegends.Label = "Alle Legenden löschen";
            this.cmdDeleteAllLegends.Name = "cmdDeleteAllLegends";
            this.cmdDeleteAllLegends.OfficeImageId = "HeaderFooterRemoveFooterWord";
            this.cmdDeleteAllLegends.ShowImage = true;
            this.cmdDeleteAllLegends.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator15
            // 
            this.separator15.Name = "separator15";
            // 
            // cmdLegendSettings
            // 
            this.cmdLegendSettings.Image = global::LeavePlanner.Properties.Resources.Options2_32x32;
            this.cmdLegendSettings.Label = "Einstellungen zur Legendenerzeugung";
            this.cmdLegendSettings.Name = "cmdLegendSettings";
            this.cmdLegendSettings.ShowImage = true;
            this.cmdLegendSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator7
            // 
            this.separator7.Name = "separator7";
            // 
            // cmdLoginAsAdmin
            // 
            this.cmdLoginAsAdmin.Label = "Als Administrator anmelden";
            this.cmdLoginAsAdmin.Name = "cmdLoginAsAdmin";
            this.cmdLoginAsAdmin.OfficeImageId = "DatabasePermissionsMenu";
            this.cmdLoginAsAdmin.ShowImage = true;
            this.cmdLoginAsAdmin.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdChangePassword
            // 
            this.cmdChangePassword.Label = "Passwort ändern";
            this.cmdChangePassword.Name = "cmdChangePassword";
            this.cmdChangePassword.ShowImage = true;
            this.cmdChangePassword.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdShowLogin
            // 
            this.cmdShowLogin.Label = "Login anzeigen";
            this.cmdShowLogin.Name = "cmdShowLogin";
            this.cmdShowLogin.ShowImage = true;
            this.cmdShowLogin.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator8
            // 
            this.separator8.Name = "separator8";
            // 
            // cmdImport
            // 
            this.cmdImport.Image = global::LeavePlanner.Properties.Resources.ImportCalendar_16x16_;
            this.cmdImport.Label = "Daten importieren...";
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.ShowImage = true;
            this.cmdImport.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator14
            // 
            this.separator14.Name = "separator14";
            // 
            // cmdOptions
            // 
            this.cmdOptions.Image = global::LeavePlanner.Properties.Resources.Options2_32x32;
            this.cmdOptions.Label = "Einstellungen";
            this.cmdOptions.Name = "cmdOptions";
            this.cmdOptions.ShowImage = true;
            this.cmdOptions.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // mnuSetup
            // 
            this.mnuSetup.Items.Add(this.cmdChangeAbsenzArten);
            this.mnuSetup.Items.Add(this.separator16);
            this.mnuSetup.Items.Add(this.cmdShowHideKWRow);
            this.mnuSetup.Items.Add(this.cmdShowHideHolidayRow);
            this.mnuSetup.Items.Add(this.cmdHolidayAssistant);
            this.mnuSetup.Items.Add(this.separator9);
            this.mnuSetup.Items.Add(this.cmdPrepareForNextYear);
            this.mnuSetup.Items.Add(this.separator18);
            this.mnuSetup.Items.Add(this.cmdPrepareForMailMerge);
            this.mnuSetup.Items.Add(this.cmdChangeColumnWidths);
            this.mnuSetup.Label = "Einrichten und Vorbereiten";
            this.mnuSetup.Name = "mnuSetup";
            this.mnuSetup.ShowImage = true;
            // 
            // cmdChangeAbsenzArten
            // 
            this.cmdChangeAbsenzArten.Image = global::LeavePlanner.Properties.Resources.R1;
            this.cmdChangeAbsenzArten.Label = "Absenzarten anpassen";
            this.cmdChangeAbsenzArten.Name = "cmdChangeAbsenzArten";
            this.cmdChangeAbsenzArten.ShowImage = true;
            this.cmdChangeAbsenzArten.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator16
            // 
            this.separator16.Name = "separator16";
            // 
            // cmdShowHideKWRow
            // 
            this.cmdShowHideKWRow.Image = global::LeavePlanner.Properties.Resources.week1_32x32;
            this.cmdShowHideKWRow.Label = "Kalenderwochenzeile ein-/ausblenden";
            this.cmdShowHideKWRow.Name = "cmdShowHideKWRow";
            this.cmdShowHideKWRow.ShowImage = true;
            this.cmdShowHideKWRow.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdShowHideHolidayRow
            // 
            this.cmdShowHideHolidayRow.Label = "Feiertagszeile ein-/ausblenden";
            this.cmdShowHideHolidayRow.Name = "cmdShowHideHolidayRow";
            this.cmdShowHideHolidayRow.OfficeImageId = "Coffee";
            this.cmdShowHideHolidayRow.ShowImage = true;
            this.cmdShowHideHolidayRow.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdHolidayAssistant
            // 
            this.cmdHolidayAssistant.Image = global::LeavePlanner.Properties.Resources.HolidayAssistant_32x32;
            this.cmdHolidayAssistant.Label = "Feiertagsassistent";
            this.cmdHolidayAssistant.Name = "cmdHolidayAssistant";
            this.cmdHolidayAssistant.ShowImage = true;
            this.cmdHolidayAssistant.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator9
            // 
            this.separator9.Name = "separator9";
            // 
            // cmdPrepareForNextYear
            // 
            this.cmdPrepareForNextYear.Image = global::LeavePlanner.Properties.Resources.PrepareNextYear_16x16;
            this.cmdPrepareForNextYear.Label = "Für nächstes Jahr vorbereiten";
            this.cmdPrepareForNextYear.Name = "cmdPrepareForNextYear";
            this.cmdPrepareForNextYear.ShowImage = true;
            this.cmdPrepareForNextYear.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator18
            // 
            this.separator18.Name = "separator18";
            // 
            // cmdPrepareForMailMerge
            // 
            this.cmdPrepareForMailMerge.Label = "Für Serienbrief vorbereiten...";
            this.cmdPrepareForMailMerge.Name = "cmdPrepareForMailMerge";
            this.cmdPrepareForMailMerge.OfficeImageId = "MailMergeDocument";
            this.cmdPrepareForMailMerge.ShowImage = true;
            this.cmdPrepareForMailMerge.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdChangeColumnWidths
            // 
            this.cmdChangeColumnWidths.Label = "Spaltenbreite des Kalenders ändern...";
            this.cmdChangeColumnWidths.Name = "cmdChangeColumnWidths";
            this.cmdChangeColumnWidths.OfficeImageId = "ColumnWidth";
            this.cmdChangeColumnWidths.ShowImage = true;
            this.cmdChangeColumnWidths.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // mnuResourceplanning
            // 
            this.mnuResourceplanning.Image = global::LeavePlanner.Properties.Resources.Ampel_32x32;
            this.mnuResourceplanning.Items.Add(this.cmdCreateResourceRow);
            this.mnuResourceplanning.Items.Add(this.cmdPrepareCalendarForResourceplanning);
            this.mnuResourceplanning.Items.Add(this.separator33);
            this.mnuResourceplanning.Items.Add(this.cmdAddResourceplanningRows);
            this.mnuResourceplanning.Items.Add(this.cmdDeleteResourceplanningRows);
            this.mnuResourceplanning.Items.Add(this.separator36);
            this.mnuResourceplanning.Items.Add(this.cmdDeleteFormulaSaSoF);
            this.mnuResourceplanning.Items.Add(this.cmdCleanResourceplanningRows);
            this.mnuResourceplanning.Items.Add(this.separator37);
            this.mnuResourceplanning.Items.Add(this.cmdShowHideResourceFormulaRows2);
            this.mnuResourceplanning.Label = "Ressourcenplanung";
            this.mnuResourceplanning.Name = "mnuResourceplanning";
            this.mnuResourceplanning.ShowImage = true;
            // 
            // cmdCreateResourceRow
            // 
            this.cmdCreateResourceRow.Image = global::LeavePlanner.Properties.Resources.Ampel_32x32;
            this.cmdCreateResourceRow.Label = "Formel-Assistent...";
            this.cmdCreateResourceRow.Name = "cmdCreateResourceRow";
            this.cmdCreateResourceRow.ShowImage = true;
            this.cmdCreateResourceRow.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdPrepareCalendarForResourceplanning
            // 
            this.cmdPrepareCalendarForResourceplanning.Image = global::LeavePlanner.Properties.Resources.Ampel_32x32;
            this.cmdPrepareCalendarForResourceplanning.Label = "Kalender für die Ressourcenplanung vorbereiten...";
            this.cmdPrepareCalendarForResourceplanning.Name = "cmdPrepareCalendarForResourceplanning";
            this.cmdPrepareCalendarForResourceplanning.ShowImage = true;
            this.cmdPrepareCalendarForResourceplanning.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator33
            // 
            this.separator33.Name = "separator33";
            // 
            // cmdAddResourceplanningRows
            // 
            this.cmdAddResourceplanningRows.Image = global::LeavePlanner.Properties.Resources.AddRessourceRow_32x32;
            this.cmdAddResourceplanningRows.Label = "Leere Zeile an der aktuellen Position einfügen";
            this.cmdAddResourceplanningRows.Name = "cmdAddResourceplanningRows";
            this.cmdAddResourceplanningRows.ShowImage = true;
            this.cmdAddResourceplanningRows.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdDeleteResourceplanningRows
            // 
            this.cmdDeleteResourceplanningRows.Image = global::LeavePlanner.Properties.Resources.DeleteRow_32x32;
            this.cmdDeleteResourceplanningRows.Label = "Selektierte Zeilen löschen";
            this.cmdDeleteResourceplanningRows.Name = "cmdDeleteResourceplanningRows";
            this.cmdDeleteResourceplanningRows.ShowImage = true;
            this.cmdDeleteResourceplanningRows.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator36
            // 
            this.separator36.Name = "separator36";
            // 
            // cmdDeleteFormulaSaSoF
            // 
            this.cmdDeleteFormulaSaSoF.Image = global::LeavePlanner.Properties.Resources.DeleteFormula_SaSoF_32x32;
            this.cmdDeleteFormulaSaSoF.Label = "Formeln an Wochenenden und Feiertagen löschen";
            this.cmdDeleteFormulaSaSoF.Name = "cmdDeleteFormulaSaSoF";
            this.cmdDeleteFormulaSaSoF.ShowImage = true;
            this.cmdDeleteFormulaSaSoF.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdCleanResourceplanningRows
            // 
            this.cmdCleanResourceplanningRows.Label = "Inhalt und Formatierung der selektierten Zellen löschen";
            this.cmdCleanResourceplanningRows.Name = "cmdCleanResourceplanningRows";
            this.cmdCleanResourceplanningRows.OfficeImageId = "ClearMenu";
            this.cmdCleanResourceplanningRows.ShowImage = true;
            this.cmdCleanResourceplanningRows.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator37
            // 
            this.separator37.Name = "separator37";
            // 
            // cmdShowHideResourceFormulaRows2
            // 
            this.cmdShowHideResourceFormulaRows2.Image = global::LeavePlanner.Properties.Resources.ShowHideLegend_32x32;
            this.cmdShowHideResourceFormulaRows2.Label = "Ressourcenformelzeilen (Summenzeilen) ein-/ausblenden";
            this.cmdShowHideResourceFormulaRows2.Name = "cmdShowHideResourceFormulaRows2";
            this.cmdShowHideResourceFormulaRows2.ShowImage = true;
            this.cmdShowHideResourceFormulaRows2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator27
            // 
            this.separator27.Name = "separator27";
            // 
            // mnuCleanAndRepair
            // 
            this.mnuCleanAndRepair.Image = global::LeavePlanner.Properties.Resources.Besen_32x32;
            this.mnuCleanAndRepair.Items.Add(this.cmdChangeCalendarDesign);
            this.mnuCleanAndRepair.Items.Add(this.cmdShowAllAbsenceCells);
            this.mnuCleanAndRepair.Items.Add(this.cmdRepairRangeNames);
            this.mnuCleanAndRepair.Label = "Bereinigen und Reparieren";
            this.mnuCleanAndRepair.Name = "mnuCleanAndRepair";
            this.mnuCleanAndRepair.ShowImage = true;
            // 
            // cmdChangeCalendarDesign
            // 
            this.cmdChangeCalendarDesign.Image = global::LeavePlanner.Properties.Resources.ChangeCalendarStyle_32x32;
            this.cmdChangeCalendarDesign.Label = "Absenztexteinträge neu abfüllen";
            this.cmdChangeCalendarDesign.Name = "cmdChangeCalendarDesign";
            this.cmdChangeCalendarDesign.ShowImage = true;
            this.cmdChangeCalendarDesign.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // cmdShowAllAbsenceCells
            // 
            this.cmdShowAllAbsenceCells.Image = global::LeavePlanner.Properties.Resources.Besen_32x32;
            this.cmdShowAllAbsenceCells.Label = "Bereinigen";
            this.cmdShowAllAbsenceCells.Name = "cmdShowAllAbsenceCells";
            this.cmdShowAllAbsenceCells.ShowImage = true;
            this.cmdShowAllAbsenceCells.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdRepairRangeNames
            // 
            this.cmdRepairRangeNames.Image = global::LeavePlanner.Properties.Resources.HelpingTools5_32x32;
            this.cmdRepairRangeNames.Label = "Blatt Reparieren";
            this.cmdRepairRangeNames.Name = "cmdRepairRangeNames";
            this.cmdRepairRangeNames.ShowImage = true;
            this.cmdRepairRangeNames.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator20
            // 
            this.separator20.Name = "separator20";
            // 
            // cmdShowLZ2
            // 
            this.cmdShowLZ2.Image = global::LeavePlanner.Properties.Resources.AdpPrimaryKey_32x32;
            this.cmdShowLZ2.Label = "Lizenz";
            this.cmdShowLZ2.Name = "cmdShowLZ2";
            this.cmdShowLZ2.ShowImage = true;
            this.cmdShowLZ2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdAddUser
            // 
            this.cmdAddUser.Label = "Hinzufügen";
            this.cmdAddUser.Name = "cmdAddUser";
            this.cmdAddUser.OfficeImageId = "DistributionListAddNewMember";
            this.cmdAddUser.ShowImage = true;
            this.cmdAddUser.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdDeleteUser
            // 
            this.cmdDeleteUser.Label = "Löschen";
            this.cmdDeleteUser.Name = "cmdDeleteUser";
            this.cmdDeleteUser.OfficeImageId = "DistributionListRemoveMember";
            this.cmdDeleteUser.ShowImage = true;
            this.cmdDeleteUser.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // grpAbsence
            // 
            this.grpAbsence.DialogLauncher = ribbonDialogLauncherImpl3;
            this.grpAbsence.Items.Add(this.cmdActionClear);
            this.grpAbsence.Items.Add(this.separator3);
            this.grpAbsence.Label = "Absenzen";
            this.grpAbsence.Name = "grpAbsence";
            this.grpAbsence.Tag = "grpAbsence";
            this.grpAbsence.DialogLauncherClick += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdActionClear
            // 
            this.cmdActionClear.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.cmdActionClear.Image = global::LeavePlanner.Properties.Resources.Clear_32x32;
            this.cmdActionClear.Label = "Löschen";
            this.cmdActionClear.Name = "cmdActionClear";
            this.cmdActionClear.ShowImage = true;
            this.cmdActionClear.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionAbsence);
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            // 
            // grpInfo
            // 
            this.grpInfo.DialogLauncher = ribbonDialogLauncherImpl4;
            this.grpInfo.Items.Add(this.cmdHelp);
            this.grpInfo.Items.Add(this.mnuInfo);
            this.grpInfo.Items.Add(this.mnuLanguage);
            this.grpInfo.Label = "Info";
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.DialogLauncherClick += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdHelp
            // 
            this.cmdHelp.Image = global::LeavePlanner.Properties.Resources.Help_32x32;
            this.cmdHelp.Label = "Hilfe";
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.ShowImage = true;
            this.cmdHelp.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // mnuInfo
            // 
            this.mnuInfo.Image = global::LeavePlanner.Properties.Resources.Info_32x32;
            this.mnuInfo.Items.Add(this.cmdAboutSoftware);
            this.mnuInfo.Items.Add(this.cmdAboutPlannerFile);
            this.mnuInfo.Items.Add(this.cmdAboutExcel);
            this.mnuInfo.Items.Add(this.cmdUpdateSoftware);
            this.mnuInfo.Items.Add(this.separator2);
            this.mnuInfo.Items.Add(this.cmdShowLZ);
            this.mnuInfo.Items.Add(this.separator1);
            this.mnuInfo.Items.Add(this.cmdHomepage);
            this.mnuInfo.Label = "Info";
            this.mnuInfo.Name = "mnuInfo";
            this.mnuInfo.ShowImage = true;
            // 
            // cmdAboutSoftware
            // 
            this.cmdAboutSoftware.Image = global::LeavePlanner.Properties.Resources.Info_32x32;
            this.cmdAboutSoftware.Label = "Info zur Software";
            this.cmdAboutSoftware.Name = "cmdAboutSoftware";
            this.cmdAboutSoftware.ShowImage = true;
            this.cmdAboutSoftware.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdAboutPlannerFile
            // 
            this.cmdAboutPlannerFile.Image = global::LeavePlanner.Properties.Resources.Info_32x32;
            this.cmdAboutPlannerFile.Label = "Info Kalenderfile";
            this.cmdAboutPlannerFile.Name = "cmdAboutPlannerFile";
            this.cmdAboutPlannerFile.ShowImage = true;
            this.cmdAboutPlannerFile.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdAboutExcel
            // 
            this.cmdAboutExcel.Image = global::LeavePlanner.Properties.Resources.Info_32x32;
            this.cmdAboutExcel.Label = "Info zu Excel";
            this.cmdAboutExcel.Name = "cmdAboutExcel";
            this.cmdAboutExcel.ShowImage = true;
            this.cmdAboutExcel.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdUpdateSoftware
            // 
            this.cmdUpdateSoftware.Image = global::LeavePlanner.Properties.Resources.update_32x32;
            this.cmdUpdateSoftware.Label = "Update";
            this.cmdUpdateSoftware.Name = "cmdUpdateSoftware";
            this.cmdUpdateSoftware.ShowImage = true;
            this.cmdUpdateSoftware.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            // 
            // cmdShowLZ
            // 
            this.cmdShowLZ.Image = global::LeavePlanner.Properties.Resources.AdpPrimaryKey_32x32;
            this.cmdShowLZ.Label = "Lizenz";
            this.cmdShowLZ.Name = "cmdShowLZ";
            this.cmdShowLZ.ShowImage = true;
            this.cmdShowLZ.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            // 
            // cmdHomepage
            // 
            this.cmdHomepage.Label = "Homepage";
            this.cmdHomepage.Name = "cmdHomepage";
            this.cmdHomepage.OfficeImageId = "BlogHomePage";
            this.cmdHomepage.ShowImage = true;
            this.cmdHomepage.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // mnuLanguage
            // 
            this.mnuLanguage.Image = global::LeavePlanner.Properties.Resources.Language_32x32;
            this.mnuLanguage.Items.Add(this.cmdLanguageAuto);
            this.mnuLanguage.Items.Add(this.cmdGerman);
            this.mnuLanguage.Items.Add(this.cmdEnglish);
            this.mnuLanguage.Label = "Sprache";
            this.mnuLanguage.Name = "mnuLanguage";
            this.mnuLanguage.ShowImage = true;
            // 
            // cmdLanguageAuto
            // 
            this.cmdLanguageAuto.Label = "Automatisch";
            this.cmdLanguageAuto.Name = "cmdLanguageAuto";
            this.cmdLanguageAuto.ShowImage = true;
            this.cmdLanguageAuto.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdGerman
            // 
            this.cmdGerman.Label = "Deutsch1";
            this.cmdGerman.Name = "cmdGerman";
            this.cmdGerman.ShowImage = true;
            this.cmdGerman.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdEnglish
            // 
            this.cmdEnglish.Label = "Englisch1";
            this.cmdEnglish.Name = "cmdEnglish";
            this.cmdEnglish.ShowImage = true;
            this.cmdEnglish.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // tabDevelop
            // 
            this.tabDevelop.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tabDevelop.ControlId.OfficeId = "TabDeveloper";
            this.tabDevelop.Groups.Add(this.grpDebug);
            this.tabDevelop.Label = "TabDeveloper";
            this.tabDevelop.Name = "tabDevelop";
            // 
            // grpDebug
            // 
            ribbonDialogLauncherImpl5.ScreenTip = "Version";
            this.grpDebug.DialogLauncher = ribbonDialogLauncherImpl5;
            this.grpDebug.Items.Add(this.mnuDebugTools);
            this.grpDebug.Items.Add(this.mnuToolsIXTEREN);
            this.grpDebug.Items.Add(this.mnuNewPlannerFile2);
            this.grpDebug.Items.Add(this.mnuLogging);
            this.grpDebug.Label = "LeavePlaner";
            this.grpDebug.Name = "grpDebug";
            this.grpDebug.DialogLauncherClick += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // mnuDebugTools
            // 
            this.mnuDebugTools.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.mnuDebugTools.Image = ((System.Drawing.Image)(resources.GetObject("mnuDebugTools.Image")));
            this.mnuDebugTools.Items.Add(this.cmdCreateNewTemplate);
            this.mnuDebugTools.Items.Add(this.cmdCleanWorkbookForProduction);
            this.mnuDebugTools.Items.Add(this.separator30);
            this.mnuDebugTools.Items.Add(this.cmdRepairStyles);
            this.mnuDebugTools.Items.Add(this.separator4);
            this.mnuDebugTools.Items.Add(this.cmdUnprotectSheet);
            this.mnuDebugTools.Items.Add(this.cmdProtectSheet);
            this.mnuDebugTools.Items.Add(this.cmdShowHideAdminSheet);
            this.mnuDebugTools.Items.Add(this.separator5);
            this.mnuDebugTools.Items.Add(this.cmdSetCalendarDate);
            this.mnuDebugTools.Items.Add(this.cmdAddTestEmployees);
            this.mnuDebugTools.Items.Add(this.separator23);
            this.mnuDebugTools.Items.Add(this.cmdCreateNewFile_A12);
            this.mnuDebugTools.Items.Add(this.cmdCreateNewFile_A24);
            this.mnuDebugTools.Items.Add(this.cmdCreateNewFile_B12);
            this.mnuDebugTools.Items.Add(this.cmdCreateNewFile_B24);
            this.mnuDebugTools.Items.Add(this.separator22);
            this.mnuDebugTools.Items.Add(this.cmdOpenSettingsFolder);
            this.mnuDebugTools.Items.Add(this.cmdTest);
            this.mnuDebugTools.Label = "Tools";
            this.mnuDebugTools.Name = "mnuDebugTools";
            this.mnuDebugTools.ShowImage = true;
            this.mnuDebugTools.Visible = false;
            // 
            // cmdCreateNewTemplate
            // 
            this.cmdCreateNewTemplate.Label = "Neues Kalenderfile erstellen";
            this.cmdCreateNewTemplate.Name = "cmdCreateNewTemplate";
            this.cmdCreateNewTemplate.ShowImage = true;
            this.cmdCreateNewTemplate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // cmdCleanWorkbookForProduction
            // 
            this.cmdCleanWorkbookForProduction.Label = "CleanWorkbookForProduction";
            this.cmdCleanWorkbookForProduction.Name = "cmdCleanWorkbookForProduction";
            this.cmdCleanWorkbookForProduction.ShowImage = true;
            this.cmdCleanWorkbookForProduction.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // separator30
            // 
            this.separator30.Name = "separator30";
            // 
            // cmdRepairStyles
            // 
            this.cmdRepairStyles.Label = "Styles reparieren";
            this.cmdRepairStyles.Name = "cmdRepairStyles";
            this.cmdRepairStyles.ShowImage = true;
            this.cmdRepairStyles.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // separator4
            // 
            this.separator4.Name = "separator4";
            // 
            // cmdUnprotectSheet
            // 
            this.cmdUnprotectSheet.Label = "Blatt entschützen";
            this.cmdUnprotectSheet.Name = "cmdUnprotectSheet";
            this.cmdUnprotectSheet.ShowImage = true;
            this.cmdUnprotectSheet.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // cmdProtectSheet
            // 
            this.cmdProtectSheet.Label = "Blatt schützen";
            this.cmdProtectSheet.Name = "cmdProtectSheet";
            this.cmdProtectSheet.ShowImage = true;
            this.cmdProtectSheet.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // cmdShowHideAdminSheet
            // 
            this.cmdShowHideAdminSheet.Label = "Admin-Blatt ein-/ausblenden";
            this.cmdShowHideAdminSheet.Name = "cmdShowHideAdminSheet";
            this.cmdShowHideAdminSheet.ShowImage = true;
            this.cmdShowHideAdminSheet.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // separator5
            // 
            this.separator5.Name = "separator5";
            // 
            // cmdSetCalendarDate
            // 
            this.cmdSetCalendarDate.Label = "Kalenderdatum ändern";
            this.cmdSetCalendarDate.Name = "cmdSetCalendarDate";
            this.cmdSetCalendarDate.ShowImage = true;
            this.cmdSetCalendarDate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // cmdAddTestEmployees
            // 
            this.cmdAddTestEmployees.Label = "Test-Mitarbeiter hinzufügen";
            this.cmdAddTestEmployees.Name = "cmdAddTestEmployees";
            this.cmdAddTestEmployees.ShowImage = true;
            this.cmdAddTestEmployees.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // separator23
            // 
            this.separator23.Name = "separator23";
            // 
            // cmdCreateNewFile_A12
            // 
            this.cmdCreateNewFile_A12.Label = "Testkalender A12 erstellen";
            this.cmdCreateNewFile_A12.Name = "cmdCreateNewFile_A12";
            this.cmdCreateNewFile_A12.ShowImage = true;
            this.cmdCreateNewFile_A12.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdCreateNewFile_A24
            // 
            this.cmdCreateNewFile_A24.Label = "Testkalender A24 erstellen";
            this.cmdCreateNewFile_A24.Name = "cmdCreateNewFile_A24";
            this.cmdCreateNewFile_A24.ShowImage = true;
            this.cmdCreateNewFile_A24.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdCreateNewFile_B12
            // 
            this.cmdCreateNewFile_B12.Label = "Testkalender B12 erstellen";
            this.cmdCreateNewFile_B12.Name = "cmdCreateNewFile_B12";
            this.cmdCreateNewFile_B12.ShowImage = true;
            this.cmdCreateNewFile_B12.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdCreateNewFile_B24
            // 
            this.cmdCreateNewFile_B24.Label = "Testkalender B24 erstellen";
            this.cmdCreateNewFile_B24.Name = "cmdCreateNewFile_B24";
            this.cmdCreateNewFile_B24.ShowImage = true;
            this.cmdCreateNewFile_B24.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // separator22
            // 
            this.separator22.Name = "separator22";
            // 
            // cmdOpenSettingsFolder
            // 
            this.cmdOpenSettingsFolder.Label = "Settingsfolder öffnen";
            this.cmdOpenSettingsFolder.Name = "cmdOpenSettingsFolder";
            this.cmdOpenSettingsFolder.ShowImage = true;
            this.cmdOpenSettingsFolder.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // cmdTest
            // 
            this.cmdTest.Label = "Test";
            this.cmdTest.Name = "cmdTest";
            this.cmdTest.ShowImage = true;
            this.cmdTest.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.cmdTest_Click);
            // 
            // mnuToolsIXTEREN
            // 
            this.mnuToolsIXTEREN.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.mnuToolsIXTEREN.Image = global::LeavePlanner.Properties.Resources.HelpingTools4_32x32;
            this.mnuToolsIXTEREN.Items.Add(this.cmdSAPBLSShowExportFileInExplorer);
            this.mnuToolsIXTEREN.Items.Add(this.cmdSAPBLSShowQFileInExplorer);
            this.mnuToolsIXTEREN.Label = "IXTEREN Tools";
            this.mnuToolsIXTEREN.Name = "mnuToolsIXTEREN";
            this.mnuToolsIXTEREN.ShowImage = true;
            this.mnuToolsIXTEREN.Visible = false;
            // 
            // cmdSAPBLSShowExportFileInExplorer
            // 
            this.cmdSAPBLSShowExportFileInExplorer.Image = global::LeavePlanner.Properties.Resources.explorer_32x32;
            this.cmdSAPBLSShowExportFileInExplorer.Label = "SAP-Export-File im Explorer anzeigen";
            this.cmdSAPBLSShowExportFileInExplorer.Name = "cmdSAPBLSShowExportFileInExplorer";
            this.cmdSAPBLSShowExportFileInExplorer.ShowImage = true;
            this.cmdSAPBLSShowExportFileInExplorer.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // cmdSAPBLSShowQFileInExplorer
            // 
            this.cmdSAPBLSShowQFileInExplorer.Image = global::LeavePlanner.Properties.Resources.explorer_32x32;
            this.cmdSAPBLSShowQFileInExplorer.Label = "SAP-Qualifikationsfile im Explorer anzeigen";
            this.cmdSAPBLSShowQFileInExplorer.Name = "cmdSAPBLSShowQFileInExplorer";
            this.cmdSAPBLSShowQFileInExplorer.ShowImage = true;
            this.cmdSAPBLSShowQFileInExplorer.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoIXTERENAction);
            // 
            // mnuNewPlannerFile2
            // 
            this.mnuNewPlannerFile2.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.mnuNewPlannerFile2.Image = global::LeavePlanner.Properties.Resources.Ferienkalender_32x32;
            this.mnuNewPlannerFile2.Items.Add(this.cmdCreateNewPlannerA24);
            this.mnuNewPlannerFile2.Items.Add(this.cmdCreateNewPlannerB24);
            this.mnuNewPlannerFile2.Label = "Neues Kalenderfile";
            this.mnuNewPlannerFile2.Name = "mnuNewPlannerFile2";
            this.mnuNewPlannerFile2.ShowImage = true;
            // 
            // cmdCreateNewPlannerA24
            // 
            this.cmdCreateNewPlannerA24.Image = global::LeavePlanner.Properties.Resources.Ferienkalender_32x32;
            this.cmdCreateNewPlannerA24.Label = "Typ A: Planung für ganze Tage";
            this.cmdCreateNewPlannerA24.Name = "cmdCreateNewPlannerA24";
            this.cmdCreateNewPlannerA24.ShowImage = true;
            this.cmdCreateNewPlannerA24.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdCreateNewPlannerB24
            // 
            this.cmdCreateNewPlannerB24.Image = global::LeavePlanner.Properties.Resources.Ferienkalender_32x32;
            this.cmdCreateNewPlannerB24.Label = "Typ B: Planung für halbe Tage";
            this.cmdCreateNewPlannerB24.Name = "cmdCreateNewPlannerB24";
            this.cmdCreateNewPlannerB24.ShowImage = true;
            this.cmdCreateNewPlannerB24.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // mnuLogging
            // 
            this.mnuLogging.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.mnuLogging.Image = global::LeavePlanner.Properties.Resources.Log_32x32;
            this.mnuLogging.Items.Add(this.cmdLoggingOn);
            this.mnuLogging.Items.Add(this.cmdLoggingOnDebug);
            this.mnuLogging.Items.Add(this.cmdLoggingOff);
            this.mnuLogging.Items.Add(this.separator24);
            this.mnuLogging.Items.Add(this.cmdOpenLogfile);
            this.mnuLogging.Items.Add(this.cmdOpenLogfilePath);
            this.mnuLogging.Items.Add(this.separator25);
            this.mnuLogging.Items.Add(this.cmdDeleteLogfile);
            this.mnuLogging.Label = "Logging";
            this.mnuLogging.Name = "mnuLogging";
            this.mnuLogging.ShowImage = true;
            // 
            // cmdLoggingOn
            // 
            this.cmdLoggingOn.Image = global::LeavePlanner.Properties.Resources.OK_32x32;
            this.cmdLoggingOn.Label = "Logging On (Error, Warning)";
            this.cmdLoggingOn.Name = "cmdLoggingOn";
            this.cmdLoggingOn.ShowImage = true;
            this.cmdLoggingOn.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // cmdLoggingOnDebug
            // 
            this.cmdLoggingOnDebug.Image = global::LeavePlanner.Properties.Resources.OK_32x32;
            this.cmdLoggingOnDebug.Label = "Logging On (Error, Warning, Info)";
            this.cmdLoggingOnDebug.Name = "cmdLoggingOnDebug";
            this.cmdLoggingOnDebug.ShowImage = true;
            this.cmdLoggingOnDebug.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // cmdLoggingOff
            // 
            this.cmdLoggingOff.Image = global::LeavePlanner.Properties.Resources.Off_32x32;
            this.cmdLoggingOff.Label = "Logging Off";
            this.cmdLoggingOff.Name = "cmdLoggingOff";
            this.cmdLoggingOff.ShowImage = true;
            this.cmdLoggingOff.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // separator24
            // 
            this.separator24.Name = "separator24";
            // 
            // cmdOpenLogfile
            // 
            this.cmdOpenLogfile.Image = global::LeavePlanner.Properties.Resources.Log_32x32;
            this.cmdOpenLogfile.Label = "Open Logfile";
            this.cmdOpenLogfile.Name = "cmdOpenLogfile";
            this.cmdOpenLogfile.ShowImage = true;
            this.cmdOpenLogfile.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // cmdOpenLogfilePath
            // 
            this.cmdOpenLogfilePath.Image = global::LeavePlanner.Properties.Resources.explorer_32x32;
            this.cmdOpenLogfilePath.Label = "Show Logfile in Explorer";
            this.cmdOpenLogfilePath.Name = "cmdOpenLogfilePath";
            this.cmdOpenLogfilePath.ShowImage = true;
            this.cmdOpenLogfilePath.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // separator25
            // 
            this.separator25.Name = "separator25";
            // 
            // cmdDeleteLogfile
            // 
            this.cmdDeleteLogfile.Label = "Delete Logfile";
            this.cmdDeleteLogfile.Name = "cmdDeleteLogfile";
            this.cmdDeleteLogfile.ShowImage = true;
            this.cmdDeleteLogfile.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionDevelop);
            // 
            // mnuNewPlannerFile
            // 
            this.mnuNewPlannerFile.Image = global::LeavePlanner.Properties.Resources.Ferienkalender_32x32;
            this.mnuNewPlannerFile.Items.Add(this.cmdCreateNewPlanner_A12);
            this.mnuNewPlannerFile.Items.Add(this.cmdCreateNewPlanner_A24);
            this.mnuNewPlannerFile.Items.Add(this.cmdCreateNewPlanner_B12);
            this.mnuNewPlannerFile.Items.Add(this.cmdCreateNewPlanner_B24);
            this.mnuNewPlannerFile.Label = "Absenzkalender";
            this.mnuNewPlannerFile.Name = "mnuNewPlannerFile";
            this.mnuNewPlannerFile.ShowImage = true;
            // 
            // cmdCreateNewPlanner_A12
            // 
            this.cmdCreateNewPlanner_A12.Label = "Neues Kalenderfile A12";
            this.cmdCreateNewPlanner_A12.Name = "cmdCreateNewPlanner_A12";
            this.cmdCreateNewPlanner_A12.OfficeImageId = "ExcelSpreadsheetInsert";
            this.cmdCreateNewPlanner_A12.ShowImage = true;
            this.cmdCreateNewPlanner_A12.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdCreateNewPlanner_A24
            // 
            this.cmdCreateNewPlanner_A24.Label = "Neues Kalenderfile A24";
            this.cmdCreateNewPlanner_A24.Name = "cmdCreateNewPlanner_A24";
            this.cmdCreateNewPlanner_A24.OfficeImageId = "ExcelSpreadsheetInsert";
            this.cmdCreateNewPlanner_A24.ShowImage = true;
            this.cmdCreateNewPlanner_A24.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdCreateNewPlanner_B12
            // 
            this.cmdCreateNewPlanner_B12.Label = "Neues Kalenderfile B12";
            this.cmdCreateNewPlanner_B12.Name = "cmdCreateNewPlanner_B12";
            this.cmdCreateNewPlanner_B12.OfficeImageId = "ExcelSpreadsheetInsert";
            this.cmdCreateNewPlanner_B12.ShowImage = true;
            this.cmdCreateNewPlanner_B12.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // cmdCreateNewPlanner_B24
            // 
            this.cmdCreateNewPlanner_B24.Label = "Neues Kalenderfile B24";
            this.cmdCreateNewPlanner_B24.Name = "cmdCreateNewPlanner_B24";
            this.cmdCreateNewPlanner_B24.OfficeImageId = "ExcelSpreadsheetInsert";
            this.cmdCreateNewPlanner_B24.ShowImage = true;
            this.cmdCreateNewPlanner_B24.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DoActionF);
            // 
            // Ribbon1
            // 
            this.Name = "Ribbon1";
            this.OfficeMenu.Items.Add(this.mnuNewPlannerFile);
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tabDVLeavePlanner);
            this.Tabs.Add(this.tabDevelop);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Ribbon1_Load);
            this.tabDVLeavePlanner.ResumeLayout(false);
            this.tabDVLeavePlanner.PerformLayout();
            this.grpAllgemein.ResumeLayout(false);
            this.grpAllgemein.PerformLayout();
            this.grpEdit.ResumeLayout(false);
            this.grpEdit.PerformLayout();
            this.boxEdit1.ResumeLayout(false);
            this.boxEdit1.PerformLayout();
            this.grpIXTEREN.ResumeLayout(false);
            this.grpIXTEREN.PerformLayout();
            this.grpAutoFilter.ResumeLayout(false);
            this.grpAutoFilter.PerformLayout();
            this.grpCalendar365.ResumeLayout(false);
            this.grpCalendar365.PerformLayout();
            this.grpAdministration.ResumeLayout(false);
            this.grpAdministration.PerformLayout();
            this.grpAbsence.ResumeLayout(false);
            this.grpAbsence.PerformLayout();
            this.grpInfo.ResumeLayout(false);
            this.grpInfo.PerformLayout();
            this.tabDevelop.ResumeLayout(false);
            this.tabDevelop.PerformLayout();
            this.grpDebug.ResumeLayout(false);
            this.grpDebug.PerformLayout();
            this.ResumeLayout(false);
        }

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabDVLeavePlanner;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpInfo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdHelp;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuInfo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAboutSoftware;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAboutPlannerFile;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAboutExcel;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdHomepage;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuLanguage;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdGerman;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdEnglish;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowLZ;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAbsence;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdActionClear;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator3;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAutoFilter;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdApplyAutoFilterSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdClearAutoFilter;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton sbnSaveAutoFilterSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteAutoFilterSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAdministration;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAddUser;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteUser;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpAllgemein;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuAllgemein;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdFixHeaderRowsOnOff;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideEmpColumns;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuShowHideColumns;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideStatColumns;
        private Microsoft.Office.Tools.Ribbon.RibbonTab tabDevelop;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpDebug;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuDebugTools;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewTemplate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdRepairStyles;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdTest;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuAdmin;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuLegende;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdInsertLegend;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteAllLegends;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpEdit;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdGotoToday;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator4;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdUnprotectSheet;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdProtectSheet;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideAdminSheet;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator5;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator6;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdRepairBorder;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator7;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdLoginAsAdmin;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdChangePassword;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowLogin;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuSetup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPrepareForNextYear;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdHolidayAssistant;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator8;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideKWRow;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideHolidayRow;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator9;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator10;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdEditComment;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteComment;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideAllComments;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAdjustAllComments;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuView;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdViewNormal;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdViewPagebreak;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator11;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdViewPrint;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbOptimizeForPrint;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPrepareForPrint;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdViewPrint2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSetCalendarDate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdOptions;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator12;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdViewPagebreak2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdViewNormal2;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator13;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSaveAsPDF;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdImport;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator14;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAddTestEmployees;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator15;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdLegendSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdChangeAbsenzArten;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator16;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbEditComment;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteComment2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideAllComments2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAdjustAllComments2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowLZ2;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator17;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdHelp2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSaveAsPDF2;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator18;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdChangeColumnWidths;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPrepareForMailMerge;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbUpdateStatistic;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdUpdateStatisticSpecial;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdUpdateStatisticYear;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowSortDialog;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAddUser2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteUser2;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator19;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpCalendar365;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbCreateCalendar365;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdMakeCalendar365ForSelectedUser;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdMakeCalendar365ForVisibleUsers;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator20;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSetSundayBorder;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSetMondayBorder;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdHideSaSo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButtonGroup boxEdit1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowAllDays;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton xxx;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator21;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdUpdateSoftware;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator23;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewFile_A12;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewFile_A24;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator22;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewFile_B12;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewFile_B24;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdOpenSettingsFolder;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuNewPlannerFile;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewPlanner_A12;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewPlanner_A24;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewPlanner_B12;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewPlanner_B24;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuLogging;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdLoggingOn;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdLoggingOff;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator24;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdOpenLogfile;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator25;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteLogfile;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateSerieAbsence;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator26;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteSerieAbsence;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton sbnClearAutoFilter;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAutoFilterOnOff;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdUpdateStatisticStartToNow;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideLegend;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuResourceplanning;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateResourceRow;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPrepareCalendarForResourceplanning;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator27;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteResourceplanningRows;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdInsertLegendMulti12;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdInsertLegendMulti6;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator29;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuCleanAndRepair;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowAllAbsenceCells;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdRepairRangeNames;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdChangeCalendarDesign;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteFormulaSaSoF;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCleanWorkbookForProduction;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator30;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdOpenLogfilePath;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdLoggingOnDebug;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuNewPlannerFile2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewPlannerA24;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateNewPlannerB24;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdLanguageAuto;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbCreateResourceRow;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCreateResourceRow2;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator31;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteFormulaSaSoF2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCleanResourceplanningRows2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDeleteResourceplanningRows2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAddResourceplanningRows2;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator32;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPrepareCalendarForResourceplanning2;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator33;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdAddResourceplanningRows;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdCleanResourceplanningRows;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpIXTEREN;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowFormQualifikationen;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSwitchCalendarColumnWidth;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideCommentRows;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbSAPExport;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSAPExportDialog;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuToolsIXTEREN;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSAPBLSShowExportFileInExplorer;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSAPBLSShowQFileInExplorer;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbWeek0;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbWeek1;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbWeek2;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbWeek3;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spbWeek4;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator28;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDefineWeekSettings0;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPDFWeek0;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDefineWeekSettings1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPDFWeek1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDefineWeekSettings2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPDFWeek2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDefineWeekSettings3;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPDFWeek3;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdDefineWeekSettings4;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPDFWeek4;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator34;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator35;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideResourceFormulaRows;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowHideResourceFormulaRows2;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator36;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator37;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator38;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdWeek1ChooseKW;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPDFWeek1ChooseKW;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator39;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdWeek2ChooseKW;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPDFWeek2ChooseKW;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator40;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdWeek3ChooseKW;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPDFWeek3ChooseKW;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator41;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdWeek4ChooseKW;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdPDFWeek4ChooseKW;
    }
}

#pragma warning restore 1591
