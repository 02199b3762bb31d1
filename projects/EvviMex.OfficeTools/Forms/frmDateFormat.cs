using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvviMex.OfficeTools.Forms
{
    /// <summary>
    /// Dialog that lets the user pick or type a .NET date format, with a preview of today's date.
    /// After OK, DateFormat holds the chosen format.
    /// </summary>
    public class frmDateFormat : Form
    {
        private static readonly string[] csFormats = { "dd.MM.yyyy", "d. MMMM yyyy", "dddd, d. MMMM yyyy", "dd.MM.yy", "yyyy-MM-dd" };

        private ComboBox cboFormat;
        private Label lblFormat;
        private Label lblPreview;
        private Button cmdOk;
        private Button cmdCancel;

        /// <summary>
        /// An empty defaultFormat preselects the first of the offered formats.
        /// </summary>
        public frmDateFormat(string defaultFormat)
        {
            this.InitializeComponent();
            this.cboFormat.Items.AddRange(csFormats);
            this.cboFormat.Text = string.IsNullOrEmpty(defaultFormat) ? csFormats[0] : defaultFormat;
        }

        public string DateFormat
        {
            get { return this.cboFormat.Text; }
        }

        /// <summary>
        /// Shows today's date in the typed format; OK stays disabled while the format is empty or
        /// not usable.
        /// </summary>
        private void cboFormat_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.lblPreview.Text = DateTime.Now.ToString(this.cboFormat.Text);
                this.cmdOk.Enabled = this.cboFormat.Text.Trim().Length > 0;
            }
            catch (FormatException)
            {
                this.lblPreview.Text = string.Empty;
                this.cmdOk.Enabled = false;
            }
        }

        private void InitializeComponent()
        {
            this.lblFormat = new Label { Text = "Datumsformat:", Location = new Point(12, 15), AutoSize = true };
            this.cboFormat = new ComboBox { Name = "cboFormat", Location = new Point(110, 12), Size = new Size(220, 24) };
            this.lblPreview = new Label { Name = "lblPreview", Location = new Point(110, 45), Size = new Size(220, 20) };
            this.cmdOk = new Button { Name = "cmdOk", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(110, 78), Size = new Size(105, 28) };
            this.cmdCancel = new Button { Name = "cmdCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(225, 78), Size = new Size(105, 28) };
            this.cboFormat.TextChanged += new EventHandler(this.cboFormat_TextChanged);
            this.Controls.AddRange(new Control[] { this.lblFormat, this.cboFormat, this.lblPreview, this.cmdOk, this.cmdCancel });
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(345, 118);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Datumsformat wählen";
        }
    }
}
