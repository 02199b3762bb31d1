using System;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Developer tool: sets the first day of the calendar; all later dates follow from it.
    /// </summary>
    public partial class frmChangeCalendarDate : Form
    {
        private MainHelper _mainHelper;

        public frmChangeCalendarDate(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            dtStartDate.Value = _mainHelper.GetFirstCalendarDate();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            _mainHelper.SetFirstCalendarDate(dtStartDate.Value);
            DialogResult = DialogResult.OK;
        }
    }
}
