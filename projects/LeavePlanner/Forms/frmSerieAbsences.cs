/*
 * Lets the user pick an absence type, a weekday, an optional half day and a date range inside the
 * open calendar. It then hands them to MainHelper, which writes or removes that weekly series on
 * the row that was selected when the dialog opened. The create flag is fixed in the constructor
 * and switches the captions, the meaning of the skip checkbox and whether the cell-text fields are
 * shown. InitLanguage must run before Init, because the day-part combo gets its items there before
 * Init selects index 0. OK validates the input and checks the read-only and permission guards
 * before it calls SetWeeklyAbsence or DeleteWeeklyAbsence.
 */
using LeavePlanner.Properties;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Enters one absence type on one weekday in every week of a period for the selected employee
    /// (MainHelper.SetWeeklyAbsence). frmDeleteSerieAbsences uses the same dialog to delete.
    /// </summary>
    public partial class frmSerieAbsences : Form
    {
        /// <summary>
        /// The order is Monday first, matching the weekday combo. cmdOk maps the combo's
        /// SelectedIndex back through this array, so the array and the combo items must stay in
        /// step. DayOfWeek itself starts at Sunday, so its numeric value cannot serve as the index.
        /// </summary>
        private static readonly DayOfWeek[] _weekdays = { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };
        private MainHelper _mainHelper;
        private readonly bool _create;
        /// <summary>
        /// The employee's sheet row, read once from the selection in Init; later selection changes
        /// do not affect it.
        /// </summary>
        private int _rowNr;

        public frmSerieAbsences(MainHelper mainHelper) : this(mainHelper, true)
        {
        }

        /// <param name="create">true: enter the absences, false: delete them</param>
        protected frmSerieAbsences(MainHelper mainHelper, bool create)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            _create = create;
            InitLanguage();
            Init();
        }

        private void InitLanguage()
        {
            Text = _create ? Resources.frmSerieAbsences_Create : Resources.frmSerieAbsences_Delete;
            lblInfo.Text = _create ? Resources.frmSerieAbsences_lblInfoCreate : Resources.frmSerieAbsences_lblInfoDelete;
            lblAbsence.Text = Resources.frmSerieAbsences_lblAbsence;
            grpRules.Text = Resources.frmSerieAbsences_lblRules;
            lblRuleFix1.Text = Resources.frmSerieAbsences_lblRuleFix1;
            lblRuleFix2.Text = Resources.frmSerieAbsences_lblRuleFix2;
            lblStartDate.Text = Resources.frmSerieAbsences_lblStartDate;
            lblEndDate.Text = Resources.frmSerieAbsences_lblEndDate;
            lblAbsenceText.Text = Resources.frmSerieAbsences_lblAbsenceText;
            lblAbsenceTextInfo.Text = Resources.frmSerieAbsences_lblAbsenceTextInfo;
            chkSkip.Text = _create ? Resources.frmSerieAbsences_chkSkipIfNotEmpty : Resources.frmSerieAbsences_chkSkipIfDifferent;
            // Items are added as whole day, morning, afternoon, so SelectedIndex 0, 1 and 2 is the
            // dayPart value passed to MainHelper.
            cboDayPart.Items.AddRange(new object[] { Resources.frmSerieAbsences_FullDay, Resources.frmSerieAbsences_Morning, Resources.frmSerieAbsences_Afternoon });
            cmdOk.Text = Text;
            cmdCancel.Text = Resources.cmdCancel;
        }

        private void Init()
        {
            _rowNr = _mainHelper.EWA.GetSelectedRange().Row;
            lblSelectedEmployee.Text = string.Format(Resources.frmSerieAbsences_lblSelectedEmployee, _mainHelper.GetUserNameFromThisRow(_rowNr, true));
            // Empty actions are left out, so combo positions can differ from MyActions positions;
            // this is why cmdOk uses IndexOf instead of SelectedIndex.
            foreach (LPAction action in _mainHelper.MyActions)
            {
                if (!action.IsEmpty())
                {
                    cboAbsence.Items.Add(action);
                }
            }
            if (cboAbsence.Items.Count > 0)
            {
                cboAbsence.SelectedIndex = 0;
            }
            foreach (DayOfWeek day in _weekdays)
            {
                cboWeekday.Items.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(day));
            }
            cboWeekday.SelectedIndex = 0;
            // Half days exist only on calendars with two cells per day.
            cboDayPart.SelectedIndex = 0;
            cboDayPart.Visible = _mainHelper.MyTemplateType == TemplateType.TwoCellsPerDay;

            DateTime first = _mainHelper.GetFirstCalendarDate();
            DateTime last = _mainHelper.GetLastCalendarDate(first);
            dtStartDate.MinDate = first;
            dtStartDate.MaxDate = last;
            dtEndDate.MinDate = first;
            dtEndDate.MaxDate = last;
            // Today is preselected only when it lies inside the calendar, otherwise the first
            // calendar date; a Value outside MinDate..MaxDate would make the picker throw.
            dtStartDate.Value = DateTime.Today < first || DateTime.Today > last ? first : DateTime.Today;
            dtEndDate.Value = last;

            // Cell text only matters when entering absences, so these fields are hidden in delete
            // mode.
            lblAbsenceText.Visible = _create;
            txtAbsenceText.Visible = _create;
            lblAbsenceTextInfo.Visible = _create;
        }

        private void cboAbsence_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The initial is offered as cell text where the options write initials into the cells.
            LPAction action = cboAbsence.SelectedItem as LPAction;
            txtAbsenceText.Text = action != null && _mainHelper.MyAdminSettings.ActionFill == TActionFill.InitialAllFills ? action.Initial : string.Empty;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            LPAction action = cboAbsence.SelectedItem as LPAction;
            if (action == null)
            {
                errorProvider1.SetError(cboAbsence, Resources.frmSerieAbsences_lblAbsence);
                return;
            }
            if (dtStartDate.Value.Date > dtEndDate.Value.Date)
            {
                errorProvider1.SetError(dtStartDate, "Das Startdatum muss vor dem Enddatum liegen!");
                return;
            }
            // When either guard fails, the method returns without setting DialogResult, and the
            // dialog stays open.
            if (_mainHelper.CheckIsKalenderReadOnly() || !_mainHelper.CheckActionAllowed())
            {
                return;
            }
            // Example: if MyActions holds an empty action at position 0 and the combo shows the
            // action at position 1 as its first item, this yields 1, not 0.
            int actionNr = _mainHelper.MyActions.IndexOf(action);
            DayOfWeek weekday = _weekdays[cboWeekday.SelectedIndex];
            // 0 = whole day, 1 = morning, 2 = afternoon (SetWeeklyAbsence reads it on two cells per day only)
            int dayPart = cboDayPart.Visible ? cboDayPart.SelectedIndex : 0;
            if (_create)
            {
                _mainHelper.SetWeeklyAbsence(_rowNr, actionNr, weekday, dayPart, dtStartDate.Value.Date, dtEndDate.Value.Date, txtAbsenceText.Text, chkSkip.Checked);
            }
            else
            {
                _mainHelper.DeleteWeeklyAbsence(_rowNr, actionNr, weekday, dayPart, dtStartDate.Value.Date, dtEndDate.Value.Date, chkSkip.Checked);
            }
            // Reached only after the MainHelper call returns; every failed check above returns
            // earlier and leaves the dialog open.
            DialogResult = DialogResult.OK;
        }
    }
}
