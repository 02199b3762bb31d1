/*
 * Exports an Excel sheet to a PDF named after its workbook and sheet, and returns the PDF's path,
 * or an empty string on failure. When the sheet's parent is not a workbook, it walks from an
 * embedded chart up to its worksheet and then its workbook. Excel alerts are turned off during the
 * export and turned back on whether it succeeds or fails.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace EvviMex.OfficeTools.Excel
{
    public partial class ExcelBase
    {
        public static string SaveAsPDF(dynamic sh, bool displayAfter = false)
        {
            Workbook Wb = sh.Parent as Workbook;
            // nem worksheeten lett indítva -, nyilván chart vagy egyéb sheet
            if (Wb == null)
            {
                // An embedded chart's parent chain is ChartObject, then Worksheet, then Workbook.
                ChartObject chart = sh.Parent as ChartObject;
                if (chart != null)
                {
                    Worksheet ws = chart.Parent as Worksheet;
                    if (ws != null)
                    {
                        Wb = ws.Parent as Workbook;
                        chart = null;
                    }
                    ws = null;
                }
            }
            if (Wb == null) return string.Empty;
            string FileName;
            string path;
            // An unsaved workbook has no path, so the PDF goes to the temp folder. For example,
            // "Book1" with "Sheet1" gives "Book1 Sheet1.pdf". A saved "Report.xlsx" loses its
            // extension and gives "Report Sheet1.pdf" beside it.
            if (string.IsNullOrEmpty(Wb.Path))
            {
                path = Path.GetTempPath();
                FileName = Path.Combine(path, Wb.Name + " " + DVFile.RemoveInvalidCharsInFilename(sh.Name) + ".pdf");
            }
            else
            {
                path = Wb.Path;
                FileName = Path.Combine(path, Path.GetFileNameWithoutExtension(Wb.Name) + " " + DVFile.RemoveInvalidCharsInFilename(sh.Name) + ".pdf");
            }
            try
            {
                ((Microsoft.Office.Interop.Excel.Application)sh.Application).DisplayAlerts = false;
                // Type.Missing for From and To exports every page, and displayAfter opens the PDF
                // once it is written.
                sh.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, FileName, XlFixedFormatQuality.xlQualityStandard, false, false, Type.Missing, Type.Missing, displayAfter);
                ((Microsoft.Office.Interop.Excel.Application)sh.Application).DisplayAlerts = true;
                return FileName;
            }
            catch
            {
                // The resource text holds a literal \r\n that becomes a real line break, and {0}
                // is replaced by the target file name.
                MessageBox.Show(
                    string.Format(Properties.Resources.MsgErrorSaveWorksheetAsPDF.Replace(@"\r\n", "\r\n"), FileName), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
                ((Microsoft.Office.Interop.Excel.Application)sh.Application).DisplayAlerts = true;
                return string.Empty;
            }


        }

    }
}
