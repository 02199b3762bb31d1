namespace LeavePlanner.Forms
{
    partial class frmHoliday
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.grpHoliday = new System.Windows.Forms.GroupBox();
            this.lblCaption2 = new System.Windows.Forms.Label();
            this.flpHolidays = new System.Windows.Forms.FlowLayoutPanel();
            this.chkDeleteAll = new System.Windows.Forms.CheckBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpHoliday.SuspendLayout();
            this.flpHolidays.SuspendLayout();
            this.SuspendLayout();
            this.lblTitle.Location = new System.Drawing.Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(436, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Feiertage";
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblInfo.Location = new System.Drawing.Point(12, 40);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(436, 44);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "Info";
            this.grpHoliday.Controls.Add(this.flpHolidays);
            this.grpHoliday.Controls.Add(this.lblCaption2);
            this.grpHoliday.Location = new System.Drawing.Point(12, 88);
            this.grpHoliday.Name = "grpHoliday";
            this.grpHoliday.Size = new System.Drawing.Size(436, 356);
            this.grpHoliday.TabIndex = 2;
            this.grpHoliday.Text = "Feiertage";
            this.lblCaption2.Location = new System.Drawing.Point(10, 18);
            this.lblCaption2.Name = "lblCaption2";
            this.lblCaption2.Size = new System.Drawing.Size(416, 18);
            this.lblCaption2.TabIndex = 0;
            this.lblCaption2.Text = "Feiertag (Datum)";
            this.flpHolidays.Location = new System.Drawing.Point(10, 38);
            this.flpHolidays.Name = "flpHolidays";
            this.flpHolidays.Size = new System.Drawing.Size(416, 310);
            this.flpHolidays.TabIndex = 1;
            this.flpHolidays.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpHolidays.AutoScroll = true;
            this.chkDeleteAll.Location = new System.Drawing.Point(12, 452);
            this.chkDeleteAll.Name = "chkDeleteAll";
            this.chkDeleteAll.Size = new System.Drawing.Size(436, 20);
            this.chkDeleteAll.TabIndex = 3;
            this.chkDeleteAll.Text = "Alle bisherigen Feiertage löschen";
            this.chkDeleteAll.UseVisualStyleBackColor = true;
            this.cmdOk.Location = new System.Drawing.Point(262, 481);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 4;
            this.cmdOk.Text = "Eintragen";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.Location = new System.Drawing.Point(358, 481);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(90, 27);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(460, 520);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.chkDeleteAll);
            this.Controls.Add(this.grpHoliday);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmHoliday";
            this.Text = "Feiertage eintragen";
            this.grpHoliday.ResumeLayout(false);
            this.grpHoliday.PerformLayout();
            this.flpHolidays.ResumeLayout(false);
            this.flpHolidays.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.GroupBox grpHoliday;
        private System.Windows.Forms.Label lblCaption2;
        private System.Windows.Forms.FlowLayoutPanel flpHolidays;
        private System.Windows.Forms.CheckBox chkDeleteAll;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
