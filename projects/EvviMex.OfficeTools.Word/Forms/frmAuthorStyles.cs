/*
 * Dialog that lists the document's paragraph and character styles, sorted by name ignoring case,
 * as check boxes, and ticks those the adapter reports as author styles. OK writes the ticked names
 * back through SetAuthorStyleNames. The constructor order matters: the controls are built first,
 * then their texts are set, then the list is filled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvviMex.OfficeTools.Word.Properties;

namespace EvviMex.OfficeTools.Word.Forms
{
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// Lets the user choose the author styles of the document: its paragraph and character styles
    /// are listed, the current author styles checked; OK stores the checked ones.
    /// </summary>
    public class frmAuthorStyles : Form
    {
        private WordDocumentAdapter _wda;

        private Label lblTitle;
        private Label lblInfo;
        private CheckedListBox lstStyles;
        private Button cmdOk;
        private Button cmdCancel;

        public frmAuthorStyles(WordDocumentAdapter wda)
        {
            _wda = wda;
            InitializeComponent();
            InitLanguage();
            Init();
        }

        private void InitLanguage()
        {
            DVLanguage.UpdateLanguageInForm(this, Resources.ResourceManager);
            this.Text = Resources.frmAuthorStyles_this;
            cmdOk.Text = Resources.cmdOk;
            cmdCancel.Text = Resources.cmdCancel;
        }

        private void Init()
        {
            List<string> authorStyles = _wda.GetAuthorStyleNames();
            List<string> names = new List<string>();
            // Only paragraph and character styles are listed; table and list styles are left out.
            foreach (Word.Style style in _wda.WordDocument.Styles)
            {
                if (style.Type == Word.WdStyleType.wdStyleTypeParagraph || style.Type == Word.WdStyleType.wdStyleTypeCharacter)
                {
                    // NameLocal is the name shown in the user's language.
                    names.Add(style.NameLocal);
                }
            }
            names.Sort(StringComparer.CurrentCultureIgnoreCase);
            foreach (string name in names)
            {
                // A style is ticked when a stored author style has the same name, ignoring case. A
                // stored name with no matching style here is not listed, so OK drops it.
                lstStyles.Items.Add(name, authorStyles.Exists(n => string.Equals(n, name, StringComparison.CurrentCultureIgnoreCase)));
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            List<string> styleNames = new List<string>();
            foreach (object item in lstStyles.CheckedItems)
            {
                // The items are the name strings added in Init, so the cast holds.
                styleNames.Add((string)item);
            }
            _wda.SetAuthorStyleNames(styleNames);
            // The OK button has no DialogResult of its own, so setting it here after saving is
            // what closes the dialog.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblInfo = new Label();
            this.lstStyles = new CheckedListBox();
            this.cmdOk = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(410, 20);
            this.lblInfo.Location = new Point(12, 33);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(410, 48);
            this.lstStyles.CheckOnClick = true;
            this.lstStyles.Location = new Point(12, 86);
            this.lstStyles.Name = "lstStyles";
            this.lstStyles.Size = new Size(410, 244);
            this.lstStyles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdOk.Location = new Point(266, 340);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new Size(75, 25);
            this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
            this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(347, 340);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 25);
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(434, 377);
            this.Controls.AddRange(new Control[] { this.lblTitle, this.lblInfo, this.lstStyles, this.cmdOk, this.cmdCancel });
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAuthorStyles";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
