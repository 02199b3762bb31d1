namespace EvviMex.OfficeTools.Word.Forms
{
    partial class frmDeleteStyles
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDeleteStyles));
            this.fraKriterien = new System.Windows.Forms.GroupBox();
            this.fraDiv = new System.Windows.Forms.GroupBox();
            this.chkNotInUse = new System.Windows.Forms.CheckBox();
            this.fraStyletype = new System.Windows.Forms.GroupBox();
            this.chkListStyles = new System.Windows.Forms.CheckBox();
            this.chkTableStyles = new System.Windows.Forms.CheckBox();
            this.chkParagraphStyles = new System.Windows.Forms.CheckBox();
            this.chkCharacterStyles = new System.Windows.Forms.CheckBox();
            this.chkSimulate = new System.Windows.Forms.CheckBox();
            this.fraStylename = new System.Windows.Forms.GroupBox();
            this.optNotPrefix = new System.Windows.Forms.RadioButton();
            this.txtNotPrefix = new System.Windows.Forms.TextBox();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.optPrefix = new System.Windows.Forms.RadioButton();
            this.optAll = new System.Windows.Forms.RadioButton();
            this.lblInfo = new System.Windows.Forms.Label();
            this.fraOutput = new System.Windows.Forms.GroupBox();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.cmdDelete = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.fraKriterien.SuspendLayout();
            this.fraDiv.SuspendLayout();
            this.fraStyletype.SuspendLayout();
            this.fraStylename.SuspendLayout();
            this.fraOutput.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fraKriterien
            // 
            this.fraKriterien.Controls.Add(this.fraDiv);
            this.fraKriterien.Controls.Add(this.fraStyletype);
            this.fraKriterien.Controls.Add(this.chkSimulate);
            this.fraKriterien.Controls.Add(this.fraStylename);
            this.fraKriterien.Controls.Add(this.lblInfo);
            this.fraKriterien.Dock = System.Windows.Forms.DockStyle.Top;
            this.fraKriterien.Location = new System.Drawing.Point(3, 5);
            this.fraKriterien.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fraKriterien.Name = "fraKriterien";
            this.fraKriterien.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fraKriterien.Size = new System.Drawing.Size(921, 433);
            this.fraKriterien.TabIndex = 0;
            this.fraKriterien.TabStop = false;
            this.fraKriterien.Text = "Kriterien";
            // 
            // fraDiv
            // 
            this.fraDiv.Controls.Add(this.chkNotInUse);
            this.fraDiv.Location = new System.Drawing.Point(8, 110);
            this.fraDiv.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fraDiv.Name = "fraDiv";
            this.fraDiv.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fraDiv.Size = new System.Drawing.Size(952, 67);
            this.fraDiv.TabIndex = 0;
            this.fraDiv.TabStop = false;
            this.fraDiv.Text = "Allgemeines";
            // 
            // chkNotInUse
            // 
            this.chkNotInUse.AutoSize = true;
            this.chkNotInUse.Location = new System.Drawing.Point(20, 21);
            this.chkNotInUse.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkNotInUse.Name = "chkNotInUse";
            this.chkNotInUse.Size = new System.Drawing.Size(504, 36);
            this.chkNotInUse.TabIndex = 0;
            this.chkNotInUse.Text = "Nur Formatvorlagen löschen, die im Moment nicht verwendet werden.\r\nAchtung: Text mit formatierungen innerhalb von Contentcontrols wird nicht erkannt.";
            this.chkNotInUse.UseVisualStyleBackColor = true;
            // 
            // fraStyletype
            // 
            this.fraStyletype.Controls.Add(this.chkListStyles);
            this.fraStyletype.Controls.Add(this.chkTableStyles);
            this.fraStyletype.Controls.Add(this.chkParagraphStyles);
            this.fraStyletype.Controls.Add(this.chkCharacterStyles);
            this.fraStyletype.Location = new System.Drawing.Point(8, 301);
            this.fraStyletype.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fraStyletype.Name = "fraStyletype";
            this.fraStyletype.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fraStyletype.Size = new System.Drawing.Size(952, 86);
            this.fraStyletype.TabIndex = 3;
            this.fraStyletype.TabStop = false;
            this.fraStyletype.Text = "Typen";
            // 
            // chkListStyles
            // 
            this.chkListStyles.AutoSize = true;
            this.chkListStyles.Location = new System.Drawing.Point(473, 48);
            this.chkListStyles.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkListStyles.Name = "chkListStyles";
            this.chkListStyles.Size = new System.Drawing.Size(249, 20);
            this.chkListStyles.TabIndex = 3;
            this.chkListStyles.Text = "Listenformatvorlagen berücksichtigen";
            this.chkListStyles.UseVisualStyleBackColor = true;
            // 
            // chkTableStyles
            // 
            this.chkTableStyles.AutoSize = true;
            this.chkTableStyles.Location = new System.Drawing.Point(473, 24);
            this.chkTableStyles.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkTableStyles.Name = "chkTableStyles";
            this.chkTableStyles.Size = new System.Drawing.Size(268, 20);
            this.chkTableStyles.TabIndex = 2;
            this.chkTableStyles.Text = "Tabellenformatvorlagen berücksichtigen";
            this.chkTableStyles.UseVisualStyleBackColor = true;
            // 
            // chkParagraphStyles
            // 
            this.chkParagraphStyles.AutoSize = true;
            this.chkParagraphStyles.Location = new System.Drawing.Point(24, 48);
            this.chkParagraphStyles.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkParagraphStyles.Name = "chkParagraphStyles";
            this.chkParagraphStyles.Size = new System.Drawing.Size(255, 20);
            this.chkParagraphStyles.TabIndex = 1;
            this.chkParagraphStyles.Text = "Absatzformatvorlagen berücksichtigen";
            this.chkParagraphStyles.UseVisualStyleBackColor = true;
            // 
            // chkCharacterStyles
            // 
            this.chkCharacterStyles.AutoSize = true;
            this.chkCharacterStyles.Location = new System.Drawing.Point(24, 24);
            this.chkCharacterStyles.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkCharacterStyles.Name = "chkCharacterStyles";
            this.chkCharacterStyles.Size = new System.Drawing.Size(262, 20);
            this.chkCharacterStyles.TabIndex = 0;
            this.chkCharacterStyles.Text = "Zeichenformatvorlagen berücksichtigen";
            this.chkCharacterStyles.UseVisualStyleBackColor = true;
            // 
            // chkSimulate
            // 
            this.chkSimulate.AutoSize = true;
            this.chkSimulate.Location = new System.Drawing.Point(32, 399);
            this.chkSimulate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkSimulate.Name = "chkSimulate";
            this.chkSimulate.Size = new System.Drawing.Size(242, 20);
            this.chkSimulate.TabIndex = 1;
            this.chkSimulate.Text = "Nur Simulation, nicht wirklich löschen";
            this.chkSimulate.UseVisualStyleBackColor = true;
            // 
            // fraStylename
            // 
            this.fraStylename.Controls.Add(this.optNotPrefix);
            this.fraStylename.Controls.Add(this.txtNotPrefix);
            this.fraStylename.Controls.Add(this.txtPrefix);
            this.fraStylename.Controls.Add(this.optPrefix);
            this.fraStylename.Controls.Add(this.optAll);
            this.fraStylename.Location = new System.Drawing.Point(8, 183);
            this.fraStylename.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fraStylename.Name = "fraStylename";
            this.fraStylename.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fraStylename.Size = new System.Drawing.Size(952, 113);
            this.fraStylename.TabIndex = 2;
            this.fraStylename.TabStop = false;
            this.fraStylename.Text = "Name der Formatvorlage";
            // 
            // optNotPrefix
            // 
            this.optNotPrefix.AutoSize = true;
            this.optNotPrefix.Location = new System.Drawing.Point(20, 80);
            this.optNotPrefix.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.optNotPrefix.Name = "optNotPrefix";
            this.optNotPrefix.Size = new System.Drawing.Size(213, 20);
            this.optNotPrefix.TabIndex = 3;
            this.optNotPrefix.TabStop = true;
            this.optNotPrefix.Text = "Name darf NICHT so beginnen:";
            this.optNotPrefix.UseVisualStyleBackColor = true;
            // 
            // txtNotPrefix
            // 
            this.txtNotPrefix.Location = new System.Drawing.Point(264, 79);
            this.txtNotPrefix.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtNotPrefix.Name = "txtNotPrefix";
            this.txtNotPrefix.Size = new System.Drawing.Size(285, 22);
            this.txtNotPrefix.TabIndex = 4;
            // 
            // txtPrefix
            // 
            this.txtPrefix.Location = new System.Drawing.Point(264, 50);
            this.txtPrefix.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(285, 22);
            this.txtPrefix.TabIndex = 2;
            // 
            // optPrefix
            // 
            this.optPrefix.AutoSize = true;
            this.optPrefix.Location = new System.Drawing.Point(20, 52);
            this.optPrefix.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.optPrefix.Name = "optPrefix";
            this.optPrefix.Size = new System.Drawing.Size(185, 20);
            this.optPrefix.TabIndex = 1;
            this.optPrefix.TabStop = true;
            this.optPrefix.Text = "Name MUSS so beginnen:";
            this.optPrefix.UseVisualStyleBackColor = true;
            // 
            // optAll
            // 
            this.optAll.AutoSize = true;
            this.optAll.Location = new System.Drawing.Point(20, 23);
            this.optAll.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.optAll.Name = "optAll";
            this.optAll.Size = new System.Drawing.Size(150, 20);
            this.optAll.TabIndex = 0;
            this.optAll.TabStop = true;
            this.optAll.Text = "egal (nicht beachten)";
            this.optAll.UseVisualStyleBackColor = true;
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfo.Location = new System.Drawing.Point(4, 19);
            this.lblInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(913, 410);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            // 
            // fraOutput
            // 
            this.fraOutput.Controls.Add(this.txtOutput);
            this.fraOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fraOutput.Location = new System.Drawing.Point(3, 438);
            this.fraOutput.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fraOutput.Name = "fraOutput";
            this.fraOutput.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fraOutput.Size = new System.Drawing.Size(921, 110);
            this.fraOutput.TabIndex = 0;
            this.fraOutput.TabStop = false;
            this.fraOutput.Text = "Infofenster: Formatvorlagen die gelöscht würden";
            // 
            // txtOutput
            // 
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Location = new System.Drawing.Point(4, 19);
            this.txtOutput.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutput.Size = new System.Drawing.Size(913, 87);
            this.txtOutput.TabIndex = 0;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.cmdDelete);
            this.bottomPanel.Controls.Add(this.cmdCancel);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(3, 548);
            this.bottomPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(921, 48);
            this.bottomPanel.TabIndex = 2;
            // 
            // cmdDelete
            // 
            this.cmdDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDelete.Location = new System.Drawing.Point(609, 10);
            this.cmdDelete.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(150, 28);
            this.cmdDelete.TabIndex = 0;
            this.cmdDelete.Text = "Jetzt löschen";
            this.cmdDelete.UseVisualStyleBackColor = true;
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(767, 10);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(150, 28);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // frmDeleteStyles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(927, 599);
            this.Controls.Add(this.fraOutput);
            this.Controls.Add(this.fraKriterien);
            this.Controls.Add(this.bottomPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeleteStyles";
            this.Padding = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Assistent zur Bereinigung von Formatvorlagen";
            this.Load += new System.EventHandler(this.frmDeleteStyles_Load);
            this.fraKriterien.ResumeLayout(false);
            this.fraKriterien.PerformLayout();
            this.fraDiv.ResumeLayout(false);
            this.fraDiv.PerformLayout();
            this.fraStyletype.ResumeLayout(false);
            this.fraStyletype.PerformLayout();
            this.fraStylename.ResumeLayout(false);
            this.fraStylename.PerformLayout();
            this.fraOutput.ResumeLayout(false);
            this.fraOutput.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox fraKriterien;
        private System.Windows.Forms.CheckBox chkListStyles;
        private System.Windows.Forms.CheckBox chkTableStyles;
        private System.Windows.Forms.CheckBox chkParagraphStyles;
        private System.Windows.Forms.CheckBox chkCharacterStyles;
        private System.Windows.Forms.TextBox txtNotPrefix;
        private System.Windows.Forms.RadioButton optNotPrefix;
        private System.Windows.Forms.RadioButton optPrefix;
        private System.Windows.Forms.RadioButton optAll;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.TextBox txtPrefix;
        private System.Windows.Forms.GroupBox fraOutput;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button cmdDelete;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.CheckBox chkSimulate;
        private System.Windows.Forms.GroupBox fraDiv;
        private System.Windows.Forms.CheckBox chkNotInUse;
        private System.Windows.Forms.GroupBox fraStyletype;
        private System.Windows.Forms.GroupBox fraStylename;
    }
}
