using EvviMex;
using LeavePlanner.Properties;
using System;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Tells the user that the Windows login is in no employee row. Admins get a reminder to enter
    /// it, other users the note that they can only view; each can turn the note off.
    /// </summary>
    public partial class frmNoLogin : Form
    {
        private readonly bool _superUser;

        public frmNoLogin(bool superUser)
        {
            InitializeComponent();
            _superUser = superUser;
            InitLanguage();
        }

        private void InitLanguage()
        {
            Text = Resources.Info;
            lblInfo.Text = MainHelper.GetMLText(_superUser ? "frmNoLogin_InfoSuperUser" : "frmNoLogin_Info");
            chkDontShowWarning.Text = _superUser ? Resources.frmNoLogin_chkDontShowWarningSuperUser : Resources.frmNoLogin_chkDontShowWarning;
            cmdOk.Text = Resources.cmdOk;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // ChooseUserRow reads the same key (reminder for admins, warning for the others).
            if (chkDontShowWarning.Checked)
            {
                DVRegistry.WriteValue(LPConst.RegMainPath, _superUser ? LPConst.RegKey_NoLoginReminder : LPConst.RegKey_NoLoginWarning, true);
            }
            Close();
        }
    }
}
