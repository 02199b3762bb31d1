/*
 * Checks that a name was typed, then asks MainHelper.AddUser to add an employee at the row below
 * the header. Only if that succeeds does it write the first name, last name, Windows login and
 * admin mark into that row, each in the column of its field's named range.
 */
using LeavePlanner.Properties;
using System;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// First start of a new calendar: enters the current user as the first employee, with the
    /// Windows login and admin rights.
    /// </summary>
    public partial class frmFirstStart : Form
    {
        private MainHelper _mainHelper;

        public frmFirstStart(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            InitLanguage();
        }

        private void InitLanguage()
        {
            Text = Resources.frmFirstStart;
            lblTitle.Text = Resources.frmFirstStart_lblTitle;
            lblInfo.Text = MainHelper.GetMLText("frmFirstStart_lblInfo");
            lblFirstname.Text = Resources.frmFirstStart_lblFirstname;
            lblLastname.Text = Resources.frmFirstStart_lblLastname;
            cmdOk.Text = Resources.cmdOk;
            cmdCancel.Text = Resources.cmdCancel;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The entry is refused only when both names are blank, so one of them is enough.
            // Because the text is trimmed, spaces alone count as empty, and focus then moves to
            // the last name box.
            if (txtFirstname.Text.Trim() == string.Empty && txtLastname.Text.Trim() == string.Empty)
            {
                txtLastname.Focus();
                return;
            }
            // The new row goes directly under the header, above any employee already there.
            int row = _mainHelper.GetHeaderRow() + 1;
            // If AddUser returns false, the method stops here and leaves the dialog open with
            // nothing written.
            if (!_mainHelper.AddUser(_mainHelper.EWSKalender.GetRange(row, _mainHelper.GetFirstEmpCol())))
            {
                return;
            }
            SetValue(row, LPConst.field_Firstname, txtFirstname.Text.Trim());
            SetValue(row, LPConst.field_Lastname, txtLastname.Text.Trim());
            SetValue(row, LPConst.field_Login, Environment.UserName);
            SetValue(row, LPConst.field_Admin, "x");
            DialogResult = DialogResult.OK;
        }

        private void SetValue(int row, string fieldName, string value)
        {
            // Only the column of the named range is used, and its row is replaced by the given
            // row.
            _mainHelper.EWSKalender.GetRange(row, _mainHelper.EWSKalender.GetRangeByName(fieldName).Column).Value2 = value;
        }
    }
}
