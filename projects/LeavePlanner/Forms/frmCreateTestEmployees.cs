/*
 * Reads six numeric fields and one check box and hands them unchanged to TestHelper.AddTestUsers,
 * which is built on the MainHelper given to the constructor.
 */
using System;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Developer tool: adds employees with random absences (TestHelper.AddTestUsers).
    /// </summary>
    public partial class frmCreateTestEmployees : Form
    {
        private MainHelper _mainHelper;

        public frmCreateTestEmployees(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            new TestHelper(_mainHelper).AddTestUsers((int)numCountUser.Value, (int)numMinAbsence.Value, (int)numMaxAbsence.Value,
                (int)numMinPause.Value, (int)numMaxPause.Value, chkStartOnFirstDay.Checked);
            // This is reached only after AddTestUsers returns, and setting DialogResult then
            // closes the modal dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
