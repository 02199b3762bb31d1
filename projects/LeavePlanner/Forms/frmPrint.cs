/*
 * Sets up a dialog that prepares the calendar worksheet for printing. The user chooses a time
 * range (whole year, months, calendar weeks, single days or no days), how many months or weeks go
 * on each page, the zoom, which weekdays to hide, and whether to recalculate the statistics. Init
 * builds the selection lists from the calendar bounds that MainHelper reports and restores earlier
 * choices from per-user registry values. ApplySettings checks the input, saves the choices back,
 * and then calls MainHelper to filter columns, hide weekdays, set page breaks and, if asked,
 * rebuild the statistics. The buttons close the dialog with OK, Yes or Cancel, so the caller can
 * tell a plain apply from an apply followed by a preview.
 */
using EvviMex;
using LeavePlanner.Properties;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    public partial class frmPrint : Form
    {
        /// <summary>
        /// Supplies the calendar bounds, the Excel objects and every operation this form triggers.
        /// It is set to null once the dialog closes through one of the buttons.
        /// </summary>
        private MainHelper _mainHelper;

        /// <summary>
        /// First and last date of the calendar, both set in Init. They bound the date pickers, seed
        /// the month and week lists, and clamp the filter range in ApplySettings.
        /// </summary>
        private DateTime startDate;
        private DateTime endDate;

        /// <summary>
        /// InitLanguage and Init must run after InitializeComponent and after the helper is stored,
        /// because Init already queries the helper and the worksheet.
        /// </summary>
        public frmPrint(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;

            InitLanguage();

            Init();
        }

        /// <summary>
        /// Replaces the designer's fixed texts with localized resource strings. The three "from"
        /// and three "to" labels share one text each.
        /// </summary>
        private void InitLanguage()
        {
            //Form
            Text = Resources.frmPrint;
            lblInfo.Text = Resources.frmPrint_lblInfo;

            //Groups
            grpTime.Text = Resources.frmPrint_grpTime;
            grpLayout.Text = Resources.frmPrint_grpLayout;

            optFullYear.Text = Resources.frmPrint_optFullYear;
            optMonth.Text = Resources.frmPrint_optMonth;
            optKW.Text = Resources.frmPrint_optKW;
            optDay.Text = Resources.frmPrint_optDay;
            optNothing.Text = Resources.frmPrint_optNothing;

            lblPagebreakAfter.Text = Resources.frmPrint_lblPagebreakAfter;
            lblVerticalBreak.Text = Resources.frmPrint_lblVerticalBreak;
            lblZoom.Text = Resources.frmPrint_lblZoom;
            chkResetHPagebreaks.Text = Resources.frmPrint_chkResetHPagebreaks;
            chkPrintLegend.Text = Resources.frmPrint_chkPrintLegend;
            cmdApplyAndPreview.Text = Resources.frmPrint_cmdApplyAndPreview;

            //Buttons
            cmdOk.Text = Resources.cmdOk;
            cmdCancel.Text = Resources.cmdCancel;

            //Platzsparen
            chkHideMo.Text = Resources.frmPrint_chkHideMo;
            chkHideFr.Text = Resources.frmPrint_chkHideFr;
            chkHideSa.Text = Resources.frmPrint_chkHideSa;
            chkHideSo.Text = Resources.frmPrint_chkHideSo;
            lblInfoPlatzsparen.Text = Resources.frmPrint_lblInfoPlatzsparen;

            //Statistic
            grpStatistic.Text = Resources.frmPrint_grpStatistic;
            chkCalculateStatistic.Text = Resources.frmPrint_chkCalculateStatistic;
            lblInfoStatistik.Text = Resources.frmPrint_lblInfoStatistik;

            //from to
            lblFrom1.Text = Resources.frmPrint_lblFrom;
            lblFrom2.Text = lblFrom1.Text;
            lblFrom3.Text = lblFrom1.Text;

            lblTo1.Text = Resources.frmPrint_lblTo;
            lblTo2.Text = lblTo1.Text;
            lblTo3.Text = lblTo1.Text;
        }

        /// <summary>
        /// Fills the range lists and restores earlier settings. The order matters: setting combo
        /// selections and the end date raises their change handlers, which check the month, week or
        /// day radio button. For that reason the saved radio choice is applied near the end, after
        /// all lists are filled.
        /// </summary>
        private void Init()
        {
            // These month defaults are assigned before the min and max bounds are set. They are
            // then overwritten by stored dates only when those lie inside startDate..endDate.
            dtDayStart.Value = DateTools.FirstDayOfMonth(DateTime.Today);
            dtDayEnd.Value = DateTools.LastDayOfMonth(DateTime.Today);

            startDate = _mainHelper.GetFirstCalendarDate();
            endDate = _mainHelper.GetLastCalendarDate(startDate);

            // Limits both pickers to the calendar's range, so that day filtering cannot reach past
            // the sheet's date columns.
            dtDayStart.MinDate = startDate;
            dtDayEnd.MinDate = startDate;

            dtDayStart.MaxDate = endDate;
            dtDayEnd.MaxDate = endDate;

            DateTime lastDateFrom = DVRegistry.ReadValue<DateTime>(@"HKCU\Software\EvviMex\LeavePlanner", "FilterDayFrom", startDate);
            DateTime lastDateTo = DVRegistry.ReadValue<DateTime>(@"HKCU\Software\EvviMex\LeavePlanner", "FilterDayTo", endDate);
            if (lastDateFrom >= startDate && lastDateFrom <= endDate)
            {
                dtDayStart.Value = lastDateFrom;
            }
            if (lastDateTo >= startDate && lastDateTo <= endDate)
            {
                dtDayEnd.Value = lastDateTo;
            }

            //Monate
            DateTime item = startDate;

            cboMonthStart.DisplayMember = "Displayname";
            cboMonthStart.ValueMember = "Value";
            cboMonthEnd.DisplayMember = "Displayname";
            cboMonthEnd.ValueMember = "Value";

            // Start entries hold the first day of each month and end entries the last day, so the
            // chosen pair always covers whole months.
            List<NameDateItem> ddMonthStart = new List<NameDateItem>(12);
            List<NameDateItem> ddMonthEnd = new List<NameDateItem>(12);

            for (int i = 1; i <= 12; i++)
            {
                item = DateTools.FirstDayOfMonth(item);
                ddMonthStart.Add(new NameDateItem(item.ToString("MMMM yyyy"), item));

                item = DateTools.LastDayOfMonth(item);
                ddMonthEnd.Add(new NameDateItem(item.ToString("MMMM yyyy"), item));

                // Steps from the last day of a month. For example, 31 Jan + 1 month gives 28/29
                // Feb, and the FirstDayOfMonth call in the next pass moves this back to 1 Feb.
                item = item.AddMonths(1);
            }
            // Wenn das erste Datum im gefilterten Dokument nicht das 1. des Monats ist, muss dieser Monat
            // explizit noch hinzugefügt werden, damit der Anwender diesen Start nicht verpasst.
            if (startDate.Day != 1)
            {
                // After the loop, item lies in the month following the twelfth. When the calendar
                // does not start on the 1st, that thirteenth month is added too. Example: a start
                // of 15 Apr lists Apr through Mar, plus the next Apr.
                item = DateTools.FirstDayOfMonth(item);
                ddMonthStart.Add(new NameDateItem(item.ToString("MMMM yyyy"), item));

                item = DateTools.LastDayOfMonth(item);
                ddMonthEnd.Add(new NameDateItem(item.ToString("MMMM yyyy"), item));
            }

            // Each combo gets its own array. Selecting an entry raises FilterMonthChanged, which
            // checks optMonth.
            cboMonthStart.Items.AddRange(ddMonthStart.ToArray());
            cboMonthEnd.Items.AddRange(ddMonthEnd.ToArray());

            // Auswahl steht entweder auf dem ersten Tag des letzten gefilterten Datums, oder auf dem ersten
            // Tag des ersten Jahrs, das geöffnet wurde.
            lastDateFrom = DVRegistry.ReadValue<DateTime>(@"HKCU\Software\EvviMex\LeavePlanner", "FilterMonthFrom", DateTools.FirstDayOfMonth(startDate));
            lastDateTo = DVRegistry.ReadValue<DateTime>(@"HKCU\Software\EvviMex\LeavePlanner", "FilterMonthTo", DateTools.LastDayOfMonth(endDate));

            // A stored date is restored only if it equals a list entry exactly. Otherwise the
            // start combo falls back to the first month and the end combo to the last month.
            int index = ddMonthStart.FindIndex(x => x.Value == lastDateFrom);
            if (index >= 0) //lastdate found
            {
                cboMonthStart.SelectedIndex = index;
            }
            else
            {
                cboMonthStart.SelectedIndex = 0;
            }

            index = ddMonthEnd.FindIndex(x => x.Value == lastDateTo);
            if (index >= 0) //lastdate found
            {
                cboMonthEnd.SelectedIndex = index;
            }
            else
            {
                cboMonthEnd.SelectedIndex = cboMonthEnd.Items.Count - 1;
            }

            //KW
            string calendarWeekShort = Resources.CalendarWeekShort;

            item = startDate;
            int i2;
            int weekNr;
            List<NameDateItem> ddKW = new List<NameDateItem>(53);
            // Serves as the return-type argument for WorksheetFunction.WeekNum below. It is
            // replaced only when the calendar's own week formula uses 2, 11 or 21.
            int weekBeginsNr = 21;

            // Reads the formula in the first cell of the named range "range_KW" and keeps only the
            // digits that follow its first comma. A formula with no comma, or one with a different
            // number, leaves the default of 21.
            string rangeValue = StringTools.NullStringToString(_mainHelper.EWSKalender.GetRangeByName("range_KW", true, false, false).Range["A1"].Formula);
            int posKomma = rangeValue.IndexOf(",");
            if (posKomma > 0)
            {
                rangeValue = StringTools.Mid(rangeValue, posKomma + 1, -1);
                rangeValue = StringTools.OnlyNumbers(rangeValue);
                int rangeIBegins = DVConvert.ToInt(rangeValue);
                switch (rangeIBegins)
                {
                    case 2:
                    case 11:
                    case 21:
                        weekBeginsNr = rangeIBegins;
                        break;
                }
            }

            //Es werden 52 Wochen reingeschrieben
            for (i2 = 1; i2 <= 52; i2++)
            {
                // Each entry's value is startDate plus a multiple of 7 days, so it keeps
                // startDate's weekday rather than a week start. ApplySettings later widens it to
                // full weeks.
                weekNr = Convert.ToInt32(_mainHelper.EWSKalender.WS.Application.WorksheetFunction.WeekNum(item, weekBeginsNr));

                NameDateItem add;
                // Only the first entry can fall into a week numbered from the previous year. A
                // start date in early January reported as week 52 or 53 is labelled with the year
                // before.
                if (weekNr >= 52 && i2 == 1)
                {
                    add = new NameDateItem(calendarWeekShort + weekNr.ToString() + " (" + (item.Year - 1).ToString() + ")", item);
                }
                else
                {
                    add = new NameDateItem(calendarWeekShort + weekNr.ToString() + " (" + item.Year.ToString() + ")", item);
                }

                ddKW.Add(add);
                item = item.AddDays(7);
            }

            //Die letze ist nochmals explizit angepasst, weil sonst eine Woche fehlt (wg. obiger schleife)
            weekNr = Convert.ToInt32(_mainHelper.EWSKalender.WS.Application.WorksheetFunction.WeekNum(endDate, weekBeginsNr));
            NameDateItem add2;
            // The extra entry uses endDate itself. If endDate already falls in week 1, that week
            // belongs to the next year and is labelled that way.
            if (weekNr == 1)
            {
                add2 = new NameDateItem(calendarWeekShort + weekNr.ToString() + " (" + (endDate.Year + 1).ToString() + ")", endDate);
            }
            else
            {
                add2 = new NameDateItem(calendarWeekShort + weekNr.ToString() + " (" + endDate.Year.ToString() + ")", endDate);
            }

            ddKW.Add(add2);

            cboKWStart.ValueMember = "Value";
            cboKWStart.DisplayMember = "Displayname";
            cboKWEnd.ValueMember = "Value";
            cboKWEnd.DisplayMember = "Displayname";

            // Both combos list the same 53 entries, so their indices are comparable.
            // CheckDateOrder relies on this.
            cboKWStart.Items.AddRange(ddKW.ToArray());
            cboKWEnd.Items.AddRange(ddKW.ToArray());

            // Auswahl steht entweder auf dem ersten Tag des letzten gefilterten Datums, oder auf dem ersten
            // Tag des ersten Jahrs, das geöffnet wurde.
            lastDateFrom = DVRegistry.ReadValue<DateTime>(@"HKCU\Software\EvviMex\LeavePlanner", "FilterKWFrom", startDate);
            // The stored week dates are the raw combo values saved by ApplySettings before week
            // normalisation, which is why the equality search below can find them again.
            lastDateTo = DVRegistry.ReadValue<DateTime>(@"HKCU\Software\EvviMex\LeavePlanner", "FilterKWTo", endDate);

            index = ddKW.FindIndex(x => x.Value == lastDateFrom);
            if (index >= 0) //lastdate found
            {
                cboKWStart.SelectedIndex = index;
            }
            else
            {
                cboKWStart.SelectedIndex = 0;
            }

            index = ddKW.FindIndex(x => x.Value == lastDateTo);
            if (index >= 0) //lastdate found
            {
                cboKWEnd.SelectedIndex = index;
            }
            else
            {
                cboKWEnd.SelectedIndex = cboKWEnd.Items.Count - 1;
            }

            //Wie getrennt wird
            string settingSuffix = string.Empty;

            // This value matches the pagebreakAfter number written by ApplySettings: 0 year, 1
            // month, 2 weeks, 3 days, 4 nothing. An unknown value falls back to the whole year.
            int pagebreakAfterIndex = DVRegistry.ReadValue<int>(@"HKCU\Software\EvviMex\LeavePlanner", "FilterOptionNr", 0);
            // Checking a radio button raises ChangeTime, which refills cboPageBreakAfter and
            // resets its selection to the first entry. The stored page break index is therefore
            // applied after this switch.
            switch (pagebreakAfterIndex)
            {
                case 0://Jahr
                    optFullYear.Checked = true;
                    settingSuffix = "PagebreakAfterIndexMonth";
                    break;

                case 1://Monat
                    optMonth.Checked = true;
                    settingSuffix = "PagebreakAfterIndexMonth";
                    break;

                case 2://KW
                    optKW.Checked = true;
                    settingSuffix = "PagebreakAfterIndexKW";
                    break;

                case 3://Day
                    optDay.Checked = true;
                    settingSuffix = "PagebreakAfterIndexKW";
                    break;

                // With no days shown there is no page break list, and settingSuffix stays empty.
                case 4://Nothing
                    optNothing.Checked = true;
                    break;

                default:
                    optFullYear.Checked = true;
                    settingSuffix = "PagebreakAfterIndexMonth";
                    break;
            }

            //Nach wievielten Monaten / Wochen umbrechen
            if (settingSuffix != string.Empty)
            {
                // Month and year modes share one stored index, and weeks and days share another,
                // because they use the same combo contents.
                index = DVRegistry.ReadValue<int>(@"HKCU\Software\EvviMex\LeavePlanner", settingSuffix, 0);
            }
            // With an empty suffix, index still holds the last week search result. The range check
            // keeps it from selecting anything in the cleared combo.
            if (index >= 0 && index < cboPageBreakAfter.Items.Count)
            {
                cboPageBreakAfter.SelectedIndex = index;
            }

            //Zoom
            int zoomValue = DVRegistry.ReadValue<int>(@"HKCU\Software\EvviMex\LeavePlanner", "SheetZoom", 80);
            // This is the same 10–400 range that the designer sets on numZoom, so an out-of-range
            // stored value leaves the default of 80.
            if (zoomValue >= 10 && zoomValue <= 400)
            {
                numZoom.Value = zoomValue;
            }

            //Legende auch ausdrucken
            chkPrintLegend.Checked = DVRegistry.ReadValue<bool>(@"HKCU\Software\EvviMex\LeavePlanner", "PrintLegend", false);

            //Statistik neu berechnen
            chkCalculateStatistic.Checked = DVRegistry.ReadValue<bool>(@"HKCU\Software\EvviMex\LeavePlanner", "RecalculateStatistic", false);

            //Platz sparen (bestimmte Wochentage ausblenden)
            chkHideMo.Checked = DVRegistry.ReadValue<bool>(@"HKCU\Software\EvviMex\LeavePlanner", "PrintHideMo", false);
            chkHideFr.Checked = DVRegistry.ReadValue<bool>(@"HKCU\Software\EvviMex\LeavePlanner", "PrintHideFr", false);
            chkHideSa.Checked = DVRegistry.ReadValue<bool>(@"HKCU\Software\EvviMex\LeavePlanner", "PrintHideSa", false);
            chkHideSo.Checked = DVRegistry.ReadValue<bool>(@"HKCU\Software\EvviMex\LeavePlanner", "PrintHideSo", false);
        }

        /// <summary>
        /// Handles CheckedChanged for all five radio buttons. It runs for the button being
        /// unchecked as well as the one being checked, and either way rebuilds the list for the
        /// mode that is now checked. Month choices are 1, 2, 3, 4 or 6. Week choices are 1 to 15.
        /// </summary>
        private void ChangeTime(object sender, EventArgs e)
        {
            if (optFullYear.Checked || optMonth.Checked)
            {
                cboPageBreakAfter.Items.Clear();

                cboPageBreakAfter.Items.Add("1 " + Resources.frmPrint_Month);
                cboPageBreakAfter.Items.Add("2 " + Resources.frmPrint_Months);
                cboPageBreakAfter.Items.Add("3 " + Resources.frmPrint_Months);
                cboPageBreakAfter.Items.Add("4 " + Resources.frmPrint_Months);
                cboPageBreakAfter.Items.Add("6 " + Resources.frmPrint_Months);

                cboPageBreakAfter.SelectedIndex = 0;
            }
            if (optKW.Checked || optDay.Checked)
            {
                cboPageBreakAfter.Items.Clear();

                cboPageBreakAfter.Items.Add("1 " + Resources.frmPrint_Week);
                for (int i = 2; i <= 15; i++)
                {
                    cboPageBreakAfter.Items.Add(i.ToString() + " " + Resources.frmPrint_Weeks);
                }
                cboPageBreakAfter.SelectedIndex = 0;
            }
            // With no days shown the list is empty, and ApplySettings then passes 0 as the page
            // break count.
            if (optNothing.Checked)
            {
                cboPageBreakAfter.Items.Clear();
            }
        }

        /// <summary>
        /// Returns false only when CheckDateOrder rejects the range, with nothing yet changed.
        /// Otherwise it saves the choices, applies the filter, weekday hiding, page breaks and
        /// statistics, and returns true.
        /// </summary>
        private bool ApplySettings()
        {
            // Default range is the whole calendar. This is kept for the full-year option.
            DateTime filterFrom = startDate;
            DateTime filterTo = endDate;
            int pagebreakAfter = 0;
            int pagebreakAfterNr = 0;
            int numberColumnStep = 0;

            //validate
            if (!CheckDateOrder())
            {
                return false;
            }

            // Read before any Excel call, while the combo still holds the user's selection.
            int cboPageBreakAfterIndex = cboPageBreakAfter.SelectedIndex;

            //Falls die Seitenlayout-Ansicht aktiv ist: zurück in die Normalansicht
            if (_mainHelper.EWA.WB.Application.ActiveWindow.View == XlWindowView.xlPageLayoutView)
            {
                // The dialog is hidden before the workbook view changes back from page layout to
                // normal.
                this.Hide();
                _mainHelper.EWA.WB.Application.ActiveWindow.View = XlWindowView.xlNormalView;
            }

            if (optFullYear.Checked == true)
            {
                pagebreakAfter = 0;
                numberColumnStep = 0;

                DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "PagebreakAfterIndexMonth", cboPageBreakAfterIndex);
            }
            if (optMonth.Checked == true)
            {
                // Die NameDateItems, welche als Value in die ComboBoxen gelegt wurden, sind die Startdaten der jeweiligen Monate
                filterFrom = ((NameDateItem)cboMonthStart.SelectedItem).Value;
                // The raw month date is saved before clamping, so Init can find it again among the
                // list entries.
                DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "FilterMonthFrom", filterFrom);

                if (filterFrom < startDate)//Wenn das Filterdatum vor dem Start-Datum liegt, einfach das Start-Datum nehmen
                {
                    filterFrom = startDate;
                }

                filterTo = ((NameDateItem)cboMonthEnd.SelectedItem).Value;
                DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "FilterMonthTo", filterTo);

                if (filterTo > endDate)//Wenn das Filterdatum über dem End-Datum liegt, einfach das End-Datum nehmen
                {
                    filterTo = endDate;
                }
                pagebreakAfter = 1;
                numberColumnStep = 0;

                DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "PagebreakAfterIndexMonth", cboPageBreakAfterIndex);
            }
            if (optKW.Checked == true)
            {
                // Die NameDateItems, welche als Value in die ComboBoxen gelegt wurden, sind die Startdaten der jeweiligen Kalendertage
                // Auf die Wochen-Ebene muss also noch heruntergerechnet werden
                filterFrom = ((NameDateItem)cboKWStart.SelectedItem).Value;
                // Saved before being moved to the week start. Init restores the selection by
                // comparing against these raw list values.
                DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "FilterKWFrom", filterFrom);
                // Widens the chosen entry to the whole week, then clamps to the calendar bounds.
                // Example: an entry dated Wednesday moves back to the first day of its week, and
                // if that day lies before startDate, startDate is used.
                filterFrom = DateTools.GetFirstDayInSameWeek(filterFrom); //Set to first day in week

                if (filterFrom < startDate)//Wenn das Filterdatum vor dem Start-Datum liegt, einfach das Start-Datum nehmen
                {
                    filterFrom = startDate;
                }

                // Die NameDateItems, welche als Value in die ComboBoxen gelegt wurden, sind die Startdaten der jeweiligen Kalendertage
                // Auf die Wochen-Ebene muss also noch heruntergerechnet werden
                filterTo = ((NameDateItem)cboKWEnd.SelectedItem).Value;
                DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "FilterKWTo", filterTo);
                filterTo = DateTools.GetLastDayInSameWeek(filterTo); //Set to last day in week
                if (filterTo > endDate)//Wenn das Filterdatum über dem End-Datum liegt, einfach das End-Datum nehmen
                {
                    filterTo = endDate;
                }
                pagebreakAfter = 2;
                numberColumnStep = 1;

                DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "PagebreakAfterIndexKW", cboPageBreakAfterIndex);
            }
            // The pickers' MinDate and MaxDate already keep these dates inside the calendar, so no
            // clamping is needed here.
            if (optDay.Checked == true)
            {
                filterFrom = dtDayStart.Value;
                filterTo = dtDayEnd.Value;
                pagebreakAfter = 3;

                DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "FilterDayFrom", filterFrom);
                DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "FilterDayTo", filterTo);

                numberColumnStep = 1;

                DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "PagebreakAfterIndexKW", cboPageBreakAfterIndex);
            }
            // Both ends lie before 1 Jan 1900, which the weekday hiding check below uses to skip
            // hiding when no days are shown.
            if (optNothing.Checked == true)
            {
                filterFrom = new DateTime(1899, 12, 31);
                filterTo = new DateTime(1899, 12, 31);
                pagebreakAfter = 4;
            }

            // pagebreakAfter is saved as the option number that Init's switch reads on the next
            // opening.
            DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "FilterOptionNr", pagebreakAfter);
            DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "SheetZoom", Convert.ToInt32(numZoom.Value));
            DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "PrintLegend", chkPrintLegend.Checked);

            DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "PrintHideMo", chkHideMo.Checked);
            DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "PrintHideFr", chkHideFr.Checked);
            DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "PrintHideSa", chkHideSa.Checked);
            DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "PrintHideSo", chkHideSo.Checked);

            //Filter aktivieren
            _mainHelper.SetFilterView(filterFrom, filterTo);

            // Weekday hiding runs only for a real date range. Each checked weekday is hidden
            // within filterFrom..filterTo.
            if (filterFrom >= new DateTime(1900, 1, 1))
            {
                if (chkHideMo.Checked)
                {
                    _mainHelper.HideSpezWeekday(DayOfWeek.Monday, 1, filterFrom, filterTo);
                }
                if (chkHideFr.Checked)
                {
                    _mainHelper.HideSpezWeekday(DayOfWeek.Friday, 1, filterFrom, filterTo);
                }
                if (chkHideSa.Checked)
                {
                    _mainHelper.HideSpezWeekday(DayOfWeek.Saturday, 1, filterFrom, filterTo);
                }
                if (chkHideSo.Checked)
                {
                    _mainHelper.HideSpezWeekday(DayOfWeek.Sunday, 1, filterFrom, filterTo);
                }
            }

            //Seitenumbrüche
            if (cboPageBreakAfter.Items.Count > 0)
            {
                // Takes the leading number of the chosen text, for example "6 …" gives 6, with 1
                // as the fallback.
                pagebreakAfterNr = DVConvert.ToInt(StringTools.GetNumbersFromLeft(cboPageBreakAfter.SelectedItem.ToString()), 1);
            }
            // Called even for the no-days option, with the 1899 dates and a page break count of 0.
            _mainHelper.SetPagebreaks(filterFrom, filterTo, numberColumnStep, pagebreakAfterNr, chkPrintLegend.Checked, chkResetHPagebreaks.Checked, Convert.ToInt32(numZoom.Value));

            //Statistik neu berechnen
            DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "RecalculateStatistic", chkCalculateStatistic.Checked);

            if (chkCalculateStatistic.Checked)
            {
                // With no days shown, the statistic sum range is set to 0 instead of being
                // recalculated, if the helper finds such a range.
                if (optNothing.Checked)
                {
                    Range sumDatenRange = _mainHelper.GetStatisticSumDataRange(false);
                    if (sumDatenRange != null)
                    {
                        sumDatenRange.Value = 0; //Statistik löschen
                    }
                }
                else
                {
                    // Converts the filter dates to sheet columns and clamps them to the date
                    // column block, so the update never runs past the first or last date column.
                    int colNrFirst = _mainHelper.GetColNrByDate(filterFrom);
                    int colNrLast = _mainHelper.GetColNrByDate(filterTo);
                    // In the Standard template, the update's last column is moved one column
                    // further to the right.
                    if (_mainHelper.MyTemplateType == TemplateType.Standard)
                    {
                        colNrLast++;
                    }

                    int firstDateCol = _mainHelper.GetFirstDateCol();
                    int lastDateCol = _mainHelper.GetLastDateCol();
                    if (colNrFirst < firstDateCol)
                    {
                        colNrFirst = firstDateCol;
                    }
                    if (colNrLast > lastDateCol)
                    {
                        colNrLast = lastDateCol;
                    }

                    //wichtig: recalculateStatistic mit true besetzten, sonst kommt Fehler, wenn Mitarbeiter besondere Statistik-Spalten haben
                    _mainHelper.UpdateAbwesenheiten(colNrFirst, colNrLast, true);
                }
            }

            return true;
        }

        /// <summary>
        /// On success, the dialog closes with OK. On failure the form stays open, with the error
        /// icon set by CheckDateOrder.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            if (ApplySettings())
            {
                _mainHelper = null;
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Same as Ok, but closes with Yes so the caller can open the print preview afterwards.
        /// </summary>
        private void cmdApplyAndPreview_Click(object sender, EventArgs e)
        {
            if (ApplySettings())
            {
                _mainHelper = null;
                this.DialogResult = DialogResult.Yes;
            }
        }

        /// <summary>
        /// Closes without applying anything, so no registry value or sheet setting is changed.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            _mainHelper = null;
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Picking a month makes month mode active and clears any earlier order error. Init's own
        /// selections trigger this too.
        /// </summary>
        private void FilterMonthChanged(object sender, EventArgs e)
        {
            optMonth.Checked = true;
            errorProvider1.Clear();
        }

        private void FilterKWChanged(object sender, EventArgs e)
        {
            optKW.Checked = true;
            errorProvider1.Clear();
        }

        private void FilterDayChanged(object sender, EventArgs e)
        {
            optDay.Checked = true;
            errorProvider1.Clear();
        }

        /// <summary>
        /// Accepts equal start and end. Only the check for the active mode runs, and the error icon
        /// is placed on that mode's start control.
        /// </summary>
        private bool CheckDateOrder()
        {
            if (optMonth.Checked)
            {
                // Both month lists are in chronological order with matching indices, so comparing
                // indices compares dates.
                if (cboMonthStart.SelectedIndex > cboMonthEnd.SelectedIndex)
                {
                    errorProvider1.SetError(cboMonthStart, "Das Startdatum muss vor dem Enddatum liegen!");
                    return false;
                }
            }
            if (optKW.Checked)
            {
                if (cboKWStart.SelectedIndex > cboKWEnd.SelectedIndex)
                {
                    errorProvider1.SetError(cboKWStart, "Das Startdatum muss vor dem Enddatum liegen!");
                    return false;
                }
            }
            if (optDay.Checked)
            {
                // Day mode compares the picker values directly, because the pickers have no list
                // order.
                if (dtDayStart.Value > dtDayEnd.Value)
                {
                    errorProvider1.SetError(dtDayStart, "Das Startdatum muss vor dem Enddatum liegen!");
                    return false;
                }
            }
            return true;
        }
    }
}
