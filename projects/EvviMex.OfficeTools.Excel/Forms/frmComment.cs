/*
 * Edits the comment of one cell: the constructor loads any existing text, and OK deletes, adds or
 * rewrites the comment depending on the box and on whether a comment already exists.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace EvviMex.OfficeTools.Excel.Forms
{
    /// <summary>
    /// Edits the comment of a cell; an empty text removes the comment
    /// </summary>
    public partial class frmComment : Form
    {
        private Range _myCell;

        public frmComment(Range myCell)
        {
            InitializeComponent();
            // "A1" is relative to the given range, so only its top-left cell is edited, even when
            // several cells are selected.
            _myCell = myCell.get_Range("A1");
            Text = "Kommentar " + _myCell.get_Address(false, false, XlReferenceStyle.xlA1);
            if (_myCell.Comment != null)
                txtComment.Text = _myCell.Comment.Text();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            Comment c = _myCell.Comment;
            // Only an exactly empty box deletes; whitespace alone is kept as comment text.
            if (txtComment.Text == string.Empty)
            {
                if (c != null)
                    c.Delete();
            }
            else if (c == null)
            {
                _myCell.AddComment(txtComment.Text);
            }
            else
            {
                c.Text(txtComment.Text);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
