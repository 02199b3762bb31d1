/*
 * Collects the start date of a new calendar period and derives its end date. The picker opens on
 * the day after the current calendar's last date. Each change copies the picked date into
 * startDate, gets endDate from DateTools.GetLastCalendarDate and shows both dates in lblPeriod,
 * and OK runs that step once more before closing.
 */
using EvviMex;
using LeavePlanner.Properties;
using System;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Asks for the start of the next calendar period; by default the day after the current
    /// calendar ends. The caller reads startDate and endDate after OK.
    /// </summary>
    public partial class frmPrepareForNewYear : Form
    {
        private MainHelper _mainHelper;
        public DateTime startDate;
        public DateTime endDate;

        public frmPrepareForNewYear(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            InitLanguage();
            Init();
        }

        private void InitLanguage()
        {
            Text = Resources.frmPrepareForNewYear;
            lblInfo.Text = MainHelper.GetMLText("frmPrepareForNewYear_lblInfo");
            lblStartDate.Text = Resources.frmPrepareForNewYear_lblStartDate;
            cmdOk.Text = Resources.frmPrepareForNewYear_cmdCreateNow;
            cmdCancel.Text = Resources.cmdCancel;
        }

        private void Init()
        {
            dtStartDate.Value = _mainHelper.GetLastCalendarDate().AddDays(1);
            // Calling the handler directly fills startDate, endDate and the label even if
            // assigning Value raised no ValueChanged event.
            dtStartDate_ValueChanged(this, EventArgs.Empty);
        }

        private void dtStartDate_ValueChanged(object sender, EventArgs e)
        {
            // .Date drops any time part the picker carries, so endDate is computed from midnight
            // of the picked day.
            startDate = dtStartDate.Value.Date;
            endDate = DateTools.GetLastCalendarDate(startDate);
            lblPeriod.Text = startDate.ToShortDateString() + " - " + endDate.ToShortDateString();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Recomputes both fields so the caller reads values that match the date now shown.
            dtStartDate_ValueChanged(this, EventArgs.Empty);
            DialogResult = DialogResult.OK;
        }
    }
}
