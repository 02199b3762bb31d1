namespace LeavePlanner.Forms
{
    partial class frmFileInfo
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
            this.lblType = new System.Windows.Forms.Label();
            this.lblTypeValue = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblVersionValue = new System.Windows.Forms.Label();
            this.lblCalendardate = new System.Windows.Forms.Label();
            this.lblCalendardateValue = new System.Windows.Forms.Label();
            this.lblAbsence = new System.Windows.Forms.Label();
            this.lblAbsenceValue = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblType.Location = new System.Drawing.Point(12, 12);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(140, 20);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "Type:";
            this.lblTypeValue.Location = new System.Drawing.Point(158, 12);
            this.lblTypeValue.Name = "lblTypeValue";
            this.lblTypeValue.Size = new System.Drawing.Size(290, 20);
            this.lblTypeValue.TabIndex = 1;
            this.lblTypeValue.Text = "-";
            this.lblVersion.Location = new System.Drawing.Point(12, 38);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(140, 20);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Text = "Version:";
            this.lblVersionValue.Location = new System.Drawing.Point(158, 38);
            this.lblVersionValue.Name = "lblVersionValue";
            this.lblVersionValue.Size = new System.Drawing.Size(290, 20);
            this.lblVersionValue.TabIndex = 3;
            this.lblVersionValue.Text = "-";
            this.lblCalendardate.Location = new System.Drawing.Point(12, 64);
            this.lblCalendardate.Name = "lblCalendardate";
            this.lblCalendardate.Size = new System.Drawing.Size(140, 20);
            this.lblCalendardate.TabIndex = 4;
            this.lblCalendardate.Text = "Calendardate:";
            this.lblCalendardateValue.Location = new System.Drawing.Point(158, 64);
            this.lblCalendardateValue.Name = "lblCalendardateValue";
            this.lblCalendardateValue.Size = new System.Drawing.Size(290, 20);
            this.lblCalendardateValue.TabIndex = 5;
            this.lblCalendardateValue.Text = "-";
            this.lblAbsence.Location = new System.Drawing.Point(12, 90);
            this.lblAbsence.Name = "lblAbsence";
            this.lblAbsence.Size = new System.Drawing.Size(140, 20);
            this.lblAbsence.TabIndex = 6;
            this.lblAbsence.Text = "Absence:";
            this.lblAbsenceValue.Location = new System.Drawing.Point(158, 90);
            this.lblAbsenceValue.Name = "lblAbsenceValue";
            this.lblAbsenceValue.Size = new System.Drawing.Size(290, 20);
            this.lblAbsenceValue.TabIndex = 7;
            this.lblAbsenceValue.Text = "-";
            this.cmdOk.Location = new System.Drawing.Point(358, 122);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 8;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdOk;
            this.ClientSize = new System.Drawing.Size(460, 160);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.lblAbsenceValue);
            this.Controls.Add(this.lblAbsence);
            this.Controls.Add(this.lblCalendardateValue);
            this.Controls.Add(this.lblCalendardate);
            this.Controls.Add(this.lblVersionValue);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblTypeValue);
            this.Controls.Add(this.lblType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmFileInfo";
            this.Text = "Dateiinformation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblTypeValue;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblVersionValue;
        private System.Windows.Forms.Label lblCalendardate;
        private System.Windows.Forms.Label lblCalendardateValue;
        private System.Windows.Forms.Label lblAbsence;
        private System.Windows.Forms.Label lblAbsenceValue;
        private System.Windows.Forms.Button cmdOk;
    }
}
