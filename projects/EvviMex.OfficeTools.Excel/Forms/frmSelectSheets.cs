/*
 * Lets the user tick worksheets of a workbook and then either saves them as one PDF or prints them
 * through ExcelWorkbookAdapter. Init fills the checklist in workbook order and pre-checks the
 * names the adapter reads from the custom document properties. It also restores the three checkbox
 * states from the registry. cmdOk_Click copies the checked names into SheetNamesToPrint and runs
 * DoOutputPDF or DoOutputPrint according to SelectedAction. It writes the checkbox states back
 * only when that step returns true, and the caller reads DialogResult and SheetNamesToPrint after
 * the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using EvviMex.OfficeTools.Excel.Properties;
using EvviMex.OfficeTools.Office;

namespace EvviMex.OfficeTools.Excel.Forms;

public class frmSelectSheets : Form {
    private const string RegPath_ExcelToolsPrintAndPDF = "HKCU\\Software\\EvviMex\\Excel\\PrintAndPdf";

    private const string RegKey_SortSheetnames = "SortSheetnames";

    private const string RegKey_ChooseFilename = "ChooseFilename";

    private const string RegKey_OpenPdf = "OpenPdf";

    /// <summary>
    /// Sheet names in workbook order, used as the reference order when the list is refilled after
    /// sorting is switched off; list indices match it only while the list is unsorted.
    /// </summary>
    private List<string> sheetNames;

    /// <summary>
    /// Filled from the checked items on OK; chkSort_CheckedChanged also uses it as scratch space
    /// while it refills the list.
    /// </summary>
    public List<string> SheetNamesToPrint = new(10);

    private ExcelWorkbookAdapter _ewa;

    /// <summary>
    /// Upper-cased action from the constructor: "PDF" selects the PDF path, and any other value
    /// selects printing.
    /// </summary>
    public string SelectedAction = string.Empty;

    private IContainer components;

    private CheckedListBox lstSheets;

    private Panel buttonPanel;

    private Button cmdCancel;

    private Button cmdOk;

    private Panel panelCheckbox;

    private CheckBox chkSort;

    private CheckBox chkOpenPDF;

    private CheckBox chkChooseFilename;


    public frmSelectSheets(ExcelWorkbookAdapter ewa, string pdfOrPrint) {
        InitializeComponent();
        SelectedAction = pdfOrPrint.ToUpper();
        _ewa = ewa;
        Init();
    }

    private void Init() {
        var twoLetterISOLanguageName
            = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
        cmdOk.Text = Resources.cmdOk;
        cmdCancel.Text = Resources.cmdCancel;
        chkSort.Text = Resources.frmSelectSheets_chkSort;
        sheetNames = _ewa.GetAllSheetNames(true, false);
        // Names to pre-check come from the workbook's custom document properties; null leaves
        // every item unchecked.
        List<string> selectedSheetNames = _ewa.ReadSheetsToPrintFromCustomDocProperties(sheetNames);
        if (SelectedAction == "PDF") {
            Icon = Resources.pdf;
            Text = Resources.frmSelectSheets_PDF;
            chkChooseFilename.Checked
                = DVRegistry.ReadValue<bool>("HKCU\\Software\\EvviMex\\Excel\\PrintAndPdf",
                                           "ChooseFilename", false);
            chkChooseFilename.Visible = true;
            // An unsaved workbook has an empty Path, so there is no default file name and
            // DoOutputPDF shows the Save As dialog anyway; the checkbox is disabled in that case.
            chkChooseFilename.Enabled = _ewa.WB.Path != string.Empty;
            chkChooseFilename.Text = Resources.frmSelectSheets_chkChooseFilename;
            chkOpenPDF.Checked
                = DVRegistry.ReadValue<bool>("HKCU\\Software\\EvviMex\\Excel\\PrintAndPdf",
                                           "OpenPdf", false);
            chkOpenPDF.Visible = true;
            chkOpenPDF.Text = Resources.frmSelectSheets_chkOpenPDF;
        } else {
            Icon = Resources.Printer;
            Text = Resources.frmSelectSheet_Print;
            // A height of 33 keeps only the sort checkbox row at y 7 and clips the PDF rows placed
            // at y 33 and 59.
            panelCheckbox.Height = 33;
        }

        // Items are still unsorted here, so an index found in sheetNames is also the list index.
        // Matching ignores case, so a stored "summary" checks "Summary", and stored names no
        // longer in the workbook are skipped.
        lstSheets.Items.AddRange(sheetNames.ToArray());
        if (selectedSheetNames != null) {
            for (int i = 0; i < selectedSheetNames.Count; i++) {
                int num = sheetNames.FindIndex((x) => x.ToLower() == selectedSheetNames[i].ToLower());
                if (num >= 0)
                    lstSheets.SetItemChecked(num, true);
            }
        }

        // Read last so that, when it is true, the CheckedChanged handler sorts a list whose check
        // marks are already set.
        chkSort.Checked = DVRegistry
                         .ReadValue<bool>("HKCU\\Software\\EvviMex\\Excel\\PrintAndPdf",
                                        "SortSheetnames", false);
    }


    private void cmdCancel_Click(object sender, EventArgs e) =>
        DialogResult = DialogResult.Cancel;

    /// <summary>
    /// Turning sorting on only sets Sorted. Turning it off does not restore workbook order on its
    /// own, so the checked names are saved, the list is refilled from sheetNames and those names
    /// are checked again. For example, sheets "B","A" shown as A,B come back as B,A.
    /// </summary>
    private void chkSort_CheckedChanged(object sender, EventArgs e) {
        if (chkSort.Checked) {
            lstSheets.Sorted = chkSort.Checked;
            return;
        }

        lstSheets.Sorted = chkSort.Checked;
        SheetNamesToPrint.Clear();
        foreach (object checkedItem in lstSheets.CheckedItems)
            SheetNamesToPrint.Add(checkedItem.ToString());

        lstSheets.Items.Clear();
        lstSheets.Items.AddRange(sheetNames.ToArray());
        for (int i = 0; i < SheetNamesToPrint.Count; i++) {
            int num = sheetNames.FindIndex((x) => x.ToLower() == SheetNamesToPrint[i].ToLower());
            if (num >= 0)
                lstSheets.SetItemChecked(num, true);
        }
    }

    /// <summary>
    /// Returns false only when the Save As dialog is cancelled.
    /// </summary>
    private bool DoOutputPDF() {
        Hide();
        string fullFileName;
        // The default target is the workbook's full name with its extension changed to .pdf. It is
        // used only when the workbook has a path and the user did not ask to choose a name.
        if (!chkChooseFilename.Checked && _ewa.WB.Path != string.Empty)
            fullFileName = DVFile.ChangeFileExtension(_ewa.WB.FullName, ".pdf");
        else {
            Microsoft.Office.Core.FileDialog fileDialog = _ewa.WB.Application.FileDialog[Microsoft.Office.Core.MsoFileDialogType.msoFileDialogSaveAs];
            // Sets the Save As dialog's filter for PDF; for a saved workbook its folder becomes
            // the starting location.
            OfficeBase.GetFilterIndexForPDF(fileDialog, true);
            if (_ewa.WB.Path != string.Empty)
                fileDialog.InitialFileName = DVFile.PathAddBackslashEx(_ewa.WB.Path);

            // Show returns 0 when the user cancels; the form is already hidden, so the dialog ends
            // with Cancel and nothing is written.
            if (fileDialog.Show() == 0) {
                DialogResult = DialogResult.Cancel;
                return false;
            }

            // SelectedItems is 1-based.
            fullFileName = fileDialog.SelectedItems.Item(1);
        }

        // The selection is stored in the document properties only when the export reports success,
        // yet the method returns true either way.
        if (_ewa.SaveThisSheetsAsPDF(fullFileName, SheetNamesToPrint, chkOpenPDF.Checked))
            _ewa.WriteSheetsToPrintToCustomDocProperties(SheetNamesToPrint);

        return true;
    }

    private bool DoOutputPrint() {
        Hide();
        _ewa.PrintThisSheets(SheetNamesToPrint);
        return true;
    }

    private void cmdOk_Click(object sender, EventArgs e) {
        var ok = false;
        SheetNamesToPrint.Clear();
        for (int i = 0; i < lstSheets.CheckedItems.Count; i++)
            SheetNamesToPrint.Add(lstSheets.CheckedItems[i].ToString());

        // With nothing checked the click is ignored and the dialog stays open.
        if (SheetNamesToPrint.Count == 0)
            return;

        if (SelectedAction == "PDF")
            ok = DoOutputPDF();
        else
            ok = DoOutputPrint();

        // Registry values are written only after the output step returns true; the two PDF
        // settings are written only in PDF mode.
        if (ok) {
            DVRegistry.WriteValue("HKCU\\Software\\EvviMex\\Excel\\PrintAndPdf",
                                "SortSheetnames", chkSort.Checked);
            if (SelectedAction == "PDF") {
                DVRegistry.WriteValue("HKCU\\Software\\EvviMex\\Excel\\PrintAndPdf",
                                    "ChooseFilename", chkChooseFilename.Checked);
                DVRegistry.WriteValue("HKCU\\Software\\EvviMex\\Excel\\PrintAndPdf",
                                    "OpenPdf", chkOpenPDF.Checked);
            }

            DialogResult = DialogResult.OK;
        } else
            DialogResult = DialogResult.Cancel;
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Controls added to the form first sit on top of the z-order and are docked last. So
    /// buttonPanel takes the bottom, panelCheckbox sits above it and lstSheets fills what remains.
    /// Several texts set here are replaced from Resources in Init.
    /// </summary>
    private void InitializeComponent() {
        ComponentResourceManager componentResourceManager
            = new ComponentResourceManager(typeof(frmSelectSheets));
        lstSheets = new CheckedListBox();
        buttonPanel = new Panel();
        cmdCancel = new Button();
        cmdOk = new Button();
        panelCheckbox = new Panel();
        chkOpenPDF = new CheckBox();
        chkChooseFilename = new CheckBox();
        chkSort = new CheckBox();
        buttonPanel.SuspendLayout();
        panelCheckbox.SuspendLayout();
        SuspendLayout();
        lstSheets.CheckOnClick = true;
        lstSheets.Dock = DockStyle.Fill;
        lstSheets.FormattingEnabled = true;
        lstSheets.Location = new System.Drawing.Point(0, 0);
        lstSheets.Name = "lstSheets";
        lstSheets.Size = new System.Drawing.Size(461, 239);
        lstSheets.TabIndex = 0;
        buttonPanel.Controls.Add(cmdCancel);
        buttonPanel.Controls.Add(cmdOk);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new System.Drawing.Point(0, 326);
        buttonPanel.Name = "buttonPanel";
        buttonPanel.Size = new System.Drawing.Size(461, 48);
        buttonPanel.TabIndex = 3;
        cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cmdCancel.DialogResult = DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(327, 9);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(125, 31);
        cmdCancel.TabIndex = 1;
        cmdCancel.Text = "Abbrechen";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new EventHandler(cmdCancel_Click);
        cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cmdOk.Location = new System.Drawing.Point(196, 9);
        cmdOk.Name = "cmdOk";
        cmdOk.Size = new System.Drawing.Size(125, 31);
        cmdOk.TabIndex = 0;
        cmdOk.Text = "Ok";
        cmdOk.UseVisualStyleBackColor = true;
        cmdOk.Click += new EventHandler(cmdOk_Click);
        panelCheckbox.Controls.Add(chkOpenPDF);
        panelCheckbox.Controls.Add(chkChooseFilename);
        panelCheckbox.Controls.Add(chkSort);
        panelCheckbox.Dock = DockStyle.Bottom;
        panelCheckbox.Location = new System.Drawing.Point(0, 239);
        panelCheckbox.Name = "panelCheckbox";
        panelCheckbox.Size = new System.Drawing.Size(461, 87);
        panelCheckbox.TabIndex = 4;
        chkOpenPDF.AutoSize = true;
        chkOpenPDF.Location = new System.Drawing.Point(10, 59);
        chkOpenPDF.Name = "chkOpenPDF";
        chkOpenPDF.Size = new System.Drawing.Size(209, 20);
        chkOpenPDF.TabIndex = 2;
        chkOpenPDF.Text = "PDF nach der Erstellung öffnen";
        chkOpenPDF.UseVisualStyleBackColor = true;
        chkChooseFilename.AutoSize = true;
        chkChooseFilename.Location = new System.Drawing.Point(9, 33);
        chkChooseFilename.Name = "chkChooseFilename";
        chkChooseFilename.Size = new System.Drawing.Size(367, 20);
        chkChooseFilename.TabIndex = 1;
        chkChooseFilename.Text = "Filename wählen (Default:  [Name der Arbeitsmappe].pdf)";
        chkChooseFilename.UseVisualStyleBackColor = true;
        chkSort.AutoSize = true;
        chkSort.Location = new System.Drawing.Point(9, 7);
        chkSort.Name = "chkSort";
        chkSort.Size = new System.Drawing.Size(132, 20);
        chkSort.TabIndex = 0;
        chkSort.Text = "Anzeige Sortieren";
        chkSort.UseVisualStyleBackColor = true;
        chkSort.CheckedChanged += new EventHandler(chkSort_CheckedChanged);
        AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(461, 374);
        Controls.Add(lstSheets);
        Controls.Add(panelCheckbox);
        Controls.Add(buttonPanel);
        Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
        Margin = new Padding(4);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmSelectSheets";
        SizeGripStyle = SizeGripStyle.Show;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Blätter ausdrucken / PDF erstellen";
        buttonPanel.ResumeLayout(false);
        panelCheckbox.ResumeLayout(false);
        panelCheckbox.PerformLayout();
        ResumeLayout(false);
    }
}
