using System.Windows.Forms;

namespace OfficeTextExpress.Common.Controls
{
    /// <summary>
    /// Rich text box of the text block viewer.
    /// </summary>
    public class RichTextBoxPrintCtrl : RichTextBox
    {
    }
}
