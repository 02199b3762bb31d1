namespace LeavePlanner.Forms
{
    partial class frmShowHideStatColumns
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
            this.lblInfoColumns = new System.Windows.Forms.Label();
            this.clbColumns = new System.Windows.Forms.CheckedListBox();
            this.lblTotalColumns = new System.Windows.Forms.Label();
            this.clbTotalColumns = new System.Windows.Forms.CheckedListBox();
            this.lblAllOn = new System.Windows.Forms.LinkLabel();
            this.lblAllOff = new System.Windows.Forms.LinkLabel();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblInfoColumns.Location = new System.Drawing.Point(12, 12);
            this.lblInfoColumns.Name = "lblInfoColumns";
            this.lblInfoColumns.Size = new System.Drawing.Size(330, 18);
            this.lblInfoColumns.TabIndex = 0;
            this.lblInfoColumns.Text = "lblInfoColumns";
            this.clbColumns.Location = new System.Drawing.Point(12, 32);
            this.clbColumns.Name = "clbColumns";
            this.clbColumns.Size = new System.Drawing.Size(330, 130);
            this.clbColumns.TabIndex = 1;
            this.clbColumns.CheckOnClick = true;
            this.lblTotalColumns.Location = new System.Drawing.Point(12, 168);
            this.lblTotalColumns.Name = "lblTotalColumns";
            this.lblTotalColumns.Size = new System.Drawing.Size(330, 18);
            this.lblTotalColumns.TabIndex = 2;
            this.lblTotalColumns.Text = "lblTotalColumns";
            this.clbTotalColumns.Location = new System.Drawing.Point(12, 188);
            this.clbTotalColumns.Name = "clbTotalColumns";
            this.clbTotalColumns.Size = new System.Drawing.Size(330, 160);
            this.clbTotalColumns.TabIndex = 3;
            this.clbTotalColumns.CheckOnClick = true;
            this.lblAllOn.Location = new System.Drawing.Point(12, 358);
            this.lblAllOn.Name = "lblAllOn";
            this.lblAllOn.Size = new System.Drawing.Size(80, 18);
            this.lblAllOn.TabIndex = 4;
            this.lblAllOn.Text = "Alle ein";
            this.lblAllOn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAllOn_LinkClicked);
            this.lblAllOff.Location = new System.Drawing.Point(98, 358);
            this.lblAllOff.Name = "lblAllOff";
            this.lblAllOff.Size = new System.Drawing.Size(80, 18);
            this.lblAllOff.TabIndex = 5;
            this.lblAllOff.Text = "Alle aus";
            this.lblAllOff.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAllOff_LinkClicked);
            this.cmdOk.Location = new System.Drawing.Point(156, 384);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 6;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.Location = new System.Drawing.Point(252, 384);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(90, 27);
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(354, 423);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.lblAllOff);
            this.Controls.Add(this.lblAllOn);
            this.Controls.Add(this.clbTotalColumns);
            this.Controls.Add(this.lblTotalColumns);
            this.Controls.Add(this.clbColumns);
            this.Controls.Add(this.lblInfoColumns);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmShowHideStatColumns";
            this.Text = "Statistikspalten ein-/ausblenden";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfoColumns;
        private System.Windows.Forms.CheckedListBox clbColumns;
        private System.Windows.Forms.Label lblTotalColumns;
        private System.Windows.Forms.CheckedListBox clbTotalColumns;
        private System.Windows.Forms.LinkLabel lblAllOn;
        private System.Windows.Forms.LinkLabel lblAllOff;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
