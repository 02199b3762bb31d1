namespace LeavePlanner.Forms
{
    partial class frmCreateTestEmployees
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lblCountUser = new System.Windows.Forms.Label();
            this.numCountUser = new System.Windows.Forms.NumericUpDown();
            this.lblMinAbsence = new System.Windows.Forms.Label();
            this.numMinAbsence = new System.Windows.Forms.NumericUpDown();
            this.lblMaxAbsence = new System.Windows.Forms.Label();
            this.numMaxAbsence = new System.Windows.Forms.NumericUpDown();
            this.lblMinPause = new System.Windows.Forms.Label();
            this.numMinPause = new System.Windows.Forms.NumericUpDown();
            this.lblMaxPause = new System.Windows.Forms.Label();
            this.numMaxPause = new System.Windows.Forms.NumericUpDown();
            this.chkStartOnFirstDay = new System.Windows.Forms.CheckBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numCountUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinAbsence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxAbsence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxPause)).BeginInit();
            this.SuspendLayout();
            this.lblCountUser.Location = new System.Drawing.Point(12, 15);
            this.lblCountUser.Name = "lblCountUser";
            this.lblCountUser.Size = new System.Drawing.Size(180, 20);
            this.lblCountUser.TabIndex = 0;
            this.lblCountUser.Text = "Anzahl Mitarbeiter:";
            this.numCountUser.Location = new System.Drawing.Point(198, 12);
            this.numCountUser.Name = "numCountUser";
            this.numCountUser.Size = new System.Drawing.Size(90, 20);
            this.numCountUser.TabIndex = 1;
            this.numCountUser.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.numCountUser.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCountUser.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.lblMinAbsence.Location = new System.Drawing.Point(12, 43);
            this.lblMinAbsence.Name = "lblMinAbsence";
            this.lblMinAbsence.Size = new System.Drawing.Size(180, 20);
            this.lblMinAbsence.TabIndex = 2;
            this.lblMinAbsence.Text = "Absenzdauer min. (Zellen):";
            this.numMinAbsence.Location = new System.Drawing.Point(198, 40);
            this.numMinAbsence.Name = "numMinAbsence";
            this.numMinAbsence.Size = new System.Drawing.Size(90, 20);
            this.numMinAbsence.TabIndex = 3;
            this.numMinAbsence.Maximum = new decimal(new int[] { 366, 0, 0, 0 });
            this.numMinAbsence.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMinAbsence.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.lblMaxAbsence.Location = new System.Drawing.Point(12, 71);
            this.lblMaxAbsence.Name = "lblMaxAbsence";
            this.lblMaxAbsence.Size = new System.Drawing.Size(180, 20);
            this.lblMaxAbsence.TabIndex = 4;
            this.lblMaxAbsence.Text = "Absenzdauer max. (Zellen):";
            this.numMaxAbsence.Location = new System.Drawing.Point(198, 68);
            this.numMaxAbsence.Name = "numMaxAbsence";
            this.numMaxAbsence.Size = new System.Drawing.Size(90, 20);
            this.numMaxAbsence.TabIndex = 5;
            this.numMaxAbsence.Maximum = new decimal(new int[] { 366, 0, 0, 0 });
            this.numMaxAbsence.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMaxAbsence.Value = new decimal(new int[] { 30, 0, 0, 0 });
            this.lblMinPause.Location = new System.Drawing.Point(12, 99);
            this.lblMinPause.Name = "lblMinPause";
            this.lblMinPause.Size = new System.Drawing.Size(180, 20);
            this.lblMinPause.TabIndex = 6;
            this.lblMinPause.Text = "Pause min. (Zellen):";
            this.numMinPause.Location = new System.Drawing.Point(198, 96);
            this.numMinPause.Name = "numMinPause";
            this.numMinPause.Size = new System.Drawing.Size(90, 20);
            this.numMinPause.TabIndex = 7;
            this.numMinPause.Maximum = new decimal(new int[] { 366, 0, 0, 0 });
            this.numMinPause.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numMinPause.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.lblMaxPause.Location = new System.Drawing.Point(12, 127);
            this.lblMaxPause.Name = "lblMaxPause";
            this.lblMaxPause.Size = new System.Drawing.Size(180, 20);
            this.lblMaxPause.TabIndex = 8;
            this.lblMaxPause.Text = "Pause max. (Zellen):";
            this.numMaxPause.Location = new System.Drawing.Point(198, 124);
            this.numMaxPause.Name = "numMaxPause";
            this.numMaxPause.Size = new System.Drawing.Size(90, 20);
            this.numMaxPause.TabIndex = 9;
            this.numMaxPause.Maximum = new decimal(new int[] { 366, 0, 0, 0 });
            this.numMaxPause.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numMaxPause.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.chkStartOnFirstDay.Location = new System.Drawing.Point(12, 154);
            this.chkStartOnFirstDay.Name = "chkStartOnFirstDay";
            this.chkStartOnFirstDay.Size = new System.Drawing.Size(276, 20);
            this.chkStartOnFirstDay.TabIndex = 10;
            this.chkStartOnFirstDay.Text = "Erste Absenz am ersten Kalendertag";
            this.chkStartOnFirstDay.UseVisualStyleBackColor = true;
            this.cmdOk.Location = new System.Drawing.Point(102, 186);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 11;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.Location = new System.Drawing.Point(198, 186);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(90, 27);
            this.cmdCancel.TabIndex = 12;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(300, 225);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.chkStartOnFirstDay);
            this.Controls.Add(this.numMaxPause);
            this.Controls.Add(this.lblMaxPause);
            this.Controls.Add(this.numMinPause);
            this.Controls.Add(this.lblMinPause);
            this.Controls.Add(this.numMaxAbsence);
            this.Controls.Add(this.lblMaxAbsence);
            this.Controls.Add(this.numMinAbsence);
            this.Controls.Add(this.lblMinAbsence);
            this.Controls.Add(this.numCountUser);
            this.Controls.Add(this.lblCountUser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmCreateTestEmployees";
            this.Text = "Test-Mitarbeiter erstellen";
            ((System.ComponentModel.ISupportInitialize)(this.numCountUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinAbsence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxAbsence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxPause)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblCountUser;
        private System.Windows.Forms.NumericUpDown numCountUser;
        private System.Windows.Forms.Label lblMinAbsence;
        private System.Windows.Forms.NumericUpDown numMinAbsence;
        private System.Windows.Forms.Label lblMaxAbsence;
        private System.Windows.Forms.NumericUpDown numMaxAbsence;
        private System.Windows.Forms.Label lblMinPause;
        private System.Windows.Forms.NumericUpDown numMinPause;
        private System.Windows.Forms.Label lblMaxPause;
        private System.Windows.Forms.NumericUpDown numMaxPause;
        private System.Windows.Forms.CheckBox chkStartOnFirstDay;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
