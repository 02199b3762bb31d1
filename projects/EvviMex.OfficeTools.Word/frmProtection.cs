/*
 * Shows a modal dialog that either applies form-field-only protection to a Word document or
 * removes it, depending on whether the adapter reports the document as protected when the dialog
 * is built. The constructor reads that state once and sets the captions to match. It also enables
 * the confirmation box only when protection is being set. The OK handler checks the typed password
 * and calls ProtectDocument. It sets DialogResult to OK only when nothing failed; on any failure
 * it shows a message and leaves the dialog open.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Windows.Forms;
using EvviMex.OfficeTools.Word.Properties;

namespace EvviMex.OfficeTools.Word
{
    public class frmProtection : Form
    {
        WordDocumentAdapter _wda;
        /// <summary>
        /// Read once in the constructor. cmdOk_Click branches on this value rather than asking the
        /// adapter again, so a protection change made while the dialog is open is not noticed.
        /// </summary>
        bool _initProtected;

        System.ComponentModel.IContainer components = null;

        GroupBox fraFormularschutz;
        TextBox txtPassword;
        Button cmdOk;
        Button cmdCancel;
        Label lblPassword;
        Label lblVerifyPassword;
        TextBox txtPassword2;

        public frmProtection(WordDocumentAdapter wda)
        {
            InitializeComponent();

            this.lblPassword.Text = Resources.frmProtection_Password;
            this.lblVerifyPassword.Text = Resources.frmProtection_VerifyPassword;
            this.cmdOk.Text = Resources.cmdOk;
            this.cmdCancel.Text = Resources.cmdCancel;

            _wda = wda;

            _initProtected = _wda.IsDocumentProtected();

            if (_initProtected)
            {
                this.Text = Resources.frmProtection_Text2;
                fraFormularschutz.Text = Resources.frmProtection_fra2;
            }
            else
            {
                this.Text = Resources.frmProtection_Text1;
                fraFormularschutz.Text = Resources.frmProtection_fra1;
            }

            // A confirmation entry is needed only when choosing a new password, so it is greyed
            // out in unprotect mode.
            lblVerifyPassword.Enabled = !_initProtected;
            txtPassword2.Enabled = !_initProtected;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_initProtected)
                {
                    // Schutz wurde nicht aktiviert und soll es werden: passwortschutz

                    if (txtPassword.Text == txtPassword2.Text)
                    {
                        // Two empty fields also match, so protection can be applied with an empty
                        // Password.
                        _wda.Password = txtPassword.Text;
                        _wda.ProtectDocument(DocumentProtectionType.AllowOnlyFormFields, true);
                    }
                    else
                    {
                        MessageBox.Show(Resources.frmProtection_ErrVerifyPW, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    // Fall 2: Der Schutz ist aktiv

                    if (txtPassword.Text == _wda.Password)
                    {
                        try
                        {
                            // Password is cleared only after ProtectDocument returns; if it
                            // throws, the stored password is kept.
                            _wda.ProtectDocument(DocumentProtectionType.NoProtection, true);
                            _wda.Password = string.Empty;
                        }
                        catch
                        {
                            MessageBox.Show(this, Resources.frmProtection_WrongPW, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, Resources.frmProtection_WrongPW, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception is shown in full, including its stack trace, and the dialog
                // stays open.
                MessageBox.Show(string.Format(Resources.frmProtection_CommonErr + "\r\n\r\n{0}", ex), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Every failure path returns before this line, so only success closes the dialog with
            // OK.
            this.DialogResult = DialogResult.OK;

            _wda = null;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            _wda = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both password boxes mask input with '*' and accept at most 20 characters. Enter maps to
        /// OK and Esc to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            fraFormularschutz = new GroupBox();
            lblVerifyPassword = new Label();
            txtPassword2 = new TextBox();
            lblPassword = new Label();
            txtPassword = new TextBox();
            cmdOk = new Button();
            cmdCancel = new Button();
            fraFormularschutz.SuspendLayout();
            SuspendLayout();
            // 
            // fraFormularschutz
            // 
            fraFormularschutz.Controls.Add(lblVerifyPassword);
            fraFormularschutz.Controls.Add(txtPassword2);
            fraFormularschutz.Controls.Add(lblPassword);
            fraFormularschutz.Controls.Add(txtPassword);
            fraFormularschutz.Dock = DockStyle.Top;
            fraFormularschutz.Location = new System.Drawing.Point(5, 5);
            fraFormularschutz.Margin = new Padding(4);
            fraFormularschutz.Name = "fraFormularschutz";
            fraFormularschutz.Padding = new Padding(4);
            fraFormularschutz.Size = new System.Drawing.Size(422, 100);
            fraFormularschutz.TabIndex = 0;
            fraFormularschutz.TabStop = false;
            fraFormularschutz.Text = "Formularschutz";
            // 
            // lblVerifyPassword
            // 
            lblVerifyPassword.AutoSize = true;
            lblVerifyPassword.Location = new System.Drawing.Point(9, 65);
            lblVerifyPassword.Margin = new Padding(4, 0, 4, 0);
            lblVerifyPassword.Name = "lblVerifyPassword";
            lblVerifyPassword.Size = new System.Drawing.Size(142, 16);
            lblVerifyPassword.TabIndex = 5;
            lblVerifyPassword.Text = "Passwort wiederholen:";
            // 
            // txtPassword2
            // 
            txtPassword2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtPassword2.Location = new System.Drawing.Point(227, 62);
            txtPassword2.Margin = new Padding(4);
            txtPassword2.MaxLength = 20;
            txtPassword2.Name = "txtPassword2";
            txtPassword2.PasswordChar = '*';
            txtPassword2.Size = new System.Drawing.Size(187, 22);
            txtPassword2.TabIndex = 4;
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Location = new System.Drawing.Point(9, 33);
            lblPassword.Margin = new Padding(4, 0, 4, 0);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(66, 16);
            lblPassword.TabIndex = 3;
            lblPassword.Text = "Passwort:";
            // 
            // txtPassword
            // 
            txtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtPassword.Location = new System.Drawing.Point(227, 30);
            txtPassword.Margin = new Padding(4);
            txtPassword.MaxLength = 20;
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new System.Drawing.Size(187, 22);
            txtPassword.TabIndex = 2;
            //
            // cmdOk
            // 
            cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdOk.Location = new System.Drawing.Point(166, 113);
            cmdOk.Margin = new Padding(4);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new System.Drawing.Size(125, 28);
            cmdOk.TabIndex = 1;
            cmdOk.Text = "Ok";
            cmdOk.UseVisualStyleBackColor = true;
            cmdOk.Click += cmdOk_Click;
            // 
            // cmdCancel
            // 
            cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new System.Drawing.Point(299, 113);
            cmdCancel.Margin = new Padding(4);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(125, 28);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "Abbrechen";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += cmdCancel_Click;
            // 
            // frmProtection
            // 
            AcceptButton = cmdOk;
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cmdCancel;
            ClientSize = new System.Drawing.Size(432, 145);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOk);
            Controls.Add(fraFormularschutz);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Margin = new Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmProtection";
            Padding = new Padding(5);
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Dokumentschutz";
            fraFormularschutz.ResumeLayout(false);
            fraFormularschutz.PerformLayout();
            ResumeLayout(false);
        }
    }
}
