/*
 * Asks for a date range inside the open calendar, stores it in the registry and recalculates the
 * absence statistic over the calendar columns of that range. Init limits both pickers to the
 * calendar's first and last date and preselects the stored range. OK checks that the start is not
 * after the end, writes both dates, turns each one into a column number and passes that column
 * span to MainHelper.UpdateAbwesenheiten.
 */
using EvviMex;
using LeavePlanner.Properties;
using System;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Updates the statistic for a chosen period of the calendar; the period is remembered in the
    /// registry.
    /// </summary>
    public partial class frmSpecialStatistic : Form
    {
        private MainHelper _mainHelper;

        public frmSpecialStatistic(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            InitLanguage();
            Init();
        }

        private void InitLanguage()
        {
            Text = Resources.frmSpecialStatistic;
            fraTimePeriode.Text = Resources.frmSpecialStatistic_fraTimePeriode;
            lblStartDate.Text = Resources.frmSpecialStatistic_lblStartDate;
            lblEndDate.Text = Resources.frmSpecialStatistic_lblEndDate;
            cmdOk.Text = Resources.cmdOk;
            cmdCancel.Text = Resources.cmdCancel;
        }

        private void Init()
        {
            DateTime first = _mainHelper.GetFirstCalendarDate();
            DateTime last = _mainHelper.GetLastCalendarDate(first);
            dtStartDate.MinDate = first;
            dtStartDate.MaxDate = last;
            dtEndDate.MinDate = first;
            dtEndDate.MaxDate = last;
            // Stored dates outside this calendar fall back to its bounds.
            DateTime from = DVRegistry.ReadValue(LPConst.RegMainPath, LPConst.RegKey_StatisticDayFrom, first);
            DateTime to = DVRegistry.ReadValue(LPConst.RegMainPath, LPConst.RegKey_StatisticDayTo, last);
            // The range check is needed because a Value outside MinDate..MaxDate would make the
            // picker throw.
            dtStartDate.Value = from >= first && from <= last ? from : first;
            dtEndDate.Value = to >= first && to <= last ? to : last;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            if (dtStartDate.Value.Date > dtEndDate.Value.Date)
            {
                errorProvider1.SetError(dtStartDate, "Das Startdatum muss vor dem Enddatum liegen!");
                return;
            }
            // Both dates are written before the statistic runs, so the chosen range is kept even
            // if the update below throws.
            DVRegistry.WriteValue(LPConst.RegMainPath, LPConst.RegKey_StatisticDayFrom, dtStartDate.Value.Date);
            DVRegistry.WriteValue(LPConst.RegMainPath, LPConst.RegKey_StatisticDayTo, dtEndDate.Value.Date);
            int colStart = _mainHelper.GetColNrByDate(dtStartDate.Value.Date);
            int colEnd = _mainHelper.GetColNrByDate(dtEndDate.Value.Date);
            // On two cells per day the afternoon of the last day belongs to the period.
            if (_mainHelper.MyTemplateType == TemplateType.TwoCellsPerDay)
            {
                // Example: start and end on the same day, in column c, give a span of c to c+1,
                // which covers both cells of that day.
                colEnd++;
            }
            _mainHelper.UpdateAbwesenheiten(colStart, colEnd, false);
            // Set only after the update returns; an invalid range returns earlier and keeps the
            // dialog open.
            DialogResult = DialogResult.OK;
        }
    }
}
