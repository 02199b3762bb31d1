/*
 * A dialog that takes text from the clipboard, splits it on up to four delimiters in turn and
 * rejoins the pieces with one output separator, so the result can be pasted into an Excel
 * worksheet or put back on the clipboard. The constructor builds the controls, then restores the
 * last settings from the registry, then fills the input box, and each of these steps triggers a
 * rebuild of the output. Every edit to the input, a delimiter or a checkbox reruns MakeOutputText,
 * which reads the shared _delimiter2 field that the direction handlers set. Settings are written
 * back only from the Insert and Copy buttons.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace EvviMex.OfficeTools.Excel.Forms
{
    public class frmClipboardToExcel : Form
    {
        /// <summary>
        /// Target range passed in by the caller; it may be null, in which case Insert stays
        /// disabled and only Copy can deliver the result.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range _myCell;
        /// <summary>
        /// Separator used to rejoin split pieces: tab for left-to-right, CRLF for top-down, or the
        /// user's custom text.
        /// </summary>
        private string _delimiter2 = "\t";

        /// <summary>
        /// Settings key under the current user hive, shared by LoadSettings and SaveSettings; the
        /// two input delimiters use the literal value names "Delimiter1" and "Delimiter2".
        /// </summary>
        private const string RegPath_ExcelToolsMain = "HKCU\\Software\\EvviMex\\Excel\\InsertToExcelDialog";
        private const string RegKey_Delimiter = "Delimiter";
        private const string RegKey_DelimiterCr = "DelimiterCr";
        private const string RegKey_DelimiterTab = "DelimiterTab";
        private const string RegKey_OutputDirection = "OutputDirection";
        private const string RegKey_OutputDelimiter = "OutputDelimiter";
        private const string RegKeyRemoveEmptyEntries = "RemoveEmptyEntries";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton optTopDown;
        private System.Windows.Forms.RadioButton optLeftRight;
        private System.Windows.Forms.TextBox txtDelimiter1;
        private System.Windows.Forms.Label lblDelimiter;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Label lblOutputText;
        private System.Windows.Forms.Label lblInputText;
        private System.Windows.Forms.TextBox txtInput;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button cmdInsert;
        private System.Windows.Forms.Button cmdCopy;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.TextBox txtDelimiter2;
        private System.Windows.Forms.CheckBox chkDelimiterEnter;
        private System.Windows.Forms.CheckBox chkDelimiterTab;
        private System.Windows.Forms.TextBox txtOutputDelimiter;
        private System.Windows.Forms.RadioButton optSpez;
        private System.Windows.Forms.CheckBox chkRemoveEmptyElements;

        /// <summary>
        /// Order matters: controls must exist before settings are loaded, and settings load before
        /// Init so the clipboard text is transformed with the restored options.
        /// </summary>
        public frmClipboardToExcel(Microsoft.Office.Interop.Excel.Range myCell)
        {
            InitializeComponent();
            this._myCell = myCell;
            this.LoadSettings();
            this.Init();
        }

        private void Init()
        {
            if (System.Windows.Forms.Clipboard.ContainsText())
            {
                string text = System.Windows.Forms.Clipboard.GetText();
                // Clipboard text longer than 2000 characters is ignored, leaving the input box
                // empty.
                if (text.Length <= 2000)
                {
                    this.txtInput.Text = text;
                }
            }
            this.cmdInsert.Enabled = this._myCell != null;
            if (this._myCell != null)
            {
                // Assigning the zero enum value clears Excel's pending cut/copy mode.
                this._myCell.Application.CutCopyMode = default(XlCutCopyMode);
            }
        }

        private void cmdInsert_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Worksheet.Paste takes its data from the clipboard, so the output must be placed
                // there first; with both arguments missing it pastes at the sheet's current
                // selection, and _myCell only supplies the worksheet.
                System.Windows.Forms.Clipboard.SetText(this.txtOutput.Text);
                this.Hide();
                // The result is already OK before the paste, so if Paste throws, the error is
                // shown and the dialog still closes, but settings are not saved.
                this.DialogResult = DialogResult.OK;
                this._myCell.Worksheet.Paste(System.Type.Missing, System.Type.Missing);
                this.SaveSettings();
            }
            catch (System.Exception ex)
            {
                WinTools.DisplayErrorMsg(ex);
            }
        }

        private void cmdCopy_Click(object sender, System.EventArgs e)
        {
            // Clipboard.SetText rejects an empty string, so an empty output clears the clipboard
            // instead.
            if (this.txtOutput.Text == string.Empty)
            {
                System.Windows.Forms.Clipboard.Clear();
            }
            else
            {
                System.Windows.Forms.Clipboard.SetText(this.txtOutput.Text);
            }
            this.SaveSettings();
            this.DialogResult = DialogResult.OK;
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void GenerateOutput(object sender, System.EventArgs e)
        {
            this.MakeOutputText();
        }

        /// <summary>
        /// Each active stage hands the current text and its delimiter to StringToStringList, joins
        /// the list with _delimiter2 and feeds the result to the next stage. If no stage is active,
        /// str stays empty and the output is blank even when the input holds text.
        /// </summary>
        private void MakeOutputText()
        {
            string str = string.Empty;
            string input = this.txtInput.Text;
            System.StringSplitOptions stringSplitOptions = System.StringSplitOptions.None;
            if (this.chkRemoveEmptyElements.Checked)
            {
                stringSplitOptions = System.StringSplitOptions.RemoveEmptyEntries;
            }

            // Delimiters are trimmed, so a box holding only spaces counts as no delimiter.
            if (this.txtDelimiter1.Text.Trim() != string.Empty)
            {
                str = StringTools.StringListToString(StringTools.StringToStringList(input, this.txtDelimiter1.Text.Trim(), stringSplitOptions, true), this._delimiter2);
                input = str;
            }
            if (this.txtDelimiter2.Text.Trim() != string.Empty)
            {
                str = StringTools.StringListToString(StringTools.StringToStringList(input, this.txtDelimiter2.Text.Trim(), stringSplitOptions, true), this._delimiter2);
                input = str;
            }
            if (this.chkDelimiterTab.Checked)
            {
                str = StringTools.StringListToString(StringTools.StringToStringList(input, "\t", stringSplitOptions, true), this._delimiter2);
                input = str;
            }
            if (this.chkDelimiterEnter.Checked)
            {
                // Removing "\n" first turns CRLF line ends into single "\r" split points; as the
                // last stage, its result is not fed back into input.
                str = StringTools.StringListToString(StringTools.StringToStringList(input.Replace("\n", string.Empty), "\r", stringSplitOptions, true), this._delimiter2);
            }

            this.txtOutput.Text = str;
        }

        /// <summary>
        /// Wired to the Click of all three radio buttons and called from LoadSettings with null
        /// arguments; if none is checked, _delimiter2 keeps its previous value.
        /// </summary>
        private void DirectionChanged(object sender, System.EventArgs e)
        {
            if (this.optLeftRight.Checked)
            {
                this._delimiter2 = "\t";
            }

            if (this.optTopDown.Checked)
            {
                this._delimiter2 = "\r\n";
            }

            if (this.optSpez.Checked)
            {
                this._delimiter2 = this.txtOutputDelimiter.Text;
            }

            this.txtOutputDelimiter.Enabled = this.optSpez.Checked;
            this.MakeOutputText();
        }

        private void SaveSettings()
        {
            DVRegistry.WriteValue(frmClipboardToExcel.RegPath_ExcelToolsMain, "Delimiter1", this.txtDelimiter1.Text.Trim());
            DVRegistry.WriteValue(frmClipboardToExcel.RegPath_ExcelToolsMain, "Delimiter2", this.txtDelimiter2.Text.Trim());
            DVRegistry.WriteValue(frmClipboardToExcel.RegPath_ExcelToolsMain, frmClipboardToExcel.RegKey_DelimiterCr, this.chkDelimiterEnter.Checked);
            DVRegistry.WriteValue(frmClipboardToExcel.RegPath_ExcelToolsMain, frmClipboardToExcel.RegKey_DelimiterTab, this.chkDelimiterTab.Checked);
            // Direction is stored as 1 left-to-right, 2 top-down, 3 custom; a later check
            // overrides an earlier one and 1 is the fallback.
            int num = 1;
            if (this.optLeftRight.Checked)
            {
                num = 1;
            }

            if (this.optTopDown.Checked)
            {
                num = 2;
            }

            if (this.optSpez.Checked)
            {
                num = 3;
            }

            DVRegistry.WriteValue(frmClipboardToExcel.RegPath_ExcelToolsMain, frmClipboardToExcel.RegKey_OutputDirection, num);
            DVRegistry.WriteValue(frmClipboardToExcel.RegPath_ExcelToolsMain, frmClipboardToExcel.RegKey_OutputDelimiter, this.txtOutputDelimiter.Text);
            DVRegistry.WriteValue(frmClipboardToExcel.RegPath_ExcelToolsMain, frmClipboardToExcel.RegKeyRemoveEmptyEntries, this.chkRemoveEmptyElements.Checked);
        }

        private void LoadSettings()
        {
            // Missing values fall back to ";" as the first delimiter, no second delimiter, both
            // checkboxes off and left-to-right.
            this.txtDelimiter1.Text = DVRegistry.ReadValue(frmClipboardToExcel.RegPath_ExcelToolsMain, "Delimiter1", ";");
            this.txtDelimiter2.Text = DVRegistry.ReadValue(frmClipboardToExcel.RegPath_ExcelToolsMain, "Delimiter2", string.Empty);
            this.chkDelimiterEnter.Checked = DVRegistry.ReadValue(frmClipboardToExcel.RegPath_ExcelToolsMain, frmClipboardToExcel.RegKey_DelimiterCr, false);
            this.chkDelimiterTab.Checked = DVRegistry.ReadValue(frmClipboardToExcel.RegPath_ExcelToolsMain, frmClipboardToExcel.RegKey_DelimiterTab, false);
            switch (DVRegistry.ReadValue(frmClipboardToExcel.RegPath_ExcelToolsMain, frmClipboardToExcel.RegKey_OutputDirection, 1))
            {
                case 1:
                    this.optLeftRight.Checked = true;
                    break;
                case 2:
                    this.optTopDown.Checked = true;
                    break;
                case 3:
                    this.optSpez.Checked = true;
                    break;
                // Any stored number other than 1 to 3 falls back to left-to-right.
                default:
                    this.optLeftRight.Checked = true;
                    break;
            }
            this.txtOutputDelimiter.Text = DVRegistry.ReadValue(frmClipboardToExcel.RegPath_ExcelToolsMain, frmClipboardToExcel.RegKey_OutputDelimiter, string.Empty);
            this.chkRemoveEmptyElements.Checked = DVRegistry.ReadValue(frmClipboardToExcel.RegPath_ExcelToolsMain, frmClipboardToExcel.RegKeyRemoveEmptyEntries, false);
            // Setting txtOutputDelimiter.Text above fires txtSpezDelimiter_TextChanged, which
            // overwrites _delimiter2 whatever the direction; this call restores the separator that
            // matches the checked option.
            this.DirectionChanged(null, null);
        }

        /// <summary>
        /// Fires on any change of the custom box, including from LoadSettings; the user can type in
        /// it only while the custom option enables it.
        /// </summary>
        private void txtSpezDelimiter_TextChanged(object sender, System.EventArgs e)
        {
            this._delimiter2 = this.txtOutputDelimiter.Text;
            this.MakeOutputText();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Beyond layout, this wires the input box, both delimiter boxes and the three checkboxes
        /// to GenerateOutput, the radio buttons' Click to DirectionChanged, and makes Cancel the
        /// form's CancelButton, so Esc closes with a Cancel result.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClipboardToExcel));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkRemoveEmptyElements = new System.Windows.Forms.CheckBox();
            this.txtOutputDelimiter = new System.Windows.Forms.TextBox();
            this.optSpez = new System.Windows.Forms.RadioButton();
            this.chkDelimiterEnter = new System.Windows.Forms.CheckBox();
            this.chkDelimiterTab = new System.Windows.Forms.CheckBox();
            this.txtDelimiter2 = new System.Windows.Forms.TextBox();
            this.optTopDown = new System.Windows.Forms.RadioButton();
            this.optLeftRight = new System.Windows.Forms.RadioButton();
            this.txtDelimiter1 = new System.Windows.Forms.TextBox();
            this.lblDelimiter = new System.Windows.Forms.Label();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.lblOutputText = new System.Windows.Forms.Label();
            this.lblInputText = new System.Windows.Forms.Label();
            this.txtInput = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.cmdInsert = new System.Windows.Forms.Button();
            this.cmdCopy = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            this.groupBox1.Controls.Add(this.chkRemoveEmptyElements);
            this.groupBox1.Controls.Add(this.txtOutputDelimiter);
            this.groupBox1.Controls.Add(this.optSpez);
            this.groupBox1.Controls.Add(this.chkDelimiterEnter);
            this.groupBox1.Controls.Add(this.chkDelimiterTab);
            this.groupBox1.Controls.Add(this.txtDelimiter2);
            this.groupBox1.Controls.Add(this.optTopDown);
            this.groupBox1.Controls.Add(this.optLeftRight);
            this.groupBox1.Controls.Add(this.txtDelimiter1);
            this.groupBox1.Controls.Add(this.lblDelimiter);
            this.groupBox1.Controls.Add(this.txtOutput);
            this.groupBox1.Controls.Add(this.lblOutputText);
            this.groupBox1.Controls.Add(this.lblInputText);
            this.groupBox1.Controls.Add(this.txtInput);
            this.groupBox1.Controls.Add(this.lblInfo);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(833, 510);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.chkRemoveEmptyElements.AutoSize = true;
            this.chkRemoveEmptyElements.Location = new System.Drawing.Point(9, 365);
            this.chkRemoveEmptyElements.Name = "chkRemoveEmptyElements";
            this.chkRemoveEmptyElements.Size = new System.Drawing.Size(180, 20);
            this.chkRemoveEmptyElements.TabIndex = 9;
            this.chkRemoveEmptyElements.Text = "Leere Elemente entfernen";
            this.chkRemoveEmptyElements.UseVisualStyleBackColor = true;
            this.chkRemoveEmptyElements.CheckedChanged += new System.EventHandler(this.GenerateOutput);
            this.txtOutputDelimiter.Font = new System.Drawing.Font("Consolas", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtOutputDelimiter.Location = new System.Drawing.Point(456, 338);
            this.txtOutputDelimiter.Name = "txtOutputDelimiter";
            this.txtOutputDelimiter.Size = new System.Drawing.Size(58, 23);
            this.txtOutputDelimiter.TabIndex = 8;
            this.txtOutputDelimiter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtOutputDelimiter.TextChanged += new System.EventHandler(this.txtSpezDelimiter_TextChanged);
            this.optSpez.AutoSize = true;
            this.optSpez.Location = new System.Drawing.Point(437, 314);
            this.optSpez.Name = "optSpez";
            this.optSpez.Size = new System.Drawing.Size(173, 20);
            this.optSpez.TabIndex = 7;
            this.optSpez.Text = "Spezielles Trennzeichen";
            this.optSpez.UseVisualStyleBackColor = true;
            this.optSpez.Click += new System.EventHandler(this.DirectionChanged);
            this.chkDelimiterEnter.AutoSize = true;
            this.chkDelimiterEnter.Location = new System.Drawing.Point(437, 243);
            this.chkDelimiterEnter.Name = "chkDelimiterEnter";
            this.chkDelimiterEnter.Size = new System.Drawing.Size(115, 20);
            this.chkDelimiterEnter.TabIndex = 4;
            this.chkDelimiterEnter.Text = "Zeilenumbruch";
            this.chkDelimiterEnter.UseVisualStyleBackColor = true;
            this.chkDelimiterEnter.CheckedChanged += new System.EventHandler(this.GenerateOutput);
            this.chkDelimiterTab.AutoSize = true;
            this.chkDelimiterTab.Location = new System.Drawing.Point(306, 243);
            this.chkDelimiterTab.Name = "chkDelimiterTab";
            this.chkDelimiterTab.Size = new System.Drawing.Size(85, 20);
            this.chkDelimiterTab.TabIndex = 3;
            this.chkDelimiterTab.Text = "Tabulator";
            this.chkDelimiterTab.UseVisualStyleBackColor = true;
            this.chkDelimiterTab.CheckedChanged += new System.EventHandler(this.GenerateOutput);
            this.txtDelimiter2.Font = new System.Drawing.Font("Consolas", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtDelimiter2.Location = new System.Drawing.Point(203, 240);
            this.txtDelimiter2.Name = "txtDelimiter2";
            this.txtDelimiter2.Size = new System.Drawing.Size(58, 23);
            this.txtDelimiter2.TabIndex = 2;
            this.txtDelimiter2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDelimiter2.TextChanged += new System.EventHandler(this.GenerateOutput);
            this.optTopDown.AutoSize = true;
            this.optTopDown.Location = new System.Drawing.Point(9, 338);
            this.optTopDown.Name = "optTopDown";
            this.optTopDown.Size = new System.Drawing.Size(247, 20);
            this.optTopDown.TabIndex = 6;
            this.optTopDown.Text = "Abfüllen von Oben nach Unten (Enter)";
            this.optTopDown.UseVisualStyleBackColor = true;
            this.optTopDown.Click += new System.EventHandler(this.DirectionChanged);
            this.optLeftRight.AutoSize = true;
            this.optLeftRight.Checked = true;
            this.optLeftRight.Location = new System.Drawing.Point(9, 314);
            this.optLeftRight.Name = "optLeftRight";
            this.optLeftRight.Size = new System.Drawing.Size(246, 20);
            this.optLeftRight.TabIndex = 5;
            this.optLeftRight.TabStop = true;
            this.optLeftRight.Text = "Abfüllen von Links nach Rechts (Tab)";
            this.optLeftRight.UseVisualStyleBackColor = true;
            this.optLeftRight.Click += new System.EventHandler(this.DirectionChanged);
            this.txtDelimiter1.Font = new System.Drawing.Font("Consolas", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtDelimiter1.Location = new System.Drawing.Point(139, 240);
            this.txtDelimiter1.Name = "txtDelimiter1";
            this.txtDelimiter1.Size = new System.Drawing.Size(58, 23);
            this.txtDelimiter1.TabIndex = 1;
            this.txtDelimiter1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDelimiter1.TextChanged += new System.EventHandler(this.GenerateOutput);
            this.lblDelimiter.AutoSize = true;
            this.lblDelimiter.Location = new System.Drawing.Point(6, 243);
            this.lblDelimiter.Name = "lblDelimiter";
            this.lblDelimiter.Size = new System.Drawing.Size(89, 16);
            this.lblDelimiter.TabIndex = 5;
            this.lblDelimiter.Text = "Trennzeichen";
            this.txtOutput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtOutput.Font = new System.Drawing.Font("Consolas", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtOutput.Location = new System.Drawing.Point(3, 393);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtOutput.Size = new System.Drawing.Size(821, 106);
            this.txtOutput.TabIndex = 10;
            this.txtOutput.WordWrap = false;
            this.lblOutputText.AutoSize = true;
            this.lblOutputText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblOutputText.Location = new System.Drawing.Point(6, 288);
            this.lblOutputText.Name = "lblOutputText";
            this.lblOutputText.Size = new System.Drawing.Size(87, 16);
            this.lblOutputText.TabIndex = 3;
            this.lblOutputText.Text = "Output-Text";
            this.lblInputText.AutoSize = true;
            this.lblInputText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblInputText.Location = new System.Drawing.Point(6, 99);
            this.lblInputText.Name = "lblInputText";
            this.lblInputText.Size = new System.Drawing.Size(76, 16);
            this.lblInputText.TabIndex = 2;
            this.lblInputText.Text = "Input-Text";
            this.txtInput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtInput.Font = new System.Drawing.Font("Consolas", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtInput.Location = new System.Drawing.Point(6, 122);
            this.txtInput.Multiline = true;
            this.txtInput.Name = "txtInput";
            this.txtInput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtInput.Size = new System.Drawing.Size(818, 106);
            this.txtInput.TabIndex = 0;
            this.txtInput.WordWrap = false;
            this.txtInput.TextChanged += new System.EventHandler(this.GenerateOutput);
            this.lblInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblInfo.Location = new System.Drawing.Point(3, 18);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(821, 72);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            this.bottomPanel.Controls.Add(this.cmdInsert);
            this.bottomPanel.Controls.Add(this.cmdCopy);
            this.bottomPanel.Controls.Add(this.cmdCancel);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(4, 514);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(833, 53);
            this.bottomPanel.TabIndex = 1;
            this.cmdInsert.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cmdInsert.Location = new System.Drawing.Point(6, 9);
            this.cmdInsert.Name = "cmdInsert";
            this.cmdInsert.Size = new System.Drawing.Size(191, 34);
            this.cmdInsert.TabIndex = 0;
            this.cmdInsert.Text = "Einfügen im Blatt";
            this.cmdInsert.UseVisualStyleBackColor = true;
            this.cmdInsert.Click += new System.EventHandler(this.cmdInsert_Click);
            this.cmdCopy.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cmdCopy.Location = new System.Drawing.Point(203, 9);
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.Size = new System.Drawing.Size(288, 34);
            this.cmdCopy.TabIndex = 1;
            this.cmdCopy.Text = "Kopieren in die Zwischenablage";
            this.cmdCopy.UseVisualStyleBackColor = true;
            this.cmdCopy.Click += new System.EventHandler(this.cmdCopy_Click);
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(661, 11);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(163, 34);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(841, 571);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.bottomPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClipboardToExcel";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Text transformieren und einfügen";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
