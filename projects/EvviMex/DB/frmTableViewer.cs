using System.Windows.Forms;

namespace EvviMex.DB
{
    /// <summary>
    /// Shows a DataTable in a grid (opened by DBTools.ShowTableViewer)
    /// </summary>
    public partial class frmTableViewer : Form
    {
        public frmTableViewer()
        {
            InitializeComponent();
        }
    }
}
