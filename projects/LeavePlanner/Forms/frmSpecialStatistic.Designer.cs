namespace LeavePlanner.Forms
{
    partial class frmSpecialStatistic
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
            this.components = new System.ComponentModel.Container();
            this.fraTimePeriode = new System.Windows.Forms.GroupBox();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.dtStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.dtEndDate = new System.Windows.Forms.DateTimePicker();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.fraTimePeriode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.fraTimePeriode.Controls.Add(this.dtEndDate);
            this.fraTimePeriode.Controls.Add(this.lblEndDate);
            this.fraTimePeriode.Controls.Add(this.dtStartDate);
            this.fraTimePeriode.Controls.Add(this.lblStartDate);
            this.fraTimePeriode.Location = new System.Drawing.Point(12, 12);
            this.fraTimePeriode.Name = "fraTimePeriode";
            this.fraTimePeriode.Size = new System.Drawing.Size(306, 80);
            this.fraTimePeriode.TabIndex = 0;
            this.fraTimePeriode.Text = "Zeitraum";
            this.lblStartDate.Location = new System.Drawing.Point(10, 23);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(100, 20);
            this.lblStartDate.TabIndex = 0;
            this.lblStartDate.Text = "Von:";
            this.dtStartDate.Location = new System.Drawing.Point(116, 20);
            this.dtStartDate.Name = "dtStartDate";
            this.dtStartDate.Size = new System.Drawing.Size(180, 20);
            this.dtStartDate.TabIndex = 1;
            this.dtStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.lblEndDate.Location = new System.Drawing.Point(10, 50);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(100, 20);
            this.lblEndDate.TabIndex = 2;
            this.lblEndDate.Text = "Bis:";
            this.dtEndDate.Location = new System.Drawing.Point(116, 47);
            this.dtEndDate.Name = "dtEndDate";
            this.dtEndDate.Size = new System.Drawing.Size(180, 20);
            this.dtEndDate.TabIndex = 3;
            this.dtEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.errorProvider1.ContainerControl = this;
            this.cmdOk.Location = new System.Drawing.Point(132, 101);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 1;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.Location = new System.Drawing.Point(228, 101);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(90, 27);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(330, 140);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.fraTimePeriode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmSpecialStatistic";
            this.Text = "Statistik für einen Zeitraum";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.fraTimePeriode.ResumeLayout(false);
            this.fraTimePeriode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox fraTimePeriode;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.DateTimePicker dtStartDate;
        private System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.DateTimePicker dtEndDate;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
