using EvviMex;
using LeavePlanner.Properties;
using System;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Short introduction shown when a calendar is opened, until the user turns it off.
    /// </summary>
    public partial class frmCalendarInfo : Form
    {
        public frmCalendarInfo()
        {
            InitializeComponent();
            InitLanguage();
        }

        private void InitLanguage()
        {
            lblTitle.Text = Resources.frmCalendarInfo_lblTitle;
            lblInfo.Text = MainHelper.GetMLText("frmCalendarInfo_lblInfo");
            chkDontDisplayInfo.Text = Resources.frmCalendarInfo_chkDontDisplayInfo;
            cmdOk.Text = Resources.cmdOk;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The flag is only ever set here; MainStart reads it before showing this form.
            if (chkDontDisplayInfo.Checked)
            {
                DVRegistry.WriteValue(LPConst.RegMainPath, LPConst.Regkey_DontShowNewInfo, true);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
