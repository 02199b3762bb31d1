using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvviMex.DB
{
    partial class frmTableViewer
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            dgv = new DataGridView();
            ((ISupportInitialize)dgv).BeginInit();
            SuspendLayout();
            // 
            // dgv
            // 
            dgv.AllowUserToAddRows = false;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.Dock = DockStyle.Fill;
            dgv.Location = new Point(0, 0);
            dgv.Name = "dgv";
            dgv.Size = new Size(784, 461);
            dgv.TabIndex = 0;
            // 
            // frmTableViewer
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(784, 461);
            Controls.Add(dgv);
            Name = "frmTableViewer";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Tabelle";
            ((ISupportInitialize)dgv).EndInit();
            ResumeLayout(false);
        }

        private IContainer components = null;
        public DataGridView dgv;
    }
}
