/*
 * Collects the constants shared across the planner: the registry location and value names,
 * passwords and the key used for the stored admin password, font sizes and column widths,
 * cell-style names, names and cell addresses for the workbook sheets, colors and file names. The
 * class has no state and no methods, and every member is a compile-time const, so any assembly
 * that references it embeds the values when that assembly is compiled. AdminSettings reads and
 * writes its settings through the column-B addresses declared here. Per the class summary many
 * values are also used in the workbook's VBA, so a changed string must match there as well.
 */
using System;
using EvviMex.OfficeTools.Excel;

namespace LeavePlanner
{
    //============================================================
    /// <summary>Konstanten die meist auch im VBA verwendet werden</summary>
    public class LPConst {
		// -------------------------------------------------------------
		// Allgemeine Konstanten unabhängig von der Version
		//
		public const string DefaultLogfile = @"%appdata%\EvviMex\LeavePlanner\Log.log";
		public const string RegKey_TrialLicense = "TrialLicense";
        /// <summary>
        /// The doubled backslashes are C# escapes, so the runtime string contains single
        /// backslashes; the RegKey_ value names around it are stored under this one key.
        /// </summary>
        public const string RegMainPath = "HKCU\\Software\\EvviMex\\LeavePlanner";
        public const string RegKey_NoLoginReminder = "NoLoginReminder";		// Key im gleichen Path
        public const string RegKey_NoLoginWarning = "NoLoginWarning";       // Key im gleichen Path
        /// <summary>
        /// Unlike its neighbours, the stored value name repeats the constant's own name, including
        /// its Regkey_ prefix.
        /// </summary>
        public const string Regkey_DontShowNewInfo = "Regkey_DontShowNewInfo";
        public const string RegKey_DefaultImportPath = "DefaultImportPath";

        // Filteroptionen
        public const string RegKey_FilterDayFrom = "FilterDayFrom";
        /// <summary>
        /// Filter limits come in From/To pairs for days, months and calendar weeks, and each half
        /// is a separate registry value.
        /// </summary>
        public const string RegKey_FilterDayTo = "FilterDayTo";
        public const string RegKey_FilterMonthFrom = "FilterMonthFrom";
        public const string RegKey_FilterMonthTo = "FilterMonthTo";
        public const string RegKey_FilterKWFrom = "FilterKWFrom";
        public const string RegKey_FilterKWTo = "FilterKWTo";
        /// <summary>
        /// The stored value name is FilterOptionNr, not LastFilterOption, so a lookup must use the
        /// string rather than the constant's name.
        /// </summary>
        public const string RegKey_LastFilterOption = "FilterOptionNr";
        /// <summary>
        /// Stored as SheetZoom; the constant name and the value name differ here as well.
        /// </summary>
        public const string RegKey_FilterZoom = "SheetZoom";
        public const string RegKey_PrintLegend = "PrintLegend";
        // Einfügung der Seitenumbrüche bei Monatsansicht
        public const string RegKey_FilterPagebreakAfterIndexMonth = "PagebreakAfterIndexMonth";
        // Einfügung der Seitenumbrüche bei der KW-Ansicht
        public const string RegKey_FilterPagebreakAfterIndexKW = "PagebreakAfterIndexKW";
        // Statistik bei jeder Erfassung berechnen
        public const string RegKey_RecalculateStatistic = "RecalculateStatistic";
        // für tagesoptimierte Filter: nicht sichtbare Tage auch nicht ausdrucken
        public const string RegKey_PrintHideMo = "PrintHideMo";
        /// <summary>
        /// One value per weekday exists only for Monday, Friday, Saturday and Sunday, matching the
        /// HideMonday to HideSunday keys further down.
        /// </summary>
        public const string RegKey_PrintHideFr = "PrintHideFr";
        public const string RegKey_PrintHideSa = "PrintHideSa";
        public const string RegKey_PrintHideSo = "PrintHideSo";

        public const string RegKey_ShowResourceplanningInRibbon = "ShowResourceplanningInRibbon";
        public const string RegKey_StatisticDayFrom = "StatisticDayFrom";
        public const string RegKey_StatisticDayTo = "StatisticDayTo";

        public const string LeavePlannerTemplateID = "LeavePlanner";
        public const int ProductIDSoll = 450;

        public const string PW_Calendar = "<calendar-password>";
        public const string PW_Admin = "<admin-sheet-password>";
        /// <summary>
        /// AdminSettings.LoadSettings falls back to this text when cell B4 is empty and decrypts
        /// any other content of B4 with EncryptingKey.
        /// </summary>
        public const string defaultAdminPW = "<default-admin-password>";
		/// <summary>
		/// SaveSettings encrypts the admin password with this key before writing B4, and
		/// LoadSettings decrypts with it, so changing the key leaves passwords already stored in
		/// existing workbooks unreadable with the new value.
		/// </summary>
		public const string EncryptingKey = "<encrypting-key>";

        public const string DefaultFontName = "Arial";
        public const int DefaultFontSize = 10;
        public const int DefaultFontSizeDate = 8;
        public const int TitleFontSize = 12;
		public const int TitleRowHeight = 21;
		/// <summary>
		/// This width is an int with no unit stated, while the three float widths below are
		/// centimetre values according to their own comments, so the two kinds must not be mixed.
		/// </summary>
		public const int DefaultColumnWidth = 14;
        public const float DefaultColumnStatisticWidth = 2.71f;		// in cm umgerechnetes maximum fuer 16,6 pt
        public const float DefaultColumnDayWidth = 1.14f;			// in cm umgerechnetes minimum fuer 7 pt
        public const float DefaultColumnMiniSpaceWidth = 0.5f;		// fuer OrientierungsSpalte oder Umbruchzelle

		/// <summary>
		/// The constants with a 365 suffix belong together with the Kalender365 row and column
		/// numbers below; note the lowercase f in DefaultfontSize365, unlike DefaultFontSize.
		/// </summary>
		public const int DefaultfontSize365 = 9;
		public const int TitleFontSize365 = 12;
		public const int StatisticTitleFontSize365 = 10;

		/// <summary>
		/// Style names start with DV, or DV365 for the 365 group; styles are looked up by this
		/// exact text, so renaming one here means styles created under the old name in existing
		/// workbooks are no longer found.
		/// </summary>
		public const string StyleName_Title = "DVTitle";
		public const string StyleName_Label = "DVLabel";
		public const string StyleName_Unprotected = "DVUnprotected";
		public const string StyleName_LabelTotal90 = "DVLabelTotal90";
		public const string StyleName_NumberTotal = "DVNumberTotal";
		public const string StyleName_TextTotal = "DVTextTotal";
		public const string StyleName_LabelKW90 = "DVLabelKW90"; // im Namen ist eine 90 um 90 Grad zu drehen
		public const string StyleName_LabelKW = "DVLabelKW";
		public const string StyleName_LabelDay90 = "DVLabelDay90";
		public const string StyleName_LabelDay = "DVLabelDay";
		public const string StyleName_LabelMonth90 = "DVLabelMonth90";
		public const string StyleName_LabelMonth = "DVLabelMonth";
		public const string StyleName_LabelWeekday90 = "DVLabelWeekday90";
		public const string StyleName_LabelWeekday = "DVLabelWeekday";
		/// <summary>
		/// The constant name is German while the stored style name is DVHoliday, so search for the
		/// string value when tracing where the style is used.
		/// </summary>
		public const string StyleName_Feiertagszelle = "DVHoliday";
        public const string StyleName_SetupFields = "DVSetupFields";
        public const string StyleName_Action = "DVAction";
        public const string StyleName365_MonthTableHeader = "DV365MonthHeader";
        public const string StyleName365_MonthTableHeaderWithYear = "DV365MonthHeaderWithYear";
		public const string StyleName365_Day = "DV365Day";
		public const string StyleName365_Title = "DV365Title";
		public const string StyleName365_StatisticTitle = "DV365Statistic";
		public const string StyleName365_KW = "DV365KW";

		public const int ciRowHeader = 10;

		/// <summary>
		/// A column letter, whereas the ci constants around it are numeric row and column indexes.
		/// </summary>
		public const string csColStartHeader = "A";

		public const int ciColKalender365_FirstCol = 2;
		public const int ciRowKalender365_FirstMonth = 3;

		public const string HolidayMarkCharacter = "F";

        public const string CodeSheetName_Calendar = "Sheet_Calendar";		// Sheetname vor Umbenennung
        public const string CodeSheetName_Admin = "Sheet_Admin";		// Sheetname vor Umbenennung

        /// <summary>
        /// These values are names, not A1 addresses like the B and L cells further down; an Excel
        /// Range lookup with such a string resolves a defined name, so each one has to exist in the
        /// workbook.
        /// </summary>
        public const string range_Title = "field_Title";
        public const string field_OE = "field_OE";
        public const string field_Team = "field_Team";
        public const string field_Lastname = "field_Lastname";
        public const string field_Firstname = "field_Firstname";
        public const string field_Pensum = "field_Pensum";
        public const string field_Rank = "field_Rank";
        public const string field_Login = "field_Login";
        public const string field_Admin = "field_Admin";
        public const string field_Reserve = "field_Reserve";
        public const string field_PersNo = "field_PersNo"; // PersNo
        public const string field_StartHeader = "field_StartHeader";
        public const string field_StopHeader = "field_StopHeader";
        public const string field_Stat_Start = "field_Stat_Start";
        public const string field_FE_PreYear = "field_FE_PreYear";
        public const string field_FE_ActYear = "field_FE_ActYear";
        public const string field_FE_Start = "field_FE_Start";
        public const string field_FE_Saldo = "field_FE_Saldo";
        public const string field_FE_Total = "field_FE_Total";
        public const string field_Summary_Start = "field_Summary_Start";
        public const string field_Summary_End = "field_Summary_End";
        public const string field_FirstDay = "field_FirstDay";
        public const string field_LastDay = "field_LastDay";
        public const string range_KW = "range_KW";
        public const string range_Feiertage = "range_Feiertage";
        public const string field_Default = "field_Default";
        public const string range_setupHeaderFormatConditions = "range_SetupHeaderFormatConditions";
        public const string range_setupDataFormatConditions = "range_SetupDataFormatConditions";
        /// <summary>
        /// Constant and value differ here: range_Legende maps to range_Legend and range_LegendeAll
        /// to range_LFree, and the two setup ranges above start their values with a capital S.
        /// </summary>
        public const string range_Legende = "range_Legend";
        public const string range_LegendeAll = "range_LFree";
        /// <summary>
        /// The same mail-merge range is given a German and an English name.
        /// </summary>
        public const string Range_MailMergeCalendarData_de = "KalenderDaten";
        public const string Range_MailMergeCalendarData_en = "CalendarData";

        /// <summary>
        /// These values carry only the LZ_ prefix, without the field_ prefix that their constant
        /// names use.
        /// </summary>
        public const string field_LZ_LicenseCount = "LZ_LicenseCount";
        public const string field_LZ_ProductLevel = "LZ_ProductLevel";
        public const string field_LZ_LicenseForLine1   = "LZ_LicenseForLine1";
        public const string field_LZ_LicenseForLine2   = "LZ_LicenseForLine2";
		public const string field_LZ_Key = "LZ_Key";
		public const string field_LZ_WarningCount = "LZ_WarningCount";
        public const string field_LZ_Valid = "LZ_Valid";

        /// <summary>
        /// These are A1 addresses in column B of the worksheet that AdminSettings receives;
        /// LoadSettings and SaveSettings use exactly these cells, so moving a setting to another
        /// cell makes existing workbooks be read from the new cell, and the old value is no longer
        /// found.
        /// </summary>
        public const string field_AdminPW = "B4";
        public const string field_AllUsersAreAdmins = "B5";
        public const string field_RecomendOpenWriteProtected = "B6";
        public const string field_FirstStart = "B7";
        public const string field_MarkWithHolidayCheck = "B8";
        /// <summary>
        /// Stored as an int through Convert.ToInt32 and read back with a cast to TActionFill, with
        /// 0 when the cell yields nothing.
        /// </summary>
        public const string field_ActionFill = "B9";
        public const string field_YearOverviewWithSaldo = "B12";
        public const string field_AutoUpdateYearStatistic = "B13";
        public const string field_ShowAllDaysAfterWorkbookopen = "B14";
        public const string field_AutoUpdateStatisticUntilNow = "B15";
        public const string field_YearOverviewWithKW  = "B16";
        /// <summary>
        /// Declared after B16 but placed in B10 and B11, so the settings cells run from B4 to B16
        /// without a gap.
        /// </summary>
        public const string field_LegendCountColumns = "B10";
		public const string field_LegendColumnWidth = "B11";

		/// <summary>
		/// Colors use Excel's BGR order, as the comment on the action colors states, so in
		/// color_Red the 0xFF in the lowest byte is the red part; greys such as 0xC0C0C0 read the
		/// same in either order.
		/// </summary>
		public const int color_LabelBackground = 0xC0C0C0;
		public const int color_SetupBackground = 0xEAEAEA;
		public const int color_Black = 0x000000;
		public const int color_White = 0xFFFFFF;
		public const int color_Red = 0x0000FF;
		public const int color365_BGMonth = 0xB2B2B2;
		public const int color365_BGDay   = 0xEEEEEE;
        public const int color365_BGKW1 = 0xDEDEDE;
        public const int color365_BGKW2 = 0xC6C6C6;
        public const int color_FormatConditionMonth = 0xE0E0E0;
        public const int color_FormatConditionFeiertag = 0xB9E1FF;


        /// <summary>
        /// Three sizes 12, 24 and 36, each a multiple of 12.
        /// </summary>
        public const string IconPrefix = "dvIcon";
        public const int ActionSize12 = 12;
        public const int ActionSize24 = 24;
        public const int ActionSize36 = 36;

        /// <summary>
        /// Background and foreground colors pair by number, like LPAction's BGColor and FGColor;
        /// 16777215 equals 0xFFFFFF, the same as color_White, and 0 equals color_Black, so pairs 1
        /// to 12 each use either white or black text.
        /// </summary>
        public const int color_ActionBGColor1 = 32768; // in BGR
        public const int color_ActionFGColor1 = 16777215;
        public const int color_ActionBGColor2 = 65280;
        public const int color_ActionFGColor2 = 0;
        public const int color_ActionBGColor3 = 16776960;
        public const int color_ActionFGColor3 = 0;
        public const int color_ActionBGColor4 = 32896;
        public const int color_ActionFGColor4 = 0;
        public const int color_ActionBGColor5 = 128;
        public const int color_ActionFGColor5 = 16777215;
        public const int color_ActionBGColor6 = 13408767;
        public const int color_ActionFGColor6 = 0;
        public const int color_ActionBGColor7 = 255;
        public const int color_ActionFGColor7 = 0;
        public const int color_ActionBGColor8 = 2002687;
        public const int color_ActionFGColor8 = 0;
        public const int color_ActionBGColor9 = 59647;
        public const int color_ActionFGColor9 = 0;
        public const int color_ActionBGColor10 = 13387161;
        public const int color_ActionFGColor10 = 0;
        public const int color_ActionBGColor11 = 10775614;
        public const int color_ActionFGColor11 = 16777215;
        public const int color_ActionBGColor12 = 10855845;
        public const int color_ActionFGColor12 = 0;
        public const int color_ActionBGColor13 = 6146964;
        /// <summary>
        /// From number 13 on, only a background color is declared here.
        /// </summary>
        public const int color_ActionBGColor14 = 13828064;
        public const int color_ActionBGColor15 = 16777152;
        public const int color_ActionBGColor16 = 15871488;
        public const int color_ActionBGColor17 = 32960;
        public const int color_ActionBGColor18 = 15390207;
        public const int color_ActionBGColor19 = 11250687;
        public const int color_ActionBGColor20 = 11000831;
        public const int color_ActionBGColor21 = 11468799;
        public const int color_ActionBGColor22 = 15314386;
        public const int color_ActionBGColor23 = 16759198;
        public const int color_ActionBGColor24 = 14277081;
        public const int color_ActionBGColor25 = 11271422;
        public const int color_ActionBGColor26 = 16710368;
        public const int color_ActionBGColor27 = 13565902;
        public const int color_ActionBGColor28 = 15000804;
        public const int color_ActionBGColor29 = 54741;
        public const int color_ActionBGColor30 = 39835;
        public const int color_ActionBGColor31 = 9100544;
        public const int color_ActionBGColor32 = 6267644;
        public const int color_ActionBGColor33 = 10460928;
        public const int color_ActionBGColor34 = 14908437;
        public const int color_ActionBGColor35 = 13836751;
        public const int color_ActionBGColor36 = 6118749;

        public const string PRG_CellsPerDay = "PRG_CellsPerDay";
        /// <summary>
        /// The value is written Prg_SheetVersion in mixed case, while the constant on the next line
        /// has the different name PRG_Version.
        /// </summary>
        public const string PRG_SheetVersion = "Prg_SheetVersion";
        public const string PRG_SheetVersionOld = "PRG_Version";
        public const string PRG_MaxActions = "PRG_MaxActions";
        public const string PRG_Info = "PRG_Info";
        public const string PRG_IconSize = "PRG_IconSize";
        public const string PRG_IXTEREN = "PRG_IXTEREN";


        /// <summary>
        /// These equal the numeric values of Excel's built-in xlNone and xlCenter constants, so
        /// they can be assigned as plain ints through interop.
        /// </summary>
        public const int xlNone = -4142;
        public const int xlCenter = -4108;
		/// <summary>
		/// Both are bare names without a path separator, so the caller supplies the base directory.
		/// </summary>
		public const string Folder_DefaultSettings = "DefaultSettings";
		public const string Filename_Settings = "Settings.xml";

		/// <summary>
		/// Unlike the other keys, this one ends in an underscore.
		/// </summary>
		public const string ShowColumn = "ShowColumn_";
		public const string HideMonday = "HideMonday";
		public const string HideFriday = "HideFriday";
		public const string HideSaturday = "HideSaturday";
		public const string HideSunday = "HideSunday";

        /// <summary>
        /// One file name per bitness, as the names show; a 64-bit Excel process cannot load a
        /// 32-bit XLL, so the matching file must be picked.
        /// </summary>
        public const string XLLFormulaFile32 = "EvviMexFormulas-packed.xll";
        public const string XLLFormulaFile64 = "EvviMexFormulas64-packed.xll";

        /// <summary>
        /// The double braces are part of the token; text replacement has to search for all nine
        /// characters exactly.
        /// </summary>
        public const string MonthPlaceholder = "{{Month}}";
		public const string SheetName_StoreVisibleColumns = "StoreVisibleColumns";
		// ******
		// *** Nachfolgend die Konstanten für den Store der Feld-Sichtbarkeit ***
		// ******
		public const string UmbruchAnzahlWochen = "UmbruchAnzahlWochen";
		public const string ApplyVisibleColumnOnView = "ApplyVisibleColumnOnView";
		public const string ApplyVisibleColumnOnPDF = "ApplyVisibleColumnOnPDF";
        public const string HideResourceformulaRows = "HideResourceformulaRows";
        public const string HideLegend = "HideLegend";

        /// <summary>
        /// Comma and semicolon are two separate delimiters, kept as two constants.
        /// </summary>
        public const string BLSAPDelimiterInCell1   = ",";
        public const string BLSAPDelimiterInCell2   = ";";
        public const string PRG_APComment = "PRG_APComment";
        /// <summary>
        /// Further A1 addresses in column L; L12, L13, L17 and L27 are not used by any constant
        /// here.
        /// </summary>
        public const string field_BLSSAPBereich = "L4";
        public const string field_BLSSAPExportDelimiter = "L5";
        public const string field_BLSSAPCountExportDays = "L6";
        public const string field_BLSSAPExportWithHeader = "L7";
        public const string field_BLSFTPServer = "L8";
        public const string field_BLSFTPUser = "L9";
        public const string field_BLSFTPPassword = "L10";
        public const string field_BLSFTPPath = "L11";
        public const string field_BLSSAPSendCSVFile = "L14";
        public const string field_BLSSAPDeleteLocalCSVFile = "L15";
        public const string field_IXTERENLastSuccessfulTransfer = "L16";
        public const string field_IXTERENLastExportStartDate = "L18";
        public const string field_IXTERENLastExportEndDate = "L19";
        public const string field_BLSSAPExportReminderDelay = "L20";

        public const string field_IXTERENArbeitsplatzfile = "L21";
        public const string field_IXTERENMinCalendarColumnWidth = "L22";
        public const string field_IXTERENMaxCalendarColumnWidth = "L23";

        public const string field_BLSFTPPrivateKeyFile = "L24";     // Plink-PrivateKey statt PW für User
        public const string field_BLSFTPPassphrase = "L25";         // Passphrase für privater Key
        /// <summary>
        /// The cell address holds the port setting, and the value read from it is a cell value, not
        /// a number fixed here.
        /// </summary>
        public const string field_BLSFTPPort = "L26";

        /// <summary>
        /// The cell holds the alternative path itself; this constant is only its address.
        /// </summary>
        public const string field_IXTERENExportPath = "L28";            // alternativer Save Path für Export-Files

        /// <summary>
        /// A German label text that is matched as it stands, so a translated header would not match
        /// it.
        /// </summary>
        public const string IXTERENHeaderLabelCommentRow = "Kommentarzeile";
    } // class
} // namespace
