using EvviMex;
using System;
using System.Windows.Forms;

namespace LeavePlanner.IXTEREN.Forms
{
    /// <summary>
    /// Asks for the period of the SAP export; the caller reads txtStartDate and txtEndDate. The
    /// default is the period the export without dialog would take.
    /// </summary>
    public partial class frmIXTERENExportDialog : Form
    {
        private MainHelper _mainHelper;

        public frmIXTERENExportDialog(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            DateTime? fromDate, toDate;
            DateTime first = _mainHelper.GetFirstCalendarDate();
            DateTime last = _mainHelper.GetLastCalendarDate(first);
            if (!DateTools.FindExportDate(first, last, DateTime.Today, _mainHelper.MyIXTERENHelper.SAPCountExportDays, true, out fromDate, out toDate))
            {
                fromDate = first;
                toDate = last;
            }
            txtStartDate.Text = fromDate.Value.ToShortDateString();
            txtEndDate.Text = toDate.Value.ToShortDateString();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The dates must lie in the calendar and in order; the caller converts the texts.
            DateTime first = _mainHelper.GetFirstCalendarDate();
            DateTime last = _mainHelper.GetLastCalendarDate(first);
            DateTime fromDate, toDate;
            errorProvider1.Clear();
            if (!DateTime.TryParse(txtStartDate.Text, out fromDate) || fromDate < first || fromDate > last)
            {
                errorProvider1.SetError(txtStartDate, first.ToShortDateString() + " - " + last.ToShortDateString());
                return;
            }
            if (!DateTime.TryParse(txtEndDate.Text, out toDate) || toDate < fromDate || toDate > last)
            {
                errorProvider1.SetError(txtEndDate, fromDate.ToShortDateString() + " - " + last.ToShortDateString());
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
