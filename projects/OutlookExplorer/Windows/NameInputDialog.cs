/*
 * Base form for single-name prompts: the constructor builds the controls and fills in the title,
 * the label and the starting text, and OK hands the trimmed text to the subclass's Accept. Only an
 * accepted name sets DialogResult.OK and so closes the modal dialog. Cancel or Escape close it
 * without calling Accept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OutlookExplorer.Properties;

namespace OutlookExplorer.Windows
{
    /// <summary>
    /// Base of the small dialogs that ask for a name: a label, a text box, OK and Cancel. OK
    /// closes the dialog only when Accept takes the name.
    /// </summary>
    public abstract class NameInputDialog : Form
    {
        protected Label NameLabel;
        protected TextBox NameTextBox;
        protected Button OkButton;
        protected Button AbortButton;

        protected NameInputDialog(string title, string label, string name)
        {
            // Must run first, because the control fields are null until this call creates them.
            InitializeComponent();
            Text = title;
            NameLabel.Text = label;
            NameTextBox.Text = name;
        }

        /// <summary>
        /// Checks and takes the trimmed name; false keeps the dialog open.
        /// </summary>
        protected abstract bool Accept(string name);

        /// <summary>
        /// Shows a refused name's reason.
        /// </summary>
        protected bool Refuse(string message)
        {
            // Returns false so that an Accept override can refuse in one statement with return
            // Refuse(...).
            MessageBox.Show(this, message, Resources.txtWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (Accept(NameTextBox.Text.Trim()))
            {
                DialogResult = DialogResult.OK;
            }
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.NameLabel = new Label();
            this.NameTextBox = new TextBox();
            this.OkButton = new Button();
            this.AbortButton = new Button();
            this.SuspendLayout();
            this.NameLabel.AutoSize = true;
            this.NameLabel.Location = new Point(12, 15);
            this.NameLabel.Name = "NameLabel";
            this.NameTextBox.Location = new Point(12, 35);
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.Size = new Size(360, 20);
            this.OkButton.Location = new Point(216, 100);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new Size(75, 25);
            this.OkButton.Text = Resources.cmdOk;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            this.AbortButton.DialogResult = DialogResult.Cancel;
            this.AbortButton.Location = new Point(297, 100);
            this.AbortButton.Name = "AbortButton";
            this.AbortButton.Size = new Size(75, 25);
            this.AbortButton.Text = Resources.cmdCancel;
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.AbortButton;
            this.ClientSize = new Size(384, 137);
            this.Controls.AddRange(new Control[] { this.NameLabel, this.NameTextBox, this.OkButton, this.AbortButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
