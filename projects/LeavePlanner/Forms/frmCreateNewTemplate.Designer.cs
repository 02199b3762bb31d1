namespace LeavePlanner.Forms
{
    partial class frmCreateNewTemplate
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
            this.lblTemplateFile = new System.Windows.Forms.Label();
            this.txtTemplateFile = new System.Windows.Forms.TextBox();
            this.cmdBrowse = new System.Windows.Forms.Button();
            this.grpType = new System.Windows.Forms.GroupBox();
            this.optTypeV34 = new System.Windows.Forms.RadioButton();
            this.optTypeV44 = new System.Windows.Forms.RadioButton();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.dtStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblCountLegend = new System.Windows.Forms.Label();
            this.cboCountLegend = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cboLanguage = new System.Windows.Forms.ComboBox();
            this.chkIXTEREN = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.lblTemplateFile.Location = new System.Drawing.Point(12, 15);
            this.lblTemplateFile.Name = "lblTemplateFile";
            this.lblTemplateFile.Size = new System.Drawing.Size(130, 20);
            this.lblTemplateFile.TabIndex = 0;
            this.lblTemplateFile.Text = "Basisarbeitsmappe:";
            this.txtTemplateFile.Location = new System.Drawing.Point(148, 12);
            this.txtTemplateFile.Name = "txtTemplateFile";
            this.txtTemplateFile.Size = new System.Drawing.Size(270, 20);
            this.txtTemplateFile.TabIndex = 1;
            this.cmdBrowse.Location = new System.Drawing.Point(424, 11);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(34, 22);
            this.cmdBrowse.TabIndex = 2;
            this.cmdBrowse.Text = "...";
            this.cmdBrowse.UseVisualStyleBackColor = true;
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            this.grpType.Controls.Add(this.optTypeV44);
            this.grpType.Controls.Add(this.optTypeV34);
            this.grpType.Location = new System.Drawing.Point(12, 40);
            this.grpType.Name = "grpType";
            this.grpType.Size = new System.Drawing.Size(446, 72);
            this.grpType.TabIndex = 3;
            this.grpType.Text = "Kalendertyp";
            this.optTypeV34.Location = new System.Drawing.Point(10, 20);
            this.optTypeV34.Name = "optTypeV34";
            this.optTypeV34.Size = new System.Drawing.Size(426, 20);
            this.optTypeV34.TabIndex = 0;
            this.optTypeV34.Text = "A: eine Zelle pro Tag";
            this.optTypeV34.UseVisualStyleBackColor = true;
            this.optTypeV44.Location = new System.Drawing.Point(10, 44);
            this.optTypeV44.Name = "optTypeV44";
            this.optTypeV44.Size = new System.Drawing.Size(426, 20);
            this.optTypeV44.TabIndex = 1;
            this.optTypeV44.Text = "B: zwei Zellen pro Tag (Halbtage)";
            this.optTypeV44.UseVisualStyleBackColor = true;
            this.lblStartDate.Location = new System.Drawing.Point(12, 123);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(130, 20);
            this.lblStartDate.TabIndex = 4;
            this.lblStartDate.Text = "Startdatum:";
            this.dtStartDate.Location = new System.Drawing.Point(148, 120);
            this.dtStartDate.Name = "dtStartDate";
            this.dtStartDate.Size = new System.Drawing.Size(140, 20);
            this.dtStartDate.TabIndex = 5;
            this.dtStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.lblCountLegend.Location = new System.Drawing.Point(12, 150);
            this.lblCountLegend.Name = "lblCountLegend";
            this.lblCountLegend.Size = new System.Drawing.Size(130, 20);
            this.lblCountLegend.TabIndex = 6;
            this.lblCountLegend.Text = "Anzahl Absenzarten:";
            this.cboCountLegend.Location = new System.Drawing.Point(148, 147);
            this.cboCountLegend.Name = "cboCountLegend";
            this.cboCountLegend.Size = new System.Drawing.Size(80, 21);
            this.cboCountLegend.TabIndex = 7;
            this.cboCountLegend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lblLanguage.Location = new System.Drawing.Point(12, 178);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(130, 20);
            this.lblLanguage.TabIndex = 8;
            this.lblLanguage.Text = "Sprachversion:";
            this.cboLanguage.Location = new System.Drawing.Point(148, 175);
            this.cboLanguage.Name = "cboLanguage";
            this.cboLanguage.Size = new System.Drawing.Size(80, 21);
            this.cboLanguage.TabIndex = 9;
            this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.chkIXTEREN.Location = new System.Drawing.Point(12, 206);
            this.chkIXTEREN.Name = "chkIXTEREN";
            this.chkIXTEREN.Size = new System.Drawing.Size(446, 20);
            this.chkIXTEREN.TabIndex = 10;
            this.chkIXTEREN.Text = "IXTEREN-Vorlage (Bereichsferien und SAP-Export)";
            this.chkIXTEREN.UseVisualStyleBackColor = true;
            this.errorProvider1.ContainerControl = this;
            this.cmdOk.Location = new System.Drawing.Point(272, 261);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 11;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.Location = new System.Drawing.Point(368, 261);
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
            this.ClientSize = new System.Drawing.Size(470, 300);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.chkIXTEREN);
            this.Controls.Add(this.cboLanguage);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.cboCountLegend);
            this.Controls.Add(this.lblCountLegend);
            this.Controls.Add(this.dtStartDate);
            this.Controls.Add(this.lblStartDate);
            this.Controls.Add(this.grpType);
            this.Controls.Add(this.cmdBrowse);
            this.Controls.Add(this.txtTemplateFile);
            this.Controls.Add(this.lblTemplateFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmCreateNewTemplate";
            this.Text = "Neue Vorlage erstellen";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.grpType.ResumeLayout(false);
            this.grpType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTemplateFile;
        private System.Windows.Forms.TextBox txtTemplateFile;
        private System.Windows.Forms.Button cmdBrowse;
        private System.Windows.Forms.GroupBox grpType;
        private System.Windows.Forms.RadioButton optTypeV34;
        private System.Windows.Forms.RadioButton optTypeV44;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.DateTimePicker dtStartDate;
        private System.Windows.Forms.Label lblCountLegend;
        private System.Windows.Forms.ComboBox cboCountLegend;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.ComboBox cboLanguage;
        private System.Windows.Forms.CheckBox chkIXTEREN;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
