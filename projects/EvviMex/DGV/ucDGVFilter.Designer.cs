using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace EvviMex.DGV
{
    partial class ucDGVFilter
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
            components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dgv = new DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            panelTop = new Panel();
            grpFilter = new GroupBox();
            txtFilterWert = new TextBox();
            lblFilterWert = new Label();
            lblFilterName = new Label();
            txtFilterName = new TextBox();
            contextMenu1 = new ContextMenuStrip(components);
            cmdAutoRowSize = new ToolStripMenuItem();
            ((ISupportInitialize)dgv).BeginInit();
            panelTop.SuspendLayout();
            grpFilter.SuspendLayout();
            contextMenu1.SuspendLayout();
            SuspendLayout();
            // 
            // dgv
            // 
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2 });
            dgv.Dock = DockStyle.Fill;
            dgv.Location = new Point(4, 86);
            dgv.Margin = new Padding(4);
            dgv.Name = "dgv";
            dgv.Size = new Size(667, 520);
            dgv.TabIndex = 2;
            dgv.CellValueChanged += dgv_CellValueChanged;
            dgv.MouseClick += dgv_MouseClick;
            // 
            // Column1
            // 
            Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            Column1.DefaultCellStyle = dataGridViewCellStyle1;
            Column1.HeaderText = "Name";
            Column1.MinimumWidth = 30;
            Column1.Name = "Column1";
            Column1.Width = 69;
            // 
            // Column2
            // 
            Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column2.HeaderText = "Wert";
            Column2.MinimumWidth = 30;
            Column2.Name = "Column2";
            // 
            // panelTop
            // 
            panelTop.Controls.Add(grpFilter);
            panelTop.Dock = DockStyle.Top;
            panelTop.Location = new Point(4, 4);
            panelTop.Name = "panelTop";
            panelTop.Size = new Size(667, 82);
            panelTop.TabIndex = 1;
            // 
            // grpFilter
            // 
            grpFilter.Controls.Add(txtFilterWert);
            grpFilter.Controls.Add(lblFilterWert);
            grpFilter.Controls.Add(lblFilterName);
            grpFilter.Controls.Add(txtFilterName);
            grpFilter.Dock = DockStyle.Fill;
            grpFilter.Location = new Point(0, 0);
            grpFilter.Name = "grpFilter";
            grpFilter.Size = new Size(667, 82);
            grpFilter.TabIndex = 1;
            grpFilter.TabStop = false;
            grpFilter.Text = "Filtern";
            // 
            // txtFilterWert
            // 
            txtFilterWert.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtFilterWert.Location = new Point(95, 49);
            txtFilterWert.Name = "txtFilterWert";
            txtFilterWert.Size = new Size(562, 22);
            txtFilterWert.TabIndex = 4;
            txtFilterWert.TextChanged += txtFilterWert_TextChanged;
            // 
            // lblFilterWert
            // 
            lblFilterWert.AutoSize = true;
            lblFilterWert.Location = new Point(6, 49);
            lblFilterWert.Name = "lblFilterWert";
            lblFilterWert.Size = new Size(35, 16);
            lblFilterWert.TabIndex = 4;
            lblFilterWert.Text = "Wert";
            // 
            // lblFilterName
            // 
            lblFilterName.AutoSize = true;
            lblFilterName.Location = new Point(6, 24);
            lblFilterName.Name = "lblFilterName";
            lblFilterName.Size = new Size(44, 16);
            lblFilterName.TabIndex = 3;
            lblFilterName.Text = "Name";
            // 
            // txtFilterName
            // 
            txtFilterName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtFilterName.Location = new Point(95, 21);
            txtFilterName.Name = "txtFilterName";
            txtFilterName.Size = new Size(562, 22);
            txtFilterName.TabIndex = 3;
            txtFilterName.TextChanged += txtFilterName_TextChanged;
            // 
            // contextMenu1
            // 
            contextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { cmdAutoRowSize });
            contextMenu1.Name = "contextMenu1";
            contextMenu1.Size = new Size(186, 26);
            // 
            // cmdAutoRowSize
            // 
            cmdAutoRowSize.Name = "cmdAutoRowSize";
            cmdAutoRowSize.Size = new Size(185, 22);
            cmdAutoRowSize.Text = "Optimale Zeilenhöhe";
            cmdAutoRowSize.Click += cmdAutoRowSize_Click;
            // 
            // ucDGVFilter
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dgv);
            Controls.Add(panelTop);
            Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margin = new Padding(4);
            Name = "ucDGVFilter";
            Padding = new Padding(4);
            Size = new Size(675, 610);
            ((ISupportInitialize)dgv).EndInit();
            panelTop.ResumeLayout(false);
            grpFilter.ResumeLayout(false);
            grpFilter.PerformLayout();
            contextMenu1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private DataTable dt;
        private IContainer components = null;
        public DataGridView dgv;
        private Panel panelTop;
        private TextBox txtFilterName;
        private GroupBox grpFilter;
        private TextBox txtFilterWert;
        private Label lblFilterWert;
        private Label lblFilterName;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private ContextMenuStrip contextMenu1;
        private ToolStripMenuItem cmdAutoRowSize;
    }
}
