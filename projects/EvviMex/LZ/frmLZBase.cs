using System;
using System.Windows.Forms;

namespace EvviMex.LZ
{
    /// <summary>
    /// Layout and OK handling shared by the licence dialogs frmLZ, frmLZ2 and frmLZ3.
    /// Shows the licence state and takes a key; OK closes the dialog with DialogResult.OK only
    /// when the licence class accepts the entered key as full licence or running trial.
    /// </summary>
    public partial class frmLZBase : Form
    {
        public frmLZBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks the entered key with the licence class and returns the resulting status.
        /// A rejected key must leave the licence class's Info as it was.
        /// </summary>
        protected virtual LZStatus CheckKey()
        {
            return LZStatus.Error;
        }

        /// <summary>
        /// True if the status allows to work with the product (full licence or running trial)
        /// </summary>
        protected static bool IsAccepted(LZStatus status)
        {
            return status == LZStatus.Full || status == LZStatus.TrialOK;
        }

        /// <summary>
        /// Shows the product name in the caption and the licence status as text
        /// </summary>
        protected void ShowState(string productName, LZStatus status)
        {
            Text = productName;
            lblStatus.Text = new DVLZ3Skeleton().GetLZStatusAsUserText(status);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            var status = CheckKey();
            if (IsAccepted(status))
                DialogResult = DialogResult.OK;
            else
                ShowState(Text, status);
        }
    }
}
