/*
 * A modal dialog that records which of the six header and footer sections of a worksheet's page
 * setup hold a company logo. The choice is stored in a custom XML part of the parent workbook,
 * named after the worksheet's code name plus "_CompanyLogo". The constructor builds the controls,
 * and Init then localizes their text and presets the checkboxes from any saved collection. On OK,
 * each checked section must already contain a picture; its file name and size are copied into the
 * collection, and unchecked sections are flagged false. If any checked section lacks a picture, an
 * error is shown and nothing is saved; otherwise the part is deleted or rewritten.
 */
using EvviMex.Collections;
using EvviMex.OfficeTools.Excel.Properties;
using EvviMex.OfficeTools.Office;
using Microsoft.Office.Interop.Excel;
using System;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using System.Windows.Forms;

namespace EvviMex.OfficeTools.Excel.Forms
{
  public class frmCompanyLogoHeaderFooter : Form
  {
    /// <summary>
    /// The worksheet behind the dialog: WS is cast to _Worksheet for PageSetup and for its parent
    /// workbook, and CodeName forms the XML part name.
    /// </summary>
    private ExcelWorksheetAdapter _ews;
    /// <summary>
    /// Holds one flag per section plus File, Width and Height entries; null until Init loads a
    /// saved part or cmdOk_Click creates a new one.
    /// </summary>
    private IVariableCollection _vc;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblInfo;
    private System.Windows.Forms.GroupBox fraFooter;
    private System.Windows.Forms.CheckBox chkRightFooter;
    private System.Windows.Forms.CheckBox chkCenterFooter;
    private System.Windows.Forms.CheckBox chkLeftFooter;
    private System.Windows.Forms.GroupBox fraHeader;
    private System.Windows.Forms.CheckBox chkRightHeader;
    private System.Windows.Forms.CheckBox chkCenterHeader;
    private System.Windows.Forms.CheckBox chkLeftHeader;
    private System.Windows.Forms.Button cmdOk;
    private System.Windows.Forms.Button cmdCancel;

    /// <summary>
    /// InitializeComponent must run before Init, because Init writes to the controls it creates.
    /// </summary>
    public frmCompanyLogoHeaderFooter(ExcelWorksheetAdapter ews)
    {
      InitializeComponent();
      _ews = ews;
      Init();
    }

    private void Init()
    {
      Text = Resources.frmCompanyLogoHeaderFooter;
      lblInfo.Text = Resources.frmCompanyLogoHeaderFooter_lblInfo;
      fraHeader.Text = Resources.Header;
      fraFooter.Text = Resources.Footer;
      chkLeftHeader.Text = Resources.Left;
      chkCenterHeader.Text = Resources.Center;
      chkRightHeader.Text = Resources.Right;
      chkLeftFooter.Text = Resources.Left;
      chkCenterFooter.Text = Resources.Center;
      chkRightFooter.Text = Resources.Right;
      cmdOk.Text = Resources.cmdOk;
      cmdCancel.Text = Resources.cmdCancel;

      // When no saved collection is returned (null), every checkbox keeps its unchecked designer
      // default.
      _vc = CustomXML.GetVCFromCustomXMLPart(((Workbook) (_ews.WS as _Worksheet).Parent).CustomXMLParts,
        $"{_ews.CodeName}_CompanyLogo");
      if (_vc != null)
      {
        chkLeftHeader.Checked = _vc.GetVariable<bool>("LeftHeader");
        chkCenterHeader.Checked = _vc.GetVariable<bool>("CenterHeader");
        chkRightHeader.Checked = _vc.GetVariable<bool>("RightHeader");
        chkLeftFooter.Checked = _vc.GetVariable<bool>("LeftFooter");
        chkCenterFooter.Checked = _vc.GetVariable<bool>("CenterFooter");
        chkRightFooter.Checked = _vc.GetVariable<bool>("RightFooter");
      }
    }

    /// <summary>
    /// Writes four entries per section, e.g. section "LeftHeader" sets LeftHeader=true,
    /// LeftHeaderFile, LeftHeaderWidth and LeftHeaderHeight. An unchecked section only gets its
    /// flag set false, so its older File, Width and Height entries stay in the collection.
    /// </summary>
    private void UpdateVC(string section, Graphic myPicture)
    {
      _vc.SetVariable<bool>(section, true);
      _vc.SetVariable<string>(section + "File", myPicture.Filename);
      _vc.SetVariable<float>(section + "Width", myPicture.Width);
      _vc.SetVariable<float>(section + "Height", myPicture.Height);
    }

    private void cmdOk_Click(object sender, EventArgs e)
    {
      // Collects one "\r- <Header|Footer> <side>" line for each checked section without a picture;
      // any content aborts saving.
      var s = string.Empty;
      string myFile = null;

      if (_vc == null)
      {
        _vc = new VariableCollection(false, 30);
      }

      if (chkLeftHeader.Checked)
      {
        // Reset for each section so a file name read for an earlier section cannot make this one
        // pass.
        myFile = null;
        // Reading Filename may throw; the exception is swallowed, so myFile stays null and the
        // section is reported as missing.
        try
        {
          myFile = (_ews.WS as _Worksheet).PageSetup.LeftHeaderPicture.Filename;
        }
        catch
        {
          // ignored
        }

        if (string.IsNullOrEmpty(myFile))
        {
          s += "\r- " + Resources.Header + " " + Resources.Left;
        }
        else
        {
          UpdateVC("LeftHeader", (_ews.WS as _Worksheet).PageSetup.LeftHeaderPicture);
        }
      }
      else
      {
        _vc.SetVariable<bool>("LeftHeader", false);
      }

      if (chkCenterHeader.Checked)
      {
        myFile = null;
        try
        {
          myFile = (_ews.WS as _Worksheet).PageSetup.CenterHeaderPicture.Filename;
        }
        catch
        {
          // ignored
        }

        if (string.IsNullOrEmpty(myFile))
        {
          s += "\r- " + Resources.Header + " " + Resources.Center;
        }
        else
        {
          UpdateVC("CenterHeader", (_ews.WS as _Worksheet).PageSetup.CenterHeaderPicture);
        }
      }
      else
      {
        _vc.SetVariable<bool>("CenterHeader", false);
      }

      if (chkRightHeader.Checked)
      {
        myFile = null;
        try
        {
          myFile = (_ews.WS as _Worksheet).PageSetup.RightHeaderPicture.Filename;
        }
        catch
        {
          // ignored
        }

        if (string.IsNullOrEmpty(myFile))
        {
          s += "\r- " + Resources.Header + " " + Resources.Right;
        }
        else
        {
          UpdateVC("RightHeader", (_ews.WS as _Worksheet).PageSetup.RightHeaderPicture);
        }
      }
      else
      {
        _vc.SetVariable<bool>("RightHeader", false);
      }

      if (chkLeftFooter.Checked)
      {
        myFile = null;
        try
        {
          myFile = (_ews.WS as _Worksheet).PageSetup.LeftFooterPicture.Filename;
        }
        catch
        {
          // ignored
        }

        if (string.IsNullOrEmpty(myFile))
        {
          s += "\r- " + Resources.Footer + " " + Resources.Left;
        }
        else
        {
          UpdateVC("LeftFooter", (_ews.WS as _Worksheet).PageSetup.LeftFooterPicture);
        }
      }
      else
      {
        _vc.SetVariable<bool>("LeftFooter", false);
      }

      if (chkCenterFooter.Checked)
      {
        myFile = null;
        try
        {
          myFile = (_ews.WS as _Worksheet).PageSetup.CenterFooterPicture.Filename;
        }
        catch
        {
          // ignored
        }

        if (string.IsNullOrEmpty(myFile))
        {
          s += "\r- " + Resources.Footer + " " + Resources.Center;
        }
        else
        {
          UpdateVC("CenterFooter", (_ews.WS as _Worksheet).PageSetup.CenterFooterPicture);
        }
      }
      else
      {
        _vc.SetVariable<bool>("CenterFooter", false);
      }

      if (chkRightFooter.Checked)
      {
        myFile = null;
        try
        {
          myFile = (_ews.WS as _Worksheet).PageSetup.RightFooterPicture.Filename;
        }
        catch
        {
          // ignored
        }

        if (string.IsNullOrEmpty(myFile))
        {
          s += "\r- " + Resources.Footer + " " + Resources.Right;
        }
        else
        {
          UpdateVC("RightFooter", (_ews.WS as _Worksheet).PageSetup.RightFooterPicture);
        }
      }
      else
      {
        _vc.SetVariable<bool>("RightFooter", false);
      }

      // Literal "\r\n" escape text in the resource becomes real line breaks, and s fills the
      // format placeholder. Returning without setting DialogResult keeps the dialog open so the
      // user can correct the choice.
      if (s.Length > 0)
      {
        MessageBox.Show(string.Format(Resources.MsgErrorNoLogoInHeaderOrFooter.Replace("\\r\\n", "\r\n"), s),
          Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // With every box unchecked, the workbook's part is removed rather than saved with all flags
      // false.
      if (!chkLeftHeader.Checked && !chkCenterHeader.Checked && !chkRightHeader.Checked && !chkLeftFooter.Checked &&
          !chkCenterFooter.Checked && !chkRightFooter.Checked)
      {
        // No logo specified. Remove custom XML part
        CustomXML.CleanUpCustomXMLParts(((Workbook) (_ews.WS as _Worksheet).Parent).CustomXMLParts,
          $"{_ews.CodeName}_CompanyLogo");
      }
      else
      {
        CustomXML.SaveVCToCustomXMLPart(((Workbook) (_ews.WS as _Worksheet).Parent).CustomXMLParts,
          $"{_ews.CodeName}_CompanyLogo", _vc);
      }

      // Setting DialogResult closes the modal dialog only once validation has passed and the part
      // is updated.
      DialogResult = DialogResult.OK;
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
      // The designer also assigns DialogResult.Cancel to this button, so the dialog closes with
      // Cancel either way.
      DialogResult = DialogResult.Cancel;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: the German default texts set here are replaced by resource strings in Init.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCompanyLogoHeaderFooter));
      lblInfo = new System.Windows.Forms.Label();
      fraFooter = new System.Windows.Forms.GroupBox();
      chkRightFooter = new System.Windows.Forms.CheckBox();
      chkCenterFooter = new System.Windows.Forms.CheckBox();
      chkLeftFooter = new System.Windows.Forms.CheckBox();
      fraHeader = new System.Windows.Forms.GroupBox();
      chkRightHeader = new System.Windows.Forms.CheckBox();
      chkCenterHeader = new System.Windows.Forms.CheckBox();
      chkLeftHeader = new System.Windows.Forms.CheckBox();
      cmdOk = new System.Windows.Forms.Button();
      cmdCancel = new System.Windows.Forms.Button();
      fraFooter.SuspendLayout();
      fraHeader.SuspendLayout();
      SuspendLayout();
      //
      // lblInfo
      //
      lblInfo.Location = new System.Drawing.Point(8, 18);
      lblInfo.Margin = new Padding(4, 0, 4, 0);
      lblInfo.Name = "lblInfo";
      lblInfo.Size = new System.Drawing.Size(520, 68);
      lblInfo.TabIndex = 0;
      lblInfo.Text =
        "Definieren Sie hier, in welchen Bereichen der Kopf- oder Fusszeile sich ein Firmenlogo befindet, welches später vom Benutzer ein- resp. ausgeblendet werden kann.";
      //
      // fraFooter
      //
      fraFooter.Controls.Add(chkRightFooter);
      fraFooter.Controls.Add(chkCenterFooter);
      fraFooter.Controls.Add(chkLeftFooter);
      fraFooter.Location = new System.Drawing.Point(8, 158);
      fraFooter.Margin = new Padding(4, 4, 4, 4);
      fraFooter.Name = "fraFooter";
      fraFooter.Padding = new Padding(4, 4, 4, 4);
      fraFooter.Size = new System.Drawing.Size(520, 74);
      fraFooter.TabIndex = 2;
      fraFooter.TabStop = false;
      fraFooter.Text = "Fusszeile";
      //
      // chkRightFooter
      //
      chkRightFooter.AutoSize = true;
      chkRightFooter.Location = new System.Drawing.Point(359, 36);
      chkRightFooter.Margin = new Padding(4, 4, 4, 4);
      chkRightFooter.Name = "chkRightFooter";
      chkRightFooter.Size = new System.Drawing.Size(69, 20);
      chkRightFooter.TabIndex = 2;
      chkRightFooter.Text = "Rechts";
      chkRightFooter.UseVisualStyleBackColor = true;
      //
      // chkCenterFooter
      //
      chkCenterFooter.AutoSize = true;
      chkCenterFooter.Location = new System.Drawing.Point(193, 36);
      chkCenterFooter.Margin = new Padding(4, 4, 4, 4);
      chkCenterFooter.Name = "chkCenterFooter";
      chkCenterFooter.Size = new System.Drawing.Size(55, 20);
      chkCenterFooter.TabIndex = 1;
      chkCenterFooter.Text = "Mitte";
      chkCenterFooter.UseVisualStyleBackColor = true;
      //
      // chkLeftFooter
      //
      chkLeftFooter.AutoSize = true;
      chkLeftFooter.Location = new System.Drawing.Point(9, 36);
      chkLeftFooter.Margin = new Padding(4, 4, 4, 4);
      chkLeftFooter.Name = "chkLeftFooter";
      chkLeftFooter.Size = new System.Drawing.Size(58, 20);
      chkLeftFooter.TabIndex = 0;
      chkLeftFooter.Text = "Links";
      chkLeftFooter.UseVisualStyleBackColor = true;
      //
      // fraHeader
      //
      fraHeader.Controls.Add(chkRightHeader);
      fraHeader.Controls.Add(chkCenterHeader);
      fraHeader.Controls.Add(chkLeftHeader);
      fraHeader.Location = new System.Drawing.Point(8, 76);
      fraHeader.Margin = new Padding(4, 4, 4, 4);
      fraHeader.Name = "fraHeader";
      fraHeader.Padding = new Padding(4, 4, 4, 4);
      fraHeader.Size = new System.Drawing.Size(520, 74);
      fraHeader.TabIndex = 1;
      fraHeader.TabStop = false;
      fraHeader.Text = "Kopfzeile";
      //
      // chkRightHeader
      //
      chkRightHeader.AutoSize = true;
      chkRightHeader.Location = new System.Drawing.Point(359, 36);
      chkRightHeader.Margin = new Padding(4, 4, 4, 4);
      chkRightHeader.Name = "chkRightHeader";
      chkRightHeader.Size = new System.Drawing.Size(69, 20);
      chkRightHeader.TabIndex = 2;
      chkRightHeader.Text = "Rechts";
      chkRightHeader.UseVisualStyleBackColor = true;
      //
      // chkCenterHeader
      //
      chkCenterHeader.AutoSize = true;
      chkCenterHeader.Location = new System.Drawing.Point(193, 36);
      chkCenterHeader.Margin = new Padding(4, 4, 4, 4);
      chkCenterHeader.Name = "chkCenterHeader";
      chkCenterHeader.Size = new System.Drawing.Size(55, 20);
      chkCenterHeader.TabIndex = 1;
      chkCenterHeader.Text = "Mitte";
      chkCenterHeader.UseVisualStyleBackColor = true;
      //
      // chkLeftHeader
      //
      chkLeftHeader.AutoSize = true;
      chkLeftHeader.Location = new System.Drawing.Point(9, 36);
      chkLeftHeader.Margin = new Padding(4, 4, 4, 4);
      chkLeftHeader.Name = "chkLeftHeader";
      chkLeftHeader.Size = new System.Drawing.Size(58, 20);
      chkLeftHeader.TabIndex = 0;
      chkLeftHeader.Text = "Links";
      chkLeftHeader.UseVisualStyleBackColor = true;
      //
      // cmdOk
      //
      cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      cmdOk.Location = new System.Drawing.Point(270, 240);
      cmdOk.Margin = new Padding(4, 4, 4, 4);
      cmdOk.Name = "cmdOk";
      cmdOk.Size = new System.Drawing.Size(125, 28);
      cmdOk.TabIndex = 4;
      cmdOk.Text = "Ok";
      cmdOk.UseVisualStyleBackColor = true;
      cmdOk.Click += cmdOk_Click;
      //
      // cmdCancel
      //
      cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      cmdCancel.DialogResult = DialogResult.Cancel;
      cmdCancel.Location = new System.Drawing.Point(403, 240);
      cmdCancel.Margin = new Padding(4, 4, 4, 4);
      cmdCancel.Name = "cmdCancel";
      cmdCancel.Size = new System.Drawing.Size(125, 28);
      cmdCancel.TabIndex = 5;
      cmdCancel.Text = "Abbrechen";
      cmdCancel.UseVisualStyleBackColor = true;
      cmdCancel.Click += cmdCancel_Click;
      //
      // frmCompanyLogoHeaderFooter
      //
      AcceptButton = cmdOk;
      AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = cmdCancel;
      ClientSize = new System.Drawing.Size(536, 274);
      Controls.Add(cmdCancel);
      Controls.Add(cmdOk);
      Controls.Add(fraHeader);
      Controls.Add(fraFooter);
      Controls.Add(lblInfo);
      Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, 0);
      Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
      Margin = new Padding(4, 4, 4, 4);
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "frmCompanyLogoHeaderFooter";
      Padding = new Padding(4, 4, 4, 4);
      StartPosition = FormStartPosition.CenterParent;
      Text = "Definition der Firmenlogos in Kopf- und Fusszeile";
      fraFooter.ResumeLayout(false);
      fraFooter.PerformLayout();
      fraHeader.ResumeLayout(false);
      fraHeader.PerformLayout();
      ResumeLayout(false);
    }
  }
}
