namespace EvviMex.OfficeTools.Excel.Forms
{
    partial class frmSearchAndReplace
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Label lblReplace;
        private System.Windows.Forms.TextBox txtReplace;
        private System.Windows.Forms.CheckBox chkCaseSensitive;
        private System.Windows.Forms.CheckBox chkWildCards;
        private System.Windows.Forms.CheckBox chkOnlySelection;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Button cmdReplace;
        private System.Windows.Forms.Button cmdClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblSearch = new System.Windows.Forms.Label();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lblReplace = new System.Windows.Forms.Label();
            this.txtReplace = new System.Windows.Forms.TextBox();
            this.chkCaseSensitive = new System.Windows.Forms.CheckBox();
            this.chkWildCards = new System.Windows.Forms.CheckBox();
            this.chkOnlySelection = new System.Windows.Forms.CheckBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.cmdReplace = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(12, 15);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Text = "Suchen nach:";
            this.txtSearch.Location = new System.Drawing.Point(110, 12);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(262, 20);
            this.txtSearch.TabIndex = 0;
            this.lblReplace.AutoSize = true;
            this.lblReplace.Location = new System.Drawing.Point(12, 41);
            this.lblReplace.Name = "lblReplace";
            this.lblReplace.Text = "Ersetzen durch:";
            this.txtReplace.Location = new System.Drawing.Point(110, 38);
            this.txtReplace.Name = "txtReplace";
            this.txtReplace.Size = new System.Drawing.Size(262, 20);
            this.txtReplace.TabIndex = 1;
            this.chkCaseSensitive.AutoSize = true;
            this.chkCaseSensitive.Location = new System.Drawing.Point(110, 66);
            this.chkCaseSensitive.Name = "chkCaseSensitive";
            this.chkCaseSensitive.TabIndex = 2;
            this.chkCaseSensitive.Text = "Gross-/Kleinschreibung beachten";
            this.chkWildCards.AutoSize = true;
            this.chkWildCards.Location = new System.Drawing.Point(110, 89);
            this.chkWildCards.Name = "chkWildCards";
            this.chkWildCards.TabIndex = 3;
            this.chkWildCards.Text = "Platzhalter * und ? verwenden";
            this.chkOnlySelection.AutoSize = true;
            this.chkOnlySelection.Location = new System.Drawing.Point(110, 112);
            this.chkOnlySelection.Name = "chkOnlySelection";
            this.chkOnlySelection.TabIndex = 4;
            this.chkOnlySelection.Text = "Nur in der Markierung";
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(12, 146);
            this.lblResult.Name = "lblResult";
            this.cmdReplace.Location = new System.Drawing.Point(216, 140);
            this.cmdReplace.Name = "cmdReplace";
            this.cmdReplace.Size = new System.Drawing.Size(75, 25);
            this.cmdReplace.TabIndex = 5;
            this.cmdReplace.Text = "Ersetzen";
            this.cmdReplace.Click += new System.EventHandler(this.cmdReplace_Click);
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Location = new System.Drawing.Point(297, 140);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 25);
            this.cmdClose.TabIndex = 6;
            this.cmdClose.Text = "Schliessen";
            this.AcceptButton = this.cmdReplace;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(384, 177);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.lblReplace);
            this.Controls.Add(this.txtReplace);
            this.Controls.Add(this.chkCaseSensitive);
            this.Controls.Add(this.chkWildCards);
            this.Controls.Add(this.chkOnlySelection);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.cmdReplace);
            this.Controls.Add(this.cmdClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "frmSearchAndReplace";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSearchAndReplace_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
