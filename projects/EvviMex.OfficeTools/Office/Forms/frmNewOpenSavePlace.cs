/*
 * Adds or edits one entry of the quick-access folder list held by PlacesOpenSaveHelper. In new
 * mode a NameIDItem built from display name and path is appended to PlacesList; otherwise the
 * entry at helper.Index is overwritten in place. Init loads the fields, and the text-change
 * handlers keep the length counter and OK state current. The folder button fills the path through
 * the Office folder dialog, and the OK handler cleans both inputs before writing back and closing.
 */
namespace EvviMex.OfficeTools.Office.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class frmNewOpenSavePlace : Form
    {
        private bool _newPlace = true;
        private PlacesOpenSaveHelper _helper;
        /// <summary>
        /// Kept as object and passed as dynamic to the folder dialog, so member binding happens at
        /// runtime.
        /// </summary>
        private object _officeApp;
        private IContainer components;
        private Label lblInfo;
        private Label lblName;
        private TextBox txtName;
        private Label lblPath;
        private TextBox txtPath;
        private Button cmdChoosePath;
        private Label lblNameLen;
        private Label lblNameLenCounter;
        private Button cmdOk;
        private Button cmdCancel;
        private Label label1;

        public frmNewOpenSavePlace(object officeApp, PlacesOpenSaveHelper helper, bool newPlace)
        {
            this.InitializeComponent();
            this._helper = helper;
            this._newPlace = newPlace;
            this._officeApp = officeApp;
            this.Init();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void cmdChoosePath_Click(object sender, EventArgs e)
        {
            string str = OfficeBase.ShowOfficeFolderChoose((dynamic)this._officeApp, "Ablageort auswählen", DVFile.PathAddBackslash(this.txtPath.Text));
            if (!string.IsNullOrEmpty(str))
            {
                if (this.txtName.Text == string.Empty)
                {
                    string str2 = str;
                    // A trailing separator is cut so GetFileNameWithoutExtension returns the last
                    // folder name: C:\Docs\Projects\ becomes C:\Docs\Projects and then Projects.
                    // Anything from the last dot on is also dropped, so a folder named Team.Files
                    // yields Team.
                    if ((StringTools.Right(str2, 1) == @"\") || (StringTools.Right(str2, 1) == "/"))
                    {
                        str2 = StringTools.Left(str2, str2.Length - 1);
                    }
                    // Truncated to 30 to match the name box's MaxLength, which only limits typed
                    // input.
                    this.txtName.Text = StringTools.Left(Path.GetFileNameWithoutExtension(str2), 30);
                }
                this.txtPath.Text = str;
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            this.txtName.Text = this.txtName.Text.Replace("&", "").Replace("<", "").Replace(">", "").Trim();
            this.txtPath.Text = this.txtPath.Text.Replace("&", "").Replace("<", "").Replace(">", "").Trim();
            // Stripping can empty a field that DoCheck accepted, for example a name made only of
            // ampersands. In that case no DialogResult is set and the dialog stays open.
            if (!((this.txtPath.Text == string.Empty) || (this.txtName.Text == string.Empty)))
            {
                if (this._newPlace)
                {
                    NameIDItem item = new NameIDItem(this.txtName.Text, this.txtPath.Text);
                    this._helper.PlacesList.Add(item);
                }
                else
                {
                    // Edit mode expects helper.Index to address an existing entry, the same one
                    // Init read from.
                    this._helper.PlacesList[this._helper.Index].Displayname = this.txtName.Text;
                    this._helper.PlacesList[this._helper.Index].Value = this.txtPath.Text;
                }
                base.DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void DoCheck()
        {
            // Whitespace-only input counts as empty here.
            this.cmdOk.Enabled = (this.txtName.Text.Trim().Length > 0) && (this.txtPath.Text.Trim().Length > 0);
        }

        private void Init()
        {
            if (this._newPlace)
            {
                this.Text = "Neuen Schnellzugriff auf Ablageort hinzufügen";
                this.txtName.Text = string.Empty;
                this.txtPath.Text = string.Empty;
            }
            else
            {
                // Index is zero-based, so the title shows it plus one.
                this.Text = $"Schellzugriff von Ablageort {this._helper.Index + 1} ändern";
                this.txtName.Text = this._helper.PlacesList[this._helper.Index].Displayname;
                // Assigning these values fires TextChanged when they differ from the current text,
                // which sets the length counter and the OK state.
                this.txtPath.Text = this._helper.PlacesList[this._helper.Index].Value;
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewOpenSavePlace));
            this.lblInfo = new Label();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblPath = new Label();
            this.txtPath = new TextBox();
            this.cmdChoosePath = new Button();
            this.lblNameLen = new Label();
            this.lblNameLenCounter = new Label();
            this.cmdOk = new Button();
            this.cmdCancel = new Button();
            this.label1 = new Label();
            base.SuspendLayout();
            this.lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblInfo.Location = new Point(9, 6);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(0x2c2, 0x2b);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Hier können Sie einen Ablageort spezifizieren, von welchem Sie oft Dokumente öffnen oder speichern wollen. ";
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(9, 0x57);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(0xa6, 0x20);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Name für den Schnellzugriff\r\n(Max. 30 Zeichen)";
            this.txtName.Location = new Point(0xd9, 90);
            this.txtName.MaxLength = 30;
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(0x1ca, 0x16);
            this.txtName.TabIndex = 2;
            this.txtName.TextChanged += new EventHandler(this.txtName_TextChanged);
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new Point(9, 0x3a);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new Size(0x48, 0x10);
            this.lblPath.TabIndex = 3;
            this.lblPath.Text = "Ablagepfad";
            this.txtPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPath.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.txtPath.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            this.txtPath.Location = new Point(0xd9, 0x34);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size(0x1ca, 0x16);
            this.txtPath.TabIndex = 0;
            this.txtPath.TextChanged += new EventHandler(this.txtPath_TextChanged);
            this.cmdChoosePath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdChoosePath.Location = new Point(0x2a9, 0x33);
            this.cmdChoosePath.Name = "cmdChoosePath";
            this.cmdChoosePath.Size = new Size(0x22, 0x17);
            this.cmdChoosePath.TabIndex = 1;
            this.cmdChoosePath.Text = "...";
            this.cmdChoosePath.UseVisualStyleBackColor = true;
            this.cmdChoosePath.Click += new EventHandler(this.cmdChoosePath_Click);
            this.lblNameLen.AutoSize = true;
            this.lblNameLen.Location = new Point(0xd9, 0x74);
            this.lblNameLen.Name = "lblNameLen";
            this.lblNameLen.Size = new Size(0x2f, 0x10);
            this.lblNameLen.TabIndex = 6;
            this.lblNameLen.Text = "Länge:";
            this.lblNameLenCounter.AutoSize = true;
            this.lblNameLenCounter.Location = new Point(0x117, 0x73);
            this.lblNameLenCounter.Name = "lblNameLenCounter";
            this.lblNameLenCounter.Size = new Size(15, 0x10);
            this.lblNameLenCounter.TabIndex = 7;
            this.lblNameLenCounter.Text = "0";
            this.cmdOk.Anchor = AnchorStyles.Bottom;
            this.cmdOk.Location = new Point(0xf3, 0x9e);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new Size(0x6f, 0x21);
            this.cmdOk.TabIndex = 3;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
            this.cmdCancel.Anchor = AnchorStyles.Bottom;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(360, 0x9e);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(0x6f, 0x21);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(350, 0x74);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x13c, 0x10);
            this.label1.TabIndex = 8;
            this.label1.Text = "(Die Zeichen \"&& < >\"  dürfen nicht verwendet werden).";
            base.AcceptButton = this.cmdOk;
            base.AutoScaleDimensions = new SizeF(7f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.cmdCancel;
            base.ClientSize = new Size(0x2d4, 0xc9);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.cmdCancel);
            base.Controls.Add(this.cmdOk);
            base.Controls.Add(this.lblNameLenCounter);
            base.Controls.Add(this.lblNameLen);
            base.Controls.Add(this.cmdChoosePath);
            base.Controls.Add(this.txtPath);
            base.Controls.Add(this.lblPath);
            base.Controls.Add(this.txtName);
            base.Controls.Add(this.lblName);
            base.Controls.Add(this.lblInfo);
            base.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Margin = new Padding(3, 4, 3, 4);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmNewOpenSavePlace";
            base.Padding = new Padding(6);
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Schnellzugriff auf Ablageort einrichten";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            this.lblNameLenCounter.Text = this.txtName.Text.Length.ToString();
            this.DoCheck();
        }

        private void txtPath_TextChanged(object sender, EventArgs e)
        {
            this.DoCheck();
        }
    }
}
