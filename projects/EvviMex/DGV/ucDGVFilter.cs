/*
 * Shows a list of names, or of name/value pairs, in a grid bound to a DataTable through a
 * BindingSource, lets the user edit them, and reads them back. FillSingleValues or FillValues must
 * run first, because they create the table and binding source that the read methods, the filter
 * and the duplicate check all use. Typing in either filter box rebuilds a row filter from LIKE
 * patterns on the first and second table columns. After a name cell is edited, it is compared with
 * every row, ignoring case, and is flagged if it occurs twice. A right click on the grid opens a
 * menu that resizes all rows to fit.
 */
using EvviMex.Collections;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace EvviMex.DGV
{
    public partial class ucDGVFilter : UserControl
    {
        private System.Windows.Forms.BindingSource bs;
        public ucDGVFilter()
        {
            InitializeComponent();
            // Users can add and delete rows. The grid's empty new-row line only becomes a table
            // row once something is typed into it.
            dgv.AllowUserToAddRows = true;
            dgv.AllowUserToDeleteRows = true;
            dgv.AllowUserToOrderColumns = false;
            dgv.AllowUserToResizeColumns = true;
        }

        /// <summary>
        /// Fits column 0 to all its cells, then turns off auto-sizing and keeps that width, so
        /// later edits do not resize the column.
        /// </summary>
        public void SetOptimalColumnWidth()
        {
            int buf;
            dgv.AutoResizeColumn(0, DataGridViewAutoSizeColumnMode.AllCells);
            buf = dgv.Columns[0].Width;
            dgv.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgv.Columns[0].Width = buf;
        }

        public void FillSingleValues(List<string> keyList)
        {
            this.dgv.SuspendLayout();
            // The table has only a "Name" column. The value filter is hidden and cleared below,
            // because UpdateFilter would look for a second column.
            dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            bs = new BindingSource();
            if (keyList != null)
            {
                foreach (var pair in keyList)
                {
                    dt.Rows.Add(pair);
                }
            }
            
            // Removes the designer columns so the grid generates its columns from the new table.
            dgv.Columns.Clear();
            this.dgv.AutoGenerateColumns = true;
            bs.DataSource = dt;
            dgv.DataSource = bs;
            dgv.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv.Columns[0].DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgv.AutoResizeRows(DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders);
            this.dgv.ResumeLayout();

            lblFilterWert.Visible = false;
            txtFilterWert.Visible = false;
            // Clearing the text raises TextChanged, which rebuilds the filter without a value
            // part.
            txtFilterWert.Text = string.Empty;
        }

        public void FillValues(IVariableCollection vc)
        {
            this.dgv.SuspendLayout();
            dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Wert", typeof(string));
            bs = new BindingSource();
            if (vc != null)
            {
                foreach (KeyValuePair<string, object> pair in vc)
                {
                    dt.Rows.Add(pair.Key, pair.Value);
                }
            }
            dgv.Columns.Clear();
            this.dgv.AutoGenerateColumns = true;
            bs.DataSource = dt;
            dgv.DataSource = bs;
            dgv.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv.Columns[1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgv.AutoResizeRows(DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders);
            this.dgv.ResumeLayout();
        }

        public List<string> ReadSingleValues()
        {
            // Ends the grid edit first and then the binding source edit, so a cell still being
            // edited is written into dt before it is read.
            dgv.EndEdit();
            bs.EndEdit();
            
            List<string> result = new List<string>(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Rows whose name is empty are skipped, so the blank lines the user left are not
                // returned.
                string buf = EvviMex.StringTools.NullStringToString(dt.Rows[i][0]); 
                if(!string.IsNullOrEmpty(buf))
                {
                    result.Add(buf);
                }
            }
            return result;
        }

        public VariableCollection ReadValues()
        {
            dgv.EndEdit();
            bs.EndEdit();
            VariableCollection vc = new VariableCollection(false, dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string buf = EvviMex.StringTools.NullStringToString(dt.Rows[i][0]);
                
                // A row is kept only when its value is not empty. Its name may still be empty.
                if (!string.IsNullOrEmpty( EvviMex.StringTools.NullStringToString(dt.Rows[i][1])))
                {
                    vc.Add(buf, dt.Rows[i][1]);
                }
            }
            return vc;
        }

        /// <summary>
        /// The match count includes the row that holds the key, so one hit is normal. Example: rows
        /// "Abc" and "abc" with key "ABC" give two hits, and the method returns false. A null cell
        /// never matches, because of the ?. operator.
        /// </summary>
        public bool IsKeyUnique(string key)
        {
            key = key.ToLower();
            int count = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                object inValue = dt.Rows[i][0];
                if(key==inValue?.ToString().ToLower())
                {
                    count++;
                }
                if(count>1)
                {
                    return false;
                }
            }
            return true;
        }

        private void txtFilterName_TextChanged(object sender, EventArgs e)
        {
            UpdateFilter(txtFilterName.Text, txtFilterWert.Text);
        }

        private void txtFilterWert_TextChanged(object sender, EventArgs e)
        {
            UpdateFilter(txtFilterName.Text, txtFilterWert.Text);
        }

        private void UpdateFilter(string filterName, string filterWert)
        {
            // With both boxes empty the filter is removed. The code below then sets an empty
            // filter string.
            if(string.IsNullOrEmpty(filterName) && string.IsNullOrEmpty(filterWert))
            {
                (dgv.DataSource as BindingSource).RemoveFilter();
            }

            filterName = PrepareFilterString(filterName);
            filterWert = PrepareFilterString(filterWert);
            string s = string.Empty;
            string column;
            if (!string.IsNullOrEmpty(filterName)) 
            {                
                column = ((dgv.DataSource as BindingSource).DataSource as DataTable).Columns[0].ColumnName;
                // Example: name "ab" and value "x*" give "(Name like '%ab%')  AND (Wert like 'x%')
                // ".
                s = $"({column} like '{filterName}') ";
            }
            if (!string.IsNullOrEmpty(filterWert))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += $" AND ";
                }                
                column = ((dgv.DataSource as BindingSource).DataSource as DataTable).Columns[1].ColumnName;
                s += $"({column} like '{filterWert}') ";
            }

            (dgv.DataSource as BindingSource).Filter = s;
        }

        /// <summary>
        /// Turns user input into a LIKE pattern for the row filter. Without '*' the text matches
        /// anywhere: "ab" becomes "%ab%". One '*' at the start or end becomes '%' in place: "a*"
        /// becomes "a%". Two or more '*', or one in the middle, are all removed and the rest is
        /// matched anywhere: "*a*b*" becomes "%ab%".
        /// </summary>
        private string PrepareFilterString(string filter)
        {
            if(string.IsNullOrEmpty(filter))
            {
                return filter;
            }

            // Doubling single quotes keeps the user's text inside the quoted literal of the filter
            // expression.
            filter = filter.Replace("'", "''");

            if (filter.Contains("*"))
            {
                if (filter.Count(x => x == '*') > 1 || !(filter.StartsWith("*") || filter.EndsWith("*")))
                {
                    filter = $"%{filter.Replace("*", string.Empty)}%";
                }
                else
                {
                    filter = filter.Replace("*", "%");
                }
            }
            else
            {
                filter = $"%{filter}%";
            }

            return filter;
        }

        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index is a header row, which holds no name to check.
            if (e.RowIndex<0)
            {
                return;
            }
            if (e.ColumnIndex!=0)
            {
                return;
            }

            string buf = StringTools.NullStringToString(dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            if (!string.IsNullOrEmpty(buf))
            {
                // The edit is committed first, so that IsKeyUnique, which reads dt, sees the new
                // name.
                dgv.EndEdit();
                bs.EndEdit();
                if (!IsKeyUnique(buf))
                {
                    // An error text shows an error icon in the cell. It does not undo the edit,
                    // and ReadValues still returns the row.
                    dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "Fehler, dieser Name wurde bereits verwendet!";
                    return;
                }

                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = string.Empty;
                return;
            }
            dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = string.Empty;
        }

        private void cmdAutoRowSize_Click(object sender, EventArgs e)
        {
            dgv.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
        }

        private void dgv_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu opens at the click point, given in the grid's own coordinates.
                contextMenu1.Show(dgv, new System.Drawing.Point(e.X, e.Y));
            }
        }
    }
}
