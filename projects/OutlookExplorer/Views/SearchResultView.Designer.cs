namespace OutlookExplorer.Views
{
	partial class SearchResultView
	{
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.HeaderPanel = new System.Windows.Forms.Panel();
			this.HeaderTextBox = new System.Windows.Forms.TextBox();
			this.SearchResultsListView = new System.Windows.Forms.ListView();
			this.HeaderPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.HeaderPanel.Controls.Add(this.HeaderTextBox);
			this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.HeaderPanel.Name = "HeaderPanel";
			this.HeaderPanel.Size = new System.Drawing.Size(484, 46);
			this.HeaderPanel.TabIndex = 0;
			// 
			// HeaderTextBox
			// 
			this.HeaderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.HeaderTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
			this.HeaderTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.HeaderTextBox.Location = new System.Drawing.Point(3, 3);
			this.HeaderTextBox.Multiline = true;
			this.HeaderTextBox.Name = "HeaderTextBox";
			this.HeaderTextBox.ReadOnly = true;
			this.HeaderTextBox.Size = new System.Drawing.Size(478, 37);
			this.HeaderTextBox.TabIndex = 1;
			// 
			// SearchResultsListView
			// 
			this.SearchResultsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SearchResultsListView.FullRowSelect = true;
			this.SearchResultsListView.HideSelection = false;
			this.SearchResultsListView.Location = new System.Drawing.Point(0, 46);
			this.SearchResultsListView.MultiSelect = false;
			this.SearchResultsListView.Name = "SearchResultsListView";
			this.SearchResultsListView.Size = new System.Drawing.Size(484, 214);
			this.SearchResultsListView.TabIndex = 2;
			this.SearchResultsListView.UseCompatibleStateImageBehavior = false;
			this.SearchResultsListView.View = System.Windows.Forms.View.Details;
			this.SearchResultsListView.SelectedIndexChanged += new System.EventHandler(this.SearchResultsListView_SelectedIndexChanged);
			this.SearchResultsListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SearchResultsListView_MouseDoubleClick);
			// 
			// SearchResultView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.SearchResultsListView);
			this.Controls.Add(this.HeaderPanel);
			this.Name = "SearchResultView";
			this.Size = new System.Drawing.Size(484, 260);
			this.HeaderPanel.ResumeLayout(false);
			this.HeaderPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel HeaderPanel;
		private System.Windows.Forms.ListView SearchResultsListView;
		private System.Windows.Forms.TextBox HeaderTextBox;
	}
}
