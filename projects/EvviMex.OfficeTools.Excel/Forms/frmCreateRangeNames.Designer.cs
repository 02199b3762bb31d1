namespace EvviMex.OfficeTools.Excel.Forms
{
    partial class frmCreateRangeNames
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblRowOffset;
        private System.Windows.Forms.NumericUpDown numRowOffset;
        private System.Windows.Forms.Label lblColOffset;
        private System.Windows.Forms.NumericUpDown numColOffset;
        private System.Windows.Forms.Label lblCutLeft;
        private System.Windows.Forms.NumericUpDown numCutLeft;
        private System.Windows.Forms.Label lblCutRight;
        private System.Windows.Forms.NumericUpDown numCutRight;
        private System.Windows.Forms.Label lblPrefix;
        private System.Windows.Forms.TextBox txtPrefix;
        private System.Windows.Forms.Label lblPostfix;
        private System.Windows.Forms.TextBox txtPostfix;
        private System.Windows.Forms.CheckBox chkGlobal;
        private System.Windows.Forms.CheckBox chkOverwrite;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;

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
            this.lblRowOffset = new System.Windows.Forms.Label();
            this.numRowOffset = new System.Windows.Forms.NumericUpDown();
            this.lblColOffset = new System.Windows.Forms.Label();
            this.numColOffset = new System.Windows.Forms.NumericUpDown();
            this.lblCutLeft = new System.Windows.Forms.Label();
            this.numCutLeft = new System.Windows.Forms.NumericUpDown();
            this.lblCutRight = new System.Windows.Forms.Label();
            this.numCutRight = new System.Windows.Forms.NumericUpDown();
            this.lblPrefix = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.lblPostfix = new System.Windows.Forms.Label();
            this.txtPostfix = new System.Windows.Forms.TextBox();
            this.chkGlobal = new System.Windows.Forms.CheckBox();
            this.chkOverwrite = new System.Windows.Forms.CheckBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblRowOffset.AutoSize = true;
            this.lblRowOffset.Location = new System.Drawing.Point(12, 15);
            this.lblRowOffset.Name = "lblRowOffset";
            this.lblRowOffset.Text = "Zeilen-Versatz:";
            this.numRowOffset.Location = new System.Drawing.Point(140, 12);
            this.numRowOffset.Name = "numRowOffset";
            this.numRowOffset.Size = new System.Drawing.Size(60, 20);
            this.numRowOffset.TabIndex = 0;
            this.numRowOffset.Minimum = -100;
            this.lblColOffset.AutoSize = true;
            this.lblColOffset.Location = new System.Drawing.Point(12, 41);
            this.lblColOffset.Name = "lblColOffset";
            this.lblColOffset.Text = "Spalten-Versatz:";
            this.numColOffset.Location = new System.Drawing.Point(140, 38);
            this.numColOffset.Name = "numColOffset";
            this.numColOffset.Size = new System.Drawing.Size(60, 20);
            this.numColOffset.TabIndex = 1;
            this.numColOffset.Minimum = -100;
            this.lblCutLeft.AutoSize = true;
            this.lblCutLeft.Location = new System.Drawing.Point(12, 67);
            this.lblCutLeft.Name = "lblCutLeft";
            this.lblCutLeft.Text = "Zeichen links weg:";
            this.numCutLeft.Location = new System.Drawing.Point(140, 64);
            this.numCutLeft.Name = "numCutLeft";
            this.numCutLeft.Size = new System.Drawing.Size(60, 20);
            this.numCutLeft.TabIndex = 2;
            this.lblCutRight.AutoSize = true;
            this.lblCutRight.Location = new System.Drawing.Point(12, 93);
            this.lblCutRight.Name = "lblCutRight";
            this.lblCutRight.Text = "Zeichen rechts weg:";
            this.numCutRight.Location = new System.Drawing.Point(140, 90);
            this.numCutRight.Name = "numCutRight";
            this.numCutRight.Size = new System.Drawing.Size(60, 20);
            this.numCutRight.TabIndex = 3;
            this.lblPrefix.AutoSize = true;
            this.lblPrefix.Location = new System.Drawing.Point(12, 119);
            this.lblPrefix.Name = "lblPrefix";
            this.lblPrefix.Text = "Präfix:";
            this.txtPrefix.Location = new System.Drawing.Point(140, 116);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(160, 20);
            this.txtPrefix.TabIndex = 4;
            this.lblPostfix.AutoSize = true;
            this.lblPostfix.Location = new System.Drawing.Point(12, 145);
            this.lblPostfix.Name = "lblPostfix";
            this.lblPostfix.Text = "Postfix:";
            this.txtPostfix.Location = new System.Drawing.Point(140, 142);
            this.txtPostfix.Name = "txtPostfix";
            this.txtPostfix.Size = new System.Drawing.Size(160, 20);
            this.txtPostfix.TabIndex = 5;
            this.chkGlobal.AutoSize = true;
            this.chkGlobal.Location = new System.Drawing.Point(140, 168);
            this.chkGlobal.Name = "chkGlobal";
            this.chkGlobal.TabIndex = 6;
            this.chkGlobal.Text = "Globale Namen (Arbeitsmappe)";
            this.chkOverwrite.AutoSize = true;
            this.chkOverwrite.Location = new System.Drawing.Point(140, 191);
            this.chkOverwrite.Name = "chkOverwrite";
            this.chkOverwrite.TabIndex = 7;
            this.chkOverwrite.Text = "Vorhandene Namen überschreiben";
            this.cmdOk.Location = new System.Drawing.Point(216, 222);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 25);
            this.cmdOk.TabIndex = 8;
            this.cmdOk.Text = "OK";
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(297, 222);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 25);
            this.cmdCancel.TabIndex = 9;
            this.cmdCancel.Text = "Abbrechen";
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(384, 259);
            this.Controls.Add(this.lblRowOffset);
            this.Controls.Add(this.numRowOffset);
            this.Controls.Add(this.lblColOffset);
            this.Controls.Add(this.numColOffset);
            this.Controls.Add(this.lblCutLeft);
            this.Controls.Add(this.numCutLeft);
            this.Controls.Add(this.lblCutRight);
            this.Controls.Add(this.numCutRight);
            this.Controls.Add(this.lblPrefix);
            this.Controls.Add(this.txtPrefix);
            this.Controls.Add(this.lblPostfix);
            this.Controls.Add(this.txtPostfix);
            this.Controls.Add(this.chkGlobal);
            this.Controls.Add(this.chkOverwrite);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "frmCreateRangeNames";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
