using EvviMex;
using LeavePlanner.Properties;
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Shows or hides the employee columns. The choice is kept in the user's settings as
    /// ShowColumn_&lt;name&gt;, which MainHelper applies when a calendar is opened.
    /// </summary>
    public partial class frmShowHideColumns : System.Windows.Forms.Form
    {
        private MainHelper _mainHelper;

        public frmShowHideColumns(MainHelper mainHelper)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            InitLanguage();
            FillList(clbColumns, _mainHelper, _mainHelper.GetEmpDataRange(true), null);
        }

        private void InitLanguage()
        {
            Text = Resources.frmShowHideColumns;
            lblAllOn.Text = Resources.frmShowHideColumns_lblAllOn;
            lblAllOff.Text = Resources.frmShowHideColumns_lblAllOff;
            cmdOk.Text = Resources.cmdOk;
            cmdCancel.Text = Resources.cmdCancel;
        }

        /// <summary>
        /// Lists the columns of the first row of columns: the text is the header, the tag the
        /// setting name (range name or header text; with namePrefix the prefix and position, as
        /// for the total columns), checked when the column is visible.
        /// </summary>
        internal static void FillList(CheckedListBox list, MainHelper mainHelper, Range columns, string namePrefix)
        {
            for (int i = 1; i <= columns.Columns.Count; i++)
            {
                Range cell = columns.Cells[1, i] as Range;
                string text = StringTools.NullStringToString(cell.Value2);
                string name = namePrefix != null ? namePrefix + i : mainHelper.EWA.GetRangeName(cell);
                if (string.IsNullOrEmpty(name))
                {
                    name = text;
                }
                list.Items.Add(new NameIDItem(string.IsNullOrEmpty(text) ? name : text, name), !DVConvert.ToBoolean(cell.EntireColumn.Hidden));
            }
        }

        /// <summary>
        /// Shows or hides the listed columns as checked and stores the choice in the settings.
        /// </summary>
        internal static void ApplyList(CheckedListBox list, Range columns)
        {
            for (int i = 0; i < list.Items.Count; i++)
            {
                bool show = list.GetItemChecked(i);
                (columns.Cells[1, i + 1] as Range).EntireColumn.Hidden = !show;
                MyGlobals.Instance.MySettings.VC.SetVariable<bool>(LPConst.ShowColumn + ((NameIDItem)list.Items[i]).ID, show);
            }
        }

        internal static void CheckAll(Control parent, bool check)
        {
            foreach (Control c in parent.Controls)
            {
                CheckedListBox list = c as CheckedListBox;
                for (int i = 0; list != null && i < list.Items.Count; i++)
                {
                    list.SetItemChecked(i, check);
                }
            }
        }

        private void lblAllOn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CheckAll(this, true);
        }

        private void lblAllOff_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CheckAll(this, false);
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            ApplyList(clbColumns, _mainHelper.GetEmpDataRange(true));
            MyGlobals.Instance.MySettings.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
