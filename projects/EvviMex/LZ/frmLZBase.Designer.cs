using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvviMex.LZ
{
    partial class frmLZBase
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
            lblStatus = new Label();
            lblKey = new Label();
            txtKey = new TextBox();
            lblLine1 = new Label();
            txtLine1 = new TextBox();
            lblLine2 = new Label();
            txtLine2 = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblStatus
            // 
            lblStatus.Location = new Point(12, 12);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(420, 40);
            lblStatus.TabIndex = 0;
            // 
            // lblKey
            // 
            lblKey.AutoSize = true;
            lblKey.Location = new Point(12, 62);
            lblKey.Name = "lblKey";
            lblKey.Size = new Size(85, 13);
            lblKey.TabIndex = 1;
            lblKey.Text = "Lizenzschlüssel";
            // 
            // txtKey
            // 
            txtKey.CharacterCasing = CharacterCasing.Upper;
            txtKey.Location = new Point(130, 59);
            txtKey.MaxLength = 35;
            txtKey.Name = "txtKey";
            txtKey.Size = new Size(302, 20);
            txtKey.TabIndex = 2;
            // 
            // lblLine1
            // 
            lblLine1.AutoSize = true;
            lblLine1.Location = new Point(12, 91);
            lblLine1.Name = "lblLine1";
            lblLine1.Size = new Size(74, 13);
            lblLine1.TabIndex = 3;
            lblLine1.Text = "Lizenziert für";
            // 
            // txtLine1
            // 
            txtLine1.Location = new Point(130, 88);
            txtLine1.Name = "txtLine1";
            txtLine1.Size = new Size(302, 20);
            txtLine1.TabIndex = 4;
            // 
            // lblLine2
            // 
            lblLine2.AutoSize = true;
            lblLine2.Location = new Point(12, 120);
            lblLine2.Name = "lblLine2";
            lblLine2.Size = new Size(32, 13);
            lblLine2.TabIndex = 5;
            lblLine2.Text = "Firma";
            // 
            // txtLine2
            // 
            txtLine2.Location = new Point(130, 117);
            txtLine2.Name = "txtLine2";
            txtLine2.Size = new Size(302, 20);
            txtLine2.TabIndex = 6;
            // 
            // btnOK
            // 
            btnOK.Location = new Point(276, 150);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 7;
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(357, 150);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "Abbrechen";
            // 
            // frmLZBase
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(444, 185);
            Controls.Add(lblStatus);
            Controls.Add(lblKey);
            Controls.Add(txtKey);
            Controls.Add(lblLine1);
            Controls.Add(txtLine1);
            Controls.Add(lblLine2);
            Controls.Add(txtLine2);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmLZBase";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
            PerformLayout();
        }

        private IContainer components = null;
        protected Label lblStatus;
        private Label lblKey;
        protected TextBox txtKey;
        protected Label lblLine1;
        protected TextBox txtLine1;
        protected Label lblLine2;
        protected TextBox txtLine2;
        private Button btnOK;
        private Button btnCancel;
    }
}
