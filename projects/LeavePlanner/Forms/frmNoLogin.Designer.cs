namespace LeavePlanner.Forms
{
    partial class frmNoLogin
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.chkDontShowWarning = new System.Windows.Forms.CheckBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(436, 100);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Info";
            this.chkDontShowWarning.Location = new System.Drawing.Point(12, 120);
            this.chkDontShowWarning.Name = "chkDontShowWarning";
            this.chkDontShowWarning.Size = new System.Drawing.Size(436, 20);
            this.chkDontShowWarning.TabIndex = 1;
            this.chkDontShowWarning.Text = "Diese Meldung nicht mehr anzeigen";
            this.chkDontShowWarning.UseVisualStyleBackColor = true;
            this.cmdOk.Location = new System.Drawing.Point(358, 153);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 2;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.cmdOk;
            this.ClientSize = new System.Drawing.Size(460, 190);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.chkDontShowWarning);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TopMost = true;
            this.Name = "frmNoLogin";
            this.Text = "Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox chkDontShowWarning;
        private System.Windows.Forms.Button cmdOk;
    }
}
