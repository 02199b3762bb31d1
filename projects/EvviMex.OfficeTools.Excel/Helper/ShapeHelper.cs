/*
 * Applies an optional font name, size, bold, italic and solid colour to the text of an Excel shape
 * range, and changes only the attributes that are given.
 */
using Microsoft.Office.Core;

namespace EvviMex.OfficeTools.Excel.Helper
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Formatierung von Excel-Shapes (Textfelder, Rechtecke)
    /// </summary>
    public class ShapeHelper
    {
        /// <summary>
        /// Formats the text of the shapes; empty, 0, null and -1 leave that attribute as it is
        /// </summary>
        public static void FormatText(Excel.ShapeRange myShapes, string sNewFontName = "", float fNewFontSize = 0, bool? bNewBold = null, bool? bNewItalic = null, int iRGBColor = -1)
        {
            // The settings go through the range's own TextFrame2, so they reach the shapes of the
            // range together, not one by one.
            TextRange2 text = myShapes.TextFrame2.TextRange;
            if (!string.IsNullOrEmpty(sNewFontName))
            {
                text.Font.Name = sNewFontName;
            }
            if (fNewFontSize > 0)
            {
                text.Font.Size = fNewFontSize;
            }
            if (bNewBold != null)
            {
                text.Font.Bold = ExcelAdapter.ConverBoolToTriStateBool(bNewBold);
            }
            if (bNewItalic != null)
            {
                text.Font.Italic = ExcelAdapter.ConverBoolToTriStateBool(bNewItalic);
            }
            // Only -1 means "leave as is"; any other value is taken as the RGB colour, so 0 makes
            // the text black.
            if (iRGBColor != -1)
            {
                // The fill is made visible before the colour is set and solid after it, so the
                // text shows in that one plain colour.
                text.Font.Fill.Visible = MsoTriState.msoTrue;
                text.Font.Fill.ForeColor.RGB = iRGBColor;
                text.Font.Fill.Solid();
            }
        }
    }
}
