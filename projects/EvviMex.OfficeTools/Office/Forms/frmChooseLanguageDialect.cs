/*
 * Shows a modal picker of SpellCheckerLanguageInfo entries, preselects the one whose Id matches
 * the caller's ID and shows the current choice in a bold label. The constructor fills and sorts
 * the list, then InitLanguage loads localized texts and refreshes the label. The caller reads
 * SelectedSpellChecker after the dialog closes, and only the OK handler overwrites it.
 */
namespace EvviMex.OfficeTools.Office.Forms
{
    using EvviMex.OfficeTools.Office.Helper;
    using EvviMex.OfficeTools.Office.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmChooseLanguageDialect : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ListBox lstSpellCheckerList;
        private Panel bottomPanel;
        private Button cmdCancel;
        private Button cmdOk;
        private Panel panel1;
        private Label lblSelectedLanguage;
        private Label lblActLanguage;
        /// <summary>
        /// Holds the preselected entry from construction. OK replaces it with the list's selection,
        /// which may be null, while Cancel leaves it unchanged, so callers should check
        /// DialogResult before using it.
        /// </summary>
        public SpellCheckerLanguageInfo SelectedSpellChecker;

        public frmChooseLanguageDialect(List<SpellCheckerLanguageInfo> spellCheckerList, int selectedID)
        {
            this.InitializeComponent();
            for (int i = 0; i < spellCheckerList.Count; i++)
            {
                this.lstSpellCheckerList.Items.Add(spellCheckerList[i]);
                // The loop does not stop on a match, so with duplicate Ids the last matching entry
                // wins. With no match the field stays null and nothing is selected.
                if (selectedID == spellCheckerList[i].Id)
                {
                    this.SelectedSpellChecker = spellCheckerList[i];
                }
            }
            if (this.SelectedSpellChecker != null)
            {
                this.lstSpellCheckerList.SelectedItem = this.SelectedSpellChecker;
            }
            this.lstSpellCheckerList.Sorted = true;
            // OK stays disabled when the list is empty.
            this.cmdOk.Enabled = spellCheckerList.Count > 0;
            this.InitLanguage();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            this.SelectedSpellChecker = this.lstSpellCheckerList.SelectedItem as SpellCheckerLanguageInfo;
            base.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChooseLanguageDialect));
            this.lstSpellCheckerList = new ListBox();
            this.bottomPanel = new Panel();
            this.cmdCancel = new Button();
            this.cmdOk = new Button();
            this.panel1 = new Panel();
            this.lblActLanguage = new Label();
            this.lblSelectedLanguage = new Label();
            this.bottomPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.lstSpellCheckerList.Dock = DockStyle.Fill;
            this.lstSpellCheckerList.FormattingEnabled = true;
            this.lstSpellCheckerList.ItemHeight = 0x10;
            this.lstSpellCheckerList.Location = new Point(3, 60);
            this.lstSpellCheckerList.Name = "lstSpellCheckerList";
            this.lstSpellCheckerList.ScrollAlwaysVisible = true;
            this.lstSpellCheckerList.Size = new Size(0x124, 0xa5);
            this.lstSpellCheckerList.TabIndex = 0;
            this.lstSpellCheckerList.SelectedIndexChanged += new EventHandler(this.lstSpellCheckerList_SelectedIndexChanged);
            this.bottomPanel.Controls.Add(this.cmdCancel);
            this.bottomPanel.Controls.Add(this.cmdOk);
            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Location = new Point(3, 0xe1);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new Size(0x124, 0x33);
            this.bottomPanel.TabIndex = 1;
            this.cmdCancel.Anchor = AnchorStyles.Top;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(0x94, 10);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(0x88, 0x21);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            this.cmdOk.Anchor = AnchorStyles.Top;
            this.cmdOk.Location = new Point(7, 10);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new Size(0x88, 0x21);
            this.cmdOk.TabIndex = 0;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
            this.panel1.Controls.Add(this.lblSelectedLanguage);
            this.panel1.Controls.Add(this.lblActLanguage);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x124, 0x39);
            this.panel1.TabIndex = 2;
            this.lblActLanguage.AutoSize = true;
            this.lblActLanguage.Location = new Point(4, 9);
            this.lblActLanguage.Name = "lblActLanguage";
            this.lblActLanguage.Size = new Size(0xa1, 0x10);
            this.lblActLanguage.TabIndex = 0;
            this.lblActLanguage.Text = "Aktuell gewählte Sprache:";
            this.lblSelectedLanguage.AutoSize = true;
            this.lblSelectedLanguage.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblSelectedLanguage.Location = new Point(4, 30);
            this.lblSelectedLanguage.Name = "lblSelectedLanguage";
            this.lblSelectedLanguage.Size = new Size(0x2d, 0x10);
            this.lblSelectedLanguage.TabIndex = 1;
            this.lblSelectedLanguage.Text = "keine";
            base.AcceptButton = this.cmdOk;
            base.AutoScaleDimensions = new SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.cmdCancel;
            base.ClientSize = new Size(0x12a, 0x117);
            base.Controls.Add(this.lstSpellCheckerList);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.bottomPanel);
            base.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Margin = new Padding(4);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmChooseLanguageDialect";
            base.Padding = new Padding(3);
            base.SizeGripStyle = SizeGripStyle.Show;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Dialekt wählen";
            this.bottomPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
        }

        private void InitLanguage()
        {
            base.Text = Resources.frmChooseLanguageDialect;
            this.cmdOk.Text = Resources.cmdOk;
            this.cmdCancel.Text = Resources.cmdCancel;
            this.lblActLanguage.Text = Resources.frmChooseLanguageDialect_lblActLanguage;
            // Called directly because the label must also show the "none" text when no entry was
            // preselected and SelectedIndexChanged therefore never fired.
            this.lstSpellCheckerList_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void lstSpellCheckerList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lstSpellCheckerList.SelectedItem != null)
            {
                this.lblSelectedLanguage.Text = this.lstSpellCheckerList.SelectedItem.ToString();
            }
            else
            {
                this.lblSelectedLanguage.Text = Resources.frmChooseLanguageDialect_noneLanguage;
            }
        }
    }
}
