namespace EvviMex.OfficeTools.Excel.Forms
{
    partial class frmSearchExternalReferences
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView lstReferences;
        private System.Windows.Forms.ColumnHeader colFile;
        private System.Windows.Forms.ColumnHeader colSheet;
        private System.Windows.Forms.ColumnHeader colAddress;
        private System.Windows.Forms.ColumnHeader colFormula;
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
            this.lstReferences = new System.Windows.Forms.ListView();
            this.colFile = new System.Windows.Forms.ColumnHeader();
            this.colSheet = new System.Windows.Forms.ColumnHeader();
            this.colAddress = new System.Windows.Forms.ColumnHeader();
            this.colFormula = new System.Windows.Forms.ColumnHeader();
            this.cmdClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.colFile.Text = "Datei";
            this.colFile.Width = 150;
            this.colSheet.Text = "Blatt";
            this.colSheet.Width = 90;
            this.colAddress.Text = "Zelle";
            this.colAddress.Width = 60;
            this.colFormula.Text = "Formel";
            this.colFormula.Width = 250;
            this.lstReferences.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lstReferences.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colFile, this.colSheet, this.colAddress, this.colFormula });
            this.lstReferences.FullRowSelect = true;
            this.lstReferences.Location = new System.Drawing.Point(12, 12);
            this.lstReferences.Name = "lstReferences";
            this.lstReferences.Size = new System.Drawing.Size(560, 250);
            this.lstReferences.TabIndex = 0;
            this.lstReferences.View = System.Windows.Forms.View.Details;
            this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdClose.Location = new System.Drawing.Point(497, 272);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 25);
            this.cmdClose.TabIndex = 1;
            this.cmdClose.Text = "Schliessen";
            this.AcceptButton = this.cmdClose;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(584, 309);
            this.Controls.Add(this.lstReferences);
            this.Controls.Add(this.cmdClose);
            this.MinimizeBox = false;
            this.Name = "frmSearchExternalReferences";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
