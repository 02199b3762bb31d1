using System;
using System.Windows.Forms;
using EvviMex.OfficeTools.Excel.Properties;

namespace EvviMex.OfficeTools.Excel.Forms
{
    /// <summary>
    /// Defines a constant (a name with a value): a global one of the workbook or a local one of
    /// the worksheet, depending on the adapter given
    /// </summary>
    public partial class frmWorkbookConstant : Form
    {
        private ExcelWorkbookAdapter _ewa;
        private ExcelWorksheetAdapter _ews;

        /// <summary>
        /// Global constant of the workbook
        /// </summary>
        public frmWorkbookConstant(ExcelWorkbookAdapter ewa, string name, string value)
        {
            InitializeComponent();
            _ewa = ewa;
            Text = "Konstante der Arbeitsmappe";
            txtName.Text = name;
            txtValue.Text = value;
        }

        /// <summary>
        /// Local constant of the worksheet
        /// </summary>
        public frmWorkbookConstant(ExcelWorksheetAdapter ews, string name, string value)
        {
            InitializeComponent();
            _ews = ews;
            Text = "Konstante des Blattes " + ews.WS.Name;
            txtName.Text = name;
            txtValue.Text = value;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (name == string.Empty)
            {
                txtName.Focus();
                return;
            }
            try
            {
                if (_ewa != null)
                    _ewa.SetWorkbookVariable(name, txtValue.Text, true);
                else
                    _ews.SetSheetVariable(name, txtValue.Text, true);
            }
            catch
            {
                MessageBox.Show(Resources.msgErrorUpdateConst, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
