/*
 * Shows a dialog where the user picks a master worksheet, a name filter for target sheets and the
 * page-layout attributes to copy, and hands the choice back as a CopyPageSettingsParameter. The
 * constructor builds the controls, then Init fills the sorted sheet list and restores the last
 * choices from the registry. On Ok, cmdOk_Click checks that the master exists, counts the target
 * sheets and asks for confirmation when there is more than one. It then fills MyParameter, writes
 * the choices back to the registry and hides with DialogResult.OK. The copy itself is not done
 * here; the caller reads MyParameter after an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using EvviMex.OfficeTools.Excel.Helper;
using System.Linq;

namespace EvviMex.OfficeTools.Excel.Forms
{
    public class frmCopyPageSettings : Form
    {

        #region Private var

        /// <summary>
        /// Source of the sheet names and of the active and selected sheets. It is set in the
        /// constructor before Init reads it.
        /// </summary>
        private ExcelWorkbookAdapter _ewa;
        /// <summary>
        /// Sorted once in Init. Its indices match the items of cboMasterSheet, which RestoreValues
        /// relies on when it turns a name into a SelectedIndex.
        /// </summary>
        private List<string> _sheetNames;

        #region RegString
        // --> local system user
        private const string RegPath = @"HKCU\Software\EvviMex\Excel\CopyPageSettings";
        /// <summary>
        /// Value names under RegPath. Each one is read in RestoreValues and written in SaveValues
        /// for one control, so renaming one drops the value stored under the old name.
        /// </summary>
        private const string RegKey_Master = @"Master";
        private const string RegKey_Slave = @"Slave";
        private const string RegKey_Orientation = @"Orientation";
        private const string RegKey_Margins = @"Margins";
        private const string RegKey_Scalefactors = @"ScaleFactors";
        private const string RegKey_CenterOnPage = @"CenterOnPage";
        private const string RegKey_ScaleWithDocument = @"ScaleWithDocument";
        private const string RegKey_AdjustOnPagemargins = @"AdjustOnPageMargins";
        private const string RegKey_HeaderText = @"HeaderText";
        private const string RegKey_FooterText = @"FooterText";
        private const string RegKey_PrintArea = @"PrintArea";
        private const string RegKey_PrintTitles = @"PrintTitles";
        #endregion
        #endregion

        #region Public var
        /// <summary>
        /// Assigned only when cmdOk_Click passes every check. Cancel and the early returns leave it
        /// unchanged.
        /// </summary>
        public CopyPageSettingsParameter MyParameter;
        #endregion

        #region Controls

        private IContainer components;
        private GroupBox grpInfo;
        private Label lblInfo;
        private GroupBox grpMaster;
        private ComboBox cboMasterSheet;
        private GroupBox grpSlave;
        private TextBox txtSlaveFilterName;
        private PictureBox picInfoSalveNames;
        private Label lblExample;
        private GroupBox grpAttributs;
        private CheckBox chkScaleWithDocument;
        private CheckBox chkCenterOnPage;
        private CheckBox chkScalefactor;
        private CheckBox chkMargins;
        private CheckBox chkOrientation;
        private CheckBox chkAdjustOnPagemargin;
        private Button cmdOk;
        private Button cmdCancel;
        private CheckBox chkFooterText;
        private CheckBox chkHeaderText;
        private ErrorProvider errorProvider1;
        private CheckBox chkPrintArea;
        private CheckBox chkPrintTitles;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run before Init, because Init fills and selects controls that
        /// it creates.
        /// </summary>
        public frmCopyPageSettings(ExcelWorkbookAdapter ewa)
        {
            InitializeComponent();
            _ewa = ewa;
            Init();
        }

        #endregion

        #region Private method

        private void Init()
        {
            _sheetNames = _ewa.GetAllSheetNames(true, false);
            _sheetNames.Sort();

            cboMasterSheet.Items.AddRange(_sheetNames.ToArray());
            // Selects the first sheet as a starting point. RestoreValues then replaces this
            // selection.
            cboMasterSheet.SelectedIndex = 0;

            RestoreValues();

            // Appends the [selected] keyword to the designer's example text, so the label ends
            // with: oder "[selected]".
            lblExample.Text = lblExample.Text + " oder \"[selected]\"";
        }

        #endregion

        #region Private handler

        private void cmdOk_Click(object sender, EventArgs e)
        {
            errorProvider1.Clear();

            // Reads the names fresh from the workbook instead of _sheetNames, so sheets renamed
            // while the dialog was open are checked against their current names.
            var isNamesAll = _ewa.GetAllSheetNames(true, false);
            var used = 0;

            var masterName = cboMasterSheet.Text.ToLower();
            // The combo text can be typed, so the master is looked up case-insensitively.
            // masterSheet takes the workbook's own spelling: typing "tabelle1" yields "Tabelle1".
            var masterSheet = isNamesAll.FirstOrDefault(x => x.Equals(masterName, StringComparison.CurrentCultureIgnoreCase));
            if (masterSheet == null)
            {
                errorProvider1.SetError(cboMasterSheet, @"Fehler: Dieser Blattname existiert nicht!");
                return;
            }

            // Only this exact, case-sensitive text switches to the currently selected sheets. In
            // this branch the master is not removed from the count.
            if (txtSlaveFilterName.Text == @"[selected]")
            {
                used = _ewa.GetAllSelectedWorksheetNames().Count;
            }
            else
            {
                // Counts the filter matches other than the master. For example, with sheets RW_1,
                // RW_2 and Intern, filter RW_* and master RW_1, the count is 1.
                for (int i = 0; i < isNamesAll.Count; i++)
                {
                    if (StringTools.MatchSearchStringEx(isNamesAll[i], txtSlaveFilterName.Text, false))
                        if (isNamesAll[i].ToLower() != masterName)
                            used++;
                }
            }

            // When nothing matches, the dialog warns and stays open so the filter can be
            // corrected.
            if (used == 0)
            {
                MessageBox.Show(@"Keine Arbeitsblätter passen zum gesetzten Filternamen [" + txtSlaveFilterName.Text + @"].", @"Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Confirmation is asked only for more than one target. Any answer but Yes, including
            // Cancel or closing the box, returns and leaves the dialog open.
            if (used > 1)
            {
                if (MessageBox.Show($@"Die Seiten-Layout-Einstellungen von total {used} Arbeitsblätter werden gemäss dem Blatt [{cboMasterSheet.Text}] eingestellt.{"\r\n"}Jetzt starten?", @"Aktion ausführen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            // SlaveFilter keeps the raw filter text. The target sheets are not resolved into this
            // object.
            MyParameter = new CopyPageSettingsParameter
            {
                Master = masterSheet,
                SlaveFilter = txtSlaveFilterName.Text,
                ApplyOrientation = chkOrientation.Checked,
                ApplyMargins = chkMargins.Checked,
                ApplyScalefactors = chkScalefactor.Checked,
                ApplyCenterOnPage = chkCenterOnPage.Checked,
                ApplySacleWithDocument = chkScaleWithDocument.Checked,
                ApplyAdjustOnPageMargin= chkAdjustOnPagemargin.Checked,
                ApplyHeaderText = chkHeaderText.Checked,
                ApplyFooterText = chkFooterText.Checked,
                ApplyPrintArea = chkPrintArea.Checked,
                ApplyPrintTitles = chkPrintTitles.Checked
            };

            // Must follow the assignment above, because SaveValues reads MyParameter.Master.
            SaveValues();
            DialogResult = DialogResult.OK;
            // The form is hidden, not disposed, so the caller can still read MyParameter.
            Hide();
        }

        private void RestoreValues()
        {
            var val = DVRegistry.ReadValue<string>(RegPath, RegKey_Master, string.Empty);
            // IndexOf is case-sensitive. SaveValues stores the workbook's spelling of the master,
            // so a stored name matches unless the sheet has been renamed or deleted since.
            var index = _sheetNames.IndexOf(val);
            if (index >= 0)
            {
                cboMasterSheet.SelectedIndex = index;
            }
            else
            {
                // use the active worksheet
                index = _sheetNames.IndexOf(((Microsoft.Office.Interop.Excel._Worksheet)_ewa.ActiveWorksheet).Name);
                // If the active sheet's name is not in _sheetNames, the index is -1, which clears
                // the selection. Ok then reports the empty master as not found.
                cboMasterSheet.SelectedIndex = index;
            }

            // On first use nothing is stored, so the filter starts empty and every box starts
            // unchecked.
            txtSlaveFilterName.Text = DVRegistry.ReadValue<string>(RegPath, RegKey_Slave, string.Empty);
            chkOrientation.Checked = DVRegistry.ReadValue<bool>(RegPath, RegKey_Orientation, false);
            chkMargins.Checked = DVRegistry.ReadValue<bool>(RegPath, RegKey_Margins, false);
            chkScalefactor.Checked = DVRegistry.ReadValue<bool>(RegPath, RegKey_Scalefactors, false);
            chkCenterOnPage.Checked = DVRegistry.ReadValue<bool>(RegPath, RegKey_CenterOnPage, false);
            chkScaleWithDocument.Checked = DVRegistry.ReadValue<bool>(RegPath, RegKey_ScaleWithDocument, false);
            chkAdjustOnPagemargin.Checked = DVRegistry.ReadValue<bool>(RegPath, RegKey_AdjustOnPagemargins, false);
            chkHeaderText.Checked = DVRegistry.ReadValue<bool>(RegPath, RegKey_HeaderText, false);
            chkFooterText.Checked = DVRegistry.ReadValue<bool>(RegPath, RegKey_FooterText, false);
            chkPrintArea.Checked = DVRegistry.ReadValue<bool>(RegPath, RegKey_PrintArea, false);
            chkPrintTitles.Checked = DVRegistry.ReadValue<bool>(RegPath, RegKey_PrintTitles, false);
        }

        private void SaveValues()
        {
            DVRegistry.WriteValue<string>(RegPath, RegKey_Master, MyParameter.Master);
            DVRegistry.WriteValue<string>(RegPath, RegKey_Slave, txtSlaveFilterName.Text);
            DVRegistry.WriteValue<bool>(RegPath, RegKey_Orientation, chkOrientation.Checked);
            DVRegistry.WriteValue<bool>(RegPath, RegKey_Margins, chkMargins.Checked);
            DVRegistry.WriteValue<bool>(RegPath, RegKey_Scalefactors, chkScalefactor.Checked);
            DVRegistry.WriteValue<bool>(RegPath, RegKey_CenterOnPage, chkCenterOnPage.Checked);
            DVRegistry.WriteValue<bool>(RegPath, RegKey_ScaleWithDocument, chkScaleWithDocument.Checked);
            DVRegistry.WriteValue<bool>(RegPath, RegKey_AdjustOnPagemargins, chkAdjustOnPagemargin.Checked);
            DVRegistry.WriteValue<bool>(RegPath, RegKey_HeaderText, chkHeaderText.Checked);
            DVRegistry.WriteValue<bool>(RegPath, RegKey_FooterText, chkFooterText.Checked);
            DVRegistry.WriteValue<bool>(RegPath, RegKey_PrintArea, chkPrintArea.Checked);
            DVRegistry.WriteValue<bool>(RegPath, RegKey_PrintTitles, chkPrintTitles.Checked);
        }

        /// <summary>
        /// cmdCancel is also the form's CancelButton and has DialogResult.Cancel set in the
        /// designer, so Esc ends the dialog the same way.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Hide();
        }

        /// <summary>
        /// Explains the filter syntax: an exact name, wildcards, [selected], or empty or * for all
        /// sheets.
        /// </summary>
        private void picInfoSalveNames_Click(object sender, EventArgs e)
        {
            MessageBox.Show(@"Sollen die Einstellungen nur auf ein Blatt übernommen werden, dann exakt diesen Blattnamen eingeben." + "\r\n" +
                @"Mehrere Blätter können bearbeitet werden, indem für den Namen ein Filter wie RW_* oder *Intern oder *1* angegeben wird." + "\r\n" +
            @"Möchten Sie die Einstellungen auf die aktuell selektierten Blätter übernehmen, dann geben Sie [selected] ein." + "\r\n" +
            @"Bei einer leeren Eingabe oder nur * werden die Einstellungen vom Masterblatt auf ALLE Blätter übernommen.",
                @"Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The groups are docked to the top, and their order in the form's Controls.Add calls
        /// decides the stacking. The group added last, grpInfo, ends up at the top, so changing
        /// that order rearranges the layout.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(frmCopyPageSettings));
            grpInfo = new GroupBox();
            lblInfo = new Label();
            grpMaster = new GroupBox();
            cboMasterSheet = new ComboBox();
            grpSlave = new GroupBox();
            lblExample = new Label();
            picInfoSalveNames = new PictureBox();
            txtSlaveFilterName = new TextBox();
            grpAttributs = new GroupBox();
            chkFooterText = new CheckBox();
            chkHeaderText = new CheckBox();
            chkAdjustOnPagemargin = new CheckBox();
            chkScaleWithDocument = new CheckBox();
            chkCenterOnPage = new CheckBox();
            chkScalefactor = new CheckBox();
            chkMargins = new CheckBox();
            chkOrientation = new CheckBox();
            cmdOk = new Button();
            cmdCancel = new Button();
            errorProvider1 = new ErrorProvider(components);
            chkPrintArea = new CheckBox();
            chkPrintTitles = new CheckBox();
            grpInfo.SuspendLayout();
            grpMaster.SuspendLayout();
            grpSlave.SuspendLayout();
            ((ISupportInitialize)picInfoSalveNames).BeginInit();
            grpAttributs.SuspendLayout();
            ((ISupportInitialize)errorProvider1).BeginInit();
            SuspendLayout();
            //
            // grpInfo
            //
            grpInfo.Controls.Add(lblInfo);
            grpInfo.Dock = DockStyle.Top;
            grpInfo.Location = new Point(3, 3);
            grpInfo.Margin = new Padding(4);
            grpInfo.Name = "grpInfo";
            grpInfo.Padding = new Padding(4);
            grpInfo.Size = new Size(552, 88);
            grpInfo.TabIndex = 0;
            grpInfo.TabStop = false;
            grpInfo.Text = "Info";
            //
            // lblInfo
            //
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.Location = new Point(4, 19);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(544, 65);
            lblInfo.TabIndex = 0;
            lblInfo.Text = "Übeträgt die Seiteneinstellungen von einem Vorlage-Blatt (Master) auf ein oder mehrere andere Blätter. Es kann gewählt werden, welche Attribute alles übertragen werden sollen.\r\n";
            //
            // grpMaster
            //
            grpMaster.Controls.Add(cboMasterSheet);
            grpMaster.Dock = DockStyle.Top;
            grpMaster.Location = new Point(3, 91);
            grpMaster.Name = "grpMaster";
            grpMaster.Size = new Size(552, 55);
            grpMaster.TabIndex = 1;
            grpMaster.TabStop = false;
            grpMaster.Text = "Vorlage (Master)";
            //
            // cboMasterSheet
            //
            cboMasterSheet.FormattingEnabled = true;
            cboMasterSheet.Location = new Point(7, 21);
            cboMasterSheet.Name = "cboMasterSheet";
            cboMasterSheet.Size = new Size(259, 24);
            cboMasterSheet.TabIndex = 0;
            //
            // grpSlave
            //
            grpSlave.Controls.Add(lblExample);
            grpSlave.Controls.Add(picInfoSalveNames);
            grpSlave.Controls.Add(txtSlaveFilterName);
            grpSlave.Dock = DockStyle.Top;
            grpSlave.Location = new Point(3, 146);
            grpSlave.Name = "grpSlave";
            grpSlave.Size = new Size(552, 76);
            grpSlave.TabIndex = 2;
            grpSlave.TabStop = false;
            grpSlave.Text = "Anwenden auf diese Arbeitsblätter";
            //
            // lblExample
            //
            lblExample.AutoSize = true;
            lblExample.Location = new Point(8, 49);
            lblExample.Name = "lblExample";
            lblExample.Size = new Size(219, 16);
            lblExample.TabIndex = 2;
            lblExample.Text = "z.B. \"*\" oder \"RW*\" oder \"Tabelle 1\"";
            //
            // picInfoSalveNames
            //
            picInfoSalveNames.Image = Properties.Resources.Info_24_24;
            picInfoSalveNames.Location = new Point(297, 21);
            picInfoSalveNames.Name = "picInfoSalveNames";
            picInfoSalveNames.Size = new Size(24, 24);
            picInfoSalveNames.TabIndex = 1;
            picInfoSalveNames.TabStop = false;
            picInfoSalveNames.Click += picInfoSalveNames_Click;
            //
            // txtSlaveFilterName
            //
            txtSlaveFilterName.Location = new Point(7, 21);
            txtSlaveFilterName.Name = "txtSlaveFilterName";
            txtSlaveFilterName.Size = new Size(259, 22);
            txtSlaveFilterName.TabIndex = 0;
            //
            // grpAttributs
            //
            grpAttributs.Controls.Add(chkPrintTitles);
            grpAttributs.Controls.Add(chkPrintArea);
            grpAttributs.Controls.Add(chkFooterText);
            grpAttributs.Controls.Add(chkHeaderText);
            grpAttributs.Controls.Add(chkAdjustOnPagemargin);
            grpAttributs.Controls.Add(chkScaleWithDocument);
            grpAttributs.Controls.Add(chkCenterOnPage);
            grpAttributs.Controls.Add(chkScalefactor);
            grpAttributs.Controls.Add(chkMargins);
            grpAttributs.Controls.Add(chkOrientation);
            grpAttributs.Dock = DockStyle.Top;
            grpAttributs.Location = new Point(3, 222);
            grpAttributs.Name = "grpAttributs";
            grpAttributs.Size = new Size(552, 299);
            grpAttributs.TabIndex = 3;
            grpAttributs.TabStop = false;
            grpAttributs.Text = "Diese Einstellungen übertragen";
            //
            // chkFooterText
            //
            chkFooterText.AutoSize = true;
            chkFooterText.Location = new Point(11, 206);
            chkFooterText.Name = "chkFooterText";
            chkFooterText.Size = new Size(118, 20);
            chkFooterText.TabIndex = 7;
            chkFooterText.Text = "Fusszeilentexte";
            chkFooterText.UseVisualStyleBackColor = true;
            //
            // chkHeaderText
            //
            chkHeaderText.AutoSize = true;
            chkHeaderText.Location = new Point(11, 180);
            chkHeaderText.Name = "chkHeaderText";
            chkHeaderText.Size = new Size(116, 20);
            chkHeaderText.TabIndex = 6;
            chkHeaderText.Text = "Kopfzeilentexte";
            chkHeaderText.UseVisualStyleBackColor = true;
            //
            // chkAdjustOnPagemargin
            //
            chkAdjustOnPagemargin.AutoSize = true;
            chkAdjustOnPagemargin.Location = new Point(11, 154);
            chkAdjustOnPagemargin.Name = "chkAdjustOnPagemargin";
            chkAdjustOnPagemargin.Size = new Size(193, 20);
            chkAdjustOnPagemargin.TabIndex = 5;
            chkAdjustOnPagemargin.Text = "An Seitenrändern ausrichten";
            chkAdjustOnPagemargin.UseVisualStyleBackColor = true;
            //
            // chkScaleWithDocument
            //
            chkScaleWithDocument.AutoSize = true;
            chkScaleWithDocument.Location = new Point(11, 128);
            chkScaleWithDocument.Name = "chkScaleWithDocument";
            chkScaleWithDocument.Size = new Size(165, 20);
            chkScaleWithDocument.TabIndex = 4;
            chkScaleWithDocument.Text = "Mit Dokument skalieren";
            chkScaleWithDocument.UseVisualStyleBackColor = true;
            //
            // chkCenterOnPage
            //
            chkCenterOnPage.AutoSize = true;
            chkCenterOnPage.Location = new Point(11, 102);
            chkCenterOnPage.Name = "chkCenterOnPage";
            chkCenterOnPage.Size = new Size(171, 20);
            chkCenterOnPage.TabIndex = 3;
            chkCenterOnPage.Text = "Zentrierung auf der Seite";
            chkCenterOnPage.UseVisualStyleBackColor = true;
            //
            // chkScalefactor
            //
            chkScalefactor.AutoSize = true;
            chkScalefactor.Location = new Point(11, 76);
            chkScalefactor.Name = "chkScalefactor";
            chkScalefactor.Size = new Size(181, 20);
            chkScalefactor.TabIndex = 2;
            chkScalefactor.Text = "Skalierung  (Zoomgrösse)";
            chkScalefactor.UseVisualStyleBackColor = true;
            //
            // chkMargins
            //
            chkMargins.AutoSize = true;
            chkMargins.Location = new Point(11, 50);
            chkMargins.Name = "chkMargins";
            chkMargins.Size = new Size(161, 20);
            chkMargins.TabIndex = 1;
            chkMargins.Text = "Ränder (links, oben, ...)";
            chkMargins.UseVisualStyleBackColor = true;
            //
            // chkOrientation
            //
            chkOrientation.AutoSize = true;
            chkOrientation.Location = new Point(11, 24);
            chkOrientation.Name = "chkOrientation";
            chkOrientation.Size = new Size(233, 20);
            chkOrientation.TabIndex = 0;
            chkOrientation.Text = "Blattausrichtung (Hoch/Querformat)";
            chkOrientation.UseVisualStyleBackColor = true;
            //
            // cmdOk
            //
            cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdOk.Location = new Point(223, 530);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(163, 29);
            cmdOk.TabIndex = 4;
            cmdOk.Text = "Ok";
            cmdOk.UseVisualStyleBackColor = true;
            cmdOk.Click += cmdOk_Click;
            //
            // cmdCancel
            //
            cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(392, 530);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(163, 29);
            cmdCancel.TabIndex = 5;
            cmdCancel.Text = "Abbrechen";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += cmdCancel_Click;
            //
            // errorProvider1
            //
            errorProvider1.ContainerControl = this;
            //
            // chkPrintArea
            //
            chkPrintArea.AutoSize = true;
            chkPrintArea.Location = new Point(11, 232);
            chkPrintArea.Name = "chkPrintArea";
            chkPrintArea.Size = new Size(106, 20);
            chkPrintArea.TabIndex = 8;
            chkPrintArea.Text = "Druckbereich";
            chkPrintArea.UseVisualStyleBackColor = true;
            //
            // chkPrintTitles
            //
            chkPrintTitles.AutoSize = true;
            chkPrintTitles.Location = new Point(11, 258);
            chkPrintTitles.Name = "chkPrintTitles";
            chkPrintTitles.Size = new Size(201, 20);
            chkPrintTitles.TabIndex = 9;
            chkPrintTitles.Text = "Wiederholung-Zeilen/Spalten";
            chkPrintTitles.UseVisualStyleBackColor = true;
            //
            // frmCopyPageSettings
            //
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cmdCancel;
            ClientSize = new Size(558, 565);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOk);
            Controls.Add(grpAttributs);
            Controls.Add(grpSlave);
            Controls.Add(grpMaster);
            Controls.Add(grpInfo);
            Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmCopyPageSettings";
            Padding = new Padding(3);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Seiteneinstellungen übertragen";
            grpInfo.ResumeLayout(false);
            grpMaster.ResumeLayout(false);
            grpSlave.ResumeLayout(false);
            grpSlave.PerformLayout();
            ((ISupportInitialize)picInfoSalveNames).EndInit();
            grpAttributs.ResumeLayout(false);
            grpAttributs.PerformLayout();
            ((ISupportInitialize)errorProvider1).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
