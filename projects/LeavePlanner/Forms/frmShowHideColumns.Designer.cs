namespace LeavePlanner.Forms
{
    partial class frmShowHideColumns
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
            this.clbColumns = new System.Windows.Forms.CheckedListBox();
            this.lblAllOn = new System.Windows.Forms.LinkLabel();
            this.lblAllOff = new System.Windows.Forms.LinkLabel();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.clbColumns.Location = new System.Drawing.Point(12, 12);
            this.clbColumns.Name = "clbColumns";
            this.clbColumns.Size = new System.Drawing.Size(330, 260);
            this.clbColumns.TabIndex = 0;
            this.clbColumns.CheckOnClick = true;
            this.lblAllOn.Location = new System.Drawing.Point(12, 282);
            this.lblAllOn.Name = "lblAllOn";
            this.lblAllOn.Size = new System.Drawing.Size(80, 18);
            this.lblAllOn.TabIndex = 1;
            this.lblAllOn.Text = "Alle ein";
            this.lblAllOn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAllOn_LinkClicked);
            this.lblAllOff.Location = new System.Drawing.Point(98, 282);
            this.lblAllOff.Name = "lblAllOff";
            this.lblAllOff.Size = new System.Drawing.Size(80, 18);
            this.lblAllOff.TabIndex = 2;
            this.lblAllOff.Text = "Alle aus";
            this.lblAllOff.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAllOff_LinkClicked);
            this.cmdOk.Location = new System.Drawing.Point(156, 308);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 3;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.Location = new System.Drawing.Point(252, 308);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(90, 27);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(354, 347);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.lblAllOff);
            this.Controls.Add(this.lblAllOn);
            this.Controls.Add(this.clbColumns);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmShowHideColumns";
            this.Text = "Mitarbeiterspalten ein-/ausblenden";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckedListBox clbColumns;
        private System.Windows.Forms.LinkLabel lblAllOn;
        private System.Windows.Forms.LinkLabel lblAllOff;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
