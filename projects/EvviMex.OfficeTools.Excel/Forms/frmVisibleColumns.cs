/*
 * Lets the user choose which columns of an Excel table are shown. lst1 holds the names of columns
 * whose sheet column is hidden, and lst2 holds those that are visible. The two arrow buttons move
 * the selected names between the lists, and UpdateCountInfo refreshes the group captions and
 * button states after each move. On OK every name becomes a "ShowColumn_" entry set to true or
 * false, and ListObjectHelper.SetVisibleColumns applies the collection. Window size and position
 * are restored from and saved to the registry, and ResizeForm splits the width between the two
 * lists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using EvviMex.Collections;
using EvviMex.OfficeTools.Excel.Helper;
using EvviMex.OfficeTools.Excel.Properties;

using ListObject = Microsoft.Office.Interop.Excel.ListObject;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace EvviMex.OfficeTools.Excel.Forms;

public class frmVisibleColumns : Form {
    private const string RegMainPath = "HKCU\\Software\\EvviMex\\Excel";

    private readonly ListObjectHelper _helper;

    private readonly ListObject _myListObject;

    /// <summary>
    /// Form width not taken by the two group boxes and the middle panel, such as padding and the
    /// window frame; it is measured once from the designer sizes and stays fixed during resizing.
    /// </summary>
    private readonly int _borderOffset;

    private IContainer components;

    private GroupBox grp1HiddenColumns;

    private ListBox lst1;

    private Panel bottomPanel;

    private Button cmdCancel;

    private Button cmdOk;

    private Panel midPanel;

    private Button cmdRemove;

    private Button cmdAdd;

    private GroupBox grp2VisibleColumns;

    private ListBox lst2;

    private Label lblSort;

    private Panel panel1;

    private Label lblInfo;


    public frmVisibleColumns(ListObjectHelper helper) {
        InitializeComponent();
        _borderOffset
            = Width - grp1HiddenColumns.Width - grp2VisibleColumns.Width - midPanel.Width;
        _helper = helper;
        _myListObject = _helper.MyListObject;
        Init();
    }

    private void Init() {
        // Without a table the lists stay empty and the buttons keep their designer state.
        if (_myListObject == null) {
            MessageBox.Show("Error, ListObject is null. frmVisibleColumns.Init)",
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
            return;
        }

        var count = _myListObject.ListColumns.Count;
        // ListColumns is 1-based. The hidden state of the whole sheet column of list column i
        // picks the list.
        for (int i = 1; i <= count; i++) {
            string name = _myListObject.ListColumns[i].Name;
            if (!DVConvert.ToBoolean(_myListObject.ListColumns[i].Range.EntireColumn.Hidden))
                lst2.Items.Add(name);
            else
                lst1.Items.Add(name);
        }

        cmdAdd.Enabled = lst1.Items.Count > 0;
        cmdRemove.Enabled = lst2.Items.Count > 0;
        // OK stays disabled for a table without columns.
        cmdOk.Enabled = count > 0;
        Text = Resources.frmVisibleColumns;
        lblInfo.Text = string.Format(Resources.frmVisibleColumns_lblInfo, _myListObject.Range.Worksheet.Name, _myListObject.Name);
        UpdateCountInfo();
    }

    private void cmdAdd_Click(object sender, EventArgs e) {
        var selectedItems = lst1.SelectedItems.Count;
        if (selectedItems == 0)
            return;

        lst1.SuspendLayout();
        lst2.SuspendLayout();
        for (int i = 0; i < selectedItems; i++)
            lst2.Items.Add(lst1.SelectedItems[i]);

        // Removal runs from the highest selected index down, so the lower indices still to be
        // removed do not shift. With indices 1 and 3 selected, 3 goes first; removing 1 first
        // would move the old item 3 to index 2.
        for (int num = selectedItems - 1; num >= 0; num--)
            lst1.Items.RemoveAt(lst1.SelectedIndices[num]);

        lst1.ResumeLayout();
        lst2.ResumeLayout();
        UpdateCountInfo();
    }

    private void cmdRemove_Click(object sender, EventArgs e) {
        var selectedItems = lst2.SelectedItems.Count;
        // Layout is suspended only for multi-item moves; with nothing selected both loops are
        // skipped and only the counts are refreshed.
        if (selectedItems > 1) {
            lst1.SuspendLayout();
            lst2.SuspendLayout();
        }

        for (int i = 0; i < selectedItems; i++)
            lst1.Items.Add(lst2.SelectedItems[i]);

        for (int num = selectedItems - 1; num >= 0; num--)
            lst2.Items.RemoveAt(lst2.SelectedIndices[num]);

        if (selectedItems > 1) {
            lst1.ResumeLayout();
            lst2.ResumeLayout();
        }

        UpdateCountInfo();
    }

    private void cmdOk_Click(object sender, EventArgs e) {
        // Keys are "ShowColumn_" plus the column name, such as "ShowColumn_Price", set to true for
        // names in lst2 and false for names in lst1; the capacity is the table's column count.
        VariableCollection variableCollection = new VariableCollection(false, _myListObject.ListColumns.Count);
        int count = lst2.Items.Count;
        for (int i = 0; i < count; i++)
            variableCollection.Add("ShowColumn_" + lst2.Items[i], true);

        count = lst1.Items.Count;
        for (int j = 0; j < count; j++)
            variableCollection.Add("ShowColumn_" + lst1.Items[j], false);
        Hide();
        _helper.SetVisibleColumns(variableCollection, false);
        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// The captions are resource format strings filled with the item counts; each move button is
    /// enabled only while its source list has items.
    /// </summary>
    private void UpdateCountInfo() {
        grp1HiddenColumns.Text = string.Format(Resources.frmVisibleColumns_grp1HiddenColumns, lst1.Items.Count);
        grp2VisibleColumns.Text = string.Format(Resources.frmVisibleColumns_grp2VisibleColumns, lst2.Items.Count);
        cmdAdd.Enabled = lst1.Items.Count > 0;
        cmdRemove.Enabled = lst2.Items.Count > 0;
    }

    private void cmdCancel_Click(object sender, EventArgs e) =>
        DialogResult = DialogResult.Cancel;

    private void frmVisibleColumns_Load(object sender, EventArgs e) {
        WinTools.LoadWindowSize(this, "HKCU\\Software\\EvviMex\\Excel");
        // The size is restored first, so centering over the Excel window and the width split in
        // ResizeForm both use the restored size.
        WinTools.CenterWindow(this, ExcelBase.GetApplicationWindowRectangle(_myListObject.Application));
        ResizeForm();
    }

    private void frmVisibleColumns_FormClosing(object sender, FormClosingEventArgs e) =>
        WinTools.SaveWindowPos(this, "HKCU\\Software\\EvviMex\\Excel");

    /// <summary>
    /// Each group box gets half of what is left after the middle panel and _borderOffset, and an
    /// odd remainder is dropped. With a width of 700, a 49-pixel panel and an offset of 37, each
    /// gets (700 - 86) / 2 = 307.
    /// </summary>
    private void ResizeForm() {
        int width = Width;
        int num = midPanel.Width + _borderOffset;
        grp1HiddenColumns.Width = (width - num) / 2;
        grp2VisibleColumns.Width = (width - num) / 2;
    }

    private void lblSort_Click(object sender, EventArgs e) {
        // Sorting stays on from here: later moves insert names in sorted position, and no control
        // turns it off.
        lst1.Sorted = true;
        lst2.Sorted = true;
    }

    private void frmVisibleColumns_Resize(object sender, EventArgs e) =>
        ResizeForm();

    protected override void Dispose(bool disposing) {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Controls added first are docked last. bottomPanel and panel1 therefore take the bottom and
    /// top edges, grp1HiddenColumns and then midPanel line up on the left, and grp2VisibleColumns
    /// sits on the right. lblSort is a plain label styled underlined and blue that reacts to
    /// clicks.
    /// </summary>
    private void InitializeComponent() {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmVisibleColumns));
        grp1HiddenColumns = new GroupBox();
        lst1 = new ListBox();
        bottomPanel = new Panel();
        cmdCancel = new Button();
        cmdOk = new Button();
        midPanel = new Panel();
        cmdRemove = new Button();
        cmdAdd = new Button();
        grp2VisibleColumns = new GroupBox();
        lst2 = new ListBox();
        lblSort = new Label();
        panel1 = new Panel();
        lblInfo = new Label();
        grp1HiddenColumns.SuspendLayout();
        bottomPanel.SuspendLayout();
        midPanel.SuspendLayout();
        grp2VisibleColumns.SuspendLayout();
        panel1.SuspendLayout();
        SuspendLayout();
        grp1HiddenColumns.Controls.Add(lst1);
        grp1HiddenColumns.Dock = DockStyle.Left;
        grp1HiddenColumns.Location = new System.Drawing.Point(10, 47);
        grp1HiddenColumns.Name = "grp1HiddenColumns";
        grp1HiddenColumns.Size = new System.Drawing.Size(248, 338);
        grp1HiddenColumns.TabIndex = 6;
        grp1HiddenColumns.TabStop = false;
        grp1HiddenColumns.Text = "Vorhandene Spalten (a)";
        lst1.Dock = DockStyle.Fill;
        lst1.FormattingEnabled = true;
        lst1.ItemHeight = 16;
        lst1.Location = new System.Drawing.Point(3, 18);
        lst1.Name = "lst1";
        lst1.SelectionMode = SelectionMode.MultiExtended;
        lst1.Size = new System.Drawing.Size(242, 317);
        lst1.TabIndex = 0;
        bottomPanel.Controls.Add(lblSort);
        bottomPanel.Controls.Add(cmdCancel);
        bottomPanel.Controls.Add(cmdOk);
        bottomPanel.Dock = DockStyle.Bottom;
        bottomPanel.Location = new System.Drawing.Point(10, 385);
        bottomPanel.Name = "bottomPanel";
        bottomPanel.Size = new System.Drawing.Size(546, 46);
        bottomPanel.TabIndex = 7;
        cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cmdCancel.DialogResult = DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(422, 8);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(118, 31);
        cmdCancel.TabIndex = 1;
        cmdCancel.Text = "Abbrechen";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new EventHandler(cmdCancel_Click);
        cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cmdOk.Location = new System.Drawing.Point(298, 8);
        cmdOk.Name = "cmdOk";
        cmdOk.Size = new System.Drawing.Size(118, 31);
        cmdOk.TabIndex = 0;
        cmdOk.Text = "Ok";
        cmdOk.UseVisualStyleBackColor = true;
        cmdOk.Click += new EventHandler(cmdOk_Click);
        midPanel.Controls.Add(cmdRemove);
        midPanel.Controls.Add(cmdAdd);
        midPanel.Dock = DockStyle.Left;
        midPanel.Location = new System.Drawing.Point(258, 47);
        midPanel.Margin = new Padding(0);
        midPanel.Name = "midPanel";
        midPanel.Size = new System.Drawing.Size(49, 338);
        midPanel.TabIndex = 8;
        cmdRemove.Anchor = AnchorStyles.Left;
        cmdRemove.Image = Resources.Prev1_24x24;
        cmdRemove.Location = new System.Drawing.Point(7, 177);
        cmdRemove.Margin = new Padding(0);
        cmdRemove.Name = "cmdRemove";
        cmdRemove.Size = new System.Drawing.Size(34, 34);
        cmdRemove.TabIndex = 1;
        cmdRemove.UseVisualStyleBackColor = true;
        cmdRemove.Click += new EventHandler(cmdRemove_Click);
        cmdAdd.Anchor = AnchorStyles.Left;
        cmdAdd.Image = Resources.Next1_24x24;
        cmdAdd.Location = new System.Drawing.Point(7, 134);
        cmdAdd.Margin = new Padding(0);
        cmdAdd.Name = "cmdAdd";
        cmdAdd.Size = new System.Drawing.Size(34, 34);
        cmdAdd.TabIndex = 0;
        cmdAdd.UseVisualStyleBackColor = true;
        cmdAdd.Click += new EventHandler(cmdAdd_Click);
        grp2VisibleColumns.Controls.Add(lst2);
        grp2VisibleColumns.Dock = DockStyle.Right;
        grp2VisibleColumns.Location = new System.Drawing.Point(308, 47);
        grp2VisibleColumns.Name = "grp2VisibleColumns";
        grp2VisibleColumns.Size = new System.Drawing.Size(248, 338);
        grp2VisibleColumns.TabIndex = 9;
        grp2VisibleColumns.TabStop = false;
        grp2VisibleColumns.Text = "Sichtbare Spalten (b)";
        lst2.Dock = DockStyle.Fill;
        lst2.FormattingEnabled = true;
        lst2.ItemHeight = 16;
        lst2.Location = new System.Drawing.Point(3, 18);
        lst2.Name = "lst2";
        lst2.SelectionMode = SelectionMode.MultiExtended;
        lst2.Size = new System.Drawing.Size(242, 317);
        lst2.TabIndex = 0;
        lblSort.AutoSize = true;
        lblSort.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
        lblSort.ForeColor = Color.FromArgb(0, 0, 192);
        lblSort.Location = new System.Drawing.Point(6, 15);
        lblSort.Name = "lblSort";
        lblSort.Size = new System.Drawing.Size(62, 16);
        lblSort.TabIndex = 3;
        lblSort.Text = "Sortieren";
        lblSort.Click += new EventHandler(lblSort_Click);
        panel1.Controls.Add(lblInfo);
        panel1.Dock = DockStyle.Top;
        panel1.Location = new System.Drawing.Point(10, 10);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(546, 37);
        panel1.TabIndex = 1;
        lblInfo.AutoSize = true;
        lblInfo.Location = new System.Drawing.Point(8, 9);
        lblInfo.Name = "lblInfo";
        lblInfo.Size = new System.Drawing.Size(266, 16);
        lblInfo.TabIndex = 0;
        lblInfo.Text = "Blatt: [xxxxxxxxxxxxxxxx]   Tabelle: [yyyyyyy] ";
        AutoScaleDimensions = new SizeF(8f, 16f);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(566, 441);
        Controls.Add(grp2VisibleColumns);
        Controls.Add(midPanel);
        Controls.Add(grp1HiddenColumns);
        Controls.Add(panel1);
        Controls.Add(bottomPanel);
        Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
        Margin = new Padding(4);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmVisibleColumns";
        Padding = new Padding(10);
        SizeGripStyle = SizeGripStyle.Show;
        StartPosition = FormStartPosition.CenterParent;
        Text = "frmVisibleColumns";
        FormClosing += new FormClosingEventHandler(frmVisibleColumns_FormClosing);
        Load += new EventHandler(frmVisibleColumns_Load);
        Resize += new EventHandler(frmVisibleColumns_Resize);
        grp1HiddenColumns.ResumeLayout(false);
        bottomPanel.ResumeLayout(false);
        bottomPanel.PerformLayout();
        midPanel.ResumeLayout(false);
        grp2VisibleColumns.ResumeLayout(false);
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        ResumeLayout(false);
    }
}
