using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LeavePlanner.IXTEREN.Forms
{
    /// <summary>
    /// Asks for the first calendar week of a week view; the caller reads FilterStartDate after OK.
    /// </summary>
    public partial class frmChooseShowWeekStartDate : Form
    {
        private MainHelper _mainHelper;

        /// <summary>
        /// First day of the chosen week (valid after OK).
        /// </summary>
        public DateTime FilterStartDate { get; private set; }

        /// <param name="nr">number of the view: 0 and 1 show one week, 2 to 4 that many weeks</param>
        public frmChooseShowWeekStartDate(MainHelper mainHelper, int nr)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            lblInfo.Text = "Anzahl angezeigter Wochen: " + Math.Max(1, nr);
            // ISO weeks (WEEKNUM type 21), as the calendar's week row.
            List<NameDateItem> weeks = _mainHelper.GetKWListForCalendar(21);
            cboWeeks.Items.AddRange(weeks.ToArray());
            int index = weeks.FindLastIndex(x => x.Value <= DateTime.Today);
            cboWeeks.SelectedIndex = Math.Max(0, index);
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            FilterStartDate = EvviMex.DateTools.GetFirstDayInSameWeek(((NameDateItem)cboWeeks.SelectedItem).Value);
            DialogResult = DialogResult.OK;
        }
    }
}
