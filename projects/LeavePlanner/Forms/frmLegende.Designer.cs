namespace LeavePlanner.Forms
{
    partial class frmLegende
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
            this.grpAbsenzarten = new System.Windows.Forms.GroupBox();
            this.dgvActions = new System.Windows.Forms.DataGridView();
            this.chkLargeIcons = new System.Windows.Forms.CheckBox();
            this.cmdSetDefaultColor = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpAbsenzarten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvActions)).BeginInit();
            this.SuspendLayout();
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(616, 32);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Info";
            this.grpAbsenzarten.Controls.Add(this.dgvActions);
            this.grpAbsenzarten.Location = new System.Drawing.Point(12, 48);
            this.grpAbsenzarten.Name = "grpAbsenzarten";
            this.grpAbsenzarten.Size = new System.Drawing.Size(616, 372);
            this.grpAbsenzarten.TabIndex = 1;
            this.grpAbsenzarten.Text = "Absenzarten";
            this.dgvActions.Location = new System.Drawing.Point(10, 20);
            this.dgvActions.Name = "dgvActions";
            this.dgvActions.Size = new System.Drawing.Size(596, 342);
            this.dgvActions.TabIndex = 0;
            this.dgvActions.AllowUserToAddRows = false;
            this.dgvActions.AllowUserToDeleteRows = false;
            this.dgvActions.AllowUserToResizeRows = false;
            this.dgvActions.RowHeadersVisible = false;
            this.dgvActions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvActions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvActions.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvActions_CellDoubleClick);
            this.chkLargeIcons.Location = new System.Drawing.Point(12, 428);
            this.chkLargeIcons.Name = "chkLargeIcons";
            this.chkLargeIcons.Size = new System.Drawing.Size(300, 20);
            this.chkLargeIcons.TabIndex = 2;
            this.chkLargeIcons.Text = "Grosse Symbole";
            this.chkLargeIcons.UseVisualStyleBackColor = true;
            this.cmdSetDefaultColor.Location = new System.Drawing.Point(12, 461);
            this.cmdSetDefaultColor.Name = "cmdSetDefaultColor";
            this.cmdSetDefaultColor.Size = new System.Drawing.Size(150, 27);
            this.cmdSetDefaultColor.TabIndex = 3;
            this.cmdSetDefaultColor.Text = "Standardfarben";
            this.cmdSetDefaultColor.UseVisualStyleBackColor = true;
            this.cmdSetDefaultColor.Click += new System.EventHandler(this.cmdSetDefaultColor_Click);
            this.cmdOk.Location = new System.Drawing.Point(442, 461);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 4;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.Location = new System.Drawing.Point(538, 461);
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
            this.ClientSize = new System.Drawing.Size(640, 500);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdSetDefaultColor);
            this.Controls.Add(this.chkLargeIcons);
            this.Controls.Add(this.grpAbsenzarten);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmLegende";
            this.Text = "Absenzarten bearbeiten";
            ((System.ComponentModel.ISupportInitialize)(this.dgvActions)).EndInit();
            this.grpAbsenzarten.ResumeLayout(false);
            this.grpAbsenzarten.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.GroupBox grpAbsenzarten;
        private System.Windows.Forms.DataGridView dgvActions;
        private System.Windows.Forms.CheckBox chkLargeIcons;
        private System.Windows.Forms.Button cmdSetDefaultColor;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
