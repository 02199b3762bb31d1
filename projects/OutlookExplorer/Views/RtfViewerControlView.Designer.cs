namespace OutlookExplorer.Views
{
	partial class RtfViewerControlView
	{
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.RichTextBoxPrintCtrl = new OfficeTextExpress.Common.Controls.RichTextBoxPrintCtrl();
			this.SuspendLayout();
			// 
			// RichTextBoxPrintCtrl
			// 
			this.RichTextBoxPrintCtrl.BackColor = System.Drawing.SystemColors.ControlLight;
			this.RichTextBoxPrintCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RichTextBoxPrintCtrl.Location = new System.Drawing.Point(0, 0);
			this.RichTextBoxPrintCtrl.Name = "RichTextBoxPrintCtrl";
			this.RichTextBoxPrintCtrl.ReadOnly = true;
			this.RichTextBoxPrintCtrl.Size = new System.Drawing.Size(713, 337);
			this.RichTextBoxPrintCtrl.TabIndex = 1;
			this.RichTextBoxPrintCtrl.Text = "";
			this.RichTextBoxPrintCtrl.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.RichTextBoxPrintCtrl_LinkClicked);
			// 
			// RtfViewerControlView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.RichTextBoxPrintCtrl);
			this.Name = "RtfViewerControlView";
			this.Size = new System.Drawing.Size(713, 337);
			this.ResumeLayout(false);
		}

		#endregion

		private OfficeTextExpress.Common.Controls.RichTextBoxPrintCtrl RichTextBoxPrintCtrl;
	}
}
