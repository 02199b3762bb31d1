namespace OutlookExplorer.Views
{
    partial class TextBlockRepositoryView
    {
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextBlockRepositoryView));
            this.RepositoryTreeView = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // RepositoryTreeView
            // 
            this.RepositoryTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RepositoryTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RepositoryTreeView.HideSelection = false;
            this.RepositoryTreeView.ImageIndex = 0;
            this.RepositoryTreeView.ImageList = this.imageList1;
            this.RepositoryTreeView.Location = new System.Drawing.Point(0, 0);
            this.RepositoryTreeView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.RepositoryTreeView.Name = "RepositoryTreeView";
            this.RepositoryTreeView.SelectedImageIndex = 0;
            this.RepositoryTreeView.Size = new System.Drawing.Size(849, 369);
            this.RepositoryTreeView.TabIndex = 1;
            this.RepositoryTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.RepositoryTreeView_AfterSelect);
            this.RepositoryTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.RepositoryTreeView_NodeMouseClick);
            this.RepositoryTreeView.DoubleClick += new System.EventHandler(this.RepositoryTreeView_DoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder_yellow_16x16.png");
            this.imageList1.Images.SetKeyName(1, "folder_green_16x16.png");
            this.imageList1.Images.SetKeyName(2, "folder_blue_16x16.png");
            this.imageList1.Images.SetKeyName(3, "BS_16x16.png");
            this.imageList1.Images.SetKeyName(4, "Library1_16x16.png");
            this.imageList1.Images.SetKeyName(5, "Library2_16x16.png");
            // 
            // TextBlockRepositoryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RepositoryTreeView);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "TextBlockRepositoryView";
            this.Size = new System.Drawing.Size(849, 369);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TreeView RepositoryTreeView;
        private System.Windows.Forms.ImageList imageList1;
    }
}
