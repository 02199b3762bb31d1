namespace EvviMex.OfficeTools.Excel.CTP
{
    partial class ctpRangenames : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox fraRangenames;
        private System.Windows.Forms.ListBox lstRangenames;
        private System.Windows.Forms.GroupBox fraFilter;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Button cmdUpdate;
        private System.Windows.Forms.CheckBox chkUnhide;
        private System.Windows.Forms.Button cmdManager;
        private System.Windows.Forms.ContextMenuStrip contextMenu1;
        private System.Windows.Forms.ToolStripMenuItem mnuEditRange;
        private System.Windows.Forms.ToolStripMenuItem mnuRenameRange;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteRange;
        private System.Windows.Forms.Button cmdNew;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button cmdNewConstant;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fraRangenames = new System.Windows.Forms.GroupBox();
            this.chkUnhide = new System.Windows.Forms.CheckBox();
            this.lstRangenames = new System.Windows.Forms.ListBox();
            this.contextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuEditRange = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRenameRange = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteRange = new System.Windows.Forms.ToolStripMenuItem();
            this.fraFilter = new System.Windows.Forms.GroupBox();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.cmdUpdate = new System.Windows.Forms.Button();
            this.cmdManager = new System.Windows.Forms.Button();
            this.cmdNew = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdNewConstant = new System.Windows.Forms.Button();
            this.fraRangenames.SuspendLayout();
            this.contextMenu1.SuspendLayout();
            this.fraFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // fraRangenames
            // 
            this.fraRangenames.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right;
            this.fraRangenames.Controls.Add(this.chkUnhide);
            this.fraRangenames.Controls.Add(this.lstRangenames);
            this.fraRangenames.Controls.Add(this.fraFilter);
            this.fraRangenames.Location = new System.Drawing.Point(3, 3);
            this.fraRangenames.Name = "fraRangenames";
            this.fraRangenames.Size = new System.Drawing.Size(299, 344);
            this.fraRangenames.TabIndex = 0;
            this.fraRangenames.TabStop = false;
            this.fraRangenames.Text = "Lokale Rangenamen";
            // 
            // chkUnhide
            // 
            this.chkUnhide.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.chkUnhide.AutoSize = true;
            this.chkUnhide.Location = new System.Drawing.Point(9, 318);
            this.chkUnhide.Name = "chkUnhide";
            this.chkUnhide.Size = new System.Drawing.Size(202, 17);
            this.chkUnhide.TabIndex = 3;
            this.chkUnhide.Text = "Zeilen/Spalten bei Bedarf einblenden";
            this.chkUnhide.UseVisualStyleBackColor = true;
            // 
            // lstRangenames
            // 
            this.lstRangenames.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right;
            this.lstRangenames.ContextMenuStrip = this.contextMenu1;
            this.lstRangenames.FormattingEnabled = true;
            this.lstRangenames.Location = new System.Drawing.Point(9, 69);
            this.lstRangenames.Name = "lstRangenames";
            this.lstRangenames.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstRangenames.Size = new System.Drawing.Size(281, 238);
            this.lstRangenames.Sorted = true;
            this.lstRangenames.TabIndex = 0;
            this.lstRangenames.Click += new System.EventHandler(this.lstRangenames_Click);
            this.lstRangenames.DoubleClick += new System.EventHandler(this.lstRangenames_DoubleClick);
            this.lstRangenames.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstRangenames_KeyUp);
            // 
            // contextMenu1
            // 
            this.contextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditRange,
            this.mnuRenameRange,
            this.mnuDeleteRange});
            this.contextMenu1.Name = "contextMenu1";
            this.contextMenu1.ShowImageMargin = false;
            this.contextMenu1.Size = new System.Drawing.Size(122, 70);
            this.contextMenu1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu1_Opening);
            //
            // mnuEditRange
            //
            this.mnuEditRange.Name = "mnuEditRange";
            this.mnuEditRange.Size = new System.Drawing.Size(127, 22);
            this.mnuEditRange.Text = "Bezug ändern";
            this.mnuEditRange.Click += new System.EventHandler(this.mnuEditRange_Click);
            //
            // mnuRenameRange
            //
            this.mnuRenameRange.Name = "mnuRenameRange";
            this.mnuRenameRange.Size = new System.Drawing.Size(127, 22);
            this.mnuRenameRange.Text = "Umbenennen";
            this.mnuRenameRange.Click += new System.EventHandler(this.mnuRenameRange_Click);
            // 
            // mnuDeleteRange
            // 
            this.mnuDeleteRange.Name = "mnuDeleteRange";
            this.mnuDeleteRange.Size = new System.Drawing.Size(127, 22);
            this.mnuDeleteRange.Text = "Löschen";
            this.mnuDeleteRange.Click += new System.EventHandler(this.mnuDeleteRange_Click);
            // 
            // fraFilter
            // 
            this.fraFilter.Controls.Add(this.txtFilter);
            this.fraFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.fraFilter.Location = new System.Drawing.Point(3, 16);
            this.fraFilter.Name = "fraFilter";
            this.fraFilter.Size = new System.Drawing.Size(293, 47);
            this.fraFilter.TabIndex = 2;
            this.fraFilter.TabStop = false;
            this.fraFilter.Text = "Filter";
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.txtFilter.Location = new System.Drawing.Point(6, 19);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(281, 20);
            this.txtFilter.TabIndex = 0;
            this.toolTip1.SetToolTip(this.txtFilter, "z.B. A*  oder  *_ma   oder   Anh*1");
            this.txtFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtFilter_KeyUp);
            // 
            // cmdUpdate
            // 
            this.cmdUpdate.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cmdUpdate.Location = new System.Drawing.Point(6, 355);
            this.cmdUpdate.Name = "cmdUpdate";
            this.cmdUpdate.Size = new System.Drawing.Size(188, 23);
            this.cmdUpdate.TabIndex = 1;
            this.cmdUpdate.Text = "Liste aktualisieren";
            this.cmdUpdate.UseVisualStyleBackColor = true;
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            // 
            // cmdManager
            // 
            this.cmdManager.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cmdManager.Location = new System.Drawing.Point(119, 384);
            this.cmdManager.Name = "cmdManager";
            this.cmdManager.Size = new System.Drawing.Size(75, 52);
            this.cmdManager.TabIndex = 2;
            this.cmdManager.Text = "Manager";
            this.toolTip1.SetToolTip(this.cmdManager, "Öffnet den Namensmanager von Excel");
            this.cmdManager.UseVisualStyleBackColor = true;
            this.cmdManager.Click += new System.EventHandler(this.cmdManager_Click);
            // 
            // cmdNew
            // 
            this.cmdNew.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cmdNew.Location = new System.Drawing.Point(6, 384);
            this.cmdNew.Name = "cmdNew";
            this.cmdNew.Size = new System.Drawing.Size(107, 23);
            this.cmdNew.TabIndex = 3;
            this.cmdNew.Text = "Neuer Bereich";
            this.toolTip1.SetToolTip(this.cmdNew, "Erstellt einen neuen lokalen Rangenamen");
            this.cmdNew.UseVisualStyleBackColor = true;
            this.cmdNew.Click += new System.EventHandler(this.cmdNew_Click);
            // 
            // cmdNewConstant
            // 
            this.cmdNewConstant.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cmdNewConstant.Location = new System.Drawing.Point(6, 413);
            this.cmdNewConstant.Name = "cmdNewConstant";
            this.cmdNewConstant.Size = new System.Drawing.Size(107, 23);
            this.cmdNewConstant.TabIndex = 4;
            this.cmdNewConstant.Text = "Neue Konstante";
            this.toolTip1.SetToolTip(this.cmdNewConstant, "Erstellt eine neue (lokale) Blatt-Konstante.");
            this.cmdNewConstant.UseVisualStyleBackColor = true;
            this.cmdNewConstant.Click += new System.EventHandler(this.cmdNewConstant_Click);
            // 
            // ctpRangenames
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdNewConstant);
            this.Controls.Add(this.fraRangenames);
            this.Controls.Add(this.cmdNew);
            this.Controls.Add(this.cmdManager);
            this.Controls.Add(this.cmdUpdate);
            this.Name = "ctpRangenames";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.Size = new System.Drawing.Size(306, 442);
            this.fraRangenames.ResumeLayout(false);
            this.fraRangenames.PerformLayout();
            this.contextMenu1.ResumeLayout(false);
            this.fraFilter.ResumeLayout(false);
            this.fraFilter.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
