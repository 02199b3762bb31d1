/*
 * Edits macro shortcuts in the list view only, with the shortcut text in column SubItems[2] and
 * the OfficeShortCutInfo in each row's Tag. Setting OfficeShortCutInfos fills the rows; selecting
 * a row copies its shortcut into txtShortcut; key presses there are turned into a text; Assign
 * moves that text into the selected row and clears it from clashing rows. cmdOk_Click then copies
 * each row's text into the Tag objects. GetKeyName depends on the Office type given to the
 * constructor.
 */
namespace EvviMex.OfficeTools.Office.MacroShortCuts
{
    using EvviMex.OfficeTools.Office.Properties;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that assigns key combinations to macros. The user selects a macro, presses the keys
    /// in the shortcut box and clicks Assign; only OK writes the shortcuts into the
    /// OfficeShortCutInfos entries.
    /// </summary>
    public class frmMacroShortcuts : Form
    {
        private readonly OfficeBase.OfficeDocType _officeType;
        /// <summary>
        /// The setter replaces this list; the objects in it are the ones cmdOk_Click later changes
        /// through the row Tags.
        /// </summary>
        private List<OfficeShortCutInfo> _infos = new List<OfficeShortCutInfo>();
        private Label lblInfo;
        private ListView lvwMacros;
        private ColumnHeader colDisplayname;
        private ColumnHeader colMacroname;
        private ColumnHeader colShortcut;
        private Label lblCommand;
        private Label lblSelectedCommand;
        private Label lblShortcut;
        private TextBox txtShortcut;
        private Button cmdAssign;
        private Label lblInfoDelete;
        private Button cmdOk;
        private Button cmdCancel;

        public frmMacroShortcuts(OfficeBase.OfficeDocType officetype)
        {
            this._officeType = officetype;
            this.InitializeComponent();
            // All texts come from Resources here; InitializeComponent leaves them empty.
            this.InitLanguage();
        }

        /// <summary>
        /// Setting the list fills the dialog with one row per macro.
        /// </summary>
        public List<OfficeShortCutInfo> OfficeShortCutInfos
        {
            get { return this._infos; }
            set
            {
                this._infos = value;
                this.lvwMacros.Items.Clear();
                foreach (OfficeShortCutInfo info in value)
                {
                    // Column order matters: SubItems[2] is the shortcut that cmdAssign_Click,
                    // cmdOk_Click and the selection handler read and write.
                    this.lvwMacros.Items.Add(new ListViewItem(new string[] { info.Displayname, info.Macroname, info.Shortcut }) { Tag = info });
                }
            }
        }

        /// <summary>
        /// The key name as the add-ins' key binding code reads it: letters upper case, page down
        /// is "PGDN" for Excel and "PGDOWN" for Word. Null for keys that cannot be bound.
        /// </summary>
        private string GetKeyName(Keys key)
        {
            if ((key >= Keys.A && key <= Keys.Z) || (key >= Keys.F1 && key <= Keys.F12))
                return key.ToString();
            if (key >= Keys.D0 && key <= Keys.D9)
                return (key - Keys.D0).ToString();
            switch (key)
            {
                case Keys.Left: return "LEFT";
                case Keys.Right: return "RIGHT";
                case Keys.Up: return "UP";
                case Keys.Down: return "DOWN";
                case Keys.Home: return "HOME";
                case Keys.End: return "END";
                case Keys.Insert: return "INSERT";
                case Keys.PageUp: return "PGUP";
                case Keys.PageDown: return this._officeType == OfficeBase.OfficeDocType.Excel ? "PGDN" : "PGDOWN";
                case Keys.Oemcomma: return ",";
                case Keys.OemPeriod: return ".";
                case Keys.OemMinus: return "-";
                // Modifier keys pressed alone also land here, so the box keeps its text until a
                // key that can be bound arrives.
                default: return null;
            }
        }

        /// <summary>
        /// Builds "Ctrl+Shift+K" from the pressed keys; Delete or Backspace empties the box, so
        /// Assign then removes the shortcut.
        /// </summary>
        private void txtShortcut_KeyDown(object sender, KeyEventArgs e)
        {
            // Typed characters never reach the box; its text is set only by code.
            e.SuppressKeyPress = true;
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                this.txtShortcut.Text = string.Empty;
                return;
            }
            string key = this.GetKeyName(e.KeyCode);
            if (key == null)
            {
                return;
            }
            string text = string.Empty;
            // Modifiers are written here in the order Alt, Ctrl, Shift, e.g. Ctrl+Shift+K, while
            // rows may hold another order, which cmdAssign_Click allows for.
            if (e.Alt) text += "Alt+";
            if (e.Control) text += "Ctrl+";
            if (e.Shift) text += "Shift+";
            this.txtShortcut.Text = text + key;
        }

        /// <summary>
        /// A key combination runs one macro only, so it is taken away from any other row, whatever
        /// the order of its modifiers there ("Ctrl+Alt+O" is "Alt+Ctrl+O").
        /// </summary>
        private void cmdAssign_Click(object sender, EventArgs e)
        {
            if (this.lvwMacros.SelectedItems.Count == 0)
            {
                return;
            }
            string shortcut = this.txtShortcut.Text;
            // An empty shortcut skips the clash check and just clears the selected row below.
            if (shortcut.Length > 0)
            {
                foreach (ListViewItem item in this.lvwMacros.Items)
                {
                    // Case and order are ignored: "alt+ctrl+o" splits to {alt, ctrl, o}, which
                    // equals the parts of "Ctrl+Alt+O". The selected row can match too; it is set
                    // again below.
                    if (new HashSet<string>(item.SubItems[2].Text.Split('+'), StringComparer.OrdinalIgnoreCase).SetEquals(shortcut.Split('+')))
                        item.SubItems[2].Text = string.Empty;
                }
            }
            // The OfficeShortCutInfo objects stay as they are until cmdOk_Click.
            this.lvwMacros.SelectedItems[0].SubItems[2].Text = shortcut;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Every row is copied, empty ones included, so a removed shortcut becomes an empty
            // string in its info.
            foreach (ListViewItem item in this.lvwMacros.Items)
            {
                ((OfficeShortCutInfo)item.Tag).Shortcut = item.SubItems[2].Text;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void lvwMacros_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool selected = this.lvwMacros.SelectedItems.Count > 0;
            // With no selection the label and box are emptied and Assign is disabled, so
            // cmdAssign_Click's own check covers only the case of a click before any selection
            // change.
            this.lblSelectedCommand.Text = selected ? this.lvwMacros.SelectedItems[0].Text : string.Empty;
            this.txtShortcut.Text = selected ? this.lvwMacros.SelectedItems[0].SubItems[2].Text : string.Empty;
            this.cmdAssign.Enabled = selected;
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label { Location = new Point(12, 9), Size = new Size(520, 36) };
            this.colDisplayname = new ColumnHeader { Width = 220 };
            this.colMacroname = new ColumnHeader { Width = 170 };
            this.colShortcut = new ColumnHeader { Width = 120 };
            this.lvwMacros = new ListView { Name = "lvwMacros", View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Location = new Point(12, 48), Size = new Size(520, 220) };
            this.lvwMacros.Columns.AddRange(new ColumnHeader[] { this.colDisplayname, this.colMacroname, this.colShortcut });
            this.lvwMacros.SelectedIndexChanged += new EventHandler(this.lvwMacros_SelectedIndexChanged);
            this.lblCommand = new Label { Location = new Point(12, 282), Size = new Size(150, 20) };
            this.lblSelectedCommand = new Label { Name = "lblSelectedCommand", Location = new Point(170, 282), Size = new Size(362, 20) };
            this.lblShortcut = new Label { Location = new Point(12, 313), Size = new Size(150, 20) };
            this.txtShortcut = new TextBox { Name = "txtShortcut", Location = new Point(170, 310), Size = new Size(230, 22), ShortcutsEnabled = false };
            this.txtShortcut.KeyDown += new KeyEventHandler(this.txtShortcut_KeyDown);
            this.cmdAssign = new Button { Name = "cmdAssign", Enabled = false, Location = new Point(412, 307), Size = new Size(120, 28) };
            this.cmdAssign.Click += new EventHandler(this.cmdAssign_Click);
            this.lblInfoDelete = new Label { Location = new Point(170, 338), Size = new Size(362, 20) };
            this.cmdOk = new Button { Name = "cmdOk", Location = new Point(282, 370), Size = new Size(120, 30) };
            this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
            this.cmdCancel = new Button { Name = "cmdCancel", DialogResult = DialogResult.Cancel, Location = new Point(412, 370), Size = new Size(120, 30) };
            this.Controls.AddRange(new Control[] { this.lblInfo, this.lvwMacros, this.lblCommand, this.lblSelectedCommand, this.lblShortcut, this.txtShortcut, this.cmdAssign, this.lblInfoDelete, this.cmdOk, this.cmdCancel });
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(544, 412);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Resources supplies every visible text; the button and column texts set in
        /// InitializeComponent stay empty until this runs.
        /// </summary>
        private void InitLanguage()
        {
            this.Text = Resources.frmMacroShortcuts;
            this.lblInfo.Text = Resources.frmMacroShortcuts_lblInfo;
            this.colDisplayname.Text = Resources.frmMacroShortcuts_colDisplayname;
            this.colMacroname.Text = Resources.frmMacroShortcuts_colMacroname;
            this.colShortcut.Text = Resources.frmMacroShortcuts_colShortcut;
            this.lblCommand.Text = Resources.frmMacroShortcuts_lblCommand;
            this.lblShortcut.Text = Resources.frmMacroShortcuts_lblShortcut;
            this.cmdAssign.Text = Resources.frmMacroShortcuts_cmdAssign;
            this.lblInfoDelete.Text = Resources.frmMacroShortcuts_lblInfoDelete;
            this.cmdOk.Text = Resources.cmdOk;
            this.cmdCancel.Text = Resources.cmdCancel;
        }
    }
}
