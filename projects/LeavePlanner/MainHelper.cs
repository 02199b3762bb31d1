/*
 * Drives an Excel leave calendar through adapters over a calendar sheet, an admin sheet holding
 * licence cells and settings, and a very hidden store sheet. It finds every row and column through
 * named ranges such as field_FirstDay and field_FE_Total. An absence is a cell whose fill colour
 * equals an action's BGColor: painting methods set these colours, and statistics count them per
 * action into columns starting at field_FE_Total. GetColNrByDate maps dates to columns and returns
 * -1 before and 999999 after the calendar. MainStart runs the startup order, the selection handler
 * keeps non-admins on their own login row, and ResetCacheValues must follow any date change.
 */
using EvviMex;
using EvviMex.OfficeTools.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using oexcel = Microsoft.Office.Interop.Excel;


namespace LeavePlanner
{
    public class MainHelper
    {

        #region private fields

        /// <summary>
        /// Passed as CompanyID into every key encode and decode call on the DVLZ3 object in this
        /// class.
        /// </summary>
        private const string lzCompanyID = "YOUR_COMPANY_ID";
        /// <summary>
        /// Cast to int, this is the number of columns per calendar day and the step in all column
        /// arithmetic. Date gives one column per day and Day gives two half-day columns, which is
        /// why the Day paths add one to end columns and halve counted statistics.
        /// </summary>
        private TemplateType _templateType = TemplateType.Date;
        private ExcelWorkbookAdapter _ewa;
        private ExcelWorksheetAdapter _ewsKalender;
        private ExcelWorksheetAdapter _ewsAdmin;
        /// <summary>
        /// Created on first use of EWSStore, which also adds the hidden sheet when it is missing.
        /// </summary>
        private ExcelWorksheetAdapter _ewsStore;
        /// <summary>
        /// Result of the last licence evaluation. CheckLizenz and ReadLizenz set it and
        /// CheckNotTooMuchLicenses can clear it. CheckActionAllowed, CheckFirstStart, MainStart and
        /// the print footer read it.
        /// </summary>
        private bool _LZ_Valid;
        /// <summary>
        /// Stays true unless CheckLizenz sees a Full status; before printing it picks between the
        /// trial and the full footer text.
        /// </summary>
        private bool _LZ_TrialMode = true;
        /// <summary>
        /// Number of users allowed by the decoded key. AddUser and CheckNotTooMuchLicenses compare
        /// employee rows with it, and ReadLizenz sets it to zero for an invalid key, so then no
        /// user can be added.
        /// </summary>
        private int _LZ_LicenseCount;
        /// <summary>
        /// Lazily filled action list indexed by action number. Several methods read the field
        /// directly, but only after touching MyActions first so that the list is loaded.
        /// </summary>
        private List<LPAction> _myActions;
        /// <summary>
        /// Action list from before an edit. ShowLegendDialog compares it with MyActions entry by
        /// entry to update statistic headers and calendar colours, so the two lists must line up by
        /// position.
        /// </summary>
        private List<LPAction> _myOldActions;
        private LegendHelper _legendHelper;
        private ResourceplannnerHelper _resourceplannnerHelper;
        private IXTEREN.IXTERENHelper _ixterenHelper;
        private AdminSettings _adminSettings;
        private Version _sheetVersion;
        /// <summary>
        /// Admin flag. It starts true so that startup applies the admin protection options and the
        /// selection guard lets everything through; IsSuperUser recomputes it at the end of
        /// MainStart and in SecondStart.
        /// </summary>
        private bool _superUser = true;
        /// <summary>
        /// Last selection a non-admin was allowed to make, as an A1 address. The selection handler
        /// returns to it when a new selection is refused. It starts as the name of the default
        /// range.
        /// </summary>
        private string _LastActiveCellAddress = "field_Default";
        /// <summary>
        /// Per-weekday flags from range_SetupHeaderFormatConditions, indexed by weekday number
        /// minus one. Filled on first use and cleared by ResetHeaderSetupValues or
        /// ResetCacheValues.
        /// </summary>
        private List<int> _HeaderSetupValues;
        /// <summary>
        /// Caches for the holiday row, first calendar date and first date column. Zero or null
        /// means not read yet, and ResetCacheValues returns them to that state after the calendar
        /// dates move.
        /// </summary>
        private int _holidayRow = 0;
        private DateTime? _firstCalendarDate;
        private int _firstDateCol = 0;
        /// <summary>
        /// Set once the formula add-in has been found or loaded, so later checks skip the file
        /// lookup.
        /// </summary>
        private bool _XLLLoaded = false;
        #endregion

        #region constructor & destructor

        /// <summary>
        /// The template type and sheet version come from document properties. Workbooks without
        /// them are treated as Date template and version "0.0".
        /// </summary>
        public MainHelper(oexcel.Workbook wb)
        {
            _ewa = new ExcelWorkbookAdapter(wb);
            _ewsKalender = new ExcelWorksheetAdapter(_ewa.GetWorksheetByCodeName("Sheet_Calendar"));
            _ewsAdmin = new ExcelWorksheetAdapter(_ewa.GetWorksheetByCodeName("Sheet_Admin"));
            // A missing property falls back to the Date layout, so workbooks without it are
            // treated as one column per day.
            _templateType = _ewa.CustomDocProperties.GetProperty<TemplateType>("PRG_CellsPerDay", TemplateType.Date);
            string sheetVersionNr = _ewa.CustomDocProperties.GetProperty<string>("Prg_SheetVersion", "0.0");
            // The property text is parsed by the Version constructor, which throws for text not in
            // major.minor form; the "0.0" default keeps workbooks without the property working.
            _sheetVersion = new Version(sheetVersionNr);
            _adminSettings = new AdminSettings();
            // Settings are read once here; methods that change them later write them back with
            // SaveSettings.
            _adminSettings.LoadSettings(_ewsAdmin);
        }

        /// <summary>
        /// Releases the two sheet adapters before the workbook adapter they were obtained from.
        /// </summary>
        public void Dispose()
        {
            _ewsKalender.Dispose();
            _ewsAdmin.Dispose();
            _ewa.Dispose();
        }
        #endregion

        #region public properties
        public oexcel.Workbook WB
        {
            get
            {
                return _ewa.WB;
            }
        }
        public ExcelWorkbookAdapter EWA
        {
            get
            {
                return _ewa;
            }
        }
        public ExcelWorksheetAdapter EWSKalender
        {
            get
            {
                return _ewsKalender;
            }
        }
        public ExcelWorksheetAdapter EWSAdmin
        {
            get
            {
                return _ewsAdmin;
            }
        }
        /// <summary>
        /// On first access the sheet is looked up by name and created when absent.
        /// xlSheetVeryHidden keeps it out of Excel's Unhide list, so only code can show it. The
        /// adapter is cached, so later calls reuse the same sheet.
        /// </summary>
        public ExcelWorksheetAdapter EWSStore
        {
            get
            {
                if (_ewsStore == null)
                {
                    oexcel.Worksheet ws = this.EWA.GetWorksheetByName("StoreVisibleColumns");
                    if (ws == null)
                    {
                        ws = this.EWA.WB.Worksheets.Add() as oexcel.Worksheet;
                        ws.Name = "StoreVisibleColumns";
                        ws.Visible = oexcel.XlSheetVisibility.xlSheetVeryHidden;
                    }
                    _ewsStore = new ExcelWorksheetAdapter(ws);
                }
                return _ewsStore;
            }
        }
        /// <summary>
        /// Created on first use and shared by the legend operations; MyActions does not use it and
        /// builds its own LegendHelper.
        /// </summary>
        public LegendHelper MyLegendHelper
        {
            get
            {
                if (_legendHelper == null)
                {
                    _legendHelper = new LegendHelper();
                }
                return _legendHelper;
            }
        }
        public ResourceplannnerHelper MyResourceplannnerHelper
        {
            get
            {
                if (_resourceplannnerHelper == null)
                {
                    _resourceplannnerHelper = new ResourceplannnerHelper();
                }
                return _resourceplannnerHelper;
            }
        }

        /// <summary>
        /// Created on first use with this instance passed to its constructor.
        /// </summary>
        public IXTEREN.IXTERENHelper MyIXTERENHelper
        {
            get
            {
                if (_ixterenHelper == null)
                {
                    _ixterenHelper = new IXTEREN.IXTERENHelper(this);
                }
                return _ixterenHelper;
            }
        }

        public TemplateType MyTemplateType
        {
            get
            {
                return _templateType;
            }
        }

        /// <summary>
        /// On first read the actions are loaded from the workbook through a new LegendHelper. Later
        /// reads return the same list until the setter replaces it, so changes made on the list are
        /// seen by every method that uses it.
        /// </summary>
        public List<LPAction> MyActions
        {
            get
            {
                if (_myActions == null)
                {
                    LegendHelper lh = new LegendHelper();
                    _myActions = lh.ReadActions(_ewa, 0);
                }
                return _myActions;
            }
            set
            {
                _myActions = value;
            }
        }

        public List<LPAction> MyOldActions
        {
            get
            {
                return _myOldActions;
            }
            set
            {
                _myOldActions = value;
            }
        }
        public AdminSettings MyAdminSettings
        {
            get
            {
                return _adminSettings;
            }

        }

        public int LZLicenseCount
        {
            get { return _LZ_LicenseCount; }
        }
        public bool LZIsTrial
        {
            get { return _LZ_TrialMode; }
        }

        public Version SheetVersion
        {
            get { return _sheetVersion; }
        }

        /// <summary>
        /// Screen rectangle of the Excel window. It positions the please-wait dialog and is passed
        /// to the legend colour update.
        /// </summary>
        public Rectangle ExcelRectangle
        {
            get
            {
                return ExcelBase.GetApplicationWindowRectangle(MyGlobals.Instance.MyApp);
            }
        }

        /// <summary>
        /// Read from a workbook variable on every call; a workbook without the variable counts as
        /// false.
        /// </summary>
        public bool IsIXTERENTemplate
        {
            get
            {
                return _ewa.Variables.GetVariable<bool>("PRG_IXTEREN", false);
            }
        }
        #endregion


        #region public main methods
        /// <summary>
        /// Runs when the workbook opens, and the order of steps matters. Sheets are protected and
        /// the licence is settled before anything that reads _LZ_Valid. Admin status is decided
        /// only at the end, after the setup dialogs have run with admin rights.
        /// </summary>
        public void MainStart()
        {
            // Both sheets are protected while _superUser is still true, so the calendar sheet
            // first gets the admin options. It is protected again below once the real admin status
            // is known.
            Protect_CalendarSheet();
            Protect_AdminSheet();

            _ewsKalender.WS.Activate();

            // Forced to true so that the licence dialogs and the column, filter and freeze work
            // below are not limited to the user's own row.
            _superUser = true;
            // Must run before CheckLizenz. When the key cell is empty it writes a trial key, which
            // CheckLizenz then decodes instead of finding no key.
            CheckFirstStartNoLicense();
            CheckLizenz();

            // The return value is ignored. The call matters because it may count another warning
            // and set _LZ_Valid to false.
            CheckNotTooMuchLicenses();

            // The fallback address for the selection guard starts at the default range name in
            // each session.
            _LastActiveCellAddress = "field_Default";

            ShowHideColumns();
            // When the setting is on, all date columns are unhidden, except the last day in
            // periods shorter than 366 days.
            if (this.MyAdminSettings.ShowAllDaysAfterWorkbookopen)
            {
                ShowDateRange();
            }

            // Argument 1 only turns frozen panes on, and leaves them alone when they are already
            // on.
            FixHeaderRowsOnOff(1);

            // CheckFirstStart returns true only when the first-start and holiday dialogs both ran.
            // The saved filter settings are applied only when that did not happen.
            if (!CheckFirstStart())
            {
                ApplyAutoFilter();
            }

            // The info dialog is shown unless the registry flag under the current user's key is
            // set; a missing value counts as false.
            if (!EvviMex.DVRegistry.ReadBoolValue("HKCU\\Software\\EvviMex\\LeavePlanner", "Regkey_DontShowNewInfo", false))
            {
                Forms.frmCalendarInfo info = new Forms.frmCalendarInfo();
                info.ShowDialog();
            }

            // The real admin state is decided here, and the sheet is protected again so that a
            // non-admin loses the formatting rights granted above.
            _superUser = IsSuperUser();
            Protect_CalendarSheet();
            if (_LZ_Valid == true)
            {
                // Version equality compares all four components. The parsed "7.7" and new
                // Version(7, 7) both leave build and revision unset, so a Day-layout sheet at that
                // version is upgraded once; afterwards the property reads 7.8.
                if (_sheetVersion == new Version(7, 7) && _templateType == TemplateType.Day)
                {
                    UpdateSheetV77ToV78();
                }
                // Selects today's cell in the user's row; skipped entirely when the licence is
                // invalid.
                ChooseUserRow();
            }

            // Passing false tries to load the formula add-in without showing an error when loading
            // fails.
            this.CheckIsEvviMexFormulaXLLLoaded(false);
        }

        public void SecondStart()
        {
            // Records the active cell as the last allowed address and recomputes admin status. A1
            // style is used because the selection handler passes this text back to GetRange.
            _LastActiveCellAddress = _ewa.ActiveCell.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
            _superUser = IsSuperUser();
        }

        /// <summary>
        /// Adds (add = true) or removes the workbook's event handlers: the licence footer before
        /// printing and the selection guard of the calendar sheet. They are removed first, so
        /// adding twice still wires each handler once.
        /// </summary>
        public void AddWorkbookEvents(bool add)
        {
            _ewa.WB.BeforePrint -= WB_BeforePrint;
            _ewsKalender.WS.SelectionChange -= WSCalendar_SelectionChange;
            if (add)
            {
                _ewa.WB.BeforePrint += WB_BeforePrint;
                _ewsKalender.WS.SelectionChange += WSCalendar_SelectionChange;
            }
        }

        /// <summary>
        /// Sets the calendar sheet's right footer before every print. Cancel is never set, so
        /// printing always goes on. "&amp;8" is Excel's header and footer code for an 8-point font.
        /// </summary>
        private void WB_BeforePrint(ref bool Cancel)
        {

            // When the key cell's last character is "9", the method returns and the footer keeps
            // whatever it held before.
            if (StringTools.Right(this.EWSAdmin.GetCellValue<string>("LZ_Key", string.Empty), 1) == "9")
            {
                return;
            }

            if (_LZ_Valid == true)
            {
                // A valid trial gets the trial text. A valid full licence gets the two
                // licence-holder lines formatted into the full text.
                if (_LZ_TrialMode == true)
                {
                    this.EWSKalender.WS.PageSetup.RightFooter = "&8" + LeavePlanner.Properties.Resources.msgFooterRightTrial;
                }
                else
                {
                    string line1 = this.EWSAdmin.GetCellValue<string>("LZ_LicenseForLine1", string.Empty);
                    string line2 = this.EWSAdmin.GetCellValue<string>("LZ_LicenseForLine2", string.Empty);
                    this.EWSKalender.WS.PageSetup.RightFooter = "&8" + String.Format(LeavePlanner.Properties.Resources.msgFooterRightFull, line1, line2);
                }
            }
            else
            {
                // Without a valid licence, the footer shows the no-licence text followed by the
                // purchase URL that the DVLZ3 object returns for the UI language.
                EvviMex.LZ.DVLZ3 LZ = new EvviMex.LZ.DVLZ3();
                string URLPrice = LZ.ReadURLBuyLZ((int)EvviMex.LZ.PID.LeaveCalendarTemplate, MyGlobals.Instance.UILanguage);
                this.EWSKalender.WS.PageSetup.RightFooter = "&8" + LeavePlanner.Properties.Resources.msgFooterRightNoLicense + " " + URLPrice;
            }
        }

        private void WSCalendar_SelectionChange(oexcel.Range Target)
        {
            // Admins are never restricted. The flag is the one set by startup, IsSuperUser or
            // LoginAsAdmin.
            if (_superUser == true)
            {
                return;
            }

            try
            {
                // Events are off while the handler moves the selection; otherwise the Select calls
                // below would raise SelectionChange again and re-enter this handler. The finally
                // block turns them back on even after an error.
                _ewa.WB.Application.EnableEvents = false;

                // CheckPermission refuses selections outside the date columns and any row whose
                // login is not the current Windows user. A refused selection is replaced by the
                // last allowed address, or by the default range when none is stored.
                if (CheckPermission(Target) == false)
                {
                    if (string.IsNullOrEmpty(_LastActiveCellAddress) == false)
                    {
                        this.EWSKalender.GetRange(_LastActiveCellAddress).Select();
                    }
                    else
                    {
                        GetDefaultRange().Select();
                    }
                    _ewa.WB.Application.ScreenUpdating = true;
                }
                else
                {
                    // Only the first area's address is kept, so a later refusal returns to that
                    // area rather than to the whole multi-area selection.
                    _LastActiveCellAddress = Target.Areas[1].get_Address(Type.Missing, Type.Missing, oexcel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                }
            }
            catch (Exception e)
            {
                WinTools.DisplayErrorMsg(e);
            }
            finally
            {
                _ewa.WB.Application.EnableEvents = true;
            }
        }
        #endregion

        #region Lizenz

        /// <summary>
        /// Makes sure a trial key exists. When the key cell is empty and PRG_Info is still 0, the
        /// trial key kept in the global settings is written into the workbook; if the settings have
        /// none, one is generated and saved there first. PRG_Info then becomes 1, so this happens
        /// once per workbook. When the workbook already has a key, only the settings receive a
        /// trial key, and only if they lack one.
        /// </summary>
        private void CheckFirstStartNoLicense()
        {
            if (string.IsNullOrEmpty(_ewsAdmin.GetCellValue<string>("LZ_Key")))
            {
                // noch keine licence erstellt!
                // prüfen ob es schon einmal berechnet wurde!
                if (_ewa.CustomDocProperties.GetProperty<int>("PRG_Info", 0) == 0)
                {
                    // testlicense einbauen
                    string trialkey = MyGlobals.Instance.MySettings.VC.GetVariable<string>("TrialLicense", string.Empty);
                    // Once a trial key is stored in the settings, every new workbook on this
                    // machine gets that same key rather than a newly generated one.
                    if (string.IsNullOrEmpty(trialkey))
                    {
                        EvviMex.LZ.DVLZ3 LZ = new EvviMex.LZ.DVLZ3();
                        trialkey = LZ.CodeLZKey(lzCompanyID, (int)EvviMex.LZ.PID.LeaveCalendarTemplate, 1, EvviMex.LZ.ETrialDays.Trial360Day, 30, "Testuser", "Testuser", string.Empty, false, true, false, DateTime.Now);
                        // The key and both holder lines are written together because CheckLizenz
                        // reads all three into Info before decoding.
                        _ewsAdmin.GetRangeByName("LZ_Key").Value2 = trialkey;
                        _ewsAdmin.GetRangeByName("LZ_LicenseForLine1").Value2 = "Testuser";
                        _ewsAdmin.GetRangeByName("LZ_LicenseForLine2").Value2 = "Testuser";

                        // Marks the workbook so this branch is not entered again;
                        // CleanWorkbookForProduction sets the property back to 0.
                        _ewa.CustomDocProperties.SetProperty("PRG_Info", 1);
                        MyGlobals.Instance.MySettings.VC.SetVariable<string>("TrialLicense", trialkey);
                        MyGlobals.Instance.MySettings.Save();
                    }
                    else
                    {
                        _ewsAdmin.GetRangeByName("LZ_Key").Value2 = trialkey;
                        _ewsAdmin.GetRangeByName("LZ_LicenseForLine1").Value2 = "Testuser";
                        _ewsAdmin.GetRangeByName("LZ_LicenseForLine2").Value2 = "Testuser";
                        _ewa.CustomDocProperties.SetProperty("PRG_Info", 1);
                    }
                }
            }
            else
            {
                // The workbook already has a key: only the settings get a trial key, if they have
                // none, and the workbook is left untouched.
                if (string.IsNullOrEmpty(MyGlobals.Instance.MySettings.VC.GetVariable<string>("TrialLicense", string.Empty)))
                {
                    EvviMex.LZ.DVLZ3 LZ = new EvviMex.LZ.DVLZ3();
                    string trialkey = LZ.CodeLZKey(lzCompanyID, (int)EvviMex.LZ.PID.LeaveCalendarTemplate, 1, EvviMex.LZ.ETrialDays.Trial360Day, 30, "Testuser", "Testuser", string.Empty, false, true, false, DateTime.Now);
                    MyGlobals.Instance.MySettings.VC.SetVariable<string>("TrialLicense", trialkey);
                    MyGlobals.Instance.MySettings.Save();
                }
            }
        }
        /// <summary>
        /// Evaluates the key in the admin sheet and may show the licence dialog. It writes the
        /// outcome back to the admin cells and sets _LZ_Valid, _LZ_TrialMode and _LZ_LicenseCount.
        /// It returns true for a Full or TrialOK status, or when a key was generated for a NoKey
        /// status.
        /// </summary>
        public bool CheckLizenz(bool forceShowMode = false)
        {
            EvviMex.LZ.DVLZ3 LZ = new EvviMex.LZ.DVLZ3();
            bool result = false;
            string key = _ewsAdmin.GetCellValue<string>("LZ_Key", string.Empty);
            string line1 = _ewsAdmin.GetCellValue<string>("LZ_LicenseForLine1", string.Empty);
            string line2 = _ewsAdmin.GetCellValue<string>("LZ_LicenseForLine2", string.Empty);
            // The check date given to the decoder is the calendar's last date, not today.
            DateTime checkDate = this.GetLastCalendarDate(null);
            LZ.Info.key = key;
            LZ.Info.LicenseForLine1 = line1;
            LZ.Info.LicenseForLine2 = line2;
            LZ.Info.CompanyID = lzCompanyID;
            LZ.Info.checkDate = checkDate;

            if (LZ.DecodeLZKey() == true)
            {
                if (LZ.Info.LZStatus == EvviMex.LZ.LZStatus.Full)
                {
                    result = true;
                }
                if (LZ.Info.LZStatus == EvviMex.LZ.LZStatus.TrialOK)
                {
                    result = true;
                    // A key can ask for the trial information to be shown even while it is valid;
                    // this forces the dialog below.
                    if (LZ.Info.forceTrialInfo == true)
                    {
                        forceShowMode = true;
                    }
                }
                if (LZ.Info.LZStatus == EvviMex.LZ.LZStatus.TrialEnd || LZ.Info.LZStatus == EvviMex.LZ.LZStatus.FullEnd)
                {
                    // For an expired trial or full status, the dialog below gets today's date
                    // instead of the calendar end.
                    checkDate = DateTime.Today;
                }
            }

            // The dialog opens only for an invalid result or a forced display. When it returns
            // true, the key, holder lines, user count and product level from Info are saved, and
            // the warning counter restarts at 0. This is the only place in this class that resets
            // that counter.
            if ((result == false || forceShowMode == true) && LZ.ShowLZFormular(lzCompanyID, LeavePlanner.Properties.Resources.LZProductName, (int)EvviMex.LZ.PID.LeaveCalendarTemplate, key, line1, line2, forceShowMode, checkDate) == true)
            {
                _ewsAdmin.GetRangeByName("LZ_Key").Value2 = LZ.Info.key;
                _ewsAdmin.GetRangeByName("LZ_LicenseForLine1").Value2 = LZ.Info.LicenseForLine1;
                _ewsAdmin.GetRangeByName("LZ_LicenseForLine2").Value2 = LZ.Info.LicenseForLine2;
                _ewsAdmin.GetRangeByName("LZ_LicenseCount").Value2 = LZ.Info.CountUser;
                _ewsAdmin.GetRangeByName("LZ_ProductLevel").Value2 = LZ.Info.ProductLevel;
                _ewsAdmin.GetRangeByName("LZ_WarningCount").Value2 = 0;

            }

            // The switch reads the status from Info after the optional dialog. Full and TrialOK
            // make the result true and set trial mode accordingly; any other status keeps the
            // value computed above.
            switch (LZ.Info.LZStatus)
            {
                case EvviMex.LZ.LZStatus.Full:
                    {
                        result = true;
                        _LZ_TrialMode = false;
                        break;
                    }
                case EvviMex.LZ.LZStatus.TrialOK:
                    {
                        _LZ_TrialMode = true;
                        result = true;
                        break;
                    }
                case EvviMex.LZ.LZStatus.NoKey:
                    {
                        // check ob es nicht bei der trail-version der erste start ist
                        if (_ewa.CustomDocProperties.GetProperty<string>("PRG_Info", string.Empty) == string.Empty)
                        {
                            // For NoKey in a workbook whose PRG_Info property is empty, a key with
                            // empty holder lines is generated and stored, and the licence counts
                            // as valid.
                            key = LZ.CodeLZKey(lzCompanyID, (int)EvviMex.LZ.PID.LeaveCalendarTemplate, 1, EvviMex.LZ.ETrialDays.Trial360Day, 30, string.Empty, string.Empty, string.Empty, true, true, false, DateTime.Now);
                            _ewsAdmin.GetRangeByName("LZ_Key").Value2 = key;
                            _ewsAdmin.GetRangeByName("LZ_LicenseCount").Value2 = LZ.Info.CountUser;
                            _ewsAdmin.GetRangeByName("LZ_ProductLevel").Value2 = LZ.Info.ProductLevel;
                            result = true;
                            _ewa.CustomDocProperties.SetProperty("PRG_Info", "1");
                        }
                        break;
                    }
            }

            // Every outcome is stored in the admin sheet. ReadLizenz later combines the LZ_Valid
            // cell with a fresh decode.
            _ewsAdmin.GetRangeByName("LZ_Valid").Value2 = result;
            _ewsAdmin.GetRangeByName("LZ_LicenseCount").Value2 = LZ.Info.CountUser;
            _ewsAdmin.GetRangeByName("LZ_ProductLevel").Value2 = LZ.Info.ProductLevel;
            _LZ_Valid = result;

            _LZ_LicenseCount = LZ.Info.CountUser;
            return result;
        }

        /// <summary>
        /// Compares employee rows with the licensed user count. Each start over the limit raises
        /// the warning counter in the admin sheet and shows a message. Example: with 12 employees
        /// and 10 licences the warning appears; on the 16th such start the counter exceeds 15,
        /// LZ_Valid is stored as false and the method returns false.
        /// </summary>
        private bool CheckNotTooMuchLicenses()
        {
            // The employee region includes its header row, hence minus one; a table with only the
            // header gives 0.
            int dataRows = this.GetEmpDataRange().Rows.Count - 1;
            int licensedRows = _LZ_LicenseCount;
            if (dataRows <= licensedRows)
            {
                return true;
            }
            int warningCount = _ewsAdmin.GetCellValue<int>("LZ_WarningCount") + 1;
            // Up to 15 over-limit starts only warn; from the 16th on, the licence is marked
            // invalid in both the cell and the field.
            if (warningCount > 15)
            {
                _ewsAdmin.GetRangeByName("LZ_Valid").Value2 = false;
                _LZ_Valid = false;
            }
            _ewsAdmin.GetRangeByName("LZ_WarningCount").Value2 = warningCount;
            EvviMex.LZ.DVLZ3 LZ = new EvviMex.LZ.DVLZ3();
            string URLPrice = LZ.ReadURLBuyLZ((int)EvviMex.LZ.PID.LeaveCalendarTemplate, MyGlobals.Instance.UILanguage);
            MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgErrorTooMuchLicenses, dataRows, licensedRows, URLPrice), String.Format(LeavePlanner.Properties.Resources.titErrorTooMuchLicenses, warningCount), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return (warningCount <= 15);
        }

        /// <summary>
        /// Re-evaluates the licence without dialogs or writes. The key must decode to Full or
        /// TrialOK and the stored LZ_Valid cell must be true, so a workbook made invalid by the
        /// warning counter stays invalid. An invalid result sets the licensed count to 0, which
        /// makes AddUser refuse every addition.
        /// </summary>
        public void ReadLizenz()
        {
            EvviMex.LZ.DVLZ3 LZ = new EvviMex.LZ.DVLZ3();
            LZ.Info.key = _ewsAdmin.GetCellValue<string>("LZ_Key", string.Empty);
            LZ.Info.LicenseForLine1 = _ewsAdmin.GetCellValue<string>("LZ_LicenseForLine1", string.Empty);
            LZ.Info.LicenseForLine2 = _ewsAdmin.GetCellValue<string>("LZ_LicenseForLine2", string.Empty);
            LZ.Info.CompanyID = lzCompanyID;
            LZ.Info.checkDate = this.GetLastCalendarDate(null);
            bool keyValid = LZ.DecodeLZKey() == true
                && (LZ.Info.LZStatus == EvviMex.LZ.LZStatus.Full || LZ.Info.LZStatus == EvviMex.LZ.LZStatus.TrialOK);
            _LZ_Valid = keyValid && _ewsAdmin.GetCellValue<bool>("LZ_Valid");
            _LZ_LicenseCount = keyValid ? LZ.Info.CountUser : 0;
        }

        /// <summary>
        /// Shows an error when the licence is invalid; callers stop their action when the result is
        /// false.
        /// </summary>
        public bool CheckActionAllowed()
        {
            if (_LZ_Valid == false)
            {
                MessageBox.Show(LeavePlanner.Properties.Resources.msgErrorNoValidLicense, LeavePlanner.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return _LZ_Valid;
        }


        /// <summary>
        /// gibt das Lizenzenddatum als DateTime zurück
        /// </summary>
        public DateTime LZEndDate
        {
            // Unlike CheckLizenz, no check date is set before decoding. A key that cannot be
            // decoded yields a fixed date far in the past, so any comparison with today treats the
            // end date as passed.
            get
            {
                EvviMex.LZ.DVLZ3 LZ = new EvviMex.LZ.DVLZ3();
                string key = _ewsAdmin.GetCellValue<string>("LZ_Key", string.Empty);
                string line1 = _ewsAdmin.GetCellValue<string>("LZ_LicenseForLine1", string.Empty);
                string line2 = _ewsAdmin.GetCellValue<string>("LZ_LicenseForLine2", string.Empty);
                LZ.Info.key = key;
                LZ.Info.LicenseForLine1 = line1;
                LZ.Info.LicenseForLine2 = line2;
                LZ.Info.CompanyID = lzCompanyID;
                if (LZ.DecodeLZKey() == true)
                {
                    return LZ.ExpireDate();
                }
                else
                {
                    return new DateTime(2000, 1, 1);
                }
            }
        }
        #endregion


        /// <summary>
        /// Looks up a resource string, optionally for a given culture. ResourceManager returns null
        /// for an unknown key, which becomes an empty string here; "&lt;br&gt;" markers in found
        /// text become Windows line breaks.
        /// </summary>
        public static string GetMLText(string keyName, System.Globalization.CultureInfo ci = null)
        {
            string text = string.Empty;
            ResourceManager rm = Properties.Resources.ResourceManager;
            if (ci == null)
            {
                text = rm.GetString(keyName);
            }
            else
            {
                text = rm.GetString(keyName, ci);
            }
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Replace("<br>", "\r\n");
            }
            else
            {
                text = string.Empty;
            }
            return text;
        }




        /// <summary>
        /// Icon size from the document property; 16 when the property is absent.
        /// </summary>
        public int IconSize
        {
            get
            {
                return _ewa.CustomDocProperties.GetProperty<int>("PRG_IconSize", 16);
            }
        }

        /// <summary>
        /// Admin only. When the dialog returns true, the actions are saved and the statistic header
        /// texts and colours are brought in line. If any action's colour changed, every calendar
        /// cell is recoloured from the MyOldActions colours to the MyActions colours. Returns the
        /// dialog result.
        /// </summary>
        public bool ShowLegendDialog()
        {
            if (CheckIsCalendarAdmin() == false)
            {
                return false;
            }
            bool result = MyLegendHelper.ShowLegendDialog(this);
            if (result == true)
            {
                // aenderungen abspeichern
                MyLegendHelper.SaveActions(_ewa, MyActions);

                // die Farben auch in die Statistik schreiben!
                UpdateStatisticColors(MyOldActions, MyActions);

                // gibt es geänderte Farben -> dann mach ich jetzt alle in Kalender-Sheet!
                if (MyActions.FindIndex(a => a.ColorChanged) >= 0)
                {
                    // Taken without the header row. It is null when there are no employee rows,
                    // and then no recolouring is needed.
                    oexcel.Range kalenderRange = GetCalendarDataRange(false);
                    if (kalenderRange != null)
                    {
                        MyLegendHelper.UpdateColors(kalenderRange, MyOldActions, MyActions, ExcelRectangle);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Action 0's total column is field_FE_Total itself, and action i sits i columns to its
        /// right. Only changed values are written. For action 0 the whole header block from
        /// field_FE_PreYear to field_FE_Total is restyled; for other actions only their single
        /// header cell. Example: with FE_Total in column 40, action 2's header is column 42. The
        /// lists are compared by index, so oldActions needs at least as many entries as newActions.
        /// </summary>
        public void UpdateStatisticColors(List<LPAction> oldActions, List<LPAction> newActions)
        {
            int headerRow = GetHeaderRow();
            int firstSummaryCol = GetFirstStatCol();
            int lastSummaryCol = this.EWSKalender.GetRangeByName("field_FE_Total").Column;
            for (int i = 0; i < newActions.Count; i++)
            {
                if (newActions[i].Initial != oldActions[i].Initial)
                {
                    if (i == 0)
                    {
                        this.EWSKalender.GetRange(headerRow, firstSummaryCol, headerRow, lastSummaryCol).Value2 = newActions[i].Initial;
                    }
                    else
                    {
                        this.EWSKalender.GetRange(headerRow, lastSummaryCol + i).Value2 = newActions[i].Initial;
                    }
                }
                if (newActions[i].FGColor != oldActions[i].FGColor)
                {
                    if (i == 0)
                    {
                        this.EWSKalender.GetRange(headerRow, firstSummaryCol, headerRow, lastSummaryCol).Font.Color = newActions[i].FGColor;
                    }
                    else
                    {
                        this.EWSKalender.GetRange(headerRow, lastSummaryCol + i).Font.Color = newActions[i].FGColor;
                    }
                }
                if (newActions[i].BGColor != oldActions[i].BGColor)
                {
                    if (i == 0)
                    {
                        this.EWSKalender.GetRange(headerRow, firstSummaryCol, headerRow, lastSummaryCol).Interior.Color = newActions[i].BGColor;
                    }
                    else
                    {
                        this.EWSKalender.GetRange(headerRow, lastSummaryCol + i).Interior.Color = newActions[i].BGColor;
                    }
                }

            }
        }

        /// <summary>
        /// Resets calendar cells to an empty, standard-formatted state and reapplies the weekend
        /// conditional formatting. It returns the result of adding that formatting, or false when
        /// the licence is invalid, the range check fails or an error occurs. Without a range, the
        /// current selection is used.
        /// </summary>
        public bool SetStandardFormatForCells(oexcel.Range myRange = null, bool bCheckRange = false, bool bForceBorder = false, bool bOnlyConditionalFormating = false)
        {
            if (CheckActionAllowed() == false)
            {
                return false;
            }

            bool result = false;

            try
            {
                if (myRange == null)
                {
                    myRange = _ewa.WB.Application.Selection as oexcel.Range;
                }

                // With bCheckRange, a selection outside the employee rows or date columns is
                // rejected with a warning.
                if (bCheckRange == true)
                {
                    if (IsSelectionInActionRange(myRange, true) == false)
                    {
                        return result;
                    }
                }

                // bOnlyConditionalFormating skips the style, content, comment and border reset and
                // only replaces the conditional formats.
                if (bOnlyConditionalFormating == false)
                {
                    // If the style does not exist, GetStyle shows an error and returns null.
                    myRange.Style = GetStyle("DVAction");

                    myRange.ClearComments();
                    myRange.ClearContents();

                    // Diagonale Linien entfernen
                    for (int i = 5; i <= 6; i++)
                    {
                        myRange.Borders[(oexcel.XlBordersIndex)i].LineStyle = oexcel.Constants.xlNone;
                    }

                    // The Date layout always gets hairline borders; the Day layout gets them only
                    // when bForceBorder is set, as AddUser does.
                    if (_templateType == TemplateType.Date || bForceBorder == true)
                    {
                        _ewsKalender.SetBorder(myRange, oexcel.XlLineStyle.xlContinuous, oexcel.XlBorderWeight.xlHairline, 0, true, true);
                    }
                }

                // haendisch löschen der Conditinal Formatings
                oexcel.Range rangeSetup = _ewsKalender.GetRangeByName("range_SetupDataFormatConditions");
                // Existing rules are removed first, so repeated calls do not stack another weekend
                // rule on the range.
                myRange.FormatConditions.Delete();
                // wochenende markieren
                result = new TemplateCreator(_ewa.WB.Application).AddConditionalFormatingWeekend(myRange, rangeSetup, true);

                // die Statistik aktualisieren
                if (MyAdminSettings.AutoUpdateYearStatistic == true)
                {
                    // Collects each sheet row once across all areas and leaves out hidden rows, so
                    // a row selected in several areas is recounted only once.
                    List<int> toUpdateRows = new List<int>();
                    for (int a = 1; a <= myRange.Areas.Count; a++)
                    {
                        for (int row = 1; row <= myRange.Areas[a].Rows.Count; row++)
                        {
                            int gesRow = (myRange.Areas[a].Rows[row, Type.Missing] as oexcel.Range).Row;
                            if (toUpdateRows.Contains(gesRow) == false)
                            {
                                if (DVConvert.ToBoolean((myRange.Rows[row, Type.Missing] as oexcel.Range).Hidden) == false)
                                {
                                    toUpdateRows.Add(gesRow);
                                }
                            }
                        }
                    }
                    int gesStartCol = GetFirstDateCol();
                    int gesEndCol = GetLastDateCol();
                    // When statistics count only up to today, the end column is today's column if
                    // today lies inside the calendar; the Day layout adds one so both halves of
                    // today count. Example: first date column 20, Day layout, today three days
                    // after the start: 20 + 3 × 2 = 26, so the end is 27. Outside the calendar the
                    // full span is kept.
                    if (MyAdminSettings.AutoUpdateStatisticUntilNow)
                    {
                        int colNr = GetColNrByDate(DateTime.Today);
                        if (colNr < 999999 && colNr >= 1)
                        {
                            gesEndCol = colNr;
                            if (_templateType == TemplateType.Day)
                            {
                                gesEndCol++;
                            }
                        }
                    }
                    int FETotalCol = this._ewsKalender.GetRangeByName("field_FE_Total").Column;
                    // The using block disposes the ApplicationControl. Totals are written cell by
                    // cell because fastMode is left false.
                    using (ApplicationControl ac = new ApplicationControl(_ewa.WB.Application))
                    {
                        ac.SetSpeedMode(true, true, true);
                        for (int i = 0; i < toUpdateRows.Count; i++)
                        {
                            this.UpdateAbwesenheitenInRow(toUpdateRows[i], gesStartCol, gesEndCol, FETotalCol);
                        }
                        ac.RestoreOldMode();
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                // On error, the application settings changed by the speed mode are restored by
                // hand, since RestoreOldMode is not reached.
                _ewa.WB.Application.ScreenUpdating = true;
                _ewa.WB.Application.EnableEvents = true;
                _ewa.WB.Application.Calculation = oexcel.XlCalculation.xlCalculationAutomatic;
                WinTools.DisplayErrorMsg(e);
                return false;
            }
        }

        /// <summary>
        /// Paints action nr onto a range. It clears the range, applies the action colours, fills
        /// text according to ActionFill, optionally clears free days and recounts statistics.
        /// Without a range the selection is used, and the read-only, position and licence checks
        /// run first; a range passed in skips those checks, so the caller must supply a valid one.
        /// </summary>
        public void SetAction(int nr, oexcel.Range myRange = null)
        {
            bool operationWithoutRange = false;
            if (myRange == null)
            {
                operationWithoutRange = true;
                myRange = _ewa.GetSelectedRange();
                if (myRange == null)
                {
                    return;
                }
                if (CheckIsKalenderReadOnly() == true)
                {
                    return;
                }
                if (IsSelectionInActionRange(myRange, true) == false)
                {
                    return;
                }
                if (CheckActionAllowed() == false)
                {
                    return;
                }
            }
            try
            {
                // Speed mode stays on for the whole painting and is restored at the end. On an
                // error the catch block resets screen updating, events and calculation by hand
                // instead.
                ApplicationControl ac = new ApplicationControl(_ewa.WB.Application);
                ac.SetSpeedMode(true, true, true);
                // zellen löschen
                myRange.ClearContents();
                myRange.ClearComments();

                // Farben setzen
                myRange.Font.Color = MyActions[nr].FGColor;
                // nr indexes MyActions directly and must be a valid position in it.
                myRange.Interior.Color = MyActions[nr].BGColor;
                double MaxChars;
                // ActionFill only decides which text goes into the painted cells; the statistics
                // count the colour alone.
                switch (_adminSettings.ActionFill)
                {
                    case TActionFill.InitialLeftOrName:
                    case TActionFill.InitialCenteredOrNameLeft:
                        // In centred mode, a one-character initial is written into every cell of
                        // the range.
                        if (_adminSettings.ActionFill == TActionFill.InitialCenteredOrNameLeft && (MyActions[nr].Initial.Length == 1))
                        {
                            myRange.set_Value(Type.Missing, MyActions[nr].Initial);
                        }
                        else
                        {
                            // wenn zu wenig Spalten -> dann nur Kürzel

                            MaxChars = 2;
                            // The name is written into the first column of each area only when the
                            // range has more columns than the name length divided by MaxChars,
                            // which is two characters per column in the Date layout and three in
                            // the Day layout. Example: an eight-letter name in the Date layout
                            // needs more than 4 columns.
                            if (_templateType == TemplateType.Day)
                            {
                                MaxChars = 3;
                            }

                            if (myRange.Columns.Count > DVConvert.ToInt(MyActions[nr].Name.Length / MaxChars))
                            {
                                // set ActionName
                                for (int a = 1; a <= myRange.Areas.Count; a++)
                                {
                                    (myRange.Areas[a].Columns[1, Type.Missing] as Microsoft.Office.Interop.Excel.Range).Value2 = MyActions[nr].Name;
                                }
                            }
                            else
                            {
                                // When the name does not fit, selection-driven calls put a single
                                // space into one-column areas and leave wider areas empty. The
                                // space is the same marker that Bereinigen keeps in coloured
                                // free-day cells and removes from coloured working-day cells.
                                if (operationWithoutRange == true)
                                {
                                    for (int a = 1; a <= myRange.Areas.Count; a++)
                                    {
                                        if (myRange.Areas[a].Columns.Count == 1)
                                        {
                                            myRange.Areas[a].Value2 = " ";
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case TActionFill.InitialAllFills:
                        // Every cell of every area gets the initial.
                        for (int a = 1; a <= myRange.Areas.Count; a++)
                        {
                            myRange.Areas[a].set_Value(Type.Missing, MyActions[nr].Initial);
                        }
                        break;
                    // Any other fill mode leaves the text empty, apart from the single space in
                    // one-column areas for selection-driven calls.
                    default:
                        // leave empty
                        if (operationWithoutRange == true)
                        {
                            for (int a = 1; a <= myRange.Areas.Count; a++)
                            {
                                if (myRange.Areas[a].Columns.Count == 1)
                                {
                                    myRange.Areas[a].set_Value(Type.Missing, " ");
                                }
                            }
                        }
                        break;
                }

                // markieren am feiertagen/SaSo
                if (_adminSettings.MarkWithHolidayCheck == true)
                {
                    // Only ranges wider than one column are checked. In each area, every column
                    // whose weekday is flagged 1 in range_SetupDataFormatConditions, or whose
                    // holiday cell holds "F" in any case, is cleared and uncoloured, so a
                    // multi-day absence leaves free days out.
                    if (myRange.Columns.Count > 1)
                    {
                        oexcel.Range rangeSetup = _ewsKalender.GetRangeByName("range_SetupDataFormatConditions");
                        int dateRow = GetDateHeaderRow();
                        int holiRow = GetHolidayRow();
                        for (int a = 1; a <= myRange.Areas.Count; a++)
                        {
                            int gesDateCols = myRange.Areas[a].Columns.Count;
                            int gesStartCol = myRange.Areas[a].Column;
                            int gesRow = myRange.Areas[a].Row;
                            int gesRow2 = gesRow + myRange.Areas[a].Rows.Count - 1;
                            for (int d = 1; d <= gesDateCols; d++)
                            {

                                // The weekday is read from the date header cell of the current
                                // column. GetWeekDayNumber's result is used as a 1-based column
                                // index into the setup range.
                                int weekDay = DateTools.GetWeekDayNumber(_ewsKalender.GetCellValue<DateTime>(dateRow, gesStartCol));
                                if (_ewsKalender.GetCellValue<int>(rangeSetup, 1, weekDay) == 1)
                                {
                                    _ewsKalender.GetRange(gesRow, gesStartCol, gesRow2, gesStartCol).ClearContents();
                                    _ewsKalender.GetRange(gesRow, gesStartCol, gesRow2, gesStartCol).Interior.ColorIndex = Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone;
                                }
                                else if (_ewsKalender.GetCellValue<string>(holiRow, gesStartCol, string.Empty).ToUpper() == "F")
                                {
                                    _ewsKalender.GetRange(gesRow, gesStartCol, gesRow2, gesStartCol).ClearContents();
                                    _ewsKalender.GetRange(gesRow, gesStartCol, gesRow2, gesStartCol).Interior.ColorIndex = Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone;
                                }
                                gesStartCol++;
                            }
                        }
                        rangeSetup = null;
                    }
                }

                // die Statistik aktualisieren
                if (MyAdminSettings.AutoUpdateYearStatistic == true)
                {
                    // Same row collection as in SetStandardFormatForCells: distinct sheet rows
                    // across areas, without hidden ones.
                    List<int> toUpdateRows = new List<int>();
                    for (int a = 1; a <= myRange.Areas.Count; a++)
                    {
                        for (int row = 1; row <= myRange.Areas[a].Rows.Count; row++)
                        {
                            int gesRow = (myRange.Areas[a].Rows[row, Type.Missing] as oexcel.Range).Row;
                            if (toUpdateRows.Contains(gesRow) == false)
                            {
                                if (DVConvert.ToBoolean((myRange.Rows[row, Type.Missing] as oexcel.Range).Hidden) == false)
                                {
                                    toUpdateRows.Add(gesRow);
                                }
                            }
                        }
                    }
                    int gesStartCol = GetFirstDateCol();
                    int gesEndCol = GetLastDateCol();
                    // For the until-today end column: a today before the calendar gives -1, which
                    // becomes 0, and UpdateAbwesenheitenInRow reads 0 as count nothing and writes
                    // zeros. A today after the calendar gives 999999, which that method replaces
                    // with the last date column. The Day layout adds one for the second half.
                    if (MyAdminSettings.AutoUpdateStatisticUntilNow)
                    {
                        gesEndCol = GetColNrByDate(DateTime.Today);
                        if (gesEndCol == -1)
                        {
                            gesEndCol = 0;
                        }
                        else if (_templateType == TemplateType.Day)
                        {
                            gesEndCol++;
                        }
                    }
                    int FETotalCol = this._ewsKalender.GetRangeByName("field_FE_Total").Column;
                    // fastMode is false here, so totals are written cell by cell.
                    for (int i = 0; i < toUpdateRows.Count; i++)
                    {
                        this.UpdateAbwesenheitenInRow(toUpdateRows[i], gesStartCol, gesEndCol, FETotalCol, false);
                    }
                }


                ac.RestoreOldMode();
                ac.Dispose();
                ac = null;
            }
            catch (Exception e)
            {
                WinTools.DisplayErrorMsg(e);
                _ewa.WB.Application.ScreenUpdating = true;
                _ewa.WB.Application.EnableEvents = true;
                _ewa.WB.Application.Calculation = oexcel.XlCalculation.xlCalculationAutomatic;
            }
            myRange = null;
        }

        /// <summary>
        /// Performs the same painting as SetAction but treats the range as one block. The name goes
        /// into the first column of the whole range, and InitialAllFills sets the whole range at
        /// once. The free-day check uses the first area's position and size. Statistics are
        /// recounted per row over the full date span, with no until-today limit.
        /// </summary>
        public void SetActionOld(int nr, oexcel.Range myRange = null)
        {
            bool operationWithoutRange = false;
            if (myRange == null)
            {
                operationWithoutRange = true;
                myRange = _ewa.GetSelectedRange();
                if (myRange == null)
                {
                    return;
                }
                if (CheckIsKalenderReadOnly() == true)
                {
                    return;
                }
                if (IsSelectionInActionRange(myRange, true) == false)
                {
                    return;
                }
                if (CheckActionAllowed() == false)
                {
                    return;
                }
            }

            try
            {
                ApplicationControl ac = new ApplicationControl(_ewa.WB.Application);
                ac.SetSpeedMode(true, true, true);
                // zellen löschen
                myRange.ClearContents();
                myRange.ClearComments();

                // Farben setzen
                myRange.Font.Color = MyActions[nr].FGColor;
                myRange.Interior.Color = MyActions[nr].BGColor;
                switch (_adminSettings.ActionFill)
                {
                    case TActionFill.InitialLeftOrName:
                    case TActionFill.InitialCenteredOrNameLeft:
                        if (_adminSettings.ActionFill == TActionFill.InitialCenteredOrNameLeft && (MyActions[nr].Initial.Length == 1))
                        {
                            myRange.set_Value(Type.Missing, MyActions[nr].Initial);
                        }
                        else
                        {
                            // wenn zu wenig Spalten -> dann nur Kürzel
                            double MaxChars = 2;
                            if (_templateType == TemplateType.Day)
                            {
                                MaxChars = 3;
                            }

                            if (myRange.Columns.Count > DVConvert.ToInt(MyActions[nr].Name.Length / MaxChars))
                            {
                                // set ActionName
                                (myRange.Columns[1, Type.Missing] as Microsoft.Office.Interop.Excel.Range).set_Value(Type.Missing, MyActions[nr].Name);
                            }
                            else
                            {
                                // The space is written only when the whole range is one column
                                // wide.
                                if (operationWithoutRange == true && myRange.Columns.Count == 1)
                                {
                                    myRange.set_Value(Type.Missing, " ");
                                }
                            }
                        }
                        break;
                    case TActionFill.InitialAllFills:
                        myRange.set_Value(Type.Missing, MyActions[nr].Initial);
                        break;
                    default:
                        // leave empty
                        if (operationWithoutRange == true && myRange.Columns.Count == 1)
                        {
                            myRange.set_Value(Type.Missing, " ");
                        }
                        break;
                }

                // markieren am feiertagen/SaSo
                if (_adminSettings.MarkWithHolidayCheck == true)
                {
                    if (myRange.Columns.Count > 1)
                    {
                        int gesDateCols = myRange.Columns.Count;
                        int gesStartCol = myRange.Column;
                        int gesRow = myRange.Row;
                        int gesRow2 = gesRow + myRange.Rows.Count - 1;
                        int dateRow = GetDateHeaderRow();
                        int holiRow = GetHolidayRow();
                        oexcel.Range rangeSetup = _ewsKalender.GetRangeByName("range_SetupDataFormatConditions");

                        for (int d = 1; d <= gesDateCols; d++)
                        {

                            int weekDay = DateTools.GetWeekDayNumber(_ewsKalender.GetCellValue<DateTime>(dateRow, gesStartCol));
                            if (_ewsKalender.GetCellValue<int>(rangeSetup, 1, weekDay) == 1)
                            {
                                _ewsKalender.GetRange(gesRow, gesStartCol, gesRow2, gesStartCol).ClearContents();
                                _ewsKalender.GetRange(gesRow, gesStartCol, gesRow2, gesStartCol).Interior.ColorIndex = Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone;
                            }
                            else if (_ewsKalender.GetCellValue<string>(holiRow, gesStartCol, string.Empty).ToUpper() == "F")
                            {
                                _ewsKalender.GetRange(gesRow, gesStartCol, gesRow2, gesStartCol).ClearContents();
                                _ewsKalender.GetRange(gesRow, gesStartCol, gesRow2, gesStartCol).Interior.ColorIndex = Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone;
                            }
                            gesStartCol++;
                        }
                        rangeSetup = null;
                    }
                }

                // die Statistik aktualisieren
                if (MyAdminSettings.AutoUpdateYearStatistic == true)
                {
                    // Rows are taken as consecutive from the range's first row. Each visible one
                    // is recounted with the default arguments, meaning from the first to the last
                    // date column.
                    for (int i = 0; i < myRange.Rows.Count; i++)
                    {
                        if (DVConvert.ToBoolean((myRange.Rows[i + 1, Type.Missing] as oexcel.Range).Hidden) == false)
                        {
                            UpdateAbwesenheitenInRow(myRange.Row + i);
                        }
                    }
                }

                ac.RestoreOldMode();
                ac.Dispose();
                ac = null;
            }
            catch (Exception e)
            {
                WinTools.DisplayErrorMsg(e);
                _ewa.WB.Application.ScreenUpdating = true;
                _ewa.WB.Application.EnableEvents = true;
                _ewa.WB.Application.Calculation = oexcel.XlCalculation.xlCalculationAutomatic;
            }
            myRange = null;
        }

        /// <summary>
        /// Paints one weekday per week in one employee row between startDate and endDate. In the
        /// Day layout, fullDayHalfDay picks the cells: 0 both halves, 1 the first half, 2 the
        /// second half; the Date layout has one cell per day whatever the value. Coloured cells can
        /// be skipped, and holiday columns marked "F" are always skipped. Both dates must lie
        /// inside the calendar, or the out-of-range markers of GetColNrByDate enter the column
        /// arithmetic.
        /// </summary>
        public void SetWeeklyAbsence(int iRowNr, int ActionNr, DayOfWeek weekday, int fullDayHalfDay, DateTime startDate, DateTime endDate, string cellText, bool skipIfNotEmpty)
        {
            // When an autofilter with criteria is active, all calendar date columns are unhidden
            // first.
            if (CheckIsAutoFilterOff(false) == false)
            {
                SetFilterView();
            }

            // Columns per day; the loops advance 7 × step columns to reach the same weekday one
            // week later.
            int step = (int)_templateType;

            int colNr = GetColNrByDate(startDate);
            int colToNr = GetColNrByDate(endDate);
            int holiRow = GetHolidayRow();
            oexcel.Range cell = null;

            // search first date in week
            if (startDate.DayOfWeek != weekday)
            {
                // Moves to the first requested weekday on or after startDate. Example: start on a
                // Wednesday (3) with weekday Monday (1): 1 − 3 = −2, plus 7 gives 5 days, so in
                // the Day layout colNr moves 10 columns.
                int diffDays = (int)weekday - (int)startDate.DayOfWeek;
                if (diffDays < 0)
                {
                    diffDays = 7 + diffDays;
                }
                colNr += (diffDays * step);
            }
            // Second half only: both ends shift to the afternoon column, so the loop lands on
            // second halves and the last day's second half is included.
            if (_templateType == TemplateType.Day && fullDayHalfDay == 2)
            {
                colNr++;
                colToNr++;
            }
            int isVCol = colNr;
            bool isDay = false;
            // Full days in the Day layout need the two-cell branch below; every other case paints
            // one cell per week.
            if (_templateType == TemplateType.Day && fullDayHalfDay == 0)
            {
                isDay = true;
            }

            // Created before the try so that the catch and finally blocks can restore it; on an
            // error RestoreOldMode runs in both blocks.
            ApplicationControl ac = new ApplicationControl(_ewa.WB.Application);
            ac.SetSpeedMode(true, true, true);
            try
            {
                if (isDay == false)
                {
                    // One cell per week. A coloured cell is skipped when skipIfNotEmpty is set,
                    // which keeps existing absences; a column with holiday "F" is always skipped.
                    while (isVCol <= colToNr)
                    {
                        // wenn Zellen schon gefüllt sind, dann übergehen
                        if (skipIfNotEmpty == true && DVConvert.ToInt((_ewsKalender.WS.Cells[iRowNr, isVCol] as oexcel.Range).Interior.ColorIndex) != (int)Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone)
                        {
                            isVCol += (7 * step);
                            continue;
                        }
                        // wenn am Feiertag ein F steht -> dann ist Arbeitsfrei -> nix tun
                        if (_ewsKalender.GetCellValue<string>(holiRow, isVCol, string.Empty).ToUpper() == "F")
                        {
                            isVCol += (7 * step);
                            continue;
                        }
                        // Feld Action Key füllen
                        cell = _ewsKalender.WS.Cells[iRowNr, isVCol] as oexcel.Range;
                        // The cell gets the action's colours and the given text.
                        cell.Font.Color = MyActions[ActionNr].FGColor;
                        cell.Interior.Color = MyActions[ActionNr].BGColor;
                        cell.Value2 = cellText;
                        isVCol += (7 * step);
                    }
                }
                else
                {
                    // Each half of the day is tested on its own. A half is blocked when it is
                    // coloured and skipIfNotEmpty is set, or when its holiday cell holds "F". If
                    // both halves are blocked the day is skipped; if one is free only that half is
                    // painted; if both are free the two-cell range is painted.
                    while (isVCol <= colToNr)
                    {
                        bool f1IsEmpty = true;
                        bool f2IsEmpty = true;
                        if (skipIfNotEmpty == true)
                        {
                            if (DVConvert.ToInt((_ewsKalender.WS.Cells[iRowNr, isVCol] as oexcel.Range).Interior.ColorIndex) != (int)Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone)
                            {
                                f1IsEmpty = false;
                            }
                            if (DVConvert.ToInt((_ewsKalender.WS.Cells[iRowNr, isVCol + 1] as oexcel.Range).Interior.ColorIndex) != (int)Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone)
                            {
                                f2IsEmpty = false;
                            }
                        }
                        if (f1IsEmpty == true && _ewsKalender.GetCellValue<string>(holiRow, isVCol, string.Empty).ToUpper() == "F")
                        {
                            f1IsEmpty = false;
                        }
                        if (f2IsEmpty == true && _ewsKalender.GetCellValue<string>(holiRow, isVCol + 1, string.Empty).ToUpper() == "F")
                        {
                            f2IsEmpty = false;
                        }
                        if (f1IsEmpty == false && f2IsEmpty == false)
                        {
                            // skip this day
                            isVCol += (7 * step);
                            continue;
                        }
                        if (f1IsEmpty == true && f2IsEmpty == false)
                        {
                            cell = _ewsKalender.WS.Cells[iRowNr, isVCol] as oexcel.Range;
                        }
                        if (f1IsEmpty == false && f2IsEmpty == true)
                        {
                            cell = _ewsKalender.WS.Cells[iRowNr, isVCol + 1] as oexcel.Range;
                        }
                        if (f1IsEmpty == true && f2IsEmpty == true)
                        {
                            // beide Zellen anlegen
                            cell = _ewsKalender.GetRange(iRowNr, isVCol, iRowNr, isVCol + 1);
                        }
                        // Feld Action Key füllen
                        cell.Font.Color = MyActions[ActionNr].FGColor;
                        cell.Interior.Color = MyActions[ActionNr].BGColor;
                        // Empty text is written to all painted cells. Non-empty text goes into
                        // every cell only with InitialAllFills; otherwise it goes into the first
                        // cell alone.
                        if (string.IsNullOrEmpty(cellText))
                        {
                            cell.Value2 = cellText;
                        }
                        else
                        {
                            if (_adminSettings.ActionFill == TActionFill.InitialAllFills)
                            {
                                cell.Value2 = cellText;
                            }
                            else
                            {
                                (cell.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range).Value2 = cellText;
                            }
                        }
                        isVCol += (7 * step);
                    }
                }
                // die Statistik aktualisieren
                if (MyAdminSettings.AutoUpdateYearStatistic == true)
                {
                    // Recounts the whole row over the full date span, whatever the until-today
                    // setting.
                    UpdateAbwesenheitenInRow(iRowNr);
                }

                return;
            }
            catch (Exception ex)
            {
                ac.RestoreOldMode();
                MyGlobals.Instance.MyLogger.WriteError(ex);
                WinTools.DisplayErrorMsg(ex);
                return;
            }
            finally
            {
                ac.RestoreOldMode();
                cell = null;
            }
        }

        /// <summary>
        /// Mirror of SetWeeklyAbsence that clears one weekday per week: the font colour is reset to
        /// 0, the fill is removed and the value emptied. With skipIfDifferent, only cells whose
        /// fill equals this action's BGColor are cleared, so other absences on the same weekday
        /// remain. Holiday "F" columns are never touched. Column arithmetic and the meaning of
        /// fullDayHalfDay are the same as in SetWeeklyAbsence.
        /// </summary>
        public void DeleteWeeklyAbsence(int iRowNr, int ActionNr, DayOfWeek weekday, int fullDayHalfDay, DateTime startDate, DateTime endDate, bool skipIfDifferent)
        {
            if (CheckIsAutoFilterOff(false) == false)
            {
                SetFilterView();
            }

            int step = (int)_templateType;

            int colNr = GetColNrByDate(startDate);
            int colToNr = GetColNrByDate(endDate);
            int holiRow = GetHolidayRow();
            oexcel.Range cell = null;

            // search first date in week
            if (startDate.DayOfWeek != weekday)
            {
                int diffDays = (int)weekday - (int)startDate.DayOfWeek;
                if (diffDays < 0)
                {
                    diffDays = 7 + diffDays;
                }
                colNr += (diffDays * step);
            }
            if (_templateType == TemplateType.Day && fullDayHalfDay == 2)
            {
                colNr++;
                colToNr++;
            }
            int isVCol = colNr;
            bool isDay = false;
            if (_templateType == TemplateType.Day && fullDayHalfDay == 0)
            {
                isDay = true;
            }

            ApplicationControl ac = new ApplicationControl(_ewa.WB.Application);
            ac.SetSpeedMode(true, true, true);
            try
            {
                if (isDay == false)
                {
                    // One cell per week. The colour test compares the cell's Interior.Color,
                    // converted to an integer, with the action's BGColor.
                    while (isVCol <= colToNr)
                    {
                        // beim Abwesenheiten löschen nur die Zellen löschen wenn diese vom akt. Typ sind
                        if (skipIfDifferent == true && DVConvert.ToInt((_ewsKalender.WS.Cells[iRowNr, isVCol] as oexcel.Range).Interior.Color) != MyActions[ActionNr].BGColor)
                        {
                            isVCol += (7 * step);
                            continue;
                        }
                        if (_ewsKalender.GetCellValue<string>(holiRow, isVCol, string.Empty).ToUpper() == "F")
                        {
                            isVCol += (7 * step);
                            continue;
                        }
                        // Farben löschen
                        cell = _ewsKalender.WS.Cells[iRowNr, isVCol] as oexcel.Range;
                        cell.Font.Color = 0;
                        cell.Interior.ColorIndex = Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone;
                        cell.Value2 = string.Empty;
                        isVCol += (7 * step);
                    }
                }
                else
                {
                    while (isVCol <= colToNr)
                    {
                        // beim Abwesenheiten löschen nur die Zellen löschen wenn diese vom akt. Typ sind
                        bool f1ToDelete = true;
                        // Each half is tested separately against the action colour and the holiday
                        // marker; the day is skipped only when neither half may be cleared.
                        bool f2ToDelete = true;
                        if (skipIfDifferent == true)
                        {
                            if (DVConvert.ToInt((_ewsKalender.WS.Cells[iRowNr, isVCol] as oexcel.Range).Interior.Color) != MyActions[ActionNr].BGColor)
                            {
                                f1ToDelete = false;
                            }
                            if (DVConvert.ToInt((_ewsKalender.WS.Cells[iRowNr, isVCol + 1] as oexcel.Range).Interior.Color) != MyActions[ActionNr].BGColor)
                            {
                                f2ToDelete = false;
                            }
                        }
                        if (f1ToDelete == true && _ewsKalender.GetCellValue<string>(holiRow, isVCol, string.Empty).ToUpper() == "F")
                        {
                            f1ToDelete = false;
                        }
                        if (f2ToDelete == true && _ewsKalender.GetCellValue<string>(holiRow, isVCol + 1, string.Empty).ToUpper() == "F")
                        {
                            f2ToDelete = false;
                        }
                        if (f1ToDelete == false && f2ToDelete == false)
                        {
                            // skip weekday
                            isVCol += (7 * step);
                            continue;
                        }
                        if (f1ToDelete == true && f2ToDelete == false)
                        {
                            cell = _ewsKalender.WS.Cells[iRowNr, isVCol] as oexcel.Range;
                        }
                        if (f1ToDelete == false && f2ToDelete == true)
                        {
                            cell = _ewsKalender.WS.Cells[iRowNr, isVCol + 1] as oexcel.Range;
                        }
                        if (f1ToDelete == true && f2ToDelete == true)
                        {
                            // beide Zellen
                            cell = _ewsKalender.GetRange(iRowNr, isVCol, iRowNr, isVCol + 1);
                        }
                        // Feld leeren
                        cell.Font.Color = 0;
                        cell.Interior.ColorIndex = Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone;
                        cell.Value2 = string.Empty;
                        isVCol += (7 * step);
                    }
                }
                // die Statistik aktualisieren
                if (MyAdminSettings.AutoUpdateYearStatistic == true)
                {
                    // Recounts the whole row over the full date span.
                    UpdateAbwesenheitenInRow(iRowNr);
                }

                return;
            }
            catch (Exception ex)
            {
                ac.RestoreOldMode();
                MyGlobals.Instance.MyLogger.WriteError(ex);
                WinTools.DisplayErrorMsg(ex);
                return;
            }
            finally
            {
                ac.RestoreOldMode();
                cell = null;
            }
        }



        /// <summary>
        /// Chooses the recount span from the settings: either up to today, or the full calendar for
        /// every employee row.
        /// </summary>
        public void UpdateStatistic()
        {
            if (MyAdminSettings.AutoUpdateStatisticUntilNow)
            {
                UpdateStatisticStartToNow();
            }
            else
            {
                UpdateAbwesenheiten();
            }
        }

        /// <summary>
        /// Recounts the statistics of every employee row between iStartCol and iEndCol. Values
        /// below 1 fall back to the first and last date column. A please-wait dialog and the status
        /// bar show progress.
        /// </summary>
        public void UpdateAbwesenheiten(int iStartCol = -1, int iEndCol = -1, bool onlyVisibleRows = false)
        {
            if (iStartCol < 1)
            {
                iStartCol = GetFirstDateCol();
            }
            if (iEndCol < 1)
            {
                iEndCol = GetLastDateCol();
            }
            // Looked up once and passed to every row, so the name is not resolved again per row.
            int FETotalCol = this._ewsKalender.GetRangeByName("field_FE_Total").Column;
            int beginRow = GetHeaderRow() + 1;
            int endRow = GetLastDataRow();

            WinTools.ShowPleaseWaitDialog(true, LeavePlanner.Properties.Resources.msgPleaseWait, null, this.ExcelRectangle);
            ApplicationControl ac = new ApplicationControl(_ewa.WB.Application);
            ac.SetSpeedMode(false, true, true);
            // Read once for the whole run. With no active filter, each row's totals are written in
            // one array assignment; with a filter they are written cell by cell.
            bool AutoFilterIsOff = CheckIsAutoFilterOff(false);

            int displayNr = 1;
            for (int row = beginRow; row <= endRow; row++)
            {
                _ewa.WB.Application.StatusBar = String.Format(LeavePlanner.Properties.Resources.msgStatusBarUpdateEmployee, displayNr);
                // onlyVisibleRows applies only while a filter is active; rows the filter hides are
                // then not recounted.
                if (AutoFilterIsOff == false && onlyVisibleRows == true)
                {
                    if (DVConvert.ToBoolean((this.EWSKalender.WS.Rows[row, Type.Missing] as Microsoft.Office.Interop.Excel.Range).Hidden) == false)
                    {
                        UpdateAbwesenheitenInRow(row, iStartCol, iEndCol, FETotalCol, AutoFilterIsOff);
                    }
                }
                else
                {
                    UpdateAbwesenheitenInRow(row, iStartCol, iEndCol, FETotalCol, AutoFilterIsOff);
                }
                displayNr++;
            }
            _ewa.WB.Application.StatusBar = string.Empty;
            ac.RestoreOldMode();
            WinTools.ShowPleaseWaitDialog(false, string.Empty);
        }


        /// <summary>
        /// Counts a row's coloured cells per action and writes the counts into one total column per
        /// action, starting at FETotalCol. iEndCol sets the span: -1 or 999999 and above mean the
        /// last date column, 0 means no span so all totals become zero, and other values are used
        /// as given. iStartCol and FETotalCol below 1 are looked up.
        /// </summary>
        public void UpdateAbwesenheitenInRow(int rowNr, int iStartCol = -1, int iEndCol = -1, int FETotalCol = -1, bool fastMode = false)
        {
            if (FETotalCol < 1)
            {
                FETotalCol = this._ewsKalender.GetRangeByName("field_FE_Total").Column;
            }
            if (iStartCol < 1)
            {
                iStartCol = GetFirstDateCol();
            }
            if (iEndCol == -1)
            {
                iEndCol = GetLastDateCol();
            }
            else if (iEndCol != 0)
            {
                if (iEndCol >= 999999)
                {
                    iEndCol = GetLastDateCol();
                }
            }
            int xlCount = 0;

            oexcel.Range range = null;
            if (iEndCol > 0)
            {
                range = _ewsKalender.GetRange(rowNr, iStartCol, rowNr, iEndCol);
                xlCount = range.Columns.Count;
            }

            int colaktBGColor;
            // Reading MyActions.Count loads the action list, which the loop below then reads
            // through the field.
            int GesActionCount = this.MyActions.Count;
            // Last total column. Example: FETotalCol 40 with 6 actions puts the totals in columns
            // 40 to 45.
            int lastFETotalCol = FETotalCol + GesActionCount - 1;
            List<double> values = new List<double>(GesActionCount);
            for (int j = 0; j < GesActionCount; j++)
            {
                values.Add(0);
            }

            if (iEndCol > 0)
            {
                // A cell counts for the first action whose BGColor equals the cell's fill colour.
                // Filled cells whose colour no action uses are not counted.
                for (int c = 1; c <= xlCount; c++)
                {
                    if (DVConvert.ToInt((range.Cells[1, c] as oexcel.Range).Interior.ColorIndex) != (int)Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone)
                    {
                        colaktBGColor = DVConvert.ToInt((range.Cells[1, c] as oexcel.Range).Interior.Color);
                        for (int j = 0; j < GesActionCount; j++)
                        {
                            if (this._myActions[j].BGColor == colaktBGColor)
                            {
                                values[j] = values[j] + 1;
                                break;
                            }
                        }
                    }
                }
            }

            // In the Day layout each cell is half a day. Example: 5 painted half-day cells give
            // 2.5.
            if (_templateType == TemplateType.Day)
            {
                for (int j = 0; j < values.Count; j++)
                {
                    values[j] = values[j] / 2;
                }
            }


            // fastMode writes all totals in one array assignment; otherwise it writes one cell at
            // a time.
            if (fastMode)
            {
                _ewsKalender.GetRange(rowNr, FETotalCol, rowNr, lastFETotalCol).Value2 = values.ToArray();
            }
            else
            {
                for (int j = 0; j < values.Count; j++)
                {
                    _ewsKalender.GetRange(rowNr, FETotalCol + j).Value2 = values[j];
                }
            }
            range = null;
        }


        /// <summary>
        /// Return List of LPActions found from Start to End
        /// </summary>
        public List<LPAction> GetActionsForPeriode(string login, DateTime startDate, DateTime endDate)
        {
            // Returns null when the login has no row or when either date lies outside the
            // calendar.
            int rowNr = GetUserRowByLogin(login);
            if (rowNr == -1)
            {
                return null;
            }

            int iStartCol = GetColNrByDate(startDate);
            if (iStartCol < 1 || iStartCol >= 999999)
            {
                return null;
            }

            int iEndCol = GetColNrByDate(endDate);
            if (iEndCol < 1 || iEndCol >= 999999)
            {
                return null;
            }
            // In the Day layout the end day's second half is included, so the list then holds two
            // entries per day.
            if (_templateType == TemplateType.Day)
            {
                iEndCol++;
            }
            return GetActionsInRow(rowNr, iStartCol, iEndCol);
        }

        /// <summary>
        /// Builds one entry per cell from iStartCol to iEndCol: a clone of the first action whose
        /// BGColor matches the cell's fill, or a new empty LPAction for uncoloured cells and
        /// unknown colours. The list positions therefore match the columns.
        /// </summary>
        public List<LPAction> GetActionsInRow(int rowNr, int iStartCol = -1, int iEndCol = -1)
        {
            if (iStartCol < 1)
            {
                iStartCol = GetFirstDateCol();
            }
            if (iEndCol < 1)
            {
                iEndCol = GetLastDateCol();
            }

            oexcel.Range range = _ewsKalender.GetRange(rowNr, iStartCol, rowNr, iEndCol);
            int xlCount = range.Columns.Count;
            int colaktBGColor;
            // Reading the property loads the actions before the loop uses the field.
            int GesActionCount = this.MyActions.Count;
            List<LPAction> result = new List<LPAction>(iEndCol - iStartCol + 1);

            for (int c = 1; c <= xlCount; c++)
            {
                if (DVConvert.ToInt((range.Cells[1, c] as oexcel.Range).Interior.ColorIndex) != (int)Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone)
                {
                    colaktBGColor = DVConvert.ToInt((range.Cells[1, c] as oexcel.Range).Interior.Color);
                    bool found = false;
                    for (int j = 0; j < GesActionCount; j++)
                    {
                        if (this._myActions[j].BGColor == colaktBGColor)
                        {
                            result.Add(this._myActions[j].clone());
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        result.Add(new LPAction());
                    }
                }
                else
                {
                    result.Add(new LPAction());
                }

            }
            range = null;
            return result;
        }


        public void UpdateStatisticSpecial()
        {
            Forms.frmSpecialStatistic f = new Forms.frmSpecialStatistic(this);
            f.ShowDialog();
        }

        /// <summary>
        /// Recounts statistics from the first date column up to today. Example: a today before the
        /// calendar gives -1, and -1 + 1 = 0 in the Day layout, so both layouts reach the zeroing
        /// branch. A today after the calendar gives 999999 (1000000 in the Day layout), which
        /// becomes -1 so that UpdateAbwesenheiten uses the last date column.
        /// </summary>
        public void UpdateStatisticStartToNow()
        {
            int iStartCol = GetFirstDateCol();
            int iEndCol = GetColNrByDate(DateTime.Today);
            if (_templateType == TemplateType.Day)
            {
                iEndCol++;
            }
            if (iEndCol <= 0)
            {
                // emtpy Statistic
                int firstSummaryCol = this.EWSKalender.GetRangeByName("field_FE_Total").Column;
                // The zeroed block runs from field_FE_Total to the last total, one column per
                // action.
                int lastSummaryCol = MyActions.Count + firstSummaryCol - 1;
                int firstRow = GetHeaderRow() + 1;
                int lastRow = GetLastDataRow();
                // No employee rows means nothing to zero.
                if (lastRow < firstRow)
                {
                    return;
                }

                // Without an active filter, one assignment zeroes the whole block; with a filter,
                // each cell is set separately.
                if (this.CheckIsAutoFilterOff(false))
                {
                    this.EWSKalender.GetRange(firstRow, firstSummaryCol, lastRow, lastSummaryCol).Value2 = 0;
                }
                else
                {
                    using (ApplicationControl ac = new ApplicationControl(this._ewa.WB.Application))
                    {
                        ac.SetSpeedMode(true, true, true);
                        for (int row = firstRow; row <= lastRow; row++)
                        {
                            for (int col = firstSummaryCol; col <= lastSummaryCol; col++)
                            {
                                this.EWSKalender.GetRange(row, col).Value2 = 0;
                            }
                        }
                        ac.RestoreOldMode();
                    }
                }
            }
            else
            {
                if (iEndCol >= 999999)
                {
                    iEndCol = -1;
                }
                UpdateAbwesenheiten(iStartCol, iEndCol);
            }
        }

        /// <summary>
        /// Repairs the single-space markers in coloured calendar cells. A coloured cell without
        /// text on a free day, meaning a weekday flagged 1 or a holiday "F", gets a space; a
        /// coloured cell on a working day holding exactly a space is emptied. Non-admins repair
        /// only their own row, up to the computed last date column, while admins repair all
        /// employee rows. With showInfo, the number of changes is reported.
        /// </summary>
        public void Bereinigen(bool showInfo)
        {
            oexcel.Range workRange = null;
            if (_superUser == false)
            {
                int userRow = GetUserRow();
                if (userRow <= 0)
                {
                    // kann nichts bereinigen, bin nicht in der Tabelle
                    return;
                }
                else
                {
                    int firstDateCol = GetFirstDateCol();
                    int lastDataCol = GetLastDateCol2();
                    workRange = EWSKalender.GetRange(userRow, firstDateCol, userRow, lastDataCol);
                }
            }
            else
            {
                workRange = this.GetCalendarDataRange(false);
                if (workRange == null)
                {
                    return;
                }
            }

            // Feiertage auslesen
            List<string> holidays = ExcelBase.ExcelRangeToList<string>(GetHolidayRange());
            // The dummy entry at index 0 makes the list 1-based, matching holidaycol. Null cells
            // become empty strings, so ToUpper below never runs on null.
            holidays.Insert(0, string.Empty);
            for (int i = 0; i < holidays.Count; i++)
            {
                if (holidays[i] == null)
                {
                    holidays[i] = string.Empty;
                }
            }
            // Values are read once as a 1-based 2D array; cells changed below are not read again.
            object[,] cellValues = workRange.get_Value(Type.Missing) as object[,];

            int rows = workRange.Rows.Count;
            int cols = workRange.Columns.Count;
            DateTime workDate = GetFirstCalendarDate();

            // Columns per day; cols becomes the number of days. Example: 730 cells in the Day
            // layout give 365 days.
            int cpd = (int)_templateType;
            cols = cols / cpd;
            // Wochentage auslesen
            List<int> SaSoFConditions = ExcelBase.ExcelRangeToList<int>(_ewsKalender.GetRangeByName("range_SetupDataFormatConditions"));
            // The same 1-based shift for the weekday flags, which are indexed by GetWeekDayNumber.
            SaSoFConditions.Insert(0, 0);

            bool isHoliday = false;
            int holidaycol = 1;
            int errFoundInRows = 0;
            int errCount = 0;
            ApplicationControl ac = new ApplicationControl(workRange.Application);
            ac.SetSpeedMode(false, true, true);
            try
            {
                // The outer loop runs per day and the inner loop per cell of that day. holidaycol
                // is the running cell index across the whole range, and workDate advances one day
                // per outer step.
                for (int c = 1; c <= cols; c++)
                {
                    int oldErs = errCount;
                    // 1 Tag = TemplateType cellsPerDay
                    for (int dc = 1; dc <= cpd; dc++)
                    {
                        // Wochenende erst mal raus
                        isHoliday = false;
                        int vWeekDay = DateTools.GetWeekDayNumber(workDate);
                        if (SaSoFConditions[vWeekDay] == 1)
                        {
                            isHoliday = true;
                        }
                        // Dann Feiertag
                        else if (holidays[holidaycol].ToUpper() == "F")
                        {
                            isHoliday = true;
                        }
                        // dann die Zeilen 1 bis Rows durchgehen
                        for (int r = 1; r <= rows; r++)
                        {
                            // ist an der Stelle was drinnen?
                            if (DVConvert.ToInt((workRange.Cells[r, holidaycol] as oexcel.Range).Interior.ColorIndex) != (int)Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone)
                            {
                                // A free day needs the space marker in coloured cells; a working
                                // day must not have it.
                                if (isHoliday == true)
                                {
                                    // freier Tag ohne Text -> Leerzeichen setzen
                                    if (StringTools.NullStringToString(cellValues[r, holidaycol]) == string.Empty)
                                    {
                                        (workRange.Cells[r, holidaycol] as oexcel.Range).Value2 = " ";
                                        errCount++;
                                    }
                                }
                                else
                                {
                                    if (StringTools.NullStringToString(cellValues[r, holidaycol]) == " ")
                                    {
                                        // falsches Leerzeichen löschen
                                        (workRange.Cells[r, holidaycol] as oexcel.Range).Value2 = null;
                                        errCount++;
                                    }
                                }
                            }
                        }
                        holidaycol++;
                    }
                    // eine Zeile weiter rechnen
                    if (oldErs < errCount)
                    {
                        // Counts days, not sheet rows, in which at least one cell changed; this is
                        // the second number in the final message.
                        errFoundInRows++;
                    }
                    workDate = workDate.AddDays(1);
                }
            }
            catch (Exception e)
            {
                WinTools.DisplayErrorMsg(e);
            }
            finally
            {
                ac.RestoreOldMode();
                ac.Dispose();
            }

            workRange = null;
            if (showInfo)
            {
                if (errCount == 0)
                {
                    MessageBox.Show(LeavePlanner.Properties.Resources.msgInfoBereinigungNoErrors, LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgInfoBereinigungErrorsFound, errCount, errFoundInRows), LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }


        /// <summary>
        /// Calls DeleteRangeNames(true) and reports its returned count, removes the calendar
        /// sheet's _FilterDatabase name, and resets the print area.
        /// </summary>
        public void RepairCalendar()
        {
            // Fehler auf dem Sheet Kalender bereinigen
            int errCounter = _ewa.DeleteRangeNames(true);

            // FilterDatabase löschen
            try
            {
                // Names.Item throws when the name does not exist, and the empty catch treats that
                // as having no filter.
                oexcel.Name r = _ewsKalender.WS.Names.Item("_FilterDatabase");

                if (r != null)
                {
                    r.Delete();
                }
            }
            catch
            {
                // no filter
            }

            // The print area ends at the legend's last row when a legend exists, otherwise at the
            // last employee row. It always runs from column A to the last date column.
            int lastrow = GetLastDataRow();
            int lastlegendRow = MyLegendHelper.GetLastLegendRow(_ewsKalender);
            if (lastlegendRow > 0)
            {
                lastrow = lastlegendRow;
            }
            // Print-Bereich neu setzen
            this._ewsKalender.WS.PageSetup.PrintArea = "$A1:$" + ExcelBase.ColumnToChar(GetLastDateCol()) + lastrow.ToString();
            // Zurückmelden wie viele Fehler gefunden wurden
            if (errCounter == 0)
            {
                MessageBox.Show(LeavePlanner.Properties.Resources.msgRepairCalendarNoErrorsFound, LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgRepairCalendarErrorsFound, errCounter), LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        /// <summary>
        /// setzt nach Datumsänderungen die Cache-Variablen auf default zurück
        /// </summary>
        public void ResetCacheValues()
        {
            // Only the date-dependent caches are cleared; the action list stays loaded.
            _holidayRow = 0;
            _firstCalendarDate = null;
            _firstDateCol = 0;

            this._HeaderSetupValues = null;
        }

        public void SetFirstCalendarDate(DateTime startDate)
        {
            // always set to midnight (0:0)
            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day);
            // Caches are cleared before the new date is written, so the next GetFirstCalendarDate
            // reads the new value from the sheet.
            ResetCacheValues();
            EWSKalender.GetRangeByName("field_FirstDay").set_Value(Type.Missing, startDate);
            if (MyTemplateType == TemplateType.Day)
            {
                // In the Day layout, the cell to the right, which is the first day's second half,
                // gets the same date.
                EWSKalender.GetRangeByName("field_FirstDay").Offset[0, 1].set_Value(Type.Missing, startDate);
            }
        }
        /// <summary>
        /// gibt das Startdatum des Kalenders als DateTime zurück
        /// </summary>
        public DateTime GetFirstCalendarDate()
        {
            if (_firstCalendarDate == null)
            {
                // Read once and cached with the time of day removed; ResetCacheValues or
                // SetFirstCalendarDate forces a new read.
                DateTime dt = _ewsKalender.GetCellValue<DateTime>("field_FirstDay");
                dt = new DateTime(dt.Year, dt.Month, dt.Day);
                _firstCalendarDate = dt;
            }
            return _firstCalendarDate.Value;
        }
        /// <summary>
        /// gibt das Enddatum des Kalenders als DateTime zurück, call this with MyFirstDay once to save time
        /// </summary>
        public DateTime GetLastCalendarDate(DateTime? MyFirstDay = null)
        {
            DateTime firstDay;
            // Passing the first day saves another sheet read; the end date itself comes from
            // DateTools.GetLastCalendarDate.
            if (MyFirstDay != null && MyFirstDay.HasValue)
            {
                firstDay = MyFirstDay.Value;
            }
            else
            {
                firstDay = GetFirstCalendarDate();
            }
            return DateTools.GetLastCalendarDate(firstDay);
        }

        private int GetTodayCol()
        {
            return GetColNrByDate(DateTime.Today);
        }

        public int GetColNrByDate(DateTime myDate)
        {
            DateTime FirstCalendarDate = GetFirstCalendarDate();
            DateTime LastCalendarDate = GetLastCalendarDate(FirstCalendarDate);

            // Comparisons use the full DateTime. A date after the last calendar day returns 999999
            // and one before the first returns -1, and callers test for these markers.
            if (myDate > LastCalendarDate)
            {
                return 999999;
            }

            if (myDate < FirstCalendarDate)
            {
                return -1;
            }
            else
            {
                // Example: first date column 10, Day layout, a date five days after the start: 10
                // + 5 × 2 = 20, which is the first half; the second half is 21. ts.Days ignores
                // any time past midnight.
                int fdc = GetFirstDateCol();
                TimeSpan ts = myDate - FirstCalendarDate;
                int addDiffs = ts.Days;
                int addCols = addDiffs * (int)_templateType;
                return (fdc + addCols);
            }
        }

        private int GetCountCalendarDays()
        {
            // Inclusive count: a calendar whose last date is 364 days after its first has 365
            // days.
            TimeSpan ts = GetLastCalendarDate() - GetFirstCalendarDate();
            return ts.Days + 1;
        }

        private List<int> HeaderSetupValues
        {
            get
            {
                // Filled on first use from the first row of range_SetupHeaderFormatConditions;
                // IsFreeDay treats a value of 1 as a free weekday.
                if (_HeaderSetupValues == null)
                {
                    // Daten lesen. sollten alle da sein.
                    oexcel.Range rangeSetup = _ewsKalender.GetRangeByName("range_SetupHeaderFormatConditions");
                    _HeaderSetupValues = new List<int>();
                    for (int i = 1; i <= rangeSetup.Count; i++)
                    {
                        _HeaderSetupValues.Add(DVConvert.ToInt((rangeSetup.Cells[1, i] as oexcel.Range).Value2));
                    }
                }
                return _HeaderSetupValues;
            }

        }

        public void ResetHeaderSetupValues()
        {
            _HeaderSetupValues = null;
        }

        /// <summary>
        /// prüft ob das Datum (oder besser die Spalte) einen freien Tag darstellt
        /// </summary>
        /// <param name="myDate"></param>
        /// <param name="iColMyDate">wenn nicht bekannt -1</param>
        /// <returns></returns>
        public bool IsFreeDay(DateTime myDate, int iColMyDate)
        {
            bool result = false;

            int weekDay = DateTools.GetWeekDayNumber(myDate);
            if (HeaderSetupValues[weekDay - 1] == 1)
            {
                result = true;
            }
            else
            {
                // The holiday cell is read only for a real column between 1 and 9998. Here any
                // non-empty holiday cell makes the day free, not only "F".
                if (iColMyDate > 0 && iColMyDate < 9999)
                {
                    int holiRow = GetHolidayRow();
                    if (_ewsKalender.GetCellValue<string>(holiRow, iColMyDate, string.Empty) != string.Empty)
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        public bool CheckIsKalenderSheetActive()
        {
            // Compares the adapter's active sheet with the calendar sheet and warns when another
            // sheet is active.
            if (_ewa.ActiveWorksheet == _ewsKalender.WS)
            {
                return true;
            }
            MessageBox.Show(LeavePlanner.Properties.Resources.msgInfoCalendarsheetNotActive, LeavePlanner.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        public bool CheckOnlyOneAreaSelected(oexcel.Range myRange = null, bool showWarning = true)
        {
            // Without a range, the current selection is checked.
            if (myRange == null)
            {
                myRange = _ewa.GetSelectedRange();
            }
            if (myRange.Areas.Count > 1)
            {
                if (showWarning == true)
                {
                    MessageBox.Show(LeavePlanner.Properties.Resources.msgErrorMoreThanOneAreaSelected, LeavePlanner.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when autofilter mode is off, or when ReadFilterSettings finds 0 for the
        /// filter, which this code treats as no active criteria. Otherwise it returns false. With
        /// showWarning the user may clear the filter, but the method still returns false, so the
        /// action that asked must be started again.
        /// </summary>
        public bool CheckIsAutoFilterOff(bool showWarning = true)
        {
            EvviMex.OfficeTools.Excel.Helper.AutoFilterHelper afh = new EvviMex.OfficeTools.Excel.Helper.AutoFilterHelper();
            if (_ewsKalender.WS.AutoFilterMode == false)
            {
                return true;
            }
            else if (afh.ReadFilterSettings(_ewsKalender.WS.AutoFilter) == 0)
            {
                return true;
            }
            else if (showWarning == true)
            {
                if (MessageBox.Show(LeavePlanner.Properties.Resources.msgErrorAutoFilterOn, LeavePlanner.Properties.Resources.titErrorAutoFilterOn, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this._ewsKalender.AutoFilterClear(this._ewsKalender.WS.AutoFilter.Range, false);
                }
            }
            return false;
        }

        public bool CheckIsCalendarAdmin()
        {
            if (_superUser == false)
            {
                MessageBox.Show(LeavePlanner.Properties.Resources.msgErrorNotCalendarAdmin, LeavePlanner.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return _superUser;
        }

        public bool CheckIsKalenderReadOnly()
        {
            if (_ewa.WB.ReadOnly == true)
            {
                MessageBox.Show(LeavePlanner.Properties.Resources.msgCalendarIsReadOnly, LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Allows a selection only when every area starts inside the date columns and every row it
        /// covers belongs to the current Windows user, compared with the Username environment
        /// variable ignoring case. Only each area's left column is checked against the date range.
        /// Rows outside the employee table have no login and are refused.
        /// </summary>
        private bool CheckPermission(oexcel.Range target = null)
        {
            if (target == null)
            {
                target = _ewa.WB.Application.Selection as oexcel.Range;
            }
            // prüfen ob in einer Datencell gewählt ist
            int min = GetFirstDateCol();
            int max = GetLastDateCol();

            for (int i = 1; i <= target.Areas.Count; i++)
            {
                if (target.Areas[i].Column < min || target.Areas[i].Column > max)
                {
                    return false;
                }
            }

            // Distinct sheet rows of all areas, so each row's login is checked once.
            List<int> gesRows = new List<int>();
            for (int a = 1; a <= target.Areas.Count; a++)
            {
                int gesRow = target.Areas[a].Row;
                for (int row = 0; row < target.Areas[a].Rows.Count; row++)
                {
                    if (gesRows.Contains(gesRow + row) == false)
                    {
                        gesRows.Add(gesRow + row);
                    }
                }
            }

            for (int i = 0; i < gesRows.Count; i++)
            {
                // prüfen ob angekommene Login mein ist
                string rowLogin = GetLoginByRow(gesRows[i]);
                if (string.IsNullOrEmpty(rowLogin))
                {
                    return false;
                }
                if (rowLogin.ToLower() != Environment.GetEnvironmentVariable("Username").ToLower())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stricter variant: every area must be a single row and all areas the same row. The
        /// selection's first column must lie in the date range, and that row's login must be the
        /// current user.
        /// </summary>
        private bool CheckPermissionOld(oexcel.Range target = null)
        {
            if (target == null)
            {
                target = _ewa.WB.Application.Selection as oexcel.Range;
            }

            // Abbruch wenn mehrere Rows selektiert sind
            for (int i = 1; i <= target.Areas.Count; i++)
            {
                if (target.Areas[i].Rows.Count > 1)
                {
                    return false;
                }
            }
            int gesRow = target.Areas[1].Row;
            for (int i = 2; i <= target.Areas.Count; i++)
            {
                if (target.Areas[i].Row != gesRow)
                {
                    return false;
                }

            }

            // prüfen ob _Selection in einer Datenspalte liegt
            if (target.Column < GetFirstDateCol() || target.Column > GetLastDateCol())
            {
                return false;
            }

            // prüfen ob angekommene Login mein ist
            string rowLogin = GetLoginByRow(target.Row);
            if (string.IsNullOrEmpty(rowLogin))
            {
                return false;
            }

            if (rowLogin.ToLower() == Environment.GetEnvironmentVariable("Username").ToLower())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Re-protects the calendar sheet with options that depend on _superUser. The fifth
        /// argument sets UserInterfaceOnly, so code can still change cells while users cannot.
        /// Excel does not save that option with the file, so it holds only after this method has
        /// run in the current session.
        /// </summary>
        public void Protect_CalendarSheet()
        {
            this.EWSKalender.WS.Unprotect("<CALENDAR_SHEET_PASSWORD>");
            if (_superUser)
            {
                // Admins may also format cells, columns and rows (sixth to eighth arguments). Both
                // variants allow filtering through the fifteenth argument.
                this.EWSKalender.WS.Protect("<CALENDAR_SHEET_PASSWORD>", Type.Missing, Type.Missing, Type.Missing, true, true, true, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, true, Type.Missing);
            }
            else
            {
                // Non-admins may not format cells, columns or rows.
                this.EWSKalender.WS.Protect("<CALENDAR_SHEET_PASSWORD>", Type.Missing, Type.Missing, Type.Missing, true, false, false, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, true, Type.Missing);
            }
        }

        public void Protect_AdminSheet()
        {
            // The admin sheet gets UserInterfaceOnly protection with no further allowances,
            // renewed on every call.
            this.EWSAdmin.WS.Unprotect("<ADMIN_SHEET_PASSWORD>");
            this.EWSAdmin.WS.Protect("<ADMIN_SHEET_PASSWORD>", Type.Missing, Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        private oexcel.Style GetStyle(string styleName)
        {
            try
            {
                // The Styles indexer throws for an unknown name; the message names the style and
                // null is returned.
                return this._ewa.WB.Styles[styleName] as oexcel.Style;
            }
            catch (Exception)
            {
                MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgErrorStyleNotExists, styleName), LeavePlanner.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Draws hairline top and/or bottom borders on one row across three blocks: the employee,
        /// statistic and date columns. Any border colour other than 0 is reset to 0. An iRow below
        /// 1 means the header row.
        /// </summary>
        private void RepairHeaderRow(int iRow = -1, bool topLine = false, bool bottomLine = true)
        {
            // Header-Zeile mit Rahmen versehen

            List<oexcel.XlBordersIndex> lines = new List<oexcel.XlBordersIndex>();
            if (topLine)
            {
                lines.Add(Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop);
            }
            if (bottomLine)
            {
                lines.Add(Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom);
            }

            if (iRow <= 0)
            {
                iRow = GetHeaderRow();
            }

            int fDCol = GetFirstEmpCol();
            int lDCol = GetLastEmpCol();
            oexcel.Range rangeData = _ewsKalender.GetRange(iRow, fDCol, iRow, lDCol);
            for (int i = 0; i < lines.Count; i++)
            {
                rangeData.Borders[lines[i]].LineStyle = oexcel.XlLineStyle.xlContinuous;
                rangeData.Borders[lines[i]].Weight = oexcel.XlBorderWeight.xlHairline;
                if (DVConvert.ToInt(rangeData.Borders[lines[i]].Color) != 0)
                {
                    rangeData.Borders[lines[i]].Color = 0x000;
                }
            }

            fDCol = GetFirstStatCol();
            lDCol = GetLastStatCol();
            rangeData = _ewsKalender.GetRange(iRow, fDCol, iRow, lDCol);
            for (int i = 0; i < lines.Count; i++)
            {
                rangeData.Borders[lines[i]].LineStyle = oexcel.XlLineStyle.xlContinuous;
                rangeData.Borders[lines[i]].Weight = oexcel.XlBorderWeight.xlHairline;
                if (DVConvert.ToInt(rangeData.Borders[lines[i]].Color) != 0)
                {
                    rangeData.Borders[lines[i]].Color = 0x000;
                }
            }

            fDCol = GetFirstDateCol();
            lDCol = GetLastDateCol();
            rangeData = _ewsKalender.GetRange(iRow, fDCol, iRow, lDCol);
            for (int i = 0; i < lines.Count; i++)
            {
                rangeData.Borders[lines[i]].LineStyle = oexcel.XlLineStyle.xlContinuous;
                rangeData.Borders[lines[i]].Weight = oexcel.XlBorderWeight.xlHairline;
                if (DVConvert.ToInt(rangeData.Borders[lines[i]].Color) != 0)
                {
                    rangeData.Borders[lines[i]].Color = 0x000;
                }
            }
        }

        public void FixHeaderRowsOnOff(int onoff = 0)
        {
            // In page layout view the method returns without changing anything.
            if (this._ewa.WB.Application.ActiveWindow.View == oexcel.XlWindowView.xlPageLayoutView)
            {
                return;
            }
            bool fc = this._ewa.WB.Application.ActiveWindow.FreezePanes;

            // onoff 1 only turns freezing on, 0 toggles, and any other value only turns it off.
            // Each case returns early when the panes are already in the requested state.
            if (onoff == 1)
            {
                if (fc)
                {
                    // already on
                    return;
                }
            }
            else if (onoff != 0)
            {
                if (!fc)
                {
                    // already off
                    return;
                }
            }

            bool orgEvent = true;
            bool orgScreenUpdating = true;
            try
            {
                if (fc)
                {
                    this._ewa.WB.Application.ActiveWindow.FreezePanes = false;
                }
                else
                {
                    // Freezing needs a selection change, so events are turned off to keep the
                    // selection guard from reacting, and screen updating is forced on; both are
                    // put back afterwards.
                    orgEvent = this._ewa.WB.Application.EnableEvents;
                    orgScreenUpdating = this._ewa.WB.Application.ScreenUpdating;

                    if (orgEvent)
                    {
                        this._ewa.WB.Application.EnableEvents = false;
                    }
                    if (orgScreenUpdating == false)
                    {
                        this._ewa.WB.Application.ScreenUpdating = true;
                    }
                    oexcel.Range rAct = this._ewa.ActiveCell;

                    // The split goes two rows below and two columns right of field_Summary_End.
                    // Scrolling ten pages up and ten left first brings the sheet's top-left corner
                    // into view, so the frozen area holds the header rows plus the employee and
                    // statistic columns.
                    this._ewsKalender.GetRangeByName("field_Summary_End").Offset[2, 2].Select();
                    this._ewa.WB.Application.ActiveWindow.LargeScroll(Type.Missing, 10, Type.Missing, Type.Missing);
                    this._ewa.WB.Application.ActiveWindow.LargeScroll(Type.Missing, Type.Missing, Type.Missing, 10);
                    this._ewa.WB.Application.ActiveWindow.FreezePanes = true;

                    // The user's original cell is selected again once the panes are frozen.
                    rAct.Select();

                    if (orgEvent)
                    {
                        this._ewa.WB.Application.EnableEvents = true;
                    }
                    if (!orgScreenUpdating)
                    {
                        this._ewa.WB.Application.ScreenUpdating = false;
                    }
                }
            }
            catch (Exception)
            {
                // On error, only the saved event and screen-updating settings are restored.
                this._ewa.WB.Application.EnableEvents = orgEvent;
                this._ewa.WB.Application.ScreenUpdating = orgScreenUpdating;
            }
        }

        /// <summary>
        /// Decides admin status and stores it in _superUser. When the setting makes all users
        /// admins, the answer is yes. Otherwise the user's login row must have any non-empty value
        /// in the field_Admin column, and a user without a row is never admin.
        /// </summary>
        public bool IsSuperUser(bool showWarning = false)
        {
            // Cleared first, so every early return except the all-admins case leaves a non-admin
            // state.
            _superUser = false;

            if (MyAdminSettings.AllUsersAreAdmins == true)
            {
                _superUser = true;
                return true;
            }

            int userRowNr = GetUserRow();
            if (userRowNr < 0)
            {
                if (showWarning == true)
                {
                    MessageBox.Show(LeavePlanner.Properties.Resources.msgErrorNotCalendarAdmin, LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            oexcel.Range r = EWSKalender.GetRangeByName("field_Admin");
            if (string.IsNullOrEmpty(EWSKalender.GetCellValue<string>(userRowNr, r.Column)))
            {
                if (showWarning == true)
                {
                    MessageBox.Show(LeavePlanner.Properties.Resources.msgErrorNotCalendarAdmin, LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            _superUser = true;
            return _superUser;
        }

        private void SetSuperUser()
        {
            _superUser = true;
        }

        public string GetCalendarPeriode()
        {
            DateTime FirstCalendarDate = GetFirstCalendarDate();
            // A calendar starting on the first day of the first month is shown as its year only;
            // any other start shows the first and last date in short date format.
            if (FirstCalendarDate.Day == 1 && FirstCalendarDate.Month == 1)
            {
                return FirstCalendarDate.Year.ToString();
            }
            else
            {
                DateTime LastCalendarDate = GetLastCalendarDate(FirstCalendarDate);
                return FirstCalendarDate.ToShortDateString() + " - " + LastCalendarDate.ToShortDateString();
            }
        }

        /// <summary>
        /// Picks the visibility settings. Set 0 is the global settings collection; any other number
        /// loads the XML file named after the settings file with that number appended, from the
        /// local settings folder. Example: settings file Settings.xml and set 2 load Settings2.xml.
        /// A missing file changes nothing.
        /// </summary>
        private void ShowHideColumns(int setNr = 0)
        {
            EvviMex.Collections.IVariableCollection vc = null;
            if (setNr == 0)
            {
                vc = MyGlobals.Instance.MySettings.VC;
            }
            else
            {
                string ext = System.IO.Path.GetExtension(MyGlobals.Instance.MySettings.FileName);
                string filename = System.IO.Path.GetFileNameWithoutExtension(MyGlobals.Instance.MySettings.FileName);
                filename = System.IO.Path.Combine(MyGlobals.Instance.MySettings.LocalPath, filename + setNr.ToString() + ext);
                if (DVFile.FileExists(filename))
                {
                    vc = new EvviMex.Collections.VariableCollection(false);
                    (vc as EvviMex.Collections.VariableCollection).LoadFromXML(filename);
                }
            }
            if (vc == null)
            {
                return;
            }
            ShowHideColumns(vc);
        }

        /// <summary>
        /// Applies the ShowColumn_ entries of vc to three blocks: employee columns, statistic
        /// columns from field_Stat_Start to field_FE_Saldo, and summary columns from
        /// field_Summary_Start to field_Summary_End. Employee and statistic columns are keyed by
        /// the header cell's range name or, when unnamed, by a cell value. Summary columns are
        /// keyed Total1, Total2 and so on by position.
        /// </summary>
        private void ShowHideColumns(EvviMex.Collections.IVariableCollection vc)
        {
            if (vc == null)
            {
                return;
            }

            // Spalten der Mitarbeiterdaten
            oexcel.Range emp = GetEmpDataRange(true);
            oexcel.Range col;
            for (int i = 1; i <= emp.Columns.Count; i++)
            {
                col = emp.Cells[1, i] as oexcel.Range; //absichtlich (1, i) er prüft den Spaltenag
                string name = _ewa.GetRangeName(col);
                if (string.IsNullOrEmpty(name))
                {
                    name = StringTools.NullStringToString((emp.Cells[i, i] as oexcel.Range).Value2); // absichtlich ( i,i)
                }
                bool show = vc.GetVariable<bool>("ShowColumn_" + name);
                // Hidden equal to show means the column is in the wrong state, so only then is it
                // flipped.
                if (DVConvert.ToBoolean(col.EntireColumn.Hidden) == show)
                {
                    col.EntireColumn.Hidden = !show;
                }
            }

            // Spalten der Statistikdaten
            oexcel.Range fromcol = _ewsKalender.GetRangeByName("field_Stat_Start");
            oexcel.Range tocol = this._ewsKalender.GetRangeByName("field_FE_Saldo");
            emp = _ewsKalender.WS.Range[fromcol, tocol] as oexcel.Range;
            for (int i = 1; i <= emp.Columns.Count; i++)
            {
                col = emp.Cells[1, i] as oexcel.Range; //absichtlich (1, i) er prüft den Spaltenag
                string name = _ewa.GetRangeName(col);
                if (string.IsNullOrEmpty(name))
                {
                    name = StringTools.NullStringToString((emp.Cells[i, i] as oexcel.Range).Value2); // absichtlich ( i,i)
                }
                bool show = vc.GetVariable<bool>("ShowColumn_" + name);
                if (DVConvert.ToBoolean(col.EntireColumn.Hidden) == show)
                {
                    col.EntireColumn.Hidden = !show;
                }
            }

            // Spalten der Summarydaten
            fromcol = _ewsKalender.GetRangeByName("field_Summary_Start");
            tocol = _ewsKalender.GetRangeByName("field_Summary_End");
            emp = _ewsKalender.WS.Range[fromcol, tocol] as oexcel.Range;
            for (int i = 1; i <= emp.Columns.Count; i++)
            {
                col = emp.Cells[1, i] as oexcel.Range; //absichtlich (1, i) er prüft den Spaltenag
                string name = "Total" + i.ToString();
                bool show = vc.GetVariable<bool>("ShowColumn_" + name);
                if (DVConvert.ToBoolean(col.EntireColumn.Hidden) == show)
                {
                    col.EntireColumn.Hidden = !show;
                }
            }

            emp = null;
            col = null;
        }

        /// <summary>
        /// Reverse of ShowHideColumns: records each column's current visibility under the same
        /// ShowColumn_ keys, in vc or in a new collection. Unnamed employee and statistic columns
        /// use the header cell's value as the key. CreatePDFWeek uses this to restore columns after
        /// a temporary change.
        /// </summary>
        public EvviMex.Collections.VariableCollection GetVisibleEmpAndStatColumns(EvviMex.Collections.VariableCollection vc = null)
        {
            if (vc == null)
            {
                vc = new EvviMex.Collections.VariableCollection(false, 40);
            }
            // Spalten der Mitarbeiterdaten
            oexcel.Range emp = GetEmpDataRange();
            oexcel.Range col;
            for (int i = 1; i <= emp.Columns.Count; i++)
            {
                col = emp.Cells[1, i] as oexcel.Range; //absichtlich (1, i) er prüft den Spaltenag
                bool show = !DVConvert.ToBoolean(col.EntireColumn.Hidden);
                string name = EWA.GetRangeName(col);
                if (string.IsNullOrEmpty(name))
                {
                    name = StringTools.NullStringToString(col.Value2);
                }
                vc.SetVariable<bool>("ShowColumn_" + name, show);
            }

            // Spalten der Statistikdaten
            oexcel.Range fromcol = EWSKalender.GetRangeByName("field_Stat_Start");
            oexcel.Range tocol = this.EWSKalender.GetRangeByName("field_FE_Saldo");
            emp = EWSKalender.WS.Range[fromcol, tocol] as oexcel.Range;
            for (int i = 1; i <= emp.Columns.Count; i++)
            {
                col = emp.Cells[1, i] as oexcel.Range; //absichtlich (1, i) er prüft den Spaltenag
                bool show = !DVConvert.ToBoolean(col.EntireColumn.Hidden);
                string name = EWA.GetRangeName(col);
                if (string.IsNullOrEmpty(name))
                {
                    name = StringTools.NullStringToString(col.Value2);
                }
                vc.SetVariable<bool>("ShowColumn_" + name, show);
            }

            // Spalten der Summarydaten
            fromcol = EWSKalender.GetRangeByName("field_Summary_Start");
            tocol = EWSKalender.GetRangeByName("field_Summary_End");
            emp = EWSKalender.WS.Range[fromcol, tocol] as oexcel.Range;
            for (int i = 1; i <= emp.Columns.Count; i++)
            {
                col = emp.Cells[1, i] as oexcel.Range; //absichtlich (1, i) er prüft den Spaltenag
                bool show = !DVConvert.ToBoolean(col.EntireColumn.Hidden);
                string name = "Total" + i.ToString();
                vc.SetVariable<bool>("ShowColumn_" + name, show);
            }

            return vc;
        }

        /// <summary>
        /// Unhides all date columns up to field_LastDay. When the calendar has fewer than 366 days,
        /// the last day's columns are hidden again. Example: a 365-day calendar in the Day layout
        /// with field_LastDay in column 750 hides columns 749 and 750.
        /// </summary>
        private void ShowDateRange()
        {
            int iStartCol = GetFirstDateCol();
            int iEndCol = GetLastDateCol();
            int storeRowNr = GetHeaderRow();
            _ewsKalender.GetRange(storeRowNr, iStartCol, storeRowNr, iEndCol).EntireColumn.Hidden = false;

            if (GetCountCalendarDays() < 366)
            {
                int startCol = iEndCol - (int)_templateType + 1;
                _ewsKalender.GetRange(storeRowNr, startCol, storeRowNr, iEndCol).EntireColumn.Hidden = true;
            }
        }


        /// <summary>
        /// The employee table is the CurrentRegion around field_StartHeader, the block bounded by
        /// empty rows and columns, including its header row. Without the header it returns the rows
        /// below, or null when only the header exists.
        /// </summary>
        public oexcel.Range GetEmpDataRange(bool withHeader = true)
        {
            oexcel.Range tbRange = this._ewsKalender.GetRangeByName("field_StartHeader");
            oexcel.Range dataRange = tbRange.CurrentRegion;
            if (withHeader == true)
            {
                return dataRange;
            }
            else
            {
                int tr = dataRange.Rows.Count;
                if (tr == 1)
                {
                    return null;
                }
                int tc = dataRange.Columns.Count;
                return (dataRange.Offset[1, 0].Resize[tr - 1, tc] as oexcel.Range);
            }
        }


        /// <summary>
        /// Statistic block from field_FE_PreYear to field_Summary_End, optionally without the
        /// header; null when there are no employee rows.
        /// </summary>
        public oexcel.Range GetStatisticDataRange(bool withHeader = true)
        {
            int startMitRow = GetHeaderRow();
            int lastRow = GetLastDataRow();
            int firstStatCol = GetFirstStatCol();
            int lastStatCol = GetLastStatCol();
            if (withHeader)
            {
                return _ewsKalender.WS.Range[_ewsKalender.WS.Cells[startMitRow, firstStatCol], _ewsKalender.WS.Cells[lastRow, lastStatCol]] as oexcel.Range;
            }
            else
            {
                if (lastRow == startMitRow)
                {
                    return null;
                }
                else
                {
                    return _ewsKalender.WS.Range[_ewsKalender.WS.Cells[startMitRow + 1, firstStatCol], _ewsKalender.WS.Cells[lastRow, lastStatCol]] as oexcel.Range;
                }
            }
        }

        /// <summary>
        /// Like GetStatisticDataRange but starting at field_FE_Total, so it holds the per-action
        /// totals and the summary columns.
        /// </summary>
        public oexcel.Range GetStatisticSumDataRange(bool withHeader = true)
        {
            int startMitRow = GetHeaderRow();
            int lastRow = GetLastDataRow();
            int firstStatCol = this._ewsKalender.GetRangeByName("field_FE_Total").Column;
            int lastStatCol = GetLastStatCol();
            if (withHeader)
            {
                return _ewsKalender.WS.Range[_ewsKalender.WS.Cells[startMitRow, firstStatCol], _ewsKalender.WS.Cells[lastRow, lastStatCol]] as oexcel.Range;
            }
            else
            {
                if (lastRow == startMitRow)
                {
                    return null;
                }
                else
                {
                    return _ewsKalender.WS.Range[_ewsKalender.WS.Cells[startMitRow + 1, firstStatCol], _ewsKalender.WS.Cells[lastRow, lastStatCol]] as oexcel.Range;
                }
            }
        }

        /// <summary>
        /// Date block of the employee rows. Its right end comes from GetLastDateCol2, computed from
        /// the dates, while the sort and print ranges end at the field_LastDay column.
        /// </summary>
        public oexcel.Range GetCalendarDataRange(bool withHeader = true)
        {
            int startMitRow = GetHeaderRow();
            int lastRow = GetLastDataRow();
            int firstDateCol = GetFirstDateCol();
            int lastDateCol = GetLastDateCol2();
            if (withHeader)
            {
                return _ewsKalender.WS.Range[_ewsKalender.WS.Cells[startMitRow, firstDateCol], _ewsKalender.WS.Cells[lastRow, lastDateCol]] as oexcel.Range;
            }
            else
            {
                if (lastRow == startMitRow)
                {
                    return null;
                }
                else
                {
                    return _ewsKalender.WS.Range[_ewsKalender.WS.Cells[startMitRow + 1, firstDateCol], _ewsKalender.WS.Cells[lastRow, lastDateCol]] as oexcel.Range;
                }
            }
        }

        /// <summary>
        /// Employee and date columns together; SortEmployees uses this as the sort range.
        /// </summary>
        public oexcel.Range GetSortDataRange(bool withHeader = true)
        {
            int startMitRow = GetHeaderRow();
            int lastRow = GetLastDataRow();
            int firstEmpCol = GetFirstEmpCol();
            int lastDateCol = GetLastDateCol();
            if (withHeader)
            {
                return _ewsKalender.WS.Range[_ewsKalender.WS.Cells[startMitRow, firstEmpCol], _ewsKalender.WS.Cells[lastRow, lastDateCol]] as oexcel.Range;
            }
            else
            {
                if (lastRow == startMitRow)
                {
                    return null;
                }
                else
                {
                    return _ewsKalender.WS.Range[_ewsKalender.WS.Cells[startMitRow + 1, firstEmpCol], _ewsKalender.WS.Cells[lastRow, lastDateCol]] as oexcel.Range;
                }
            }
        }

        public oexcel.Range GetHolidayRange()
        {
            return this.EWSKalender.GetRangeByName("range_Feiertage");
        }

        public int GetHeaderRow()
        {
            return _ewsKalender.GetRangeByName("field_StartHeader").Row;
        }

        public int GetDateHeaderRow()
        {
            return _ewsKalender.GetRangeByName("field_FirstDay").Row;
        }

        /// <summary>
        /// Cached after the first lookup; ResetCacheValues clears it.
        /// </summary>
        public int GetHolidayRow()
        {
            if (_holidayRow <= 0)
            {
                _holidayRow = _ewsKalender.GetRangeByName("range_Feiertage").Row;
            }
            return _holidayRow;
        }

        /// <summary>
        /// The same row as GetHolidayRow, but read every time instead of cached.
        /// </summary>
        private int GetTopHeaderRow()
        {
            return _ewsKalender.GetRangeByName("range_Feiertage").Row;
        }

        /// <summary>
        /// Bottom row of the employee region; it equals the header row when there are no employees.
        /// </summary>
        public int GetLastDataRow()
        {
            oexcel.Range empRange = GetEmpDataRange(true);
            int retVal = empRange.Row + empRange.Rows.Count - 1;
            empRange = null;
            return retVal;
        }

        /// <summary>
        /// Cached; ResetCacheValues clears it.
        /// </summary>
        public int GetFirstDateCol()
        {
            if (_firstDateCol <= 0)
            {
                _firstDateCol = _ewsKalender.GetRangeByName("field_FirstDay").Column;
            }
            return _firstDateCol;
        }

        public int GetLastDateCol()
        {
            return _ewsKalender.GetRangeByName("field_LastDay").Column;
        }

        /// <summary>
        /// Spalte des letzten Kalendertags, berechnet aus Start- und Enddatum.
        /// </summary>
        public int GetLastDateCol2()
        {
            DateTime FirstDay = GetFirstCalendarDate();
            DateTime maxDate = GetLastCalendarDate(FirstDay);
            int iStartCol = GetFirstDateCol();
            int iEndCol;
            // Example: start and end 364 days apart. The Date layout ends 364 columns after the
            // first date column; the Day layout ends 729 columns after it, giving 730 cells.
            if (_templateType == TemplateType.Date)
            {
                iEndCol = iStartCol + (maxDate - FirstDay).Days;
            }
            else
            {
                iEndCol = iStartCol + ((maxDate - FirstDay).Days * 2) + 1;
            }
            return iEndCol;
        }

        public int GetFirstEmpCol()
        {
            return this._ewsKalender.GetRangeByName("field_StartHeader").Column;
        }

        public int GetLastEmpCol()
        {
            return this._ewsKalender.GetRangeByName("field_StopHeader").Column;
        }

        public int GetFirstStatCol()
        {
            return this._ewsKalender.GetRangeByName("field_FE_PreYear").Column;
        }

        private int GetLastStatCol()
        {
            return this._ewsKalender.GetRangeByName("field_Summary_End").Column;
        }

        /// <summary>
        /// Finds the row whose login equals the Username environment variable. The searched column
        /// starts one row below field_Login and spans as many rows as its current region. Callers
        /// treat results below 1 as not found.
        /// </summary>
        public int GetUserRow()
        {
            string userName = Environment.GetEnvironmentVariable("Username");
            oexcel.Range field = this._ewsKalender.GetRangeByName("field_Login");
            int count = field.CurrentRegion.Rows.Count;
            return ExcelBase.GetIDRowEx(field.Resize[count, 1].Offset[1, 0], userName, false, false, false);
        }

        /// <summary>
        /// Column numbers of the known employee fields; -1 for a name that does not resolve.
        /// </summary>
        public Dictionary<string, int> GetKnownEmpColumns()
        {
            return new Dictionary<string, int>(20)
            {
                { "field_OE", GetEmpColumnNrByName("field_OE") },
                { "field_Team", GetEmpColumnNrByName("field_Team") },
                { "field_Lastname", GetEmpColumnNrByName("field_Lastname") },
                { "field_Firstname", GetEmpColumnNrByName("field_Firstname") },
                { "field_Pensum", GetEmpColumnNrByName("field_Pensum") },
                { "field_Rank", GetEmpColumnNrByName("field_Rank") },
                { "field_Login", GetEmpColumnNrByName("field_Login") },
                { "field_PersNo", GetEmpColumnNrByName("field_PersNo") },
                { "field_Reserve1", GetEmpColumnNrByName("field_Reserve1") },
                { "field_Reserve2", GetEmpColumnNrByName("field_Reserve2") },
                { "field_Reserve3", GetEmpColumnNrByName("field_Reserve3") },
                { "field_Admin", GetEmpColumnNrByName("field_Admin") }
            };
        }

        private int GetEmpColumnNrByName(string colName)
        {
            oexcel.Range rName = _ewsKalender.GetRangeByName(colName);
            if (rName == null)
            {
                return -1;
            }
            return rName.Column;
        }

        /// <summary>
        /// Every area must lie fully inside the employee rows and between the first date column and
        /// field_LastDay. The first area that does not fails the check.
        /// </summary>
        private bool IsSelectionInActionRange(oexcel.Range myRange, bool showWarning = false)
        {
            int firstDateCol = GetFirstDateCol();
            int lastDateCol = GetLastDateCol();
            int firstEmpRow = GetHeaderRow() + 1;
            int lastEmpRow = GetLastDataRow();
            for (int i = 1; i <= myRange.Areas.Count; i++)
            {
                if (myRange.Areas[i].Row < firstEmpRow || (myRange.Areas[i].Row + myRange.Areas[i].Rows.Count - 1) > lastEmpRow ||
                    myRange.Areas[i].Column < firstDateCol || (myRange.Areas[i].Column + myRange.Areas[i].Columns.Count - 1) > lastDateCol)
                {
                    if (showWarning == true)
                    {
                        MessageBox.Show(LeavePlanner.Properties.Resources.msgErrorSelectionOutsideActionRange, LeavePlanner.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the top row of the selection is checked, and it must be an employee row below the
        /// header. The error message says either that no employee exists or which rows are valid.
        /// </summary>
        public bool IsUserSelected(bool showError)
        {
            int firstEmpRow = GetHeaderRow();
            int lastEmpRow = GetLastDataRow();
            oexcel.Range r = _ewsKalender.WS.Application.Selection as oexcel.Range;
            if (r == null)
            {
                return false;
            }
            if (r.Row > firstEmpRow && r.Row <= lastEmpRow)
            {
                return true;
            }
            if (showError == true)
            {
                if (firstEmpRow == lastEmpRow)
                {
                    MessageBox.Show(LeavePlanner.Properties.Resources.msgErrorNoUser, LeavePlanner.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgErrorNoUserRow, firstEmpRow + 1, lastEmpRow), LeavePlanner.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return false;
        }

        private oexcel.Range GetDefaultRange()
        {
            return _ewsKalender.GetRangeByName("field_Default");
        }

        private oexcel.Range GetPrintRange(bool withLegend = false)
        {
            // Starts at the holiday row and ends at the last employee row, or at the legend's last
            // row when withLegend is set and the legend reaches further. Columns run from the
            // first employee column to field_LastDay.
            int startrow = GetTopHeaderRow();
            int lastrow = GetLastDataRow();
            if (withLegend)
            {
                LegendHelper mlh = new LegendHelper();
                int mllr = mlh.GetLastLegendRow(_ewsKalender);
                if (mllr > lastrow)
                {
                    lastrow = mllr;
                }
            }

            int firstcol = GetFirstEmpCol();
            int lastcol = GetLastDateCol();
            return _ewsKalender.WS.Range[_ewsKalender.WS.Cells[startrow, firstcol], _ewsKalender.WS.Cells[lastrow, lastcol]] as oexcel.Range;

        }


        public string GetUserNameFromThisRow(int rowNr, bool lastname_firstname)
        {
            int columnFirstname = this.EWSKalender.GetRangeByName("field_Firstname").Column;
            int columnLastname = this.EWSKalender.GetRangeByName("field_Lastname").Column;
            string firstname = this.EWSKalender.GetCellValue<string>(rowNr, columnFirstname);
            string lastname = this.EWSKalender.GetCellValue<string>(rowNr, columnLastname);
            string result = string.Empty;
            if (lastname_firstname)
            {
                result = lastname + " " + firstname;
            }
            else
            {
                result = lastname + " " + firstname;
            }
            // Trimming removes the separating space when one of the two names is empty.
            result = result.Trim();
            return result;
        }
        // method returns the row-nr for the given user login
        public int GetUserRowByLogin(string login)
        {
            // The same search as GetUserRow, with a given login.
            oexcel.Range field = this._ewsKalender.GetRangeByName("field_Login");
            int count = field.CurrentRegion.Rows.Count;
            return ExcelBase.GetIDRowEx(field.Resize[count, 1].Offset[1, 0], login, false, false, false);
        }


        public string GetLoginByRow(int rowNr)
        {
            // Returns an empty string for a row outside the employee rows, or when there are none;
            // otherwise the field_Login cell of that row.
            oexcel.Range tmp = GetEmpDataRange(false);
            if (tmp == null)
            {
                return string.Empty;
            }
            int firstRow = tmp.Row;
            int lastRow = firstRow + tmp.Rows.Count - 1;
            if (rowNr < firstRow || rowNr > lastRow)
            {
                return string.Empty;
            }
            tmp = this._ewsKalender.GetRangeByName("field_Login");
            int loginCol = tmp.Column;
            tmp = null;

            return _ewsKalender.GetCellValue<string>(rowNr, loginCol);
        }

        public void DeleteAllUsers()
        {
            // Deletes all employee rows as whole rows, then redraws the header row's top border
            // without a bottom border.
            oexcel.Range empRange = GetEmpDataRange(false);
            if (empRange == null)
            {
                return;
            }
            empRange.EntireRow.Delete(Type.Missing);
            // die headerzeile korrigieren
            int storeRowNr = GetHeaderRow();
            RepairHeaderRow(storeRowNr, true, false);
        }

        /// <summary>
        /// deletes current user or selected users over rightclick
        /// </summary>
        public void DeleteUserMain()
        {
            // Check if is CalendarAdmin
            if (CheckIsCalendarAdmin() == false)
            {
                return;
            }
            // Check if only one AreaRange is selected
            if (CheckOnlyOneAreaSelected(null, true) == false)
            {
                return;
            }

            // The selection must cover employee rows only; the message names the valid row
            // numbers.
            oexcel.Range rowRange = _ewa.WB.Application.Selection as oexcel.Range;
            int firstRow = GetHeaderRow();
            int lastRow = GetLastDataRow();
            if (rowRange.Row <= firstRow || (rowRange.Row + rowRange.Rows.Count - 1) > lastRow)
            {
                MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgErrorActiveCellOutsideRangeToDeleteEmployee, firstRow + 1, lastRow), LeavePlanner.Properties.Resources.titDeleteEmployee, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Deleting several rows also requires the filter check to pass.
            if (rowRange.Rows.Count > 1 && CheckIsAutoFilterOff(true) == false)
            {
                return;
            }

            // A single row is confirmed with the employee's first and last name, several rows with
            // their count.
            if (rowRange.Rows.Count == 1)
            {
                int firstnameCol = this._ewsKalender.GetRangeByName("field_Firstname").Column;
                int lastnameCol = this._ewsKalender.GetRangeByName("field_Lastname").Column;
                string vorname = this._ewsKalender.GetCellValue<string>(rowRange.Row, firstnameCol);
                string nachname = this._ewsKalender.GetCellValue<string>(rowRange.Row, lastnameCol);
                if (MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgDeleteEmployee, vorname, nachname), LeavePlanner.Properties.Resources.titDeleteEmployee, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }
            else
            {
                if (MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgDeleteEmployees, rowRange.Rows.Count), LeavePlanner.Properties.Resources.titDeleteEmployee, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }
            int storedRow = rowRange.Row;
            rowRange.Rows.EntireRow.Delete(Type.Missing);
            // When the first employee row was deleted, the row that moved up into its place gets
            // its top border redrawn.
            if (storedRow == firstRow + 1)
            {
                RepairHeaderRow(storedRow, true, false);
            }
        }

        public void AddUserMain()
        {
            // Wenn nicht Calender-Sheet aktiv dann Abbruch
            if (CheckIsKalenderSheetActive() == false)
            {
                return;
            }
            // Prüfen ob Lizenz gültig ist
            if (CheckActionAllowed() == false)
            {
                return;
            }

            // Check if is CalendarAdmin
            if (CheckIsCalendarAdmin() == false)
            {
                return;
            }
            // Automatik-Filter aus!
            if (CheckIsAutoFilterOff(true) == false)
            {
                return;
            }
            // Check if only one AreaRange is selected
            if (CheckOnlyOneAreaSelected(null, true) == false)
            {
                return;
            }
            // ok go ahead
            AddUser();
        }

        public bool AddUser(oexcel.Range mySelection = null)
        {
            // Inserts blank employee rows at the selection and formats them for a new employee.
            // The selection may start anywhere from the first employee row to the row just below
            // the last one, so rows can also be appended. Returns false when the position or the
            // licence count forbids it, or when an error occurs.
            ApplicationControl ac = new ApplicationControl(_ewa.WB.Application);
            try
            {
                if (mySelection == null)
                {
                    mySelection = _ewa.WB.Application.Selection as oexcel.Range;
                }
                int firstRow = GetHeaderRow();
                int lastRow = GetLastDataRow();
                if (mySelection.Row <= firstRow || mySelection.Row > (lastRow + 1))
                {
                    MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgErrorActiveCellOutsideRangeToAddEmployee, firstRow + 1, (lastRow + 1)), LeavePlanner.Properties.Resources.titAddEmployee, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                int addRows = mySelection.Rows.Count;
                int currentUsers = lastRow - firstRow;
                // Example: 10 licences, 9 employees and a two-row selection give 11 > 10, so the
                // message reports 1 free licence and nothing is inserted.
                if (addRows + currentUsers > _LZ_LicenseCount)
                {
                    MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgErrorNotEnoughLicenses, _LZ_LicenseCount, (_LZ_LicenseCount - currentUsers)), LeavePlanner.Properties.Resources.titAddEmployee, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                ac.SetSpeedMode(true, true, true);
                // The new rows take the selection's row numbers, because the insert shifts the
                // existing rows down.
                int firstLoginRow = mySelection.Row;
                int lastLoginRow = firstLoginRow + mySelection.Rows.Count - 1;
                int firstLoginDateCol = GetFirstDateCol();
                int lastLoginDateCol = GetLastDateCol();

                // Neue Rows einfügen
                mySelection.EntireRow.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown, Type.Missing);

                // Datumsbereich formatieren
                oexcel.Range rModify = _ewsKalender.GetRange(firstLoginRow, firstLoginDateCol, lastLoginRow, lastLoginDateCol);
                // Date cells are reset through SetStandardFormatForCells with a forced border,
                // then unlocked so users can paint them on the protected sheet. That call checks
                // the licence again.
                rModify.NumberFormat = "General";
                SetStandardFormatForCells(rModify, false, true, false);
                rModify.Locked = false;

                // Mitarbeiter-Bereich formatieren
                firstLoginDateCol = GetFirstEmpCol();
                lastLoginDateCol = GetLastEmpCol();
                rModify = _ewsKalender.GetRange(firstLoginRow, firstLoginDateCol, lastLoginRow, lastLoginDateCol);
                rModify.Style = GetStyle("Normal");
                rModify.Locked = false;
                _ewsKalender.SetBorder(rModify, oexcel.XlLineStyle.xlContinuous, oexcel.XlBorderWeight.xlHairline, 0, true, true);

                // Rang setzen
                int RankCol = this._ewsKalender.GetRangeByName("field_Rank").Column;
                // New employees start with rank 0 and a 100% pensum.
                if (RankCol > 0)
                {
                    _ewsKalender.GetRange(firstLoginRow, RankCol, lastLoginRow, RankCol).Value2 = 0;
                }

                // Pensum setzen
                int pensumCol = this._ewsKalender.GetRangeByName("field_Pensum").Column;
                if (pensumCol > 0)
                {
                    _ewsKalender.GetRange(firstLoginRow, pensumCol, lastLoginRow, pensumCol).Value2 = "100%";
                }

                // The admin column is centred; its content decides admin rights in IsSuperUser.
                int AdminCol = this._ewsKalender.GetRangeByName("field_Admin").Column;
                _ewsKalender.GetRange(firstLoginRow, AdminCol, lastLoginRow, AdminCol).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;


                firstLoginDateCol = this._ewsKalender.GetRangeByName("field_FE_PreYear").Column;
                lastLoginDateCol = this._ewsKalender.GetRangeByName("field_Summary_End").Column;
                rModify = _ewsKalender.GetRange(firstLoginRow, firstLoginDateCol, lastLoginRow, lastLoginDateCol);
                rModify.Style = GetStyle("Normal");
                rModify.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                rModify.ShrinkToFit = true;
                rModify.Locked = false;
                _ewsKalender.SetBorder(rModify, oexcel.XlLineStyle.xlContinuous, oexcel.XlBorderWeight.xlHairline, 0, true, true);

                // Formel für FE Start 
                string letterStart = ExcelBase.ColumnToChar(_ewsKalender.GetRangeByName("field_FE_PreYear").Column);
                string letterAkt = ExcelBase.ColumnToChar(_ewsKalender.GetRangeByName("field_FE_ActYear").Column);
                int formCol1 = this._ewsKalender.GetRangeByName("field_FE_Start").Column;
                string colFeStart = ExcelBase.ColumnToChar(formCol1);
                int formCol2 = this._ewsKalender.GetRangeByName("field_FE_Saldo").Column;
                string colSaldoBisher = ExcelBase.ColumnToChar(this._ewsKalender.GetRangeByName("field_FE_Total").Column);

                // One formula text with relative references is assigned to the whole column block,
                // and Excel shifts the row number for each row. Example: new rows 15 and 16, with
                // FE_PreYear in C and FE_ActYear in D, get =C15 + D15 and =C16 + D16.
                rModify = _ewsKalender.GetRange(firstLoginRow, formCol1, lastLoginRow, formCol1);
                rModify.Formula = "=" + letterStart + firstLoginRow + " + " + letterAkt + firstLoginRow;

                // Saldo is the start value minus the counted total of action 0 in field_FE_Total;
                // the conditional format shows it in red when negative.
                rModify = _ewsKalender.GetRange(firstLoginRow, formCol2, lastLoginRow, formCol2);
                rModify.Formula = "=" + colFeStart + firstLoginRow + " - " + colSaldoBisher + firstLoginRow;
                rModify.FormatConditions.Delete();
                rModify.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlCellValue, Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlLess, 0);
                (rModify.FormatConditions[1] as oexcel.FormatCondition).Font.Color = LPConst.color_Red;

                // The Day layout needs the per-day borders on the new rows as well.
                if (_templateType == TemplateType.Day)
                {
                    this.SetBorderForEachDay(true, firstLoginRow, lastLoginRow);
                }

                // When autofilter mode is on, AutoFilterClear is called over the whole employee
                // range, which now includes the new rows.
                if (_ewsKalender.WS.AutoFilterMode == true)
                {
                    _ewsKalender.AutoFilterClear(GetEmpDataRange(), true);
                }

                return true;
            }
            catch (Exception e)
            {
                WinTools.DisplayErrorMsg(e);
                return false;
            }
            finally
            {
                ac.RestoreOldMode();
                ac.Dispose();
                ac = null;
            }
        }

        public void SortEmployees()
        {
            // Wenn nicht Calender-Sheet aktiv dann Abbruch
            if (CheckIsKalenderSheetActive() == false)
            {
                return;
            }

            // Check if is CalendarAdmin
            if (CheckIsCalendarAdmin() == false)
            {
                return;
            }

            // Automatik-Filter aus!
            if (CheckIsAutoFilterOff(true) == false)
            {
                return;
            }

            // Sort fields are set on field_OE, field_Team, field_Rank (descending), field_Lastname
            // and field_Firstname over the employee and date columns, with a header row. The range
            // is selected and Excel's sort dialog is opened; the sort is not applied here, so it
            // happens only through that dialog.
            oexcel.Range sortRange = GetSortDataRange(true);
            sortRange.Select();

            oexcel.Sort sort = _ewsKalender.WS.Sort;
            sort.SortFields.Clear();
            sort.SortFields.Add(_ewsKalender.GetRangeByName("field_OE"), Microsoft.Office.Interop.Excel.XlSortOn.xlSortOnValues, Microsoft.Office.Interop.Excel.XlSortOrder.xlAscending, Type.Missing, Microsoft.Office.Interop.Excel.XlSortDataOption.xlSortNormal);
            sort.SortFields.Add(_ewsKalender.GetRangeByName("field_Team"), Microsoft.Office.Interop.Excel.XlSortOn.xlSortOnValues, Microsoft.Office.Interop.Excel.XlSortOrder.xlAscending, Type.Missing, Microsoft.Office.Interop.Excel.XlSortDataOption.xlSortNormal);
            sort.SortFields.Add(_ewsKalender.GetRangeByName("field_Rank"), Microsoft.Office.Interop.Excel.XlSortOn.xlSortOnValues, Microsoft.Office.Interop.Excel.XlSortOrder.xlDescending, Type.Missing, Microsoft.Office.Interop.Excel.XlSortDataOption.xlSortNormal);
            sort.SortFields.Add(_ewsKalender.GetRangeByName("field_Lastname"), Microsoft.Office.Interop.Excel.XlSortOn.xlSortOnValues, Microsoft.Office.Interop.Excel.XlSortOrder.xlAscending, Type.Missing, Microsoft.Office.Interop.Excel.XlSortDataOption.xlSortNormal);
            sort.SortFields.Add(_ewsKalender.GetRangeByName("field_Firstname"), Microsoft.Office.Interop.Excel.XlSortOn.xlSortOnValues, Microsoft.Office.Interop.Excel.XlSortOrder.xlAscending, Type.Missing, Microsoft.Office.Interop.Excel.XlSortDataOption.xlSortNormal);

            sort.SetRange(sortRange);
            sort.Header = Microsoft.Office.Interop.Excel.XlYesNoGuess.xlYes;
            sort.MatchCase = false;
            sort.Orientation = Microsoft.Office.Interop.Excel.XlSortOrientation.xlSortColumns;
            sort.SortMethod = Microsoft.Office.Interop.Excel.XlSortMethod.xlPinYin;
            this._ewa.WB.Application.Dialogs[Microsoft.Office.Interop.Excel.XlBuiltInDialog.xlDialogSort].Show();
        }

        public void ApplyAutoFilter(bool showWarning = false)
        {
            // Loads the saved filter settings from the file named in the globals and applies them
            // to the calendar sheet. A missing file only produces a message when showWarning is
            // set.
            string filtername = MyGlobals.Instance.AutoFilterFilename;
            if (DVFile.FileExists(filtername) == false)
            {
                if (showWarning)
                {
                    MessageBox.Show(LeavePlanner.Properties.Resources.msgInfoNoAutoFilterFileFound, LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return;
            }
            EvviMex.OfficeTools.Excel.Helper.AutoFilterHelper afh = new EvviMex.OfficeTools.Excel.Helper.AutoFilterHelper();
            if (afh.LoadAutoFilterSettings(filtername))
            {
                afh.ApplyFilterSettings(this._ewsKalender.WS);
            }
        }

        public void ClearAutoFilter()
        {
            _ewsKalender.AutoFilterClear(GetEmpDataRange(), true);
        }

        public void AutoFilterOnOff()
        {
            // An active autofilter is switched off; otherwise AutoFilterClear is called over the
            // employee range.
            if (_ewsKalender.WS.AutoFilterMode == true)
            {
                _ewsKalender.WS.AutoFilterMode = false;
            }
            else
            {
                _ewsKalender.AutoFilterClear(GetEmpDataRange(), true);
            }
        }

        public void SaveAutoFilterSettings()
        {
            EvviMex.OfficeTools.Excel.Helper.AutoFilterHelper afh = new EvviMex.OfficeTools.Excel.Helper.AutoFilterHelper();
            // The settings are saved only when ReadFilterSettings returns zero or more.
            if (afh.ReadFilterSettings(this._ewsKalender.WS.AutoFilter) >= 0)
            {
                afh.SaveAutoFilterSettings(MyGlobals.Instance.AutoFilterFilename);
            }
        }

        public void DeleteAutoFilterSettings()
        {
            string filtername = MyGlobals.Instance.AutoFilterFilename;
            if (EvviMex.DVFile.FileExists(filtername))
            {
                EvviMex.DVFile.DeleteFile(filtername);
            }
        }

        public bool ShowOptions(string selectedTab = "")
        {
            if (CheckIsCalendarAdmin() == false)
            {
                return false;
            }
            Forms.frmOptions o = new Forms.frmOptions(this, selectedTab);
            return (o.ShowDialog() == DialogResult.OK);
        }

        public void LoginAsAdmin()
        {
            // A correct password only sets the flag; sheet protection keeps its current options
            // until Protect_CalendarSheet runs again.
            if (WinTools.ShowLoginDialog(MyAdminSettings.AdminPW) == DialogResult.OK)
            {
                SetSuperUser();
            }
        }

        public void ChangePassword()
        {
            // The new password is stored in the admin settings and written to the admin sheet at
            // once.
            EvviMex.Base.Tools.PasswordClass pw = new EvviMex.Base.Tools.PasswordClass(this.MyAdminSettings.AdminPW, string.Empty);
            if (WinTools.ShowPasswordDialogEx(pw) == DialogResult.OK)
            {
                this.MyAdminSettings.AdminPW = pw.NewPassword;
                this.MyAdminSettings.SaveSettings(_ewsAdmin);
            }
        }

        public void ShowLogin()
        {
            // Shows the login that the permission and user-row lookups compare against.
            string login = Environment.ExpandEnvironmentVariables("%username%");
            MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgInfoYourLogin, login), LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowHideEmpColumnsDialog()
        {
            Forms.frmShowHideColumns o = new Forms.frmShowHideColumns(this);
            o.ShowDialog();
        }

        public void ShowHideStatColumnsDialog()
        {
            Forms.frmShowHideStatColumns o = new Forms.frmShowHideStatColumns(this);
            o.ShowDialog();
        }

        public void ShowPrepareForPrintDialog()
        {
            // Prüfen ob Lizenz gültig ist
            if (CheckActionAllowed() == false)
            {
                return;
            }
            Forms.frmPrint o = new Forms.frmPrint(this);
            // A Yes from the print dialog opens the print preview.
            if (o.ShowDialog() == DialogResult.Yes)
            {
                ChangeViewPrint();
            }
        }

        public void ShowPrepreForNewYearDialog()
        {
            // Check if is CalendarAdmin
            if (CheckIsCalendarAdmin() == false)
            {
                return;
            }

            Forms.frmPrepareForNewYear f2 = new Forms.frmPrepareForNewYear(this);
            // Turns the current workbook into the next period's calendar. Once the dates are
            // chosen, the workbook is first saved under a new name; only then are holidays,
            // statistics and absences cleared and the new start date, holidays and title set.
            // Cancelling the save dialog stops the process before anything changes.
            if (f2.ShowDialog() == DialogResult.OK)
            {
                DateTime startDate = f2.startDate;
                DateTime endDate = f2.endDate;
                f2.Close();
                // Datei speichern unter...
                string newFileName = this.EWA.WB.Name;
                newFileName = System.IO.Path.GetFileNameWithoutExtension(newFileName);
                // Example: a workbook named Plan1234 loses its trailing four digits and gains a
                // space, so the proposed name is "Plan " followed by the start year. A name
                // already ending in a space or underscore keeps that separator.
                if (StringTools.IsNumeric(StringTools.Right(newFileName, 4)))
                {
                    newFileName = StringTools.Left(newFileName, newFileName.Length - 4);
                }
                if (!(StringTools.Right(newFileName, 1) == " ") && !(StringTools.Right(newFileName, 1) == "_"))
                {
                    newFileName += " ";
                }
                newFileName = System.IO.Path.Combine(this.EWA.WB.Path, newFileName + startDate.Year.ToString());
                if (this._ewa.WB.Application.Dialogs[Microsoft.Office.Interop.Excel.XlBuiltInDialog.xlDialogSaveAs].Show(newFileName) == false)
                {
                    // Abbruch beim Datei-Dialog, löschen abbrechen!
                    return;
                }
                // alle holidays löschen
                oexcel.Range r = null;
                try
                {
                    this.ClearAutoFilter();
                    this.SetFilterView();

                    // sichern der aktuellen Holidays
                    SpecialHolidays sph = new SpecialHolidays(GetFirstCalendarDate(), string.Empty);
                    // The current holidays are captured before the holiday row is cleared, and the
                    // holiday dialog below starts from this copy.
                    sph.FillFromCalendar(this);

                    r = this.GetHolidayRange();
                    r.Value2 = string.Empty;


                    // die StatistikColumn-Formeln überschreiben
                    r = this.GetStatisticDataRange(false);
                    if (r != null)
                    {
                        // The fourth column of the statistic block is copied as values into the
                        // first column (field_FE_PreYear), replacing any formulas there.
                        object ExcelValue = (r.Columns[4, Type.Missing] as oexcel.Range).Value2;
                        (r.Columns[1, Type.Missing] as oexcel.Range).Value2 = ExcelValue;
                    }

                    r = this.GetStatisticSumDataRange(false);
                    if (r != null)
                    {
                        r.Value2 = string.Empty;
                    }

                    r = this.GetCalendarDataRange(false);
                    if (r != null)
                    {
                        // Removes the old period's painted absences, comments and text.
                        this.SetStandardFormatForCells(r);
                    }

                    this.RepairBorder();

                    // und das neue Datum setzen!
                    SetFirstCalendarDate(startDate);

                    SetFilterView(startDate, endDate);
                    Forms.frmHoliday h = new Forms.frmHoliday(this, sph);
                    h.ShowDialog();

                    r = this.EWSKalender.GetRangeByName("field_Title");
                    if (r != null)
                    {
                        // A calendar not starting on the first day of the year gets a two-year
                        // title.
                        string newtitle = String.Format(LeavePlanner.Properties.Resources.colLabel_Title, startDate.Year);
                        if (startDate.Day != 1 || startDate.Month != 1)
                        {
                            newtitle += " - " + (startDate.Year + 1).ToString();
                        }
                        r.Value2 = newtitle;
                    }
                }
                catch (Exception e)
                {
                    WinTools.DisplayErrorMsg(e);
                }
                r = null;
            }
            else
            {
                f2.Close();
            }
        }


        public void ShowFileVersionInfo()
        {
            Forms.frmFileInfo fi = new Forms.frmFileInfo(this);
            fi.ShowDialog();
        }

        public void ShowHomepage()
        {
            EvviMex.LZ.DVLZ3 LZ = new EvviMex.LZ.DVLZ3();
            string homepage = LZ.ReadURLHomepage((int)EvviMex.LZ.PID.LeaveCalendarTemplate, MyGlobals.Instance.UILanguage);
            WinTools.OpenURL(homepage);
        }

        public void ShowHelpFile()
        {
            // Hilfedatei anzeigen
            string result = WinTools.GetHelpFile("Help", MyGlobals.Instance.UILanguage);
            if (!string.IsNullOrEmpty(result))
            {
                WinTools.OpenFileInExternalEditor(result);
            }
        }

        public void GotoToday(int offsetDays = 0, int offsetScreen = 0)
        {
            // Selects the cell for today plus offsetDays in the user's row, or in the header row
            // when the user has none. With offsetScreen, another date's column is selected first,
            // so the window moves there before the target cell is selected. If the target column
            // is hidden, the user may choose to show all date columns.
            int headerRow = GetHeaderRow();
            int row = GetUserRow();

            if (row < 1)
            {
                row = headerRow;
            }

            List<int> cols = new List<int>();
            if (offsetScreen != 0)
            {
                int colNrScreen = GetColNrByDate(DateTime.Today.AddDays(offsetDays + offsetScreen));
                if (colNrScreen > 0 && colNrScreen < 999999)
                {
                    cols.Add(colNrScreen);
                }
            }

            // find date for today
            int colNr = GetColNrByDate(DateTime.Today.AddDays(offsetDays));
            if (colNr > 0 && colNr < 999999)
            {
                cols.Add(colNr);
                if (DVConvert.ToBoolean((this.EWSKalender.WS.Columns[colNr, Type.Missing] as oexcel.Range).Hidden) == true)
                {
                    if (MessageBox.Show(LeavePlanner.Properties.Resources.msgAskShowAllDays, LeavePlanner.Properties.Resources.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this.ShowDateRange();
                    }
                }
            }
            else
            {
                MessageBox.Show(LeavePlanner.Properties.Resources.msgInfoTodayIsOutsideFromCalendar, LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            for (int i = 0; i < cols.Count; i++)
            {
                // The selection guard would refuse a header cell for non-admins, since the header
                // row has no login, so events are off for that selection.
                if (row != headerRow)
                {
                    (EWSKalender.GetCell(row, cols[i])).Select();
                }
                else
                {
                    this.EWSKalender.WB.Application.EnableEvents = false;
                    EWSKalender.GetCell(row, cols[i]).Select();
                    this.EWSKalender.WB.Application.EnableEvents = true;
                }
                // Storing the address keeps the selection guard's fallback in step with the new
                // cell.
                _LastActiveCellAddress = ExcelBase.ColumnToChar(cols[i]) + row.ToString();
            }
        }

        public void ChooseUserRow()
        {
            // Runs at startup with a valid licence and selects today's cell in the user's row, or
            // in the header row when no row matches the login. Nothing happens when today is
            // outside the calendar.
            int colNr = GetColNrByDate(DateTime.Today);
            if (colNr <= 0 || colNr >= 999999)
            {
                return;
            }

            // find user-row
            int headerNr = GetHeaderRow();
            int row = GetUserRow();
            if (row < 1)
            {
                row = headerNr;
                if (this._ewa.WB.ReadOnly == false)
                {
                    // prüfen ob nochmal nachgefragt werden soll
                    string reminder = "NoLoginWarning";
                    // In a writable workbook a non-modal hint appears unless this kind of user's
                    // registry value is set; admins and other users use separate value names. For
                    // admins, a hidden login column is shown first.
                    if (this._superUser)
                    {
                        reminder = "NoLoginReminder";
                    }
                    if (EvviMex.DVRegistry.ReadValue<bool>("HKCU\\Software\\EvviMex\\LeavePlanner", reminder, false) == false)
                    {
                        // no login found, prüfen ob dabei der Loginfield versteckt ist, denn dann diesen auch anzeigen
                        if (this._superUser == true)
                        {
                            oexcel.Range r = this.EWSKalender.GetRangeByName("field_Login", true);
                            if (r != null)
                            {
                                if (DVConvert.ToBoolean(r.EntireColumn.Hidden) == true)
                                {
                                    r.EntireColumn.Hidden = false;
                                }
                            }
                        }

                        Forms.frmNoLogin f = new Forms.frmNoLogin(this._superUser);
                        f.Show();
                    }
                }
            }
            try
            {
                // Goto runs for the last date column and then for the column seven days ago, only
                // when that date is inside the calendar, before today's cell is selected. Events
                // stay off throughout, so the selection guard does not act on these moves.
                int showfromcolNr = GetColNrByDate(DateTime.Today.AddDays(-7));
                this._ewsKalender.WS.Application.EnableEvents = false;
                if (showfromcolNr > 0 && showfromcolNr < 999999)
                {
                    this._ewsKalender.WS.Application.Goto(this._ewsKalender.GetRange(row, GetLastDateCol()), false);
                    this._ewsKalender.WS.Application.Goto(this._ewsKalender.GetRange(row, showfromcolNr), false);
                }
                this._ewsKalender.GetRange(row, colNr).Select();
                this._LastActiveCellAddress = ExcelBase.ColumnToChar(colNr) + row.ToString();
                return;
            }
            catch (Exception e)
            {
                WinTools.DisplayErrorMsg(e);
                return;
            }
            finally
            {
                this._ewsKalender.WS.Application.EnableEvents = true;
            }
        }

        public void ChangeViewNormal()
        {
            // Normal view turns cell drag-and-drop off; page break preview turns it back on.
            if (_ewa.WB.Application.ActiveWindow.View != oexcel.XlWindowView.xlNormalView)
            {
                _ewa.WB.Application.ActiveWindow.View = oexcel.XlWindowView.xlNormalView;
                _ewa.WB.Application.CellDragAndDrop = false;
            }
        }

        public void ChangeViewPagebreak()
        {
            if (_ewa.WB.Application.ActiveWindow.View != oexcel.XlWindowView.xlPageBreakPreview)
            {
                _ewa.WB.Application.ActiveWindow.View = oexcel.XlWindowView.xlPageBreakPreview;
                _ewa.WB.Application.CellDragAndDrop = true;
            }
        }

        public void ChangeViewPrint()
        {
            _ewa.WB.Application.CommandBars.ExecuteMso("FilePrintPreview");
        }

        public void SetFilterView(DateTime startDate, DateTime endDate)
        {
            // merken wo ich gerade bin
            int startCol = _ewa.ActiveCell.Column;
            // Shows only the date columns from startDate to endDate. A startDate before year 1900
            // hides all date columns and moves to column A of the current row. The full period
            // unhides everything. If the previously active column becomes hidden, the window moves
            // to the first shown column, and users without a row get the default cell selected.
            int startRow = _ewa.ActiveCell.Row;
            int myRow = GetUserRow();
            oexcel.Range r = null;
            r = GetCalendarDataRange(true);
            if (startDate < new DateTime(1900, 01, 01))
            {
                r.EntireColumn.Hidden = true;
                ApplicationControl ac = new ApplicationControl(_ewa.WB.Application);
                ac.SetSpeedMode(false, true, false);
                _ewa.WB.Application.Goto(_ewsKalender.GetRange(startRow, 1), false);
                if (myRow < 0)
                {
                    GetDefaultRange().Select();
                }
                ac.RestoreOldMode();
                return;
            }
            // letzten Kalender-Wert holen
            DateTime FirstCalendarDate = GetFirstCalendarDate();
            DateTime LastCalendarDate = GetLastCalendarDate(FirstCalendarDate);
            if (startDate == FirstCalendarDate && endDate == LastCalendarDate)
            {
                r.EntireColumn.Hidden = false;
            }
            else
            {
                r.EntireColumn.Hidden = true;
                int colNrStart = GetColNrByDate(startDate);
                int colNrEnd = GetColNrByDate(endDate);
                // In the Day layout the end day's second half is included.
                if (_templateType == TemplateType.Day)
                {
                    colNrEnd++;
                }
                // Row 1 only serves to address whole columns.
                _ewsKalender.GetRange(1, colNrStart, 1, colNrEnd).EntireColumn.Hidden = false;
                if (DVConvert.ToBoolean((this._ewsKalender.WS.Columns[startCol, Type.Missing] as oexcel.Range).Hidden) == true)
                {
                    // aktuelle Spalte ist nicht sichtbar -> sichtbares holen
                    ApplicationControl ac = new ApplicationControl(this._ewsKalender.WS.Application);
                    ac.SetSpeedMode(false, true, false);
                    this._ewsKalender.WS.Application.Goto(_ewsKalender.GetRange(startRow, colNrStart), false);
                    if (myRow < 0)
                    {
                        GetDefaultRange().Select();
                    }
                    ac.RestoreOldMode();
                }
            }
        }

        public void SetFilterView()
        {
            // Unhides every date column of the calendar period.
            DateTime startDate = GetFirstCalendarDate();
            DateTime endDate = GetLastCalendarDate(startDate);
            int colNrStart = GetColNrByDate(startDate);
            int colNrEnd = GetColNrByDate(endDate);
            if (_templateType == TemplateType.Day)
            {
                colNrEnd++;
            }
            _ewsKalender.GetRange(1, colNrStart, 1, colNrEnd).EntireColumn.Hidden = false;

        }

        public void ShowHideSaSoDialog()
        {
            Forms.frmSaSo S = new Forms.frmSaSo();
            // After the dialog, Monday, Friday, Saturday and Sunday are each hidden, shown or left
            // alone according to their stored value: 1, -1 or 0.
            if (S.ShowDialog() == DialogResult.OK)
            {
                ApplicationControl ac = new ApplicationControl(MyGlobals.Instance.MyApp);
                ac.SetSpeedMode(true, true, false);
                try
                {
                    HideSpezWeekday(DayOfWeek.Monday, MyGlobals.Instance.MySettings.VC.GetVariable<int>("HideMonday"), null, null);
                    HideSpezWeekday(DayOfWeek.Friday, MyGlobals.Instance.MySettings.VC.GetVariable<int>("HideFriday"), null, null);
                    HideSpezWeekday(DayOfWeek.Saturday, MyGlobals.Instance.MySettings.VC.GetVariable<int>("HideSaturday"), null, null);
                    HideSpezWeekday(DayOfWeek.Sunday, MyGlobals.Instance.MySettings.VC.GetVariable<int>("HideSunday"), null, null);
                }
                catch (Exception e)
                {
                    WinTools.DisplayErrorMsg(e);
                }
                finally
                {
                    ac.RestoreOldMode();
                }
                ac.Dispose();
                ac = null;
            }
        }

        public void HideSpezWeekday(DayOfWeek wochentag, int doHide, DateTime? startDate, DateTime? endDate)
        {
            // doHide=-1 show, 0 = no change, 1 = hide
            if (doHide == 0)
            {
                // no change
                return;
            }
            // Hides (doHide 1) or shows (-1) every column of one weekday between the dates. The
            // dates default to the calendar period and are clamped to it. The Day layout handles
            // both halves.
            DateTime FirstCalendarDate = GetFirstCalendarDate();
            DateTime LastCalendarDate = GetLastCalendarDate();
            if (startDate == null)
            {
                startDate = FirstCalendarDate;
            }
            else
            {
                if (startDate < FirstCalendarDate)
                {
                    startDate = FirstCalendarDate;
                }
            }
            if (endDate == null)
            {
                endDate = LastCalendarDate;
            }
            else
            {
                if (endDate > LastCalendarDate)
                {
                    endDate = LastCalendarDate;
                }
            }
            if (endDate.Value < startDate.Value)
            {
                return;
            }

            int step = (int)_templateType;
            int idateCol;
            // Example: a calendar starting on a Thursday (4) with weekday Monday (1): 1 − 4 = −3,
            // plus 7 gives 4, so the first Monday is 4 days, or 4 × step columns, later. If that
            // date is past endDate there is nothing to do.
            if (startDate.Value.DayOfWeek == wochentag)
            {
                idateCol = GetColNrByDate(startDate.Value);
            }
            else
            {
                idateCol = GetColNrByDate(startDate.Value);
                int stepDayNr = (int)(startDate.Value.DayOfWeek);
                int diffSteps = (int)wochentag - stepDayNr;
                if (diffSteps < 0)
                {
                    // der gesuchte Wochentag kommt erst in der nächsten Woche
                    diffSteps += 7;
                }
                idateCol += diffSteps * step;
                if ((startDate.Value.AddDays(diffSteps)) > endDate.Value)
                {
                    // es gibt innerhalb des Zeitraums keinen solchen Wochentag
                    return;
                }
            }

            int ildateCol = GetColNrByDate(endDate.Value);
            if (_templateType == TemplateType.Day)
            {
                ildateCol++;
            }

            // Steps 7 × step columns, one week at a time, and writes Hidden only when it must
            // change.
            while (idateCol <= ildateCol)
            {
                oexcel.Range c = _ewsKalender.WS.Cells[1, idateCol] as oexcel.Range;
                if (DVConvert.ToBoolean(c.EntireColumn.Hidden) == false && doHide == 1)
                {
                    c.EntireColumn.Hidden = true;
                }
                else if (DVConvert.ToBoolean(c.EntireColumn.Hidden) == true && doHide == -1)
                {
                    c.EntireColumn.Hidden = false;
                }

                if (_templateType == TemplateType.Day)
                {
                    c = _ewsKalender.WS.Cells[1, idateCol + 1] as oexcel.Range; // + 0,5
                    if (DVConvert.ToBoolean(c.EntireColumn.Hidden) == false && doHide == 1)
                    {
                        c.EntireColumn.Hidden = true;
                    }
                    else if (DVConvert.ToBoolean(c.EntireColumn.Hidden) == true && doHide == -1)
                    {
                        c.EntireColumn.Hidden = false;
                    }
                }
                idateCol += (7 * step);
            }
        }

        private void GetFilterDateByShowWeekNr(int nr, out DateTime filterStartDate, out DateTime filterEndDate)
        {
            // Dates for a view number, relative to today's week: 0 this week, 1 next week, 2 this
            // and next week, 3 three weeks and 4 four weeks from this week. Any other number keeps
            // this week.
            DateTime akt = DateTime.Today;
            DateTime thisWeekStart = DateTools.GetFirstDayInSameWeek(akt);
            DateTime thisWeekEnd = DateTools.GetLastDayInSameWeek(akt);
            filterStartDate = thisWeekStart;
            filterEndDate = thisWeekEnd;
            switch (nr)
            {
                default:
                    return;
                case 0:
                    filterStartDate = thisWeekStart;
                    filterEndDate = thisWeekEnd;
                    return;
                case 1:
                    filterStartDate = thisWeekStart.AddDays(7);
                    filterEndDate = thisWeekEnd.AddDays(7);
                    return;
                case 2:
                    filterStartDate = thisWeekStart;
                    filterEndDate = thisWeekEnd.AddDays(7);
                    return;
                case 3:
                    filterStartDate = thisWeekStart;
                    filterEndDate = thisWeekEnd.AddDays(14);
                    return;
                case 4:
                    filterStartDate = thisWeekStart;
                    filterEndDate = thisWeekEnd.AddDays(21);
                    return;
            }

        }

        private DateTime GetFilterEndDateByShowWeekNr(int storeNr, DateTime filterStartDate)
        {
            // End date for a view starting at a chosen date: 0 and 1 give one week, 2 two, 3 three
            // and 4 four weeks. Other numbers give one week.
            DateTime thisWeekEnd = DateTools.GetLastDayInSameWeek(filterStartDate);
            DateTime enddatew = thisWeekEnd;
            switch (storeNr)
            {
                case 0:
                    enddatew = thisWeekEnd;
                    break;
                case 1:
                    enddatew = thisWeekEnd;
                    break;
                case 2:
                    enddatew = thisWeekEnd.AddDays(7);
                    break;
                case 3:
                    enddatew = thisWeekEnd.AddDays(14);
                    break;
                case 4:
                    enddatew = thisWeekEnd.AddDays(21);
                    break;
            }
            return enddatew;
        }

        public DateTime? ShowOnlyWeek(int nr, bool chooseStart = false)
        {
            DateTime startdatew;
            DateTime enddatew;
            // Shows a week view's date columns and returns its start, or null when the start
            // dialog is cancelled. With chooseStart the user picks the start, and the end follows
            // from the view number. Both ends are clamped into the calendar period before the
            // columns are filtered.
            GetFilterDateByShowWeekNr(nr, out startdatew, out enddatew);

            if (chooseStart == true)
            {
                IXTEREN.Forms.frmChooseShowWeekStartDate f = new IXTEREN.Forms.frmChooseShowWeekStartDate(this, nr);
                if (f.ShowDialog() == DialogResult.Cancel)
                {
                    return null;
                }
                startdatew = f.FilterStartDate;
                enddatew = this.GetFilterEndDateByShowWeekNr(nr, startdatew);
                f = null;
            }

            DateTime FirstCalendarDate = GetFirstCalendarDate();
            DateTime LastCalendarDate = GetLastCalendarDate(FirstCalendarDate);
            if (startdatew < FirstCalendarDate)
            {
                startdatew = FirstCalendarDate;
            }
            if (startdatew > LastCalendarDate)
            {
                startdatew = LastCalendarDate;
            }
            if (enddatew > LastCalendarDate)
            {
                enddatew = LastCalendarDate;
            }
            if (enddatew < FirstCalendarDate)
            {
                enddatew = FirstCalendarDate;
            }
            SetFilterView(startdatew, enddatew);
            return startdatew;
        }

        public void CreatePDFWeek(int storeNr, bool chooseStart = false)
        {
            // Exports a week view to PDF using the settings saved in slot storeNr. It optionally
            // applies the slot's column visibility, hides the legend and resource formula rows,
            // and sets weekly page breaks and zoom. After saving the PDF it restores columns,
            // legend and resource rows; the narrowed date view stays in place.
            EvviMex.Collections.VariableCollection tmpVC = null;
            bool? oldVisibleValue;
            oldVisibleValue = null;
            LegendHelper legh = new LegendHelper();
            ResourceplannnerHelper resh = new ResourceplannnerHelper();
            oexcel.Range fr = null;

            // gespeicherte Einstellungen laden
            EvviMex.Collections.IVariableCollection vc = this.LoadSettingsFromStore(storeNr);
            // SpaltenInfo speichern und wiederherstellen
            bool ApplyColumInfo = vc.GetVariable<bool>("ApplyVisibleColumnOnPDF", false);
            // The current visibility is saved first, so it can be restored after the export.
            if (ApplyColumInfo)
            {
                tmpVC = this.GetVisibleEmpAndStatColumns();
            }

            // jetzt noch einschränken aufs Woche
            DateTime? filterStart = this.ShowOnlyWeek(storeNr, chooseStart);
            if (filterStart == null)
            {
                return;
            }
            DateTime filterFrom = filterStart.Value;
            // The end date is recomputed from the returned start and clamped to the calendar end.
            DateTime filterEnd = GetFilterEndDateByShowWeekNr(storeNr, filterFrom);
            DateTime endKal = GetLastCalendarDate();
            if (filterEnd > endKal)
            {
                filterEnd = endKal;
            }

            // Spalten gemäss den gespeicherten Einstellungen ein-/ausblenden
            if (ApplyColumInfo)
            {
                ShowHideColumns(vc);
            }

            bool HideLegend = vc.GetVariable<bool>("HideLegend");
            if (HideLegend)
            {
                oldVisibleValue = legh.IsLegendVisible(EWSKalender);
                if (oldVisibleValue != null && oldVisibleValue == true)
                {
                    legh.ShowHideLegendRows(EWSKalender, -1, false);
                }
            }

            bool HideresourceRows = vc.GetVariable<bool>("HideResourceformulaRows");
            if (HideresourceRows)
            {
                // fr stays non-null only when this method hid the rows itself, so only those rows
                // are shown again afterwards.
                fr = resh.GetResourceFormulaRange(this);
                if (fr != null)
                {
                    if (DVConvert.ToBoolean(fr.EntireRow.Hidden) == false)
                    {
                        fr.EntireRow.Hidden = true;
                    }
                    else
                    {
                        fr = null;
                    }
                }
            }

            // pagebreaks setzen
            int PagebreakUnit = 1;
            // Breaks fall every UmbruchAnzahlWochen weeks, since unit 1 means weeks. Horizontal
            // breaks are kept and the legend is not forced visible.
            int PagebreakInterval = vc.GetVariable<int>("UmbruchAnzahlWochen");
            bool WithLegend = false;
            bool reseteHbreaks = false;
            int zoomindex = vc.GetVariable<int>("SheetZoom", 100);
            SetPagebreaks(filterFrom, filterEnd, PagebreakUnit, PagebreakInterval, WithLegend, reseteHbreaks, zoomindex);
            string filename = _ewsKalender.SaveAsPDF(false);
            if (!string.IsNullOrEmpty(filename) && MessageBox.Show("PDF anzeigen?", "PDF öffnen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                WinTools.OpenURL(filename);
            }

            // Spalten wiederherstellen
            if (ApplyColumInfo)
            {
                this.ShowHideColumns(tmpVC);
            }

            // Legende wieder einblenden
            if (HideLegend)
            {
                if (oldVisibleValue != null && oldVisibleValue == true)
                {
                    legh.ShowHideLegendRows(EWSKalender, 1, false);
                }
            }
            // Resourceformel-Zeilen wieder einblenden
            if (HideresourceRows && fr != null)
            {
                fr.EntireRow.Hidden = false;
            }
        }

        /// <summary>
        /// stores all important settings in the StoreVisibleColumns-Sheet
        /// </summary>
        /// <param name="storeNr">number of StoreSlot</param>
        /// <param name="vc">VariableCollection of Settings</param>
        public void SaveSettingsToStore(int storeNr, EvviMex.Collections.IVariableCollection vc)
        {
            // Each slot takes four columns starting at row 1: slot 0 at A, slot 1 at E, slot 2 at
            // I.
            string Col1Letter = ExcelBase.ColumnToChar(1 + (storeNr * 4));
            Microsoft.Office.Interop.Excel.Range r = EWSStore.WS.Range[Col1Letter + "1", Type.Missing];
            this.EWSStore.WriteVCToSheet(vc, r, false, string.Empty);
        }

        public EvviMex.Collections.IVariableCollection LoadSettingsFromStore(int storeNr)
        {
            // Reads the slot that SaveSettingsToStore wrote at the same column.
            string Col1Letter = ExcelBase.ColumnToChar(1 + (storeNr * 4));
            Microsoft.Office.Interop.Excel.Range r = EWSStore.WS.Range[Col1Letter + "1", Type.Missing];
            return this.EWSStore.ReadVCFromSheet(r, false, false, true);
        }

        public List<NameDateItem> GetKWListForCalendar(int kwSystemNr, DateTime? calendarStartDate = null)
        {
            // Lists 53 entries. The first 52 are the calendar start and each date seven days on,
            // each labelled with its WEEKNUM under return type kwSystemNr and a year. The last
            // entry is the calendar end date.
            DateTime startDate;
            if (calendarStartDate != null)
            {
                startDate = calendarStartDate.Value;
            }
            else
            {
                startDate = GetFirstCalendarDate();
            }
            DateTime endDate = GetLastCalendarDate(startDate);
            int act;
            string ws;
            ws = LeavePlanner.Properties.Resources.CalendarWeekShort;

            List<NameDateItem> weekList = new List<NameDateItem>(53);
            NameDateItem weekItem;
            for (int i = 1; i <= 52; i++)
            {
                act = System.Convert.ToInt32(_ewsKalender.WS.Application.WorksheetFunction.WeekNum(startDate, kwSystemNr));
                // A first date in week 52 or later belongs to the previous year's last week, so it
                // is labelled with the previous year.
                if (act >= 52 && i == 1)
                {
                    weekItem = new NameDateItem(ws + act.ToString() + " (" + (startDate.Year - 1).ToString() + ")", startDate);
                }
                else
                {
                    weekItem = new NameDateItem(ws + act.ToString() + " (" + startDate.Year.ToString() + ")", startDate);
                }
                weekList.Add(weekItem);
                startDate = startDate.AddDays(7);
            }
            act = System.Convert.ToInt32(_ewsKalender.WS.Application.WorksheetFunction.WeekNum(endDate, kwSystemNr));
            // An end date in week 1 is labelled with the following year.
            if (act == 1)
            {
                weekItem = new NameDateItem(ws + act.ToString() + " (" + (endDate.Year + 1).ToString() + ")", endDate);
            }
            else
            {
                weekItem = new NameDateItem(ws + act.ToString() + " (" + endDate.Year.ToString() + ")", endDate);
            }
            weekList.Add(weekItem);
            return weekList;
        }

        private void SetPagebreaksMonth(DateTime startDate, DateTime endDate, int interval)
        {
            // Adds a vertical page break at a month start every interval months. A start on the
            // first of a month breaks after interval months. Otherwise the start snaps to the
            // first of its month, and if fewer than 2.4 × interval days of that month are left,
            // the first break moves one month later. Example: a 31-day month with the calendar
            // starting on the 30th gives 31 − 29 = 2 < 2.4, so that short first month joins the
            // next page.
            int colNr;
            DateTime MonthEnd;
            DateTime FirstCalendarDate = GetFirstCalendarDate();
            if (startDate.Day == 1)
            {
                MonthEnd = startDate.AddMonths(interval);
            }
            else
            {
                startDate = new DateTime(startDate.Year, startDate.Month, 1);
                MonthEnd = startDate.AddMonths(interval);
                if ((DateTools.CountDaysInThisMonth(startDate) - (FirstCalendarDate - startDate).Days) < 2.4 * interval)
                {
                    MonthEnd = MonthEnd.AddMonths(1);
                }
            }

            // No break is added within 2.4 × interval days of the end, which keeps a short last
            // page attached to the one before it.
            while ((MonthEnd.AddDays(2.4 * interval)) < endDate)
            {
                colNr = GetColNrByDate(MonthEnd);
                // Dates outside the calendar get no break.
                if (colNr > 0 && colNr < 999999)
                {
                    _ewsKalender.WS.VPageBreaks.Add(_ewsKalender.GetCell(1, colNr));
                }
                MonthEnd = MonthEnd.AddMonths(interval);
            }

        }
        /// <summary>
        /// Set PageBreaks
        /// </summary>
        /// <param name="startDate">Datum von</param>
        /// <param name="endDate">Datum bis</param>
        /// <param name="units">0 - Month, 1 = Week</param>
        /// <param name="interval">Interval of breaks</param>
        public void SetPagebreaks(DateTime startDate, DateTime endDate, int units, int interval, bool? withLegend, bool resetHPagebreaks, int zoom)
        {
            // Called only to fill the first-date cache; the value is not used.
            GetFirstCalendarDate();

            int headerStartRow = GetTopHeaderRow() + 1;
            // Title rows run from the row below the holiday row to the header row; title columns
            // run from A to one column past field_Summary_End.
            _ewsKalender.WS.PageSetup.PrintTitleRows = "$" + headerStartRow.ToString() + ":$" + GetHeaderRow().ToString();
            _ewsKalender.WS.PageSetup.PrintTitleColumns = "$A:$" + ExcelBase.ColumnToChar(GetLastStatCol() + 1);

            int lastrow = GetLastDataRow();
            // A null withLegend counts as false. A hidden legend is shown before the print area is
            // extended to it.
            if (withLegend != null && withLegend == true)
            {
                LegendHelper mlh = new LegendHelper();
                int mllr = mlh.GetLastLegendRow(_ewsKalender);
                if (mllr > 0)
                {
                    if (DVConvert.ToBoolean(this.EWSKalender.GetRange(mllr, 1).EntireRow.Hidden))
                    {
                        this.MyLegendHelper.ShowHideLegendRows(this.EWSKalender, 1, true);
                    }
                    lastrow = mllr;
                }
            }
            // The print area is set only when there are no resource rows.
            if (this.MyResourceplannnerHelper.HasResourceRows(this) == false)
            {
                _ewsKalender.WS.PageSetup.PrintArea = "$A1:$" + ExcelBase.ColumnToChar(GetLastDateCol()) + lastrow.ToString();
            }

            // A zoom change is followed by a layout refresh so the breaks below are placed at the
            // new scale.
            if (DVConvert.ToInt(_ewsKalender.WS.PageSetup.Zoom, 100) != zoom)
            {
                _ewsKalender.WS.PageSetup.Zoom = zoom;
                ScreenRefreshForPageBreaks();
            }

            // erst mal Pagebreaks zurücksetzen
            if (_ewsKalender.DeletePageBreaks(ExcelBase.PageBreak.VPageBreaks) < 0)
            {
                // A failed delete is retried once before a message is shown.
                if (_ewsKalender.DeletePageBreaks(ExcelBase.PageBreak.VPageBreaks) < 0)
                {
                    MessageBox.Show("Fehler beim zurücksetzen der vertiklaen Pagebreaks");
                }
            }

            if (resetHPagebreaks == true)
            {
                if (_ewsKalender.DeletePageBreaks(ExcelBase.PageBreak.HPageBreaks) < 0)
                {
                    if (_ewsKalender.DeletePageBreaks(ExcelBase.PageBreak.HPageBreaks) < 0)
                    {
                        MessageBox.Show("Fehler beim zurücksetzen der horizontalen Pagebreaks");
                    }
                }
            }

            // An interval of 0 or less only clears the breaks.
            if (interval <= 0)
            {
                return;
            }

            // Pagebreaks setzen
            switch (units)
            {
                default:
                    return;
                case 0:
                    this.SetPagebreaksMonth(startDate, endDate, interval);
                    break;
                case 1:
                    DateTime WeekEnd;
                    // First weekly break: a Monday start breaks interval weeks later, a Sunday
                    // start one day later than that, and other days land on a Monday after the
                    // partial first week plus interval weeks. Example: a Wednesday (3) with
                    // interval 1 gives 7 + 8 − 3 = 12 days, the Monday two weeks on, so the
                    // partial first week stays on the first page.
                    if (startDate.DayOfWeek == DayOfWeek.Monday)
                    {
                        WeekEnd = startDate.AddDays(7 * interval);
                    }
                    else if (startDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        WeekEnd = startDate.AddDays((7 * interval) + 1);
                    }
                    else
                    {
                        WeekEnd = startDate.AddDays((7 * interval) + 8 - System.Convert.ToInt32(startDate.DayOfWeek));
                    }
                    // Breaks stop 1.4 × interval days before the end, so a last page of only a day
                    // or two is not produced.
                    while ((WeekEnd.AddDays(7 * interval * 0.2)) < endDate)
                    {
                        int colNr = GetColNrByDate(WeekEnd);
                        _ewsKalender.WS.VPageBreaks.Add(_ewsKalender.GetCell(1, colNr));
                        WeekEnd = WeekEnd.AddDays(7 * interval);
                    }
                    break;
            }
        }


        private void ScreenRefreshForPageBreaks()
        {
            // Switches the window to page break preview and back. It then toggles
            // PrintCommunication off and on, which commits page setup changes that Excel held
            // back.
            if (this._ewa.WB.Application.ActiveWindow.View == oexcel.XlWindowView.xlNormalView)
            {
                this._ewa.WB.Application.ActiveWindow.View = oexcel.XlWindowView.xlPageBreakPreview;
                this._ewa.WB.Application.ActiveWindow.View = oexcel.XlWindowView.xlNormalView;
            }
            else
            {
                oexcel.XlWindowView oldView = this._ewa.WB.Application.ActiveWindow.View;
                this._ewa.WB.Application.ActiveWindow.View = oexcel.XlWindowView.xlPageBreakPreview;
                this._ewa.WB.Application.ActiveWindow.View = oldView;
            }
            this._ewa.WB.Application.PrintCommunication = false;
            this._ewa.WB.Application.PrintCommunication = true;
        }

        public void RepairBorder()
        {
            // Redraws hairlines on all date cells and, in the Day layout, the day frames.
            this.SetBorderHairLine();
            if (this._templateType == TemplateType.Day)
            {
                SetBorderForEachDay();
            }
        }

        public void SetBorderHairLine(int iRowStart = -1, int iRowEnd = -1)
        {
            // By default, hairlines cover the date columns from the holiday row to the last
            // employee row.
            if (iRowStart == -1)
            {
                iRowStart = this.GetTopHeaderRow();
            }
            if (iRowEnd == -1)
            {
                iRowEnd = this.GetLastDataRow();
            }
            int StartCol = GetFirstDateCol();
            int LastCol = GetLastDateCol();
            oexcel.Range line = this._ewsKalender.GetRange(iRowStart, StartCol, iRowEnd, LastCol);
            this._ewsKalender.SetBorder(line, oexcel.XlLineStyle.xlContinuous, oexcel.XlBorderWeight.xlHairline, 0, true, true);
            line = null;
        }

        public void SetBorderForEachDay(bool bOn = true, int iRowStart = -1, int iRowEnd = -1)
        {
            // Draws the left edge of each odd column and the right edge of each even column in the
            // date block, framing each day's pair of half-day columns; thin when bOn, hairline
            // otherwise. The loop covers 366 days, column pairs 1–2 up to 731–732 relative to the
            // first date column.
            if (iRowStart == -1)
            {
                iRowStart = this.GetTopHeaderRow();
            }
            if (iRowEnd == -1)
            {
                iRowEnd = this.GetLastDataRow();
            }
            int StartCol = GetFirstDateCol();
            int LastCol = GetLastDateCol();

            oexcel.Range line = this._ewsKalender.GetRange(iRowStart, StartCol, iRowEnd, LastCol);
            oexcel.XlBorderWeight linWidth2;
            if (bOn)
            {
                linWidth2 = oexcel.XlBorderWeight.xlThin;
            }
            else
            {
                linWidth2 = oexcel.XlBorderWeight.xlHairline;
            }
            ApplicationControl ac = new ApplicationControl(this._ewsKalender.WS.Application);
            ac.SetSpeedMode(true, false, false);
            for (int i = 1; i <= (366 * 2); i = i + 2)
            {
                (line.Columns[i, Type.Missing] as oexcel.Range).Borders[oexcel.XlBordersIndex.xlEdgeLeft].LineStyle = oexcel.XlLineStyle.xlContinuous;
                (line.Columns[i, Type.Missing] as oexcel.Range).Borders[oexcel.XlBordersIndex.xlEdgeLeft].Weight = linWidth2;
                (line.Columns[i + 1, Type.Missing] as oexcel.Range).Borders[oexcel.XlBordersIndex.xlEdgeRight].LineStyle = oexcel.XlLineStyle.xlContinuous;
                (line.Columns[i + 1, Type.Missing] as oexcel.Range).Borders[oexcel.XlBordersIndex.xlEdgeRight].Weight = linWidth2;
            }
            ac.RestoreOldMode();
            line = null;
        }

        public void SetBorderSunday()
        {
            SetBorderSpezWeekday(DayOfWeek.Sunday);
        }

        public void SetBorderMonday()
        {
            SetBorderSpezWeekday(DayOfWeek.Monday);
        }

        public void SetBorderSpezWeekday(DayOfWeek wochentag)
        {
            // Draws a heavier line after each occurrence of the weekday, over the date block from
            // the holiday row to the last employee row. dateCol counts 1-based within that block.
            int StartRow = GetTopHeaderRow();
            int LastRow = GetLastDataRow();
            int StartCol = GetFirstDateCol();
            int LastCol = GetLastDateCol();
            oexcel.Range r = this._ewsKalender.GetRange(StartRow, StartCol, LastRow, LastCol);

            oexcel.Range r2 = null;
            oexcel.Range r3 = null;
            DateTime fcd = GetFirstCalendarDate();
            int step = (int)_templateType;

            // zuerst das richtige Datum suchen
            int dateCol = 1;
            // Example: a calendar starting on a Friday (5) with weekday Sunday (0): 0 − 5 = −5,
            // plus 7 gives 2, so the first Sunday is block column 3 in the Date layout, or 5 in
            // the Day layout.
            if (fcd.DayOfWeek != wochentag)
            {
                int stepDayNr = (int)fcd.DayOfWeek;
                int diffSteps = (int)wochentag - stepDayNr;
                if (diffSteps < 0)
                {
                    // der gesuchte Wochentag kommt erst in der nächsten Woche
                    diffSteps += 7;
                }
                dateCol += diffSteps * step;
            }

            // jetzt von dateCol bis zum Ende alles durch gehen

            LastCol = r.Columns.Count;
            // Medium lines in the Date layout, thick lines in the Day layout.
            Microsoft.Office.Interop.Excel.XlBorderWeight linwidth = oexcel.XlBorderWeight.xlMedium;
            if (step == 2)
            {
                linwidth = oexcel.XlBorderWeight.xlThick;
            }
            // Alerts are off during the loop and switched back on in finally.
            this._ewa.WB.Application.DisplayAlerts = false;
            ApplicationControl ac = new ApplicationControl(this._ewa.WB.Application);
            ac.SetSpeedMode(true, true, false);
            try
            {
                while (dateCol < LastCol)
                {
                    // Date layout: the day's right edge and the next column's left edge. Day
                    // layout: the second half's right edge and the next day's left edge, which is
                    // skipped at the block's last column.
                    if (step == 1)
                    {
                        r2 = r.Columns[dateCol, Type.Missing] as oexcel.Range;
                        r3 = r.Columns[dateCol + 1, Type.Missing] as oexcel.Range;
                    }
                    if (step == 2)
                    {
                        r2 = r.Columns[dateCol + 1, Type.Missing] as oexcel.Range;
                        if (dateCol + 2 < LastCol)
                        {
                            r3 = r.Columns[dateCol + 2, Type.Missing] as oexcel.Range;
                        }
                        else
                        {
                            r3 = null;
                        }
                    }
                    r2.Borders[oexcel.XlBordersIndex.xlEdgeRight].Weight = linwidth;
                    r2.Borders[oexcel.XlBordersIndex.xlEdgeRight].LineStyle = oexcel.XlLineStyle.xlContinuous;
                    r2.Borders[oexcel.XlBordersIndex.xlEdgeRight].Color = 0;
                    if (r3 != null)
                    {
                        r3.Borders[oexcel.XlBordersIndex.xlEdgeLeft].Weight = linwidth;
                        r3.Borders[oexcel.XlBordersIndex.xlEdgeLeft].LineStyle = oexcel.XlLineStyle.xlContinuous;
                        r3.Borders[oexcel.XlBordersIndex.xlEdgeLeft].Color = 0;
                    }
                    // Moves one week on.
                    dateCol += (7 * step);
                }
            }
            catch (Exception e)
            {
                WinTools.DisplayErrorMsg(e);
            }
            finally
            {
                ac.RestoreOldMode();
                this._ewa.WB.Application.DisplayAlerts = true;
            }

            ac.Dispose();
            ac = null;

            r2 = null;
            r3 = null;
            r = null;
        }

        public bool DoImport()
        {
            // Admin only; the import runs through ImportHelper, and true is returned once it has
            // run.
            if (CheckIsCalendarAdmin() == false)
            {
                return false;
            }
            ImportHelper ih = new ImportHelper(this);
            ih.ImportDataMain();
            return true;
        }

        public void DeleteComment()
        {
            // Calendar
            UnprotectSheet(this._ewsKalender.WS);
            // The calendar sheet is unprotected whatever sheet is active, the selection's comments
            // are cleared, and protection is reapplied with the current user's options.
            oexcel.Range rng = this._ewsKalender.GetSelectedRange();
            if (rng != null)
            {
                rng.ClearComments();
            }
            Protect_CalendarSheet();
        }

        public void ShowHideAllComments()
        {
            EvviMex.OfficeTools.Excel.Helper.CommentHelper commentHelper = new EvviMex.OfficeTools.Excel.Helper.CommentHelper();
            commentHelper.ShowHideAllComments(this._ewa.WB.Application);
        }

        public void EditComment()
        {
            // Calendar
            UnprotectSheet(this._ewsKalender.WS);
            // Same unprotect and re-protect around editing the active cell's comment.
            EvviMex.OfficeTools.Excel.Helper.CommentHelper commentHelper = new EvviMex.OfficeTools.Excel.Helper.CommentHelper();
            commentHelper.EditComment(this._ewa.ActiveCell);
            Protect_CalendarSheet();
        }

        public void AdjustAllComments()
        {
            // Calendar
            oexcel.Range printrange = this.GetPrintRange(true);
            // Readjusts every comment inside the print range, legend included.
            _ewa.ReAdjustAllComments(printrange, 8f, 8f, 0f, 0f);
        }

        public bool CreateCalendar365(bool forAllUsers)
        {
            ExportHelper e = new ExportHelper(this);
            return e.MainCreateCalendar365(forAllUsers);
        }

        public void SetDataColumnWidth()
        {
            // Asks for a new width for all date columns. It offers the active cell's width when
            // that cell lies in a date column, and 1.14 otherwise. Cancel or empty input does
            // nothing; values below 0.9 or above 30, including unparsable text read as 0, are
            // ignored.
            double workColWidth = 1.14;

            double aktCol = workColWidth;
            string aktString = String.Format(LeavePlanner.Properties.Resources.msgChangeColumnWidth, workColWidth);
            oexcel.Range r = _ewa.ActiveCell;
            if (r != null)
            {
                if (r.Column >= this.GetFirstDateCol() && r.Column <= this.GetLastDateCol())
                {
                    aktCol = DVConvert.ToDouble(r.EntireColumn.ColumnWidth);
                }
            }
            string newCol = WinTools.ShowInputBox(aktString, LeavePlanner.Properties.Resources.titChangeColumnWidth, Math.Round(aktCol, 2).ToString());
            if (string.IsNullOrEmpty(newCol))
            {
                // Abbruch
                return;
            }
            workColWidth = DVConvert.ToDouble(newCol, 0.0);

            if (workColWidth < 0.9)
                return;

            if (workColWidth > 30)
                return;

            oexcel.Range datarng = this.GetCalendarDataRange(true);
            datarng.EntireColumn.ColumnWidth = workColWidth;

            datarng = null;
        }

        public void ToggleCalendarColumnWidth()
        {
            // Switches all date columns between the IXTEREN helper's minimum and maximum widths,
            // judged by the field_FirstDay column: at the minimum they get the maximum, otherwise
            // the minimum.
            double vmin = MyIXTERENHelper.CalendarMinColumnWidth;
            double vmax = MyIXTERENHelper.CalendarMaxColumnWidth;

            double vakt = DVConvert.ToDouble(_ewsKalender.GetRangeByName("field_FirstDay").ColumnWidth);
            string l1 = ExcelBase.ColumnToChar(GetFirstDateCol());
            string l2 = ExcelBase.ColumnToChar(GetLastDateCol());
            if (Math.Round(vakt, 1) == Math.Round(vmin, 2))
            {
                EWSKalender.WS.get_Range(l1 + ":" + l2, Type.Missing).ColumnWidth = vmax;
            }
            else
            {
                EWSKalender.WS.get_Range(l1 + ":" + l2, Type.Missing).ColumnWidth = vmin;
            }
        }

        public void PrepareAsMailMergeSource()
        {
            if (MessageBox.Show(LeavePlanner.Properties.Resources.msgPrepareAsMailMergeSource, LeavePlanner.Properties.Resources.Info, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
            {
                return;
            }

            // After confirmation, the employee and statistic blocks are combined into one range
            // and registered under two workbook names, so a mail merge can pick either name.
            oexcel.Range emp = this.GetEmpDataRange();
            oexcel.Range stat = this.GetStatisticDataRange();
            oexcel.Range all = ExcelBase.CombineRange(emp, stat);

            this.EWSKalender.WB.Names.Add("KalenderDaten", all, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            this.EWSKalender.WB.Names.Add("CalendarData", all, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            stat = null;
            all = null;
        }

        /// <summary>
        /// shows the first start dialog once (with valid license)
        /// </summary>
        public bool CheckFirstStart()
        {
            bool HoRangeChanged = false;
            if (_LZ_Valid == true)
            {
                if (MyAdminSettings.FirstStart == true)
                {
                    Forms.frmFirstStart f = new Forms.frmFirstStart(this);
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        Forms.frmHoliday h = new Forms.frmHoliday(this, null);
                        h.ShowDialog();
                        HoRangeChanged = true;
                    }
                    // The flag is cleared and saved even when the first-start dialog is cancelled,
                    // so the dialog appears only once.
                    MyAdminSettings.FirstStart = false;
                    MyAdminSettings.SaveSettings(this.EWSAdmin);
                }
            }
            return HoRangeChanged;
        }

        public void CreateSerieAbsence(bool bCreate)
        {
            // Series absences need a selected employee row; bCreate chooses between the create and
            // the delete dialog.
            if (IsUserSelected(true) == false)
            {
                return;
            }

            if (bCreate == true)
            {
                Forms.frmSerieAbsences f = new Forms.frmSerieAbsences(this);
                f.ShowDialog();
            }
            else
            {
                Forms.frmDeleteSerieAbsences f = new Forms.frmDeleteSerieAbsences(this);
                f.ShowDialog();
            }
        }

        #region Resourceplanning

        private bool CheckIsInResourceRange()
        {
            // Resource rows must lie below the employee table with two rows of space, and outside
            // the legend. Example: with the last employee row at 40, the active row must be 43 or
            // later, the row named in the warning.
            int arow = EWA.ActiveCell.Row;
            oexcel.Range rLegend = MyLegendHelper.GetLegendRange(this.EWSKalender);
            if (rLegend != null)
            {
                if (arow >= rLegend.Row && arow <= (rLegend.Row + rLegend.Rows.Count - 1))
                {
                    MessageBox.Show(LeavePlanner.Properties.Resources.msgCheckResourceRangeWarningInLegend, LeavePlanner.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            if (arow <= (GetLastDataRow() + 2))
            {
                MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgCheckResourceRangeWarning, GetLastDataRow() + 3), LeavePlanner.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        public bool CheckIsResourceRange(oexcel.Range myRange)
        {
            // The same rule for a range's top row. The legend is tested by intersecting the range
            // with the legend's entire rows: Intersect returns null when they do not overlap, and
            // an exception from it counts as no overlap.
            bool result = true;
            if (myRange.Row <= (GetLastDataRow() + 2))
            {
                result = false;
            }
            oexcel.Range rLegend = MyLegendHelper.GetLegendRange(this.EWSKalender);
            if (rLegend != null)
            {
                rLegend = rLegend.EntireRow;
                try
                {
                    if (myRange.Application.Intersect(myRange, rLegend, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing) != null)
                    {
                        result = false;
                    }
                }
                catch
                {
                    // keine Überschneidung ermittelbar
                }
            }
            if (result == false)
            {
                MessageBox.Show(LeavePlanner.Properties.Resources.msgNotInResourceRow, LeavePlanner.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return result;
        }

        private bool CheckIsEvviMexFormulaXLLLoaded(bool showError = true)
        {
            // Loads the formula add-in that matches Office's bitness from the program folder, once
            // per instance; a true result is cached. An add-in that is already loaded is only
            // recorded. After a fresh load the calendar sheet is recalculated so its formulas can
            // use the add-in's functions.
            if (this._XLLLoaded == true)
            {
                return this._XLLLoaded;
            }

            string path = EvviMex.DVFile.GetExePath();
            int bit = EvviMex.OfficeTools.Office.OfficeBase.Is32or64BitOffice(this._ewa.WB.Application.ProductCode);
            if (bit == 32)
            {
                path = System.IO.Path.Combine(path, "EvviMexFormulas-packed.xll");
            }
            if (bit == 64)
            {
                path = System.IO.Path.Combine(path, "EvviMexFormulas64-packed.xll");
            }
            EvviMex.OfficeTools.Excel.ExcelAdapter ea = new EvviMex.OfficeTools.Excel.ExcelAdapter(this._ewa.WB.Application);

            // Prüfen ob schon geladen
            if (ea.IsXLLAddInLoaded(path) == true)
            {
                _XLLLoaded = true;
                return _XLLLoaded;
            }

            bool result = false;
            if (EvviMex.DVFile.FileExists(path))
            {
                result = ea.LoadXLLAddIn(path);
            }
            if (result == false && showError == true)
            {
                MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgErrorLoadFormulaXLL, path), LeavePlanner.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (result == true)
            {
                // neu berechnen lassen
                this.EWSKalender.WS.Calculate();
            }
            _XLLLoaded = result;
            ea = null;
            return result;
        }

        public void CreateUpdateResourceRow()
        {
            // Guards run in order: licence, calendar sheet active, admin, active row in the
            // resource area, add-in loaded. Then the form opens non-modally.
            if (this.CheckActionAllowed() == false)
            {
                return;
            }
            if (this.CheckIsKalenderSheetActive() == false)
            {
                return;
            }
            if (this.CheckIsCalendarAdmin() == false)
            {
                return;
            }
            if (this.CheckIsInResourceRange() == false)
            {
                return;
            }

            if (this.CheckIsEvviMexFormulaXLLLoaded(true) == false)
            {
                return;
            }

            Forms.frmAmpel amp = new Forms.frmAmpel(this);
            amp.Show();
        }


        public bool PrepareCalendarForResourceplanning()
        {
            // After confirmation, switches ActionFill to InitialAllFills and rewrites every
            // employee row so each painted cell shows its action's initial. The return value is
            // true only when the initials check stops the run; every other path returns false.
            if (this.CheckIsCalendarAdmin() == false)
            {
                return false;
            }
            if (MessageBox.Show(LeavePlanner.Properties.Resources.msgPrepareCalendarForResourceplanning, LeavePlanner.Properties.Resources.titPrepareResourceplanning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }
            if (this.CheckActionInitialReadyForResourcePlanning() == false)
            {
                return true;
            }
            if (this.MyAdminSettings.ActionFill != TActionFill.InitialAllFills)
            {
                this.MyAdminSettings.ActionFill = TActionFill.InitialAllFills;
                this.MyAdminSettings.SaveSettings(this._ewsAdmin);
            }

            oexcel.Range workrange = this.GetCalendarDataRange(false);
            if (workrange == null)
            {
                return false;
            }
            int rows = workrange.Rows.Count;
            workrange.Application.DisplayAlerts = false;
            ApplicationControl ac = new ApplicationControl(workrange.Application);
            WinTools.ShowPleaseWaitDialog(true, LeavePlanner.Properties.Resources.msgPleaseWait, null, this.ExcelRectangle);
            ac.SetSpeedMode(false, true, true);
            ResourceplannnerHelper RPHlprObj = new ResourceplannnerHelper();
            for (int i = 1; i <= rows; i++)
            {
                workrange.Application.StatusBar = String.Format(LeavePlanner.Properties.Resources.msgStatusBarUpdateEmployee, i);
                RPHlprObj.UpdateActionInitialInRow((workrange.Rows[i, Type.Missing] as oexcel.Range), this.MyActions, TActionFill.InitialAllFills, this._templateType);
            }
            ac.RestoreOldMode();
            WinTools.ShowPleaseWaitDialog(false, string.Empty);
            workrange.Application.DisplayAlerts = true;
            workrange.Application.StatusBar = string.Empty;
            return false;
        }

        public void ChangeCalenderDesign()
        {
            // Rewrites every employee row using the current ActionFill mode, then runs Bereinigen
            // without a message so the space markers match free and working days again.
            oexcel.Range workrange = this.GetCalendarDataRange(false);
            if (workrange == null)
            {
                return;
            }
            if (CheckIsCalendarAdmin() == false)
            {
                return;
            }
            TActionFill actFill = this.MyAdminSettings.ActionFill;
            int rows = workrange.Rows.Count;
            workrange.Application.DisplayAlerts = false;
            ApplicationControl ac = new ApplicationControl(workrange.Application);
            WinTools.ShowPleaseWaitDialog(true, LeavePlanner.Properties.Resources.msgPleaseWait, null, this.ExcelRectangle);
            ac.SetSpeedMode(false, true, true);
            ResourceplannnerHelper RPHlprObj = new ResourceplannnerHelper();
            for (int i = 1; i <= rows; i++)
            {
                workrange.Application.StatusBar = String.Format(LeavePlanner.Properties.Resources.msgStatusBarUpdateEmployee, i);
                RPHlprObj.UpdateActionInitialInRow((workrange.Rows[i, Type.Missing] as oexcel.Range), this.MyActions, actFill, this._templateType);
            }
            this.Bereinigen(false);
            ac.RestoreOldMode();
            WinTools.ShowPleaseWaitDialog(false, string.Empty);
            workrange.Application.DisplayAlerts = true;
            workrange.Application.StatusBar = string.Empty;
        }

        public void AddResourceplanningRow()
        {
            // Inserts one entire row above the selection's top-left cell, when the selection lies
            // in the resource area.
            oexcel.Range actRange = this._ewa.GetSelectedRange();
            if (actRange == null)
            {
                return;
            }
            if (this.CheckIsKalenderSheetActive() == false)
            {
                return;
            }
            if (this.CheckIsCalendarAdmin() == false)
            {
                return;
            }
            if (this.CheckIsResourceRange(actRange) == false)
            {
                return;
            }
            // evtl. laufenden Kopier-/Ausschneidemodus beenden
            if (this._ewa.WB.Application.CutCopyMode != 0)
            {
                // With a cut or copy still active, the insert would put the copied cells in place
                // of a blank row.
                this._ewa.WB.Application.CutCopyMode = 0;
            }
            actRange.get_Range("A1", Type.Missing).EntireRow.Insert(Type.Missing, Type.Missing);
        }

        public void DeleteResourceplanningRows(bool onlyClean = false)
        {
            // Deletes the selected rows, or with onlyClean clears their contents and formats,
            // after confirmation. Selections in the employee area, the two rows below it or the
            // legend are ignored without a message.
            oexcel.Range actRange = this._ewa.GetSelectedRange();
            if (actRange == null)
            {
                return;
            }
            if (this.CheckIsKalenderSheetActive() == false)
            {
                return;
            }
            if (this.CheckIsCalendarAdmin() == false)
            {
                return;
            }

            int Lastrow = GetLastDataRow();
            if (actRange.Row <= (Lastrow + 2))
            {
                return;
            }
            oexcel.Range LegRange = MyLegendHelper.GetLegendRange(this.EWSKalender);
            if (LegRange != null)
            {
                LegRange = LegRange.EntireRow;
                try
                {
                    if (actRange.Application.Intersect(actRange, LegRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing) != null)
                    {
                        return;
                    }
                }
                catch
                {
                    // keine Überschneidung ermittelbar
                }
            }
            string sMsg;
            if (onlyClean == false)
            {
                // Count counts cells, so any selection larger than one cell gets the plural
                // message with its row count.
                if (actRange.Count > 1)
                {
                    sMsg = String.Format(LeavePlanner.Properties.Resources.msgAskDeleteResourceplanningRows, actRange.Rows.Count);
                }
                else
                {
                    sMsg = LeavePlanner.Properties.Resources.msgAskDeleteResourceplanningRow;
                }
                if (MessageBox.Show(sMsg, LeavePlanner.Properties.Resources.titDelete, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                actRange.EntireRow.Delete(Type.Missing);
            }
            else
            {
                sMsg = String.Format(LeavePlanner.Properties.Resources.msgAskCleanResourceplanningRows, actRange.Rows.Count);
                if (MessageBox.Show(sMsg, LeavePlanner.Properties.Resources.titDelete, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                actRange.Clear();
            }
        }

        private bool CheckActionInitialReadyForResourcePlanning()
        {
            // Actions with neither name nor description are skipped. A used action without an
            // initial opens the legend dialog and fails. If any initial is longer than one
            // character the user is asked: Cancel fails, Yes opens the legend dialog and fails,
            // and No continues.
            bool allOk = true;
            for (int i = 0; i < this.MyActions.Count; i++)
            {
                if (this.MyActions[i].Name == string.Empty && this.MyActions[i].Description == string.Empty)
                {
                    continue;
                }
                if (this.MyActions[i].Initial.Length == 0)
                {
                    MessageBox.Show(LeavePlanner.Properties.Resources.msgPreCheckResourceplaningErrorNoInitial, LeavePlanner.Properties.Resources.titPrepareResourceplanning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.ShowLegendDialog();
                    return false;
                }
                if (this.MyActions[i].Initial.Length != 1)
                {
                    allOk = false;
                }
            }
            if (allOk == false)
            {
                DialogResult mbr = MessageBox.Show(LeavePlanner.Properties.Resources.msgPreCheckResourceplanningWarningInitial, LeavePlanner.Properties.Resources.titPrepareResourceplanning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (mbr == DialogResult.Cancel)
                {
                    return false;
                }
                if (mbr == DialogResult.Yes)
                {
                    this.ShowLegendDialog();
                    return false;
                }
            }
            return true;
        }

        public List<int> GetColNrWithSaSoF()
        {
            // Returns 1-based positions within the date block, not sheet column numbers, of cells
            // on free days. A day is free when its weekday is flagged 1 in
            // range_SetupDataFormatConditions (here a 0-based list, hence minus one) or its
            // holiday cell holds "F".
            List<int> SC = ExcelBase.ExcelRangeToList<int>(_ewsKalender.GetRangeByName("range_SetupDataFormatConditions"));
            List<int> result = new List<int>((int)_templateType * 366);
            int dateRow = this.GetDateHeaderRow();
            int holiRow = this.GetHolidayRow();
            int dateCol = GetFirstDateCol();
            int lastCol = this.GetLastDateCol();
            oexcel.Range rDate = this._ewsKalender.GetRange(dateRow, dateCol, dateRow, lastCol);
            oexcel.Range rHoli = this._ewsKalender.GetRange(holiRow, dateCol, holiRow, lastCol);
            int cols = lastCol - dateCol + 1;
            for (int i = 1; i <= cols; i++)
            {
                // A date cell's Value2 is its OLE automation serial number, which FromOADate turns
                // back into a DateTime.
                int vWeekDay = DateTools.GetWeekDayNumber(DateTime.FromOADate(Convert.ToDouble((rDate.Cells[1, i] as oexcel.Range).Value2)));
                if (SC[vWeekDay - 1] == 1)
                {
                    result.Add(i);
                }
                else if (StringTools.NullStringToString((rHoli.Cells[1, i] as oexcel.Range).Value2).ToUpper() == "F")
                {
                    result.Add(i);
                }
            }
            rDate = null;
            rHoli = null;
            return result;
        }

        public void DeleteValueOnSaSoF()
        {
            // Clears the free-day cells of the selected resource rows across all date columns,
            // after confirmation.
            if (CheckIsKalenderSheetActive() == false)
            {
                return;
            }
            if (CheckIsCalendarAdmin() == false)
            {
                return;
            }
            if (CheckOnlyOneAreaSelected(null, true) == false)
            {
                return;
            }
            oexcel.Range actRange = this._ewa.GetSelectedRange();
            if (actRange == null)
            {
                return;
            }
            if (this.CheckIsResourceRange(actRange) == false)
            {
                return;
            }

            int row1 = actRange.Row;
            int row2 = (actRange.Rows[actRange.Rows.Count, Type.Missing] as oexcel.Range).Row;
            if (MessageBox.Show(String.Format(LeavePlanner.Properties.Resources.msgAskDeleteValueOnSaSoF, row1, row2), LeavePlanner.Properties.Resources.titDelete, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            List<int> SCnew = GetColNrWithSaSoF();
            int minCol = GetFirstDateCol();
            int maxCol = GetLastDateCol();
            actRange = this.EWSKalender.GetRange(row1, minCol, row2, maxCol);
            // Formulas are read and written as one array, so cells on working days keep their
            // formulas. The positions from GetColNrWithSaSoF index the array's columns directly,
            // because both count 1-based within the date block.
            object[,] valArr2 = actRange.Formula as object[,];
            for (int row = 1; row <= actRange.Rows.Count; row++)
            {
                for (int sc = 0; sc < SCnew.Count; sc++)
                {
                    valArr2[row, SCnew[sc]] = string.Empty;
                }
            }
            actRange.Formula = valArr2;
        }

        public void ShowHideResourceFormulaRows(bool? show, bool showError)
        {
            // The formula range is widened by one row above and one below before hiding or
            // showing; a null show toggles according to the current Hidden state.
            oexcel.Range r = new ResourceplannnerHelper().GetResourceFormulaRange(this);
            if (r == null)
            {
                if (showError)
                {
                    MessageBox.Show("Es wurden noch keine Resourceformeln erstellt.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return;
            }
            r = r.Resize[r.Rows.Count + 2, r.Columns.Count].Offset[-1, 0];
            if (show != null)
            {
                if (show == true)
                {
                    r.EntireRow.Hidden = false;
                }
                else
                {
                    r.EntireRow.Hidden = true;
                }
            }
            else
            {
                if (DVConvert.ToBoolean(r.EntireRow.Hidden) == true)
                {
                    r.EntireRow.Hidden = false;
                }
                else
                {
                    r.EntireRow.Hidden = true;
                }
            }
        }

        #endregion

        public void ShowHideAdminSheet()
        {
            // Toggles the admin sheet between visible and very hidden; while very hidden it cannot
            // be shown through Excel's Unhide dialog.
            if (((Microsoft.Office.Interop.Excel.Worksheet)this._ewsAdmin.WS).Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
            {
                ((Microsoft.Office.Interop.Excel.Worksheet)this._ewsAdmin.WS).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden;
            }
            else
            {
                ((Microsoft.Office.Interop.Excel.Worksheet)this._ewsAdmin.WS).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;

            }
        }

        public void ProtectSheet()
        {
            // Re-protects the active sheet only when it is the admin or the calendar sheet.
            oexcel.Worksheet ws = _ewa.ActiveWorksheet;
            if (ws == null)
            {
                return;
            }
            if (ws.Name == this.EWSAdmin.WS.Name)
            {
                this.Protect_AdminSheet();
            }
            if (ws.Name == this.EWSKalender.WS.Name)
            {
                this.Protect_CalendarSheet();
            }
        }

        public void UnprotectSheet(oexcel.Worksheet ws = null)
        {
            // Unprotects the given or active sheet, using an empty password for sheets other than
            // the admin and calendar sheets.
            if (ws == null)
            {
                ws = _ewa.ActiveWorksheet;
            }
            if (ws == null)
            {
                return;
            }
            string pw = string.Empty;
            if (ws.Name == this.EWSAdmin.WS.Name)
            {
                pw = "<ADMIN_SHEET_PASSWORD>";
            }
            if (ws.Name == this.EWSKalender.WS.Name)
            {
                pw = "<CALENDAR_SHEET_PASSWORD>";
            }

            ws.Unprotect(pw);
        }

        /// <summary>
        /// Resets the admin cells B4 to B15 to preset values, clears the licence cells and sets the
        /// warning count to 0, then deletes every employee row.
        /// </summary>
        public void CleanWorkbookForProduction()
        {
            // Adminsheet
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B4", Type.Missing).set_Value(Type.Missing, string.Empty);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B5", Type.Missing).set_Value(Type.Missing, true);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B6", Type.Missing).set_Value(Type.Missing, false);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B7", Type.Missing).set_Value(Type.Missing, true);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B8", Type.Missing).set_Value(Type.Missing, true);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B9", Type.Missing).set_Value(Type.Missing, 1);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B10", Type.Missing).set_Value(Type.Missing, 0);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B11", Type.Missing).set_Value(Type.Missing, 14);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B12", Type.Missing).set_Value(Type.Missing, true);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B13", Type.Missing).set_Value(Type.Missing, true);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B14", Type.Missing).set_Value(Type.Missing, true);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("B15", Type.Missing).set_Value(Type.Missing, false);

            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("LZ_LicenseForLine1", Type.Missing).set_Value(Type.Missing, string.Empty);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("LZ_LicenseForLine2", Type.Missing).set_Value(Type.Missing, string.Empty);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("LZ_Key", Type.Missing).set_Value(Type.Missing, string.Empty);
            ((Microsoft.Office.Interop.Excel.Worksheet)this.EWSAdmin.WS).get_Range("LZ_WarningCount", Type.Missing).set_Value(Type.Missing, 0);
            // PRG_Info at 0 lets CheckFirstStartNoLicense write a trial key again on the next
            // start.
            _ewa.CustomDocProperties.SetProperty("PRG_Info", 0);

            // Calendarsheet
            this.DeleteAllUsers();
        }

        /// <summary>
        /// Rewrites the week-number row as WEEKNUM with return type 21, Excel's ISO week numbering,
        /// referencing the date row through a relative row offset. The version field and property
        /// change only after that succeeds; on error the failure is logged and the upgrade is tried
        /// again on the next start.
        /// </summary>
        private void UpdateSheetV77ToV78()
        {

            try
            {
                oexcel.Range kw = EWSKalender.GetRange("range_KW");
                // Example: range_KW in row 5 and field_FirstDay in row 7 give =WEEKNUM(R[2]C, 21)
                // in every cell of the row.
                int cp = EWSKalender.GetRange("field_FirstDay").Row - kw.Row;
                kw.FormulaR1C1 = string.Format("=WEEKNUM(R[{0}]C, 21)", cp);
                _sheetVersion = new Version(7, 8);
                EWA.CustomDocProperties.SetProperty("Prg_SheetVersion", "7.8");
            }
            catch (Exception e)
            {
                MyGlobals.Instance.MyLogger.WriteLogEntry("Error UpdateSheetV77to78 " + e.Message, EvviMex.Log.LogEntryType.Error);
            }
        }
    }
}
