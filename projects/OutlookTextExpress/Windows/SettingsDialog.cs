/*
 * Builds a fixed-size dialog of four tab pages, each a top-down flow panel, and fills every
 * setting's control from DVRegistry, SettingsHelper or ApplicationHelper. Each control whose value
 * is stored goes into _settings under a Name equal to its registry value name. On OK, Save walks
 * that list and writes each value under RegistryHelper.RegistryPath; Cancel writes nothing. Saving
 * only writes the registry: ApplicationHelper.MaxFavoriten and the paths RegistryHelper holds
 * change only when ThisAddIn.ReadSettings reads them again.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using EvviMex;
using Microsoft.Office.Interop.Word;
using OfficeTextExpress.Common.Helpers;
using OutlookExplorer.Helpers;

namespace OutlookTextExpress.Windows
{
    /// <summary>
    /// The add-in's settings in HKCU\Software\EvviMex\OutlookTextExpress, one tab per kind:
    /// general, text block folders, placeholders, mail check. Each setting's control is named as
    /// its registry value; OK writes them all. The folders the licence does not cover stay locked.
    /// </summary>
    internal class SettingsDialog : Form
    {
        /// <summary>
        /// The highlight colours of the placeholders; SelectedPlaceholderHighlightColor is the index.
        /// </summary>
        internal static readonly WdColor[] HighlightColors = { WdColor.wdColorTurquoise, WdColor.wdColorYellow, WdColor.wdColorBrightGreen, WdColor.wdColorPink, WdColor.wdColorGray25 };

        /// <summary>
        /// The dialog's texts are the explorer pane's.
        /// </summary>
        private static readonly ResourceManager Texts = new ResourceManager("OutlookExplorer.Properties.Resources", typeof(LicenceHelper).Assembly);

        /// <summary>
        /// The controls Save writes, in the order they were added. Labels, browse buttons and row
        /// panels stay out of it, so only named value controls reach the registry.
        /// </summary>
        private readonly List<Control> _settings = new List<Control>();
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public SettingsDialog()
        {
            Text = Texts.GetString("txtSettingsDialogText");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 320);

            FlowLayoutPanel page = AddPage("tbpCommonTabPageText");
            AddSetting(page, null, new CheckBox { Name = "ShowTaskPane", Text = Texts.GetString("chbTaskPaneCheckBoxText"), Checked = SettingsHelper.ShowTaskPane() });
            // When the licence disables this box, it still sits in _settings, so OK writes back
            // the value it was read with.
            AddSetting(page, null, new CheckBox { Name = "LangIdentification", Text = Texts.GetString("chbLangIdentificationCheckBoxText"), Checked = ReadBool("LangIdentification"), Enabled = LicenceHelper.WithLanguageSelection });
            AddSetting(page, "lblSupportedLangsLabelText", new TextBox { Name = "SupportedLanguages", Text = ReadString("SupportedLanguages") });
            // Maximum is set before Value, so it already applies. A MaxFavoriten outside
            // 0..ciMaxFavoriten makes NumericUpDown throw ArgumentOutOfRangeException here, and
            // the dialog is never built.
            AddSetting(page, "lblMaxFavoritenInfo", new NumericUpDown { Name = "MaxFavoriten", Maximum = RibbonConst.ciMaxFavoriten, Value = ApplicationHelper.MaxFavoriten });

            page = AddPage("tbpRepositoryPathsTabPageText");
            // The last argument is the repository count the licence must allow: with
            // MaxRepositoryCount 2, the company folder is locked and the other two stay editable.
            AddFolder(page, "CompanyFolder", "lblCompanyRepoLabelText", "txtFolderBrowserDlgHeader1", 3);
            AddFolder(page, "OeFolder", "lblOeRepoLabelText", "txtFolderBrowserDlgHeader2", 2);
            AddFolder(page, "PrivateFolder", "lblPrivateRepoLabelText", "txtFolderBrowserDlgHeader3", 1);

            page = AddPage("tbpPlaceholdersTabPageText");
            ComboBox colours = new ComboBox { Name = "SelectedPlaceholderHighlightColor", DropDownStyle = ComboBoxStyle.DropDownList };
            // Strips the "wdColor" prefix, so wdColorBrightGreen shows as "BrightGreen". The items
            // keep the array's order, so SelectedIndex is an index into HighlightColors.
            colours.Items.AddRange(HighlightColors.Select(c => (object)c.ToString().Substring("wdColor".Length)).ToArray());
            // Clamps the stored index into 0..4: a stored 7 shows Gray25 and -1 shows Turquoise.
            // OK then writes the clamped index.
            colours.SelectedIndex = System.Math.Max(0, System.Math.Min(SettingsHelper.GetSelectedPlaceholderHighlightColor(), HighlightColors.Length - 1));
            AddSetting(page, "lblColorLabelText", colours);

            page = AddPage("tbpCheckTXMail");
            AddSetting(page, null, new CheckBox { Name = "CheckTxMail", Text = Texts.GetString("chkCheckTxMailMain"), Checked = ReadBool("CheckTxMail") });
            AddSetting(page, null, new CheckBox { Name = "CheckEmptyPlaceholder", Text = Texts.GetString("chkCheckEmptyPlaceholder"), Checked = ReadBool("CheckEmptyPlaceholder") });
            AddSetting(page, "lblInfoNoreply", new TextBox { Name = "NoreplyRecipient", Text = ReadString("NoreplyRecipient") });

            Button ok = new Button { Name = "OkButton", Text = Texts.GetString("btnOkButtonText"), DialogResult = DialogResult.OK };
            Button cancel = new Button { Name = "AbortButton", Text = Texts.GetString("btnAbortButtonText"), DialogResult = DialogResult.Cancel };
            // Save runs on the click, before the DialogResult closes the form. Cancel has no
            // handler, so closing that way leaves the registry unchanged.
            ok.Click += (sender, e) => Save();
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            // With right-to-left flow, the first control added sits at the right edge: Cancel is
            // rightmost and OK is to its left.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            // The fill-docked tabs are added before the bottom-docked buttons, so they take only
            // the space the button strip leaves.
            Controls.Add(_tabs);
            Controls.Add(buttons);
            // Enter acts as OK and so saves; Escape acts as Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private FlowLayoutPanel AddPage(string textName)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
            TabPage page = new TabPage(Texts.GetString(textName));
            page.Controls.Add(panel);
            _tabs.TabPages.Add(page);
            return panel;
        }

        /// <summary>
        /// Adds the setting's control under its label (none for a check box).
        /// </summary>
        private void AddSetting(Control page, string labelName, Control control)
        {
            if (labelName != null)
                page.Controls.Add(new Label { Text = Texts.GetString(labelName), AutoSize = true });
            // Check boxes get 440 so their text fits on one line. Other controls get at least 200;
            // a text box of default width 100 becomes 200.
            control.Width = control is CheckBox ? 440 : System.Math.Max(control.Width, 200);
            page.Controls.Add(control);
            // Registering the control here is what makes Save write it.
            _settings.Add(control);
        }

        /// <summary>
        /// A repository folder: its box and a button that browses for it; locked when the
        /// licence allows fewer than level repositories.
        /// </summary>
        private void AddFolder(Control page, string valueName, string labelName, string browserTitleName, int level)
        {
            // A locked row still has its text box in _settings, so Save writes its text back
            // trimmed, as read.
            FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Enabled = LicenceHelper.MaxRepositoryCount >= level };
            TextBox folder = new TextBox { Name = valueName, Text = ReadString(valueName), Width = 380 };
            Button browse = new Button { Text = "...", Width = 30 };
            browse.Click += (sender, e) =>
            {
                // The browser starts from the box's current text and is disposed when it closes.
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = Texts.GetString(browserTitleName), SelectedPath = folder.Text })
                {
                    // Only OK replaces the text; cancelling the browser keeps what was typed.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        folder.Text = dialog.SelectedPath;
                }
            };
            page.Controls.Add(new Label { Text = Texts.GetString(labelName), AutoSize = true });
            row.Controls.AddRange(new Control[] { folder, browse });
            page.Controls.Add(row);
            // Only the text box is registered; its Name is the registry value it is saved under.
            _settings.Add(folder);
        }

        /// <summary>
        /// Check boxes are stored as 0/1, numbers and lists as numbers, boxes as trimmed text.
        /// </summary>
        private void Save()
        {
            foreach (Control control in _settings)
            {
                // The check box test comes first. A checked box gives 1, an up-down showing 7
                // gives 7, the third colour gives 2, and " C:\Blocks " gives "C:\Blocks"; any
                // other control falls through to its trimmed text.
                object value = control is CheckBox box ? box.Checked ? 1 : 0
                    : control is NumericUpDown number ? (int)number.Value
                    : control is ComboBox list ? list.SelectedIndex
                    : (object)control.Text.Trim();
                // The value name is the control's Name, so renaming a control changes which
                // registry value it reads and writes.
                DVRegistry.WriteValue(RegistryHelper.RegistryPath, control.Name, value);
            }
        }

        private static bool ReadBool(string valueName)
        {
            // A missing value reads as false.
            return DVRegistry.ReadBoolValue(RegistryHelper.RegistryPath, valueName, false);
        }

        private static string ReadString(string valueName)
        {
            // A missing value reads as an empty string.
            return DVRegistry.ReadStringValue(RegistryHelper.RegistryPath, valueName, string.Empty);
        }
    }
}
