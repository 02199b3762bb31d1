namespace LeavePlanner.Forms
{
    partial class frmCalendarInfo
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
            this.chkDontDisplayInfo = new System.Windows.Forms.CheckBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblTitle.Location = new System.Drawing.Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(436, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Willkommen im Absenzkalender";
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblInfo.Location = new System.Drawing.Point(12, 44);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(436, 110);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "Info";
            this.chkDontDisplayInfo.Location = new System.Drawing.Point(12, 164);
            this.chkDontDisplayInfo.Name = "chkDontDisplayInfo";
            this.chkDontDisplayInfo.Size = new System.Drawing.Size(436, 20);
            this.chkDontDisplayInfo.TabIndex = 2;
            this.chkDontDisplayInfo.Text = "Diese Information nicht mehr anzeigen";
            this.chkDontDisplayInfo.UseVisualStyleBackColor = true;
            this.cmdOk.Location = new System.Drawing.Point(358, 193);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 3;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.cmdOk;
            this.ClientSize = new System.Drawing.Size(460, 230);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.chkDontDisplayInfo);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmCalendarInfo";
            this.Text = "Information";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox chkDontDisplayInfo;
        private System.Windows.Forms.Button cmdOk;
    }
}
