/*
 * Dialog that builds an Outlook search over the inbox and its sub folders from a date and an
 * optional category, and saves it as a search folder. The constructor fills the category list
 * behind an empty entry and sets the date to a year before today. Create lets OutlookBase build
 * the query and the readable filter text, which serves as both search tag and folder name;
 * deleting saved searches is handed to OutlookBase too.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace EvviMex.OfficeTools.Outlook.Forms
{
    /// <summary>
    /// Creates a search folder for the items of the inbox (and its sub folders) created up to a
    /// date, optionally with one category; its name is the readable filter in square brackets
    /// (see OutlookBase.GetSearchQueryCategorieAndDate). "Delete all" removes all such folders.
    /// </summary>
    public class frmCreateSearchFolder : Form
    {
        private Microsoft.Office.Interop.Outlook.Application _app;

        private Label lblDate;
        private DateTimePicker dtpOlderAs;
        private Label lblCategory;
        private ComboBox cboCategory;
        private Button cmdCreate;
        private Button cmdDeleteAll;
        private Button cmdClose;

        public frmCreateSearchFolder(Microsoft.Office.Interop.Outlook.Application app)
        {
            _app = app;
            InitializeComponent();
            // The first entry is empty: a search without category.
            cboCategory.Items.Add(string.Empty);
            foreach (string category in OutlookBase.GetAllMailCategories(app))
            {
                cboCategory.Items.Add(category);
            }
            // Index 0 is the empty entry, so the dialog opens with no category.
            cboCategory.SelectedIndex = 0;
            dtpOlderAs.Value = DateTime.Today.AddYears(-1);
        }

        private void cmdCreate_Click(object sender, EventArgs e)
        {
            string filterText;
            // .Date drops the time of day, so only the picked day goes into the filter.
            string query = OutlookBase.GetSearchQueryCategorieAndDate(out filterText, dtpOlderAs.Value.Date, cboCategory.Text);
            try
            {
                MAPIFolder inbox = _app.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderInbox);
                // The scope is the inbox folder path in single quotes, and true makes the search
                // include its sub folders.
                Search search = _app.AdvancedSearch("'" + inbox.FolderPath + "'", query, true, filterText);
                search.Save(filterText);
                // Setting DialogResult closes the modal dialog only after a successful save; after
                // an error it stays open.
                this.DialogResult = DialogResult.OK;
            }
            catch (System.Exception ex)
            {
                WinTools.DisplayErrorMsg(ex, "Der Suchordner " + filterText + " konnte nicht erstellt werden.");
            }
        }

        private void cmdDeleteAll_Click(object sender, EventArgs e)
        {
            // The dialog stays open after deleting, and its result is left unchanged.
            OutlookBase.DeleteAllMySeaches(_app);
        }

        private void InitializeComponent()
        {
            this.lblDate = new Label();
            this.dtpOlderAs = new DateTimePicker();
            this.lblCategory = new Label();
            this.cboCategory = new ComboBox();
            this.cmdCreate = new Button();
            this.cmdDeleteAll = new Button();
            this.cmdClose = new Button();
            this.SuspendLayout();
            this.lblDate.Location = new Point(12, 15);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new Size(110, 20);
            this.lblDate.Text = "Älter als:";
            this.dtpOlderAs.Format = DateTimePickerFormat.Short;
            this.dtpOlderAs.Location = new Point(128, 12);
            this.dtpOlderAs.Name = "dtpOlderAs";
            this.dtpOlderAs.Size = new Size(200, 20);
            this.lblCategory.Location = new Point(12, 45);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new Size(110, 20);
            this.lblCategory.Text = "Kategorie:";
            this.cboCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCategory.Location = new Point(128, 42);
            this.cboCategory.Name = "cboCategory";
            this.cboCategory.Size = new Size(200, 21);
            this.cmdCreate.Location = new Point(12, 80);
            this.cmdCreate.Name = "cmdCreate";
            this.cmdCreate.Size = new Size(100, 25);
            this.cmdCreate.Text = "Erstellen";
            this.cmdCreate.Click += new EventHandler(this.cmdCreate_Click);
            this.cmdDeleteAll.Location = new Point(118, 80);
            this.cmdDeleteAll.Name = "cmdDeleteAll";
            this.cmdDeleteAll.Size = new Size(130, 25);
            this.cmdDeleteAll.Text = "Alle löschen";
            this.cmdDeleteAll.Click += new EventHandler(this.cmdDeleteAll_Click);
            this.cmdClose.DialogResult = DialogResult.Cancel;
            this.cmdClose.Location = new Point(254, 80);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new Size(75, 25);
            this.cmdClose.Text = "Schliessen";
            this.AcceptButton = this.cmdCreate;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new Size(341, 117);
            this.Controls.AddRange(new Control[] { this.lblDate, this.dtpOlderAs, this.lblCategory, this.cboCategory, this.cmdCreate, this.cmdDeleteAll, this.cmdClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateSearchFolder";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Suchordner erstellen";
            this.ResumeLayout(false);
        }
    }
}
