using LeavePlanner.Properties;
using System;
using System.Linq;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Shows the calendar type, the sheet version, the calendar period and the number of absence
    /// types of the workbook.
    /// </summary>
    public partial class frmFileInfo : Form
    {
        private MainHelper _mainHelper;

        public frmFileInfo(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            InitLanguage();
            Init();
        }

        private void InitLanguage()
        {
            Text = Resources.frmFileInfo;
            lblType.Text = Resources.frmFileInfo_lblType;
            lblVersion.Text = Resources.frmFileInfo_lblVersion;
            lblCalendardate.Text = Resources.frmFileInfo_lblCalendardate;
            lblAbsence.Text = Resources.frmFileInfo_lblAbsence;
            cmdOk.Text = Resources.cmdOk;
        }

        private void Init()
        {
            // Type A has one cell per day, type B two (half days).
            lblTypeValue.Text = _mainHelper.MyTemplateType == TemplateType.OneCellPerDay ? Resources.frmFileInfo_TypeA : Resources.frmFileInfo_TypeB;
            lblVersionValue.Text = _mainHelper.SheetVersion.ToString();
            DateTime first = _mainHelper.GetFirstCalendarDate();
            lblCalendardateValue.Text = first.ToShortDateString() + " - " + _mainHelper.GetLastCalendarDate(first).ToShortDateString();
            lblAbsenceValue.Text = _mainHelper.MyActions.Count(a => !a.IsEmpty()) + " / " + _mainHelper.MyActions.Count;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
