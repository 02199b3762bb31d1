using System.Collections.Generic;
using System.Windows.Forms;
using EvviMex.OfficeTools.Excel.Helper;

namespace EvviMex.OfficeTools.Excel.Forms
{
    /// <summary>
    /// Lists the other workbooks that the formulas of a sheet refer to, with the first cell found
    /// for each
    /// </summary>
    public partial class frmSearchExternalReferences : Form
    {
        public frmSearchExternalReferences(Dictionary<string, ReferenceSearcherInfo> references, string sheetName)
        {
            InitializeComponent();
            Text = string.Format("Externe Bezüge auf dem Blatt {0} ({1})", sheetName, references.Count);
            foreach (ReferenceSearcherInfo info in references.Values)
                lstReferences.Items.Add(new ListViewItem(new[] { info.FileName, info.SheetName, info.Address, info.Formula }));
        }
    }
}
