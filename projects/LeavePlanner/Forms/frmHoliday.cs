using LeavePlanner.Properties;
using System;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Holiday assistant: lists the holidays of the calendar period (SpecialHolidays) and marks the
    /// checked ones with "F" in the holiday row. The check marks come from the holidays given
    /// (those of the previous period) or else from the user's settings, which remember the choice.
    /// </summary>
    public partial class frmHoliday : Form
    {
        private MainHelper _mainHelper;
        private SpecialHolidays _oldHolidays;
        private SpecialHolidays _holidays;

        /// <param name="oldHolidays">holidays marked in the previous period, or null</param>
        public frmHoliday(MainHelper mainHelper, SpecialHolidays oldHolidays)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            _oldHolidays = oldHolidays;
            InitLanguage();
            Init();
        }

        private void InitLanguage()
        {
            Text = Resources.frmHoliday;
            lblInfo.Text = MainHelper.GetMLText("frmHoliday_lblInfo");
            grpHoliday.Text = Resources.frmHoliday_grpHoliday;
            lblCaption2.Text = Resources.frmHoliday_caption2;
            chkDeleteAll.Text = Resources.frmHoliday_chkDeleteAll;
            cmdOk.Text = Resources.frmHoliday_cmdEintragen;
            cmdCancel.Text = Resources.cmdCancel;
        }

        private void Init()
        {
            lblTitle.Text = string.Format(Resources.frmHoliday_lblTitle, _mainHelper.GetCalendarPeriode());
            _holidays = new SpecialHolidays(_mainHelper.GetFirstCalendarDate());
            foreach (SpecialHolidayItem item in _holidays.Items)
            {
                CheckBox chk = new CheckBox();
                chk.Name = item.Name;
                chk.Text = item.LocalName + "  (" + item.Date.ToShortDateString() + ")";
                chk.AutoSize = true;
                chk.Tag = item;
                chk.Checked = _oldHolidays != null ? _oldHolidays.GetStatus(item.Name) : (bool)Settings.Default[item.Name];
                flpHolidays.Controls.Add(chk);
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            int holidayRow = _mainHelper.GetHolidayRow();
            if (chkDeleteAll.Checked)
            {
                _mainHelper.GetHolidayRange().Value2 = string.Empty;
            }
            foreach (CheckBox chk in flpHolidays.Controls)
            {
                SpecialHolidayItem item = (SpecialHolidayItem)chk.Tag;
                Settings.Default[item.Name] = chk.Checked;
                int col = _mainHelper.GetColNrByDate(item.Date);
                if (col < 1 || col >= 999999)
                {
                    continue;
                }
                // A day has two cells on two-cell calendars; both get the mark.
                int lastCol = _mainHelper.MyTemplateType == TemplateType.TwoCellsPerDay ? col + 1 : col;
                Microsoft.Office.Interop.Excel.Range cells = _mainHelper.EWSKalender.GetRange(holidayRow, col, holidayRow, lastCol);
                if (chk.Checked)
                {
                    cells.Value2 = LPConst.HolidayMarkCharacter;
                }
                else if (_mainHelper.EWSKalender.GetCellValue<string>(holidayRow, col, string.Empty).ToUpper() == LPConst.HolidayMarkCharacter)
                {
                    cells.Value2 = string.Empty;
                }
            }
            Settings.Default.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
