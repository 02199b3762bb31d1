/*
 * Loads the calendar's settings into the option tabs and writes them back when OK is clicked. Init
 * reads AdminSettings, row 1 of the data setup range, the hidden state of the holiday and
 * week-number rows, a registry value and a MyGlobals flag. Init writes nothing. cmdOk_Click puts
 * the values on AdminSettings and saves them to the admin sheet, writes the weekday flags into
 * both setup ranges, shows or hides the two header rows, updates the registry, and sets cell
 * drag-and-drop both in MyGlobals and on the Excel application.
 */
using EvviMex;
using LeavePlanner.Properties;
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// The calendar's admin settings (AdminSettings on the admin sheet), its free weekdays (setup
    /// ranges of the calendar sheet), the visible header rows and the user's ribbon choice.
    /// </summary>
    public partial class frmOptions : System.Windows.Forms.Form
    {
        /// <summary>
        /// Columns of Monday, Friday, Saturday and Sunday in the setup ranges (1 = Monday).
        /// </summary>
        private static readonly int[] _weekdayCols = { 1, 5, 6, 7 };
        /// <summary>
        /// Source of every value the dialog shows; Init reads from it and cmdOk_Click writes to it.
        /// </summary>
        private MainHelper _mainHelper;

        /// <param name="selectedTab">name of the tab page to show first, e.g. "TabLegende"</param>
        public frmOptions(MainHelper mainHelper, string selectedTab)
        {
            // InitLanguage only sets texts, Init then loads the values, and the starting tab is
            // chosen last.
            InitializeComponent();
            _mainHelper = mainHelper;
            InitLanguage();
            Init();
            // Tab pages are matched by control name, ignoring case. An unknown name leaves the
            // default tab selected.
            foreach (TabPage page in tabOptions.TabPages)
            {
                if (string.Equals(page.Name, selectedTab, StringComparison.OrdinalIgnoreCase))
                {
                    tabOptions.SelectedTab = page;
                }
            }
        }

        /// <summary>
        /// Short labels come from Resources, while the longer explanatory texts come from
        /// MainHelper.GetMLText.
        /// </summary>
        private void InitLanguage()
        {
            Text = Resources.frmOptions;
            tabUser.Text = Resources.frmOptions_tabUser;
            tabAbsence.Text = Resources.frmOptions_tabAbsence;
            tabWeekend.Text = Resources.frmOptions_tabWeekend;
            tabLegende.Text = Resources.frmOptions_tabLegende;
            tabDiv.Text = Resources.frmOptions_tabDiv;
            tabDiv2.Text = Resources.frmOptions_tabDiv2;

            grpUser.Text = Resources.frmOptions_grpUser;
            chkAllUserAreAdmins.Text = Resources.frmOptions_chkAllUserAreAdmins;
            lblAllUserAreAdmins.Text = MainHelper.GetMLText("frmOptions_lblAllUserAreAdmins");

            grpAbsence.Text = Resources.frmOptions_grpAbsence;
            optActionFillName.Text = Resources.frmOptions_optActionFillName;
            optActionFillInitialOrName.Text = Resources.frmOptions_optActionFillInitialOrName;
            optActionFillInitial.Text = Resources.frmOptions_optActionFillInitial;
            optActionFillNothing.Text = Resources.frmOptions_optActionFillNothing;
            chkMarkWithHolidayCheck.Text = Resources.frmOptions_chkMarkWithHolidayCheck;
            lblInfoMarkWithHolidayCheck.Text = MainHelper.GetMLText("frmOptions_lblInfoMarkWithHolidayCheck");
            chkUpdateYearStatistic.Text = Resources.frmOptions_chkUpdateYearStatistic;
            optYearStatistic.Text = Resources.frmOptions_optYearStatistic;
            optTodayStatistic.Text = Resources.frmOptions_optTodayStatistic;

            grpWeekend.Text = Resources.frmOptions_grpWeekend;
            chkMonday.Text = Resources.frmOptions_chkMonday;
            chkFriday.Text = Resources.frmOptions_chkFriday;
            chkSaturday.Text = Resources.frmOptions_chkSaturday;
            chkSunday.Text = Resources.frmOptions_chkSunday;

            grpCreateLegend.Text = Resources.frmOptions_grpCreateLegend;
            lblCreateLegend.Text = Resources.frmOptions_lblCreateLegend;
            lblLegendCountColumns.Text = Resources.frmOptions_lblLegendCountColumns;
            lblLegendColumnWidth.Text = Resources.frmOptions_lblLegendColumnWidth;
            lblTipLegendColumnSize.Text = MainHelper.GetMLText("frmOptions_lblTipLegendColumnSize");
            lblLegendInfo.Text = MainHelper.GetMLText("frmOptions_lblLegendInfo");

            grpApplication.Text = Resources.frmOptions_grpApplication;
            chkEnableCopyPaste.Text = Resources.frmOptions_chkEnableCopyPaste;
            grpWorkbookOpen.Text = Resources.frmOptions_grpWorkbookOpen;
            chkShowAllDaysAfterOpen.Text = Resources.frmOptions_chkShowAllDaysAfterOpen;
            grpRecomendOpenWriteProtected.Text = Resources.frmOptions_grpRecomendOpenWriteProtected;
            chkRecomendOpenWriteProtected.Text = Resources.frmOptions_chkRecomendOpenWriteProtected;
            lblRecomendOpenWriteProtected.Text = MainHelper.GetMLText("frmOptions_lblRecomendOpenWriteProtected");

            grpView.Text = Resources.frmOptions_grpView;
            chkShowHolidayRow.Text = Resources.frmOptions_chkShowHolidayRow;
            chkShowKWRow.Text = Resources.frmOptions_chkShowKWRow;
            grpResourceplanning.Text = Resources.frmOptions_grpResourceplanning;
            chkShowResourceplanningInMainRibbon.Text = Resources.frmOptions_chkShowResourceplanningInMainRibbon;
            grpCalendar365.Text = Resources.frmOptions_grpCalendar365;
            chkYearOverviewWithKW.Text = Resources.frmOptions_chkYearOverviewWithKW;
            chkYearOverViewWithSaldo.Text = Resources.frmOptions_chkYearOverViewWithSaldo;

            cmdOk.Text = Resources.cmdOk;
            cmdCancel.Text = Resources.cmdCancel;
        }

        /// <summary>
        /// Only fills controls from the workbook, registry and MyGlobals, so closing the dialog
        /// without OK leaves all of them unchanged.
        /// </summary>
        private void Init()
        {
            AdminSettings settings = _mainHelper.MyAdminSettings;
            chkAllUserAreAdmins.Checked = settings.AllUsersAreAdmins;
            // Any ActionFill value other than the three named cases selects the "nothing" option.
            switch (settings.ActionFill)
            {
                case TActionFill.Name:
                    optActionFillName.Checked = true;
                    break;
                case TActionFill.InitialOrName:
                    optActionFillInitialOrName.Checked = true;
                    break;
                case TActionFill.Initial:
                    optActionFillInitial.Checked = true;
                    break;
                default:
                    optActionFillNothing.Checked = true;
                    break;
            }
            chkMarkWithHolidayCheck.Checked = settings.MarkWithHolidayCheck;
            chkUpdateYearStatistic.Checked = settings.AutoUpdateYearStatistic;
            // The two statistic options are set as opposites, so exactly one of them is checked
            // whatever the stored value.
            optTodayStatistic.Checked = settings.AutoUpdateStatisticUntilNow;
            optYearStatistic.Checked = !settings.AutoUpdateStatisticUntilNow;

            // Only the data setup range is read here, while cmdOk_Click writes the same flags into
            // the header setup range as well.
            Range setup = _mainHelper.EWSKalender.GetRangeByName(LPConst.range_setupDataFormatConditions);
            // The order of this array must match _weekdayCols, so chkMonday goes with column 1 and
            // chkSunday with column 7.
            CheckBox[] weekdays = { chkMonday, chkFriday, chkSaturday, chkSunday };
            for (int i = 0; i < weekdays.Length; i++)
            {
                // Row 1 holds the flags: a cell value of 1 checks the box, and any other value
                // leaves it unchecked.
                weekdays[i].Checked = _mainHelper.EWSKalender.GetCellValue<int>(setup, 1, _weekdayCols[i]) == 1;
            }

            // Entry 0 is "automatic" (0 columns: the layout is worked out from the template).
            cboLegendCountColumns.Items.Add(Resources.cboLegendCountColumnsAuto);
            // Items 1 to 8 sit at indexes 1 to 8, so SelectedIndex equals the column count, and
            // cmdOk_Click stores the index directly.
            for (int i = 1; i <= 8; i++)
            {
                cboLegendCountColumns.Items.Add(i.ToString());
            }
            // Out-of-range counts are clamped: a stored -2 shows "automatic", and a stored 12
            // shows 8.
            cboLegendCountColumns.SelectedIndex = Math.Max(0, Math.Min(8, settings.LegendCountColumns));
            // The width is clamped to the control's range because NumericUpDown throws
            // ArgumentOutOfRangeException when Value is set outside Minimum..Maximum.
            numLegendColumnWidth.Value = Math.Max(numLegendColumnWidth.Minimum, Math.Min(numLegendColumnWidth.Maximum, settings.LegendColumnWidth));

            // The drag-and-drop option is read from MyGlobals, not from AdminSettings, and
            // cmdOk_Click writes it back to the same place.
            chkEnableCopyPaste.Checked = MyGlobals.Instance.EnableCellDragDrop;
            chkShowAllDaysAfterOpen.Checked = settings.ShowAllDaysAfterWorkbookopen;
            chkRecomendOpenWriteProtected.Checked = settings.RecomendOpenWriteProtected;

            // A row counts as shown when its Hidden value converts to false, so each checkbox
            // shows the inverse of Hidden.
            chkShowHolidayRow.Checked = !DVConvert.ToBoolean(_mainHelper.EWSKalender.GetRange(LPConst.range_Feiertage).EntireRow.Hidden);
            chkShowKWRow.Checked = !DVConvert.ToBoolean(_mainHelper.EWSKalender.GetRange(LPConst.range_KW).EntireRow.Hidden);
            lblHeaderRows.Text = string.Format(Resources.frmOptions_lblHeaderRows, _mainHelper.GetHeaderRow());
            // Data rows are counted as the last data row minus the header row. For example, a
            // header row of 5 and a last data row of 45 give 40.
            lblDataRows.Text = string.Format(Resources.frmOptions_lblDataRows, _mainHelper.GetLastDataRow() - _mainHelper.GetHeaderRow());
            chkShowResourceplanningInMainRibbon.Checked = DVRegistry.ReadValue(LPConst.RegMainPath, LPConst.RegKey_ShowResourceplanningInRibbon, false);
            chkYearOverviewWithKW.Checked = settings.YearOverviewWithKW;
            chkYearOverViewWithSaldo.Checked = settings.YearOverviewWithSaldo;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The values below are put on settings and then written to the admin sheet by
            // SaveSettings.
            AdminSettings settings = _mainHelper.MyAdminSettings;
            // Switching off "all users are admins" can take the rights from the current user; the
            // check runs with the new value and asks before it is kept.
            if (settings.AllUsersAreAdmins && !chkAllUserAreAdmins.Checked)
            {
                // IsSuperUser is evaluated with the flag already false, so it answers whether the
                // current user is still an admin without it.
                settings.AllUsersAreAdmins = false;
                // Users who remain admins are not asked. Everyone else has to confirm with Yes, or
                // the change is undone.
                if (!_mainHelper.IsSuperUser(false) && MessageBox.Show(MainHelper.GetMLText("frmOptions_msgWarningLoseAdminRights"), Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    settings.AllUsersAreAdmins = true;
                    // The call runs again after the flag is set back to true, so its last run used
                    // the value that is kept.
                    _mainHelper.IsSuperUser(false);
                    // Returning skips every save below, including the other settings on this form.
                    return;
                }
            }
            settings.AllUsersAreAdmins = chkAllUserAreAdmins.Checked;
            // The option buttons are tested in the order Name, InitialOrName, Initial, and if none
            // is checked the value is Nothing.
            settings.ActionFill = optActionFillName.Checked ? TActionFill.Name : optActionFillInitialOrName.Checked ? TActionFill.InitialOrName : optActionFillInitial.Checked ? TActionFill.Initial : TActionFill.Nothing;
            settings.MarkWithHolidayCheck = chkMarkWithHolidayCheck.Checked;
            settings.AutoUpdateYearStatistic = chkUpdateYearStatistic.Checked;
            // optYearStatistic is not read, because it is the opposite of optTodayStatistic.
            settings.AutoUpdateStatisticUntilNow = optTodayStatistic.Checked;
            // Index 0, the automatic entry, is stored as 0 columns.
            settings.LegendCountColumns = cboLegendCountColumns.SelectedIndex;
            // The decimal Value is cast to int, which drops any fraction.
            settings.LegendColumnWidth = (int)numLegendColumnWidth.Value;
            settings.ShowAllDaysAfterWorkbookopen = chkShowAllDaysAfterOpen.Checked;
            settings.RecomendOpenWriteProtected = chkRecomendOpenWriteProtected.Checked;
            settings.YearOverviewWithKW = chkYearOverviewWithKW.Checked;
            settings.YearOverviewWithSaldo = chkYearOverViewWithSaldo.Checked;
            // Settings are saved before the sheet changes below, so a failure there leaves
            // AdminSettings already stored.
            settings.SaveSettings(_mainHelper.EWSAdmin);

            // The weekend conditional formats read both setup ranges.
            CheckBox[] weekdays = { chkMonday, chkFriday, chkSaturday, chkSunday };
            foreach (string rangeName in new[] { LPConst.range_setupDataFormatConditions, LPConst.range_setupHeaderFormatConditions })
            {
                Range setup = _mainHelper.EWSKalender.GetRangeByName(rangeName);
                for (int i = 0; i < weekdays.Length; i++)
                {
                    (setup.Cells[1, _weekdayCols[i]] as Range).Value2 = weekdays[i].Checked ? 1 : 0;
                }
            }
            // Runs only after both setup ranges hold the new flags.
            _mainHelper.ResetHeaderSetupValues();

            // Row visibility is kept on the sheet itself, which is where Init reads it back.
            _mainHelper.EWSKalender.GetRange(LPConst.range_Feiertage).EntireRow.Hidden = !chkShowHolidayRow.Checked;
            _mainHelper.EWSKalender.GetRange(LPConst.range_KW).EntireRow.Hidden = !chkShowKWRow.Checked;
            DVRegistry.WriteValue(LPConst.RegMainPath, LPConst.RegKey_ShowResourceplanningInRibbon, chkShowResourceplanningInMainRibbon.Checked);
            // The flag is kept in MyGlobals, which Init reads, and is also set on the Excel
            // application, where it takes effect.
            MyGlobals.Instance.EnableCellDragDrop = chkEnableCopyPaste.Checked;
            _mainHelper.WB.Application.CellDragAndDrop = chkEnableCopyPaste.Checked;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
