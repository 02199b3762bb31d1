namespace LeavePlanner.IXTEREN.Forms
{
    partial class frmPrintIXTEREN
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
            this.chkApplyVisibleColumnOnPDF = new System.Windows.Forms.CheckBox();
            this.chkHideLegend = new System.Windows.Forms.CheckBox();
            this.chkHideResourceformulaRows = new System.Windows.Forms.CheckBox();
            this.lblUmbruch = new System.Windows.Forms.Label();
            this.numUmbruchAnzahlWochen = new System.Windows.Forms.NumericUpDown();
            this.lblZoom = new System.Windows.Forms.Label();
            this.numSheetZoom = new System.Windows.Forms.NumericUpDown();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numUmbruchAnzahlWochen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSheetZoom)).BeginInit();
            this.SuspendLayout();
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(336, 20);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Info";
            this.chkApplyVisibleColumnOnPDF.Location = new System.Drawing.Point(12, 38);
            this.chkApplyVisibleColumnOnPDF.Name = "chkApplyVisibleColumnOnPDF";
            this.chkApplyVisibleColumnOnPDF.Size = new System.Drawing.Size(336, 20);
            this.chkApplyVisibleColumnOnPDF.TabIndex = 1;
            this.chkApplyVisibleColumnOnPDF.Text = "Aktuell sichtbare Spalten verwenden";
            this.chkApplyVisibleColumnOnPDF.UseVisualStyleBackColor = true;
            this.chkHideLegend.Location = new System.Drawing.Point(12, 62);
            this.chkHideLegend.Name = "chkHideLegend";
            this.chkHideLegend.Size = new System.Drawing.Size(336, 20);
            this.chkHideLegend.TabIndex = 2;
            this.chkHideLegend.Text = "Legende ausblenden";
            this.chkHideLegend.UseVisualStyleBackColor = true;
            this.chkHideResourceformulaRows.Location = new System.Drawing.Point(12, 86);
            this.chkHideResourceformulaRows.Name = "chkHideResourceformulaRows";
            this.chkHideResourceformulaRows.Size = new System.Drawing.Size(336, 20);
            this.chkHideResourceformulaRows.TabIndex = 3;
            this.chkHideResourceformulaRows.Text = "Ressourcenzeilen ausblenden";
            this.chkHideResourceformulaRows.UseVisualStyleBackColor = true;
            this.lblUmbruch.Location = new System.Drawing.Point(12, 113);
            this.lblUmbruch.Name = "lblUmbruch";
            this.lblUmbruch.Size = new System.Drawing.Size(200, 20);
            this.lblUmbruch.TabIndex = 4;
            this.lblUmbruch.Text = "Seitenumbruch nach Wochen:";
            this.numUmbruchAnzahlWochen.Location = new System.Drawing.Point(218, 110);
            this.numUmbruchAnzahlWochen.Name = "numUmbruchAnzahlWochen";
            this.numUmbruchAnzahlWochen.Size = new System.Drawing.Size(80, 20);
            this.numUmbruchAnzahlWochen.TabIndex = 5;
            this.numUmbruchAnzahlWochen.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.lblZoom.Location = new System.Drawing.Point(12, 139);
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Size = new System.Drawing.Size(200, 20);
            this.lblZoom.TabIndex = 6;
            this.lblZoom.Text = "Zoom (%):";
            this.numSheetZoom.Location = new System.Drawing.Point(218, 136);
            this.numSheetZoom.Name = "numSheetZoom";
            this.numSheetZoom.Size = new System.Drawing.Size(80, 20);
            this.numSheetZoom.TabIndex = 7;
            this.numSheetZoom.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.numSheetZoom.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numSheetZoom.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.cmdOk.Location = new System.Drawing.Point(162, 171);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(90, 27);
            this.cmdOk.TabIndex = 8;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.Location = new System.Drawing.Point(258, 171);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(90, 27);
            this.cmdCancel.TabIndex = 9;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(360, 210);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.numSheetZoom);
            this.Controls.Add(this.lblZoom);
            this.Controls.Add(this.numUmbruchAnzahlWochen);
            this.Controls.Add(this.lblUmbruch);
            this.Controls.Add(this.chkHideResourceformulaRows);
            this.Controls.Add(this.chkHideLegend);
            this.Controls.Add(this.chkApplyVisibleColumnOnPDF);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmPrintIXTEREN";
            this.Text = "Einstellungen Wochen-PDF";
            ((System.ComponentModel.ISupportInitialize)(this.numUmbruchAnzahlWochen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSheetZoom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox chkApplyVisibleColumnOnPDF;
        private System.Windows.Forms.CheckBox chkHideLegend;
        private System.Windows.Forms.CheckBox chkHideResourceformulaRows;
        private System.Windows.Forms.Label lblUmbruch;
        private System.Windows.Forms.NumericUpDown numUmbruchAnzahlWochen;
        private System.Windows.Forms.Label lblZoom;
        private System.Windows.Forms.NumericUpDown numSheetZoom;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
