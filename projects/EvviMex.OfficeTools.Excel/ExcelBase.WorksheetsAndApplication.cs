using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Rectangle = System.Drawing.Rectangle;

namespace EvviMex.OfficeTools.Excel
{
    public partial class ExcelBase
    {
        /// <summary>
        /// Name of the very hidden sheet that holds the value lists of long drop-downs
        /// </summary>
        public const string SheetName_DropDownHidden = "DropDownLists_hidden";

        // Excel's cell error numbers (XlCVError), as FilterError compares them
        private const int xlErrNull = 2000;
        private const int xlErrDiv0 = 2007;
        private const int xlErrValue = 2015;
        private const int xlErrRef = 2023;
        private const int xlErrName = 2029;
        private const int xlErrNum = 2036;
        private const int xlErrNA = 2042;

        /// <summary>
        /// True if the workbook has a worksheet of that name (case-insensitive)
        /// </summary>
        public static bool WorksheetExists(Workbook wb, string sheetName)
        {
            return GetWorksheetByName(wb, sheetName, false) != null;
        }

        /// <summary>
        /// The worksheet of that name (case-insensitive), or null
        /// </summary>
        /// <param name="wb">Workbook to search</param>
        /// <param name="sheetName">Name of the worksheet</param>
        /// <param name="showError">Show a message if there is no such worksheet</param>
        public static Worksheet GetWorksheetByName(Workbook wb, string sheetName, bool showError = false)
        {
            for (int i = 1; i <= wb.Worksheets.Count; i++)
            {
                Worksheet ws = wb.Worksheets[i] as Worksheet;
                if (ws.Name.Equals(sheetName, StringComparison.CurrentCultureIgnoreCase))
                    return ws;
            }
            if (showError)
                MessageBox.Show(string.Format(Properties.Resources.MsgRangeByNameNotFound.Replace("\\r\\n", "\r\n"), sheetName), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return null;
        }

        /// <summary>
        /// The worksheet with that code name (case-insensitive), or null
        /// </summary>
        /// <param name="wb">Workbook to search</param>
        /// <param name="codeName">Code name of the worksheet (as in the VBA editor)</param>
        /// <param name="showError">Show a message if there is no such worksheet</param>
        public static Worksheet GetWorksheetByCodeName(Workbook wb, string codeName, bool showError = false)
        {
            for (int i = 1; i <= wb.Worksheets.Count; i++)
            {
                Worksheet ws = wb.Worksheets[i] as Worksheet;
                if (ws.CodeName.Equals(codeName, StringComparison.CurrentCultureIgnoreCase))
                    return ws;
            }
            if (showError)
                MessageBox.Show(string.Format(Properties.Resources.MsgRangeByNameNotFound.Replace("\\r\\n", "\r\n"), codeName), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return null;
        }

        /// <summary>
        /// True if an add-in workbook (xlam, xla) with the file name of fileName is open
        /// </summary>
        public static bool IsAddInLoaded(Application app, string fileName)
        {
            return IsWorkbookOpen(app, fileName, false);
        }

        /// <summary>
        /// True if a workbook of that file is open
        /// </summary>
        /// <param name="app">Excel application</param>
        /// <param name="fileName">File name, with or without path</param>
        /// <param name="compareFullName">True: the full path must match; false: only the file name (Excel cannot open two workbooks of the same name)</param>
        public static bool IsWorkbookOpen(Application app, string fileName, bool compareFullName)
        {
            string name = compareFullName ? fileName : Path.GetFileName(fileName);
            foreach (Workbook wb in app.Workbooks)
            {
                if ((compareFullName ? wb.FullName : wb.Name).Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The office language id (LCID) for the spelling check: the one of the user interface culture
        /// </summary>
        public static int GetSpellCheckingLanguage()
        {
            return CultureInfo.CurrentUICulture.LCID;
        }

        /// <summary>
        /// The Excel window in screen pixels (Excel gives points)
        /// </summary>
        public static Rectangle GetApplicationWindowRectangle(Application app)
        {
            float dpi = WinTools.GetSystemDPI();
            return new Rectangle(Convert.ToInt32(app.Left * dpi / 72.0), Convert.ToInt32(app.Top * dpi / 72.0),
                                 Convert.ToInt32(app.Width * dpi / 72.0), Convert.ToInt32(app.Height * dpi / 72.0));
        }

        /// <summary>
        /// Like OptimizeColumnAddresses(colList, 1): the column blocks as addresses in row 1, e.g. [1, 2, 3, 5] gives ["A1:C1", "E1"]
        /// </summary>
        public static List<string> OptimizeColumnAddresses(List<int> colList)
        {
            return OptimizeColumnAddresses(colList, 1);
        }
    }
}
