using Microsoft.Office.Interop.Excel;
using EvviMex.OfficeTools.Excel.Forms;

namespace EvviMex.OfficeTools.Excel.Helper {
    /// <summary>
    /// Method to use Excel cell comments
    /// </summary>
    public class CommentHelper {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommentHelper"/> class.
        /// </summary>

        public CommentHelper() {
        }
        /// <summary>
        /// Shows or Hide all Comments of active Worksheet.
        /// </summary>
        /// <param name="app">The app.</param>
        public void ShowHideAllComments(Application app) {
            // DisplayCommentIndicator is an application-wide setting, so the toggle affects every
            // open workbook. Any mode other than these two switches back to indicator-only.
            if (app.DisplayCommentIndicator == XlCommentDisplayMode.xlCommentIndicatorOnly ||
                app.DisplayCommentIndicator == XlCommentDisplayMode.xlNoIndicator) {
                app.DisplayCommentIndicator = XlCommentDisplayMode.xlCommentAndIndicator;
            } else {
                app.DisplayCommentIndicator = XlCommentDisplayMode.xlCommentIndicatorOnly;
            }
        }
       
        /// <summary>
        /// Shows EditComment Form
        /// </summary>
        /// <param name="myCell">My cell.</param>
        public void EditComment(Range myCell) {
            frmComment fc = new frmComment(myCell);
            // The dialog is modal, so this call blocks until the form closes.
            fc.ShowDialog();
        }
    }
}
