/*
 * Dialog for editing the indents of a heading list style, in centimetres: four text boxes hold the
 * level-1 indent, the number-to-text distance and the two per-level increments, and a check box
 * holds the heading link. The constructor keeps the document adapter and style name, then runs
 * Init and InitLanguage. The Default button refills every field from StyleConst values.
 */
using EvviMex.OfficeTools.Word.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvviMex.OfficeTools.Word.Forms
{
  public partial class frmHeaderStyle : Form
  {
    private IContainer components;

    private GroupBox fraStyle;

    private Label lblLink;

    private CheckBox chkLink;

    private Label lblcm1;

    private Label lblcm2;

    private Label lblcm4;

    private Label lblcm3;

    private TextBox txtIndentText;

    private TextBox txtIndentLeft;

    private TextBox txtIndentNumberToText;

    private TextBox txtIndentLevel1;

    private Label lblIndentText;

    private Label lblIndentLeft;

    private Label lblIndentNumberToText;

    private Label lblIndentLevel1;

    private Button cmdCancel;

    private Button cmdOk;

    private Button cmdDefault;

    private ErrorProvider errorProvider1;

    private WordDocumentAdapter _wda;

    private string _styleName;

    public frmHeaderStyle(WordDocumentAdapter wda, string styleName)
    {
      // Must run first, since Init and InitLanguage both use the controls it creates.
      this.InitializeComponent();
      this._wda = wda;
      this._styleName = styleName;
      this.Init();
      this.InitLanguage();
    }

    private void InitLanguage()
    {
      DVLanguage.UpdateLanguageInForm(this, Resources.ResourceManager);
      // Set after the form-wide update so these two resource texts are the ones shown.
      this.cmdCancel.Text = Resources.cmdCancel;
      this.cmdOk.Text = Resources.cmdOk;
    }

    private void cmdDefault_Click(object sender, EventArgs e)
    {
      // The level-1 indent resets to zero.
      this.txtIndentLevel1.Text = "0";
      this.txtIndentNumberToText.Text = StyleConst.DefaultHeaderNumberToText.ToString();
      this.txtIndentLeft.Text = StyleConst.DefaultHeaderIndentIncrementLeft.ToString();
      this.txtIndentText.Text = StyleConst.DefaultHeaderIncrementText.ToString();
      this.chkLink.Checked = true;
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
      base.DialogResult = DialogResult.Cancel;
    }

    protected override void Dispose(bool disposing)
    {
      // The container holds errorProvider1, so disposing it releases the error provider too.
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmHeaderStyle));
      this.fraStyle = new GroupBox();
      this.lblLink = new Label();
      this.chkLink = new CheckBox();
      this.lblcm1 = new Label();
      this.lblcm2 = new Label();
      this.lblcm4 = new Label();
      this.lblcm3 = new Label();
      this.txtIndentText = new TextBox();
      this.txtIndentLeft = new TextBox();
      this.txtIndentNumberToText = new TextBox();
      this.txtIndentLevel1 = new TextBox();
      this.lblIndentText = new Label();
      this.lblIndentLeft = new Label();
      this.lblIndentNumberToText = new Label();
      this.lblIndentLevel1 = new Label();
      this.cmdCancel = new Button();
      this.cmdOk = new Button();
      this.cmdDefault = new Button();
      this.errorProvider1 = new ErrorProvider(this.components);
      this.fraStyle.SuspendLayout();
      ((ISupportInitialize)this.errorProvider1).BeginInit();
      base.SuspendLayout();
      this.fraStyle.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      this.fraStyle.Controls.Add(this.lblLink);
      this.fraStyle.Controls.Add(this.chkLink);
      this.fraStyle.Controls.Add(this.lblcm1);
      this.fraStyle.Controls.Add(this.lblcm2);
      this.fraStyle.Controls.Add(this.lblcm4);
      this.fraStyle.Controls.Add(this.lblcm3);
      this.fraStyle.Controls.Add(this.txtIndentText);
      this.fraStyle.Controls.Add(this.txtIndentLeft);
      this.fraStyle.Controls.Add(this.txtIndentNumberToText);
      this.fraStyle.Controls.Add(this.txtIndentLevel1);
      this.fraStyle.Controls.Add(this.lblIndentText);
      this.fraStyle.Controls.Add(this.lblIndentLeft);
      this.fraStyle.Controls.Add(this.lblIndentNumberToText);
      this.fraStyle.Controls.Add(this.lblIndentLevel1);
      this.fraStyle.Location = new Point(8, 7);
      this.fraStyle.Margin = new Padding(4);
      this.fraStyle.Name = "fraStyle";
      this.fraStyle.Padding = new Padding(4);
      this.fraStyle.Size = new Size(567, 251);
      this.fraStyle.TabIndex = 0;
      this.fraStyle.TabStop = false;
      this.fraStyle.Text = "Dyn Stylename";
      this.lblLink.AutoSize = true;
      this.lblLink.Location = new Point(8, 208);
      this.lblLink.Margin = new Padding(4, 0, 4, 0);
      this.lblLink.Name = "lblLink";
      this.lblLink.Size = new Size(282, 16);
      this.lblLink.TabIndex = 13;
      this.lblLink.Text = "Mit der Formatvorlage \"Überschrift x\" verlinken";
      this.chkLink.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.chkLink.AutoSize = true;
      this.chkLink.Location = new Point(404, 208);
      this.chkLink.Margin = new Padding(4);
      this.chkLink.Name = "chkLink";
      this.chkLink.Size = new Size(15, 14);
      this.chkLink.TabIndex = 12;
      this.chkLink.UseVisualStyleBackColor = true;
      this.lblcm1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.lblcm1.AutoSize = true;
      this.lblcm1.Location = new Point(518, 32);
      this.lblcm1.Margin = new Padding(4, 0, 4, 0);
      this.lblcm1.Name = "lblcm1";
      this.lblcm1.Size = new Size(26, 16);
      this.lblcm1.TabIndex = 11;
      this.lblcm1.Text = "cm";
      this.lblcm2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.lblcm2.AutoSize = true;
      this.lblcm2.Location = new Point(518, 71);
      this.lblcm2.Margin = new Padding(4, 0, 4, 0);
      this.lblcm2.Name = "lblcm2";
      this.lblcm2.Size = new Size(26, 16);
      this.lblcm2.TabIndex = 10;
      this.lblcm2.Text = "cm";
      this.lblcm4.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.lblcm4.AutoSize = true;
      this.lblcm4.Location = new Point(518, 161);
      this.lblcm4.Margin = new Padding(4, 0, 4, 0);
      this.lblcm4.Name = "lblcm4";
      this.lblcm4.Size = new Size(26, 16);
      this.lblcm4.TabIndex = 9;
      this.lblcm4.Text = "cm";
      this.lblcm3.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.lblcm3.AutoSize = true;
      this.lblcm3.Location = new Point(518, 117);
      this.lblcm3.Margin = new Padding(4, 0, 4, 0);
      this.lblcm3.Name = "lblcm3";
      this.lblcm3.Size = new Size(26, 16);
      this.lblcm3.TabIndex = 8;
      this.lblcm3.Text = "cm";
      this.txtIndentText.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.txtIndentText.Location = new Point(404, 158);
      this.txtIndentText.Margin = new Padding(4);
      this.txtIndentText.Name = "txtIndentText";
      this.txtIndentText.Size = new Size(104, 22);
      this.txtIndentText.TabIndex = 7;
      this.txtIndentText.Tag = "Z@*@";
      this.txtIndentLeft.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.txtIndentLeft.Location = new Point(404, 113);
      this.txtIndentLeft.Margin = new Padding(4);
      this.txtIndentLeft.Name = "txtIndentLeft";
      this.txtIndentLeft.Size = new Size(104, 22);
      this.txtIndentLeft.TabIndex = 6;
      this.txtIndentLeft.Tag = "Z@*@";
      this.txtIndentNumberToText.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.txtIndentNumberToText.Location = new Point(404, 68);
      this.txtIndentNumberToText.Margin = new Padding(4);
      this.txtIndentNumberToText.Name = "txtIndentNumberToText";
      this.txtIndentNumberToText.Size = new Size(104, 22);
      this.txtIndentNumberToText.TabIndex = 5;
      this.txtIndentNumberToText.Tag = "Z@*@0.1";
      this.txtIndentLevel1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.txtIndentLevel1.Location = new Point(404, 28);
      this.txtIndentLevel1.Margin = new Padding(4);
      this.txtIndentLevel1.Name = "txtIndentLevel1";
      this.txtIndentLevel1.Size = new Size(104, 22);
      this.txtIndentLevel1.TabIndex = 4;
      this.txtIndentLevel1.Tag = "Z@*@";
      this.lblIndentText.Location = new Point(8, 151);
      this.lblIndentText.Margin = new Padding(4, 0, 4, 0);
      this.lblIndentText.Name = "lblIndentText";
      this.lblIndentText.Size = new Size(365, 46);
      this.lblIndentText.TabIndex = 3;
      this.lblIndentText.Text = "Erhöhung des Abstandes von der Nummer zum Text zwischen den Levels:";
      this.lblIndentLeft.AutoSize = true;
      this.lblIndentLeft.Location = new Point(8, 117);
      this.lblIndentLeft.Margin = new Padding(4, 0, 4, 0);
      this.lblIndentLeft.Name = "lblIndentLeft";
      this.lblIndentLeft.Size = new Size(309, 16);
      this.lblIndentLeft.TabIndex = 2;
      this.lblIndentLeft.Text = "Erhöhung des linken Randes zwischen den Levels:";
      this.lblIndentNumberToText.AutoSize = true;
      this.lblIndentNumberToText.Location = new Point(8, 71);
      this.lblIndentNumberToText.Margin = new Padding(4, 0, 4, 0);
      this.lblIndentNumberToText.Name = "lblIndentNumberToText";
      this.lblIndentNumberToText.Size = new Size(219, 16);
      this.lblIndentNumberToText.TabIndex = 1;
      this.lblIndentNumberToText.Text = "Abstand von der Nummer zum Text:";
      this.lblIndentLevel1.AutoSize = true;
      this.lblIndentLevel1.Location = new Point(8, 32);
      this.lblIndentLevel1.Margin = new Padding(4, 0, 4, 0);
      this.lblIndentLevel1.Name = "lblIndentLevel1";
      this.lblIndentLevel1.Size = new Size(243, 16);
      this.lblIndentLevel1.TabIndex = 0;
      this.lblIndentLevel1.Text = "Einzug vom linken Rand für den Level 1:";
      this.cmdCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      this.cmdCancel.DialogResult = DialogResult.Cancel;
      this.cmdCancel.Location = new Point(450, 266);
      this.cmdCancel.Margin = new Padding(4);
      this.cmdCancel.Name = "cmdCancel";
      this.cmdCancel.Size = new Size(125, 28);
      this.cmdCancel.TabIndex = 2;
      this.cmdCancel.Text = "Abbrechen";
      this.cmdCancel.UseVisualStyleBackColor = true;
      this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
      this.cmdOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      this.cmdOk.Location = new Point(317, 266);
      this.cmdOk.Margin = new Padding(4);
      this.cmdOk.Name = "cmdOk";
      this.cmdOk.Size = new Size(125, 28);
      this.cmdOk.TabIndex = 1;
      this.cmdOk.Text = "Ok";
      this.cmdOk.UseVisualStyleBackColor = true;
      this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
      this.cmdDefault.Location = new Point(8, 266);
      this.cmdDefault.Margin = new Padding(4);
      this.cmdDefault.Name = "cmdDefault";
      this.cmdDefault.Size = new Size(125, 28);
      this.cmdDefault.TabIndex = 3;
      this.cmdDefault.Text = "Standard";
      this.cmdDefault.UseVisualStyleBackColor = true;
      this.cmdDefault.Click += new EventHandler(this.cmdDefault_Click);
      this.errorProvider1.ContainerControl = this;
      base.AcceptButton = this.cmdOk;
      base.AutoScaleDimensions = new SizeF(8f, 16f);
      base.AutoScaleMode = AutoScaleMode.Font;
      base.CancelButton = this.cmdCancel;
      base.ClientSize = new Size(583, 302);
      base.Controls.Add(this.cmdDefault);
      base.Controls.Add(this.cmdOk);
      base.Controls.Add(this.cmdCancel);
      base.Controls.Add(this.fraStyle);
      this.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
      base.Margin = new Padding(4);
      base.MaximizeBox = false;
      base.MinimizeBox = false;
      base.Name = "frmHeaderStyle";
      base.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Listenformatvorlagen für Überschriften definieren";
      this.fraStyle.ResumeLayout(false);
      this.fraStyle.PerformLayout();
      ((ISupportInitialize)this.errorProvider1).EndInit();
      base.ResumeLayout(false);
    }
  }
}
