/*
 * A dialog lets the user choose which visible worksheets of the adapter's workbook are protected,
 * which allowances apply and under what password. On load, it checks the sheets that are already
 * protected and sets the check-all box to checked, unchecked or indeterminate. It then fills the
 * option list from the first visible sheet. On OK, the two password fields must match each other
 * and any password already stored on the adapter; after that, each listed sheet is unprotected,
 * protected or re-protected, and the stored password is updated. DoProtect reads the options by
 * list position, so their order is fixed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using XlSheetVisibility = Microsoft.Office.Interop.Excel.XlSheetVisibility;
using Res = EvviMex.OfficeTools.Excel.Properties.Resources;

namespace EvviMex.OfficeTools.Excel
{
  public class frmProtection : Form
  {
    private ExcelWorkbookAdapter _ewa;
    private IContainer components;
    private GroupBox boxBlattSchutz;
    private CheckedListBox lstWorksheetNames;
    private Button cmdOk;
    private Button cmdCancel;
    private Label lblInfoBlattschutz;
    private Label lblVerifyPassword;
    private Label lblPassword;
    private CheckBox chkCheckAll;
    private TextBox txtVerifyPassword;
    private TextBox txtPassword;
    private CheckedListBox lstOptions;
    private Label lblInfoBlattschutzOptions;
    /// <summary>
    /// Passed as the Contents argument of Worksheet.Protect, so that setting is left to Excel's
    /// default.
    /// </summary>
    private object mis = Type.Missing;

    public frmProtection(ExcelWorkbookAdapter ewa)
    {
      this.InitializeComponent();
      this._ewa = ewa;
      // Runs after InitializeComponent, because the controls whose captions it replaces exist only
      // from then on.
      this.InitLanguage();
    }

    private void InitLanguage()
    {
      this.Text = Res.frmProtection_Text;
      this.boxBlattSchutz.Text = Res.frmProtection_boxBlattschutz;
      this.lblInfoBlattschutz.Text = Res.frmProtection_lblInfoBlattschutz;
      this.lblInfoBlattschutzOptions.Text = Res.frmProtection_lblInfoBlattschutzOptions;
      this.chkCheckAll.Text = Res.frmProtection_chkCheckAll;
      this.lblPassword.Text = Res.frmProtection_Password;
      this.lblVerifyPassword.Text = Res.frmProtection_VerifyPassword;
      this.cmdOk.Text = Res.cmdOk;
      this.cmdCancel.Text = Res.cmdCancel;
    }

    /// <summary>
    /// Only visible sheets are listed, and the OK handler works only on listed names, so hidden
    /// sheets keep their protection unchanged.
    /// </summary>
    private void frmProtection_Load(object sender, EventArgs e)
    {
      bool anyProtected = false;
      bool anyUnprotected = false;
      for (int index = 1; index <= this._ewa.WB.Worksheets.Count; ++index)
      {
        Worksheet worksheet = this._ewa.WB.Worksheets[index] as Worksheet;
        if (worksheet.Visible == XlSheetVisibility.xlSheetVisible)
        {
          this.lstWorksheetNames.Items.Add(worksheet.Name, worksheet.ProtectContents);
          if (worksheet.ProtectContents)
            anyProtected = true;
          else
            anyUnprotected = true;
        }
      }
      if (anyProtected && anyUnprotected)
        this.chkCheckAll.CheckState = CheckState.Indeterminate;
      else if (anyProtected)
        this.chkCheckAll.CheckState = CheckState.Checked;
      else
        this.chkCheckAll.CheckState = CheckState.Unchecked;
      this.InitOptionsList();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
    }

    private void cmdOk_Click(object sender, EventArgs e)
    {
      // On a mismatch no DialogResult is set, so the dialog stays open for another try.
      if (this.txtPassword.Text != this.txtVerifyPassword.Text)
      {
        MessageBox.Show(Res.MsgPWandVerfiyPWNotIdentical, Res.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      else
      {
        string password = this._ewa.Password;
        // When the adapter already holds a password, the typed password must equal it; with no
        // stored password, any entry is accepted.
        if (!string.IsNullOrEmpty(password) && password != this.txtPassword.Text)
        {
          MessageBox.Show(Res.MsgPasswordWrong.Replace("<br>", "\r\n"), Res.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        else
        {
          bool anyChecked = false;
          Worksheet worksheet = null;
          try
          {
            // Each sheet falls into one of three cases: unchecked and protected is unprotected,
            // checked and unprotected is protected, and checked and already protected is
            // unprotected and then protected again, so the new options and password replace the
            // old ones.
            for (int index = 0; index < this.lstWorksheetNames.Items.Count; ++index)
            {
              string text = this.lstWorksheetNames.Items[index].ToString();
              bool itemChecked = this.lstWorksheetNames.GetItemChecked(index);
              if (itemChecked)
                anyChecked = true;
              worksheet = this._ewa.WB.Worksheets[text] as Worksheet;
              if (!itemChecked)
              {
                if (worksheet.ProtectContents)
                  worksheet.Unprotect(this.txtPassword.Text);
              }
              else if (!worksheet.ProtectContents)
                this.DoProtect(worksheet);
              else
              {
                worksheet.Unprotect(this.txtPassword.Text);
                this.DoProtect(worksheet);
              }
            }
            // Unchecking every sheet clears the stored password, and a typed password is stored
            // only when none was stored before.
            if (!anyChecked)
              this._ewa.Password = string.Empty;
            else if (string.IsNullOrEmpty(password))
              this._ewa.Password = this.txtPassword.Text;
          }
          catch (Exception ex)
          {
            // Names the sheet that was fetched last; sheets handled before the failure keep their
            // changes, and the dialog stays open.
            MessageBox.Show(string.Format(Res.MsgErrorWhileProtectWS.Replace("<br>", "\r\n"), worksheet.Name, ex.Message), Res.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
          }
          this.DialogResult = DialogResult.OK;
        }
      }
    }

    /// <summary>
    /// Only the Checked state checks every sheet; any other state after the click clears them all.
    /// </summary>
    private void chkCheckAll_Click(object sender, EventArgs e)
    {
      bool val = false;
      if (this.chkCheckAll.CheckState == CheckState.Checked)
        val = true;
      for (int index = 0; index < this.lstWorksheetNames.Items.Count; ++index)
        this.lstWorksheetNames.SetItemChecked(index, val);
    }

    /// <summary>
    /// The options are read from the first visible sheet only, because of the break, and are then
    /// applied to all selected sheets. The insertion order sets the indexes 0 to 12 that DoProtect
    /// relies on.
    /// </summary>
    private void InitOptionsList()
    {
      for (int index = 1; index <= this._ewa.WB.Worksheets.Count; ++index)
      {
        Worksheet worksheet = this._ewa.WB.Worksheets[index] as Worksheet;
        if (worksheet.Visible == XlSheetVisibility.xlSheetVisible)
        {
          this.lstOptions.Items.Add(Res.AllowFormattingCells, worksheet.Protection.AllowFormattingCells);
          this.lstOptions.Items.Add(Res.AllowFormattingColumns, worksheet.Protection.AllowFormattingColumns);
          this.lstOptions.Items.Add(Res.AllowFormattingRows, worksheet.Protection.AllowFormattingRows);
          this.lstOptions.Items.Add(Res.AllowInsertingColumns, worksheet.Protection.AllowInsertingColumns);
          this.lstOptions.Items.Add(Res.AllowInsertingRows, worksheet.Protection.AllowInsertingRows);
          this.lstOptions.Items.Add(Res.AllowInsertingHyperlinks, worksheet.Protection.AllowInsertingHyperlinks);
          this.lstOptions.Items.Add(Res.AllowDeletingColumns, worksheet.Protection.AllowDeletingColumns);
          this.lstOptions.Items.Add(Res.AllowDeletingRows, worksheet.Protection.AllowDeletingRows);
          this.lstOptions.Items.Add(Res.AllowSorting, worksheet.Protection.AllowSorting);
          this.lstOptions.Items.Add(Res.AllowFiltering, worksheet.Protection.AllowFiltering);
          this.lstOptions.Items.Add(Res.AllowUsingPivotTables, worksheet.Protection.AllowUsingPivotTables);
          this.lstOptions.Items.Add(Res.ProtectDrawingObjects, worksheet.ProtectDrawingObjects);
          this.lstOptions.Items.Add(Res.ProtectScenarios, worksheet.ProtectScenarios);
          break;
        }
      }
    }

    private void DoProtect(Worksheet ws)
    {
      // Maps list positions onto Protect's arguments: 11 is drawing objects, 12 is scenarios, and
      // 0 to 10 are the Allow flags in list order. UserInterfaceOnly is always true.
      ws.Protect(this.txtPassword.Text, this.lstOptions.GetItemChecked(11), this.mis, this.lstOptions.GetItemChecked(12), true, this.lstOptions.GetItemChecked(0), this.lstOptions.GetItemChecked(1), this.lstOptions.GetItemChecked(2), this.lstOptions.GetItemChecked(3), this.lstOptions.GetItemChecked(4), this.lstOptions.GetItemChecked(5), this.lstOptions.GetItemChecked(6), this.lstOptions.GetItemChecked(7), this.lstOptions.GetItemChecked(8), this.lstOptions.GetItemChecked(9), this.lstOptions.GetItemChecked(10));
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout with German default captions, which InitLanguage overwrites with resource
    /// strings afterwards.
    /// </summary>
    private void InitializeComponent()
    {
      this.boxBlattSchutz = new GroupBox();
      this.lblInfoBlattschutzOptions = new Label();
      this.lstOptions = new CheckedListBox();
      this.chkCheckAll = new CheckBox();
      this.txtVerifyPassword = new TextBox();
      this.txtPassword = new TextBox();
      this.lblVerifyPassword = new Label();
      this.lblPassword = new Label();
      this.lblInfoBlattschutz = new Label();
      this.lstWorksheetNames = new CheckedListBox();
      this.cmdOk = new Button();
      this.cmdCancel = new Button();
      this.boxBlattSchutz.SuspendLayout();
      this.SuspendLayout();
      this.boxBlattSchutz.Controls.Add(this.lblInfoBlattschutzOptions);
      this.boxBlattSchutz.Controls.Add(this.lstOptions);
      this.boxBlattSchutz.Controls.Add(this.chkCheckAll);
      this.boxBlattSchutz.Controls.Add(this.txtVerifyPassword);
      this.boxBlattSchutz.Controls.Add(this.txtPassword);
      this.boxBlattSchutz.Controls.Add(this.lblVerifyPassword);
      this.boxBlattSchutz.Controls.Add(this.lblPassword);
      this.boxBlattSchutz.Controls.Add(this.lblInfoBlattschutz);
      this.boxBlattSchutz.Controls.Add(this.lstWorksheetNames);
      this.boxBlattSchutz.Dock = DockStyle.Top;
      this.boxBlattSchutz.Location = new System.Drawing.Point(4, 4);
      this.boxBlattSchutz.Margin = new Padding(4);
      this.boxBlattSchutz.Name = "boxBlattSchutz";
      this.boxBlattSchutz.Padding = new Padding(4);
      this.boxBlattSchutz.Size = new Size(491, 504);
      this.boxBlattSchutz.TabIndex = 1;
      this.boxBlattSchutz.TabStop = false;
      this.boxBlattSchutz.Text = "Blattschutz";
      this.lblInfoBlattschutzOptions.AutoSize = true;
      this.lblInfoBlattschutzOptions.Location = new System.Drawing.Point(8, 253);
      this.lblInfoBlattschutzOptions.Margin = new Padding(4, 0, 4, 0);
      this.lblInfoBlattschutzOptions.Name = "lblInfoBlattschutzOptions";
      this.lblInfoBlattschutzOptions.Size = new Size(252, 16);
      this.lblInfoBlattschutzOptions.TabIndex = 5;
      this.lblInfoBlattschutzOptions.Text = "Alle Benutzer dieser Arbeitsblätter dürfen:";
      this.lstOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.lstOptions.CheckOnClick = true;
      this.lstOptions.FormattingEnabled = true;
      this.lstOptions.Location = new System.Drawing.Point(11, 275);
      this.lstOptions.Margin = new Padding(4);
      this.lstOptions.Name = "lstOptions";
      this.lstOptions.Size = new Size(464, 140);
      this.lstOptions.TabIndex = 1;
      this.chkCheckAll.AutoSize = true;
      this.chkCheckAll.Location = new System.Drawing.Point(12, 217);
      this.chkCheckAll.Margin = new Padding(4);
      this.chkCheckAll.Name = "chkCheckAll";
      this.chkCheckAll.Size = new Size(118, 20);
      this.chkCheckAll.TabIndex = 1;
      this.chkCheckAll.Text = "Alle Auswählen";
      this.chkCheckAll.UseVisualStyleBackColor = true;
      this.chkCheckAll.Click += new EventHandler(this.chkCheckAll_Click);
      this.txtVerifyPassword.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
      this.txtVerifyPassword.Location = new System.Drawing.Point(233, 462);
      this.txtVerifyPassword.Margin = new Padding(4);
      this.txtVerifyPassword.MaxLength = 30;
      this.txtVerifyPassword.Name = "txtVerifyPassword";
      this.txtVerifyPassword.PasswordChar = '*';
      this.txtVerifyPassword.Size = new Size(175, 22);
      this.txtVerifyPassword.TabIndex = 3;
      this.txtPassword.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
      this.txtPassword.Location = new System.Drawing.Point(233, 430);
      this.txtPassword.Margin = new Padding(4);
      this.txtPassword.MaxLength = 30;
      this.txtPassword.Name = "txtPassword";
      this.txtPassword.PasswordChar = '*';
      this.txtPassword.Size = new Size(175, 22);
      this.txtPassword.TabIndex = 2;
      this.lblVerifyPassword.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
      this.lblVerifyPassword.AutoSize = true;
      this.lblVerifyPassword.Location = new System.Drawing.Point(9, 465);
      this.lblVerifyPassword.Margin = new Padding(4, 0, 4, 0);
      this.lblVerifyPassword.Name = "lblVerifyPassword";
      this.lblVerifyPassword.Size = new Size(142, 16);
      this.lblVerifyPassword.TabIndex = 3;
      this.lblVerifyPassword.Text = "Passwort wiederholen:";
      this.lblPassword.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
      this.lblPassword.AutoSize = true;
      this.lblPassword.Location = new System.Drawing.Point(9, 433);
      this.lblPassword.Margin = new Padding(4, 0, 4, 0);
      this.lblPassword.Name = "lblPassword";
      this.lblPassword.Size = new Size(66, 16);
      this.lblPassword.TabIndex = 2;
      this.lblPassword.Text = "Passwort:";
      this.lblInfoBlattschutz.AutoSize = true;
      this.lblInfoBlattschutz.Location = new System.Drawing.Point(8, 30);
      this.lblInfoBlattschutz.Margin = new Padding(4, 0, 4, 0);
      this.lblInfoBlattschutz.Name = "lblInfoBlattschutz";
      this.lblInfoBlattschutz.Size = new Size(358, 16);
      this.lblInfoBlattschutz.TabIndex = 1;
      this.lblInfoBlattschutz.Text = "Selektieren Sie die Blätter, welche geschützt werden sollen.";
      this.lstWorksheetNames.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.lstWorksheetNames.CheckOnClick = true;
      this.lstWorksheetNames.FormattingEnabled = true;
      this.lstWorksheetNames.Location = new System.Drawing.Point(11, 52);
      this.lstWorksheetNames.Margin = new Padding(4);
      this.lstWorksheetNames.Name = "lstWorksheetNames";
      this.lstWorksheetNames.Size = new Size(467, 157);
      this.lstWorksheetNames.TabIndex = 0;
      this.cmdOk.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
      this.cmdOk.Location = new System.Drawing.Point(237, 518);
      this.cmdOk.Margin = new Padding(4);
      this.cmdOk.Name = "cmdOk";
      this.cmdOk.Size = new Size(125, 28);
      this.cmdOk.TabIndex = 0;
      this.cmdOk.Text = "Ok";
      this.cmdOk.UseVisualStyleBackColor = true;
      this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
      this.cmdCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
      this.cmdCancel.DialogResult = DialogResult.Cancel;
      this.cmdCancel.Location = new System.Drawing.Point(370, 518);
      this.cmdCancel.Margin = new Padding(4);
      this.cmdCancel.Name = "cmdCancel";
      this.cmdCancel.Size = new Size(125, 28);
      this.cmdCancel.TabIndex = 1;
      this.cmdCancel.Text = "Abbrechen";
      this.cmdCancel.UseVisualStyleBackColor = true;
      this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
      this.AcceptButton = this.cmdOk;
      this.AutoScaleDimensions = new SizeF(8f, 16f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.cmdCancel;
      this.ClientSize = new Size(499, 554);
      this.Controls.Add(this.cmdCancel);
      this.Controls.Add(this.cmdOk);
      this.Controls.Add(this.boxBlattSchutz);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.Margin = new Padding(4);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = nameof (frmProtection);
      this.Padding = new Padding(4);
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = SizeGripStyle.Hide;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Blattschutz ändern";
      this.Load += new EventHandler(this.frmProtection_Load);
      this.boxBlattSchutz.ResumeLayout(false);
      this.boxBlattSchutz.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
