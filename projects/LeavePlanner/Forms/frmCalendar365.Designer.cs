namespace LeavePlanner.Forms
{
    partial class frmCalendar365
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
            this.lblCountEmployees = new System.Windows.Forms.Label();
            this.lblCountInfoDuration = new System.Windows.Forms.Label();
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.optSheet = new System.Windows.Forms.RadioButton();
            this.lblInfoOptSheet = new System.Windows.Forms.Label();
            this.optFile = new System.Windows.Forms.RadioButton();
            this.lblInfoOptFile = new System.Windows.Forms.Label();
            this.lblExportFolder = new System.Windows.Forms.Label();
            this.txtExportFolder = new System.Windows.Forms.TextBox();
            this.lblOpenFolder = new System.Windows.Forms.LinkLabel();
            this.lblShowFolder = new System.Windows.Forms.LinkLabel();
            this.chkWithPersonalNr = new System.Windows.Forms.CheckBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpSettings.SuspendLayout();
            this.SuspendLayout();
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(446, 32);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Info";
            this.lblCountEmployees.Location = new System.Drawing.Point(12, 48);
            this.lblCountEmployees.Name = "lblCountEmployees";
            this.lblCountEmployees.Size = new System.Drawing.Size(446, 18);
            this.lblCountEmployees.TabIndex = 1;
            this.lblCountEmployees.Text = "Anzahl";
            this.lblCountInfoDuration.Location = new System.Drawing.Point(12, 68);
            this.lblCountInfoDuration.Name = "lblCountInfoDuration";
            this.lblCountInfoDuration.Size = new System.Drawing.Size(446, 18);
            this.lblCountInfoDuration.TabIndex = 2;
            this.lblCountInfoDuration.Text = "";
            this.grpSettings.Controls.Add(this.chkWithPersonalNr);
            this.grpSettings.Controls.Add(this.lblShowFolder);
            this.grpSettings.Controls.Add(this.lblOpenFolder);
            this.grpSettings.Controls.Add(this.txtExportFolder);
            this.grpSettings.Controls.Add(this.lblExportFolder);
            this.grpSettings.Controls.Add(this.lblInfoOptFile);
            this.grpSettings.Controls.Add(this.optFile);
            this.grpSettings.Controls.Add(this.lblInfoOptSheet);
            this.grpSettings.Controls.Add(this.optSheet);
            this.grpSettings.Location = new System.Drawing.Point(12, 92);
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Size = new System.Drawing.Size(446, 190);
            this.grpSettings.TabIndex = 3;
            this.grpSettings.Text = "Einstellungen";
            this.optSheet.Location = new System.Drawing.Point(10, 20);
            this.optSheet.Name = "optSheet";
            this.optSheet.Size = new System.Drawing.Size(426, 20);
            this.optSheet.TabIndex = 0;
            this.optSheet.Text = "Ein Blatt pro Mitarbeiter";
            this.optSheet.Checked = true;
            this.optSheet.UseVisualStyleBackColor = true;
            this.optSheet.CheckedChanged += new System.EventHandler(this.optSheet_CheckedChanged);
            this.lblInfoOptSheet.Location = new System.Drawing.Point(28, 40);
            this.lblInfoOptSheet.Name = "lblInfoOptSheet";
            this.lblInfoOptSheet.Size = new System.Drawing.Size(408, 18);
            this.lblInfoOptSheet.TabIndex = 1;
            this.lblInfoOptSheet.Text = "";
            this.optFile.Location = new System.Drawing.Point(10, 62);
            this.optFile.Name = "optFile";
            this.optFile.Size = new System.Drawing.Size(426, 20);
            this.optFile.TabIndex = 2;
            this.optFile.Text = "Eine Datei pro Mitarbeiter";
            this.optFile.UseVisualStyleBackColor = true;
            this.lblInfoOptFile.Location = new System.Drawing.Point(28, 82);
            this.lblInfoOptFile.Name = "lblInfoOptFile";
            this.lblInfoOptFile.Size = new System.Drawing.Size(408, 18);
            this.lblInfoOptFile.TabIndex = 3;
            this.lblInfoOptFile.Text = "";
            this.lblExportFolder.Location = new System.Drawing.Point(28, 106);
            this.lblExportFolder.Name = "lblExportFolder";
            this.lblExportFolder.Size = new System.Drawing.Size(408, 18);
            this.lblExportFolder.TabIndex = 4;
            this.lblExportFolder.Text = "Ordner:";
            this.txtExportFolder.Location = new System.Drawing.Point(28, 126);
            this.txtExportFolder.Name = "txtExportFolder";
            this.txtExportFolder.Size = new System.Drawing.Size(408, 20);
            this.txtExportFolder.TabIndex = 5;
            this.lblOpenFolder.Location = new System.Drawing.Point(28, 150);
            this.lblOpenFolder.Name = "lblOpenFolder";
            this.lblOpenFolder.Size = new System.Drawing.Size(200, 18);
            this.lblOpenFolder.TabIndex = 6;
            this.lblOpenFolder.Text = "Ordner wählen...";
            this.lblOpenFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblOpenFolder_LinkClicked);
            this.lblShowFolder.Location = new System.Drawing.Point(236, 150);
            this.lblShowFolder.Name = "lblShowFolder";
            this.lblShowFolder.Size = new System.Drawing.Size(200, 18);
            this.lblShowFolder.TabIndex = 7;
            this.lblShowFolder.Text = "Ordner öffnen";
            this.lblShowFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblShowFolder_LinkClicked);
            this.chkWithPersonalNr.Location = new System.Drawing.Point(10, 168);
            this.chkWithPersonalNr.Name = "chkWithPersonalNr";
            this.chkWithPersonalNr.Size = new System.Drawing.Size(426, 20);
            this.chkWithPersonalNr.TabIndex = 8;
            this.chkWithPersonalNr.Text = "Personal-Nr. verwenden";
            this.chkWithPersonalNr.UseVisualStyleBackColor = true;
            this.cmdOk.Location = new System.Drawing.Point(272, 291);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 4;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.Location = new System.Drawing.Point(368, 291);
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
            this.ClientSize = new System.Drawing.Size(470, 330);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.grpSettings);
            this.Controls.Add(this.lblCountInfoDuration);
            this.Controls.Add(this.lblCountEmployees);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmCalendar365";
            this.Text = "Jahresübersichten erstellen";
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblCountEmployees;
        private System.Windows.Forms.Label lblCountInfoDuration;
        private System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.RadioButton optSheet;
        private System.Windows.Forms.Label lblInfoOptSheet;
        private System.Windows.Forms.RadioButton optFile;
        private System.Windows.Forms.Label lblInfoOptFile;
        private System.Windows.Forms.Label lblExportFolder;
        private System.Windows.Forms.TextBox txtExportFolder;
        private System.Windows.Forms.LinkLabel lblOpenFolder;
        private System.Windows.Forms.LinkLabel lblShowFolder;
        private System.Windows.Forms.CheckBox chkWithPersonalNr;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
