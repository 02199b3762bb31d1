using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using EvviMex.OfficeTools.Office;
using System.Windows.Forms;

namespace EvviMex.OfficeTools.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Hilfsklasse für einige immer häufiger nötigen Excel-Funktionen
    /// </summary>
    public partial class ExcelBase
    {
        /// <summary>
        /// Löscht alle Arbeitsblätter eines Workbooks ausser dem übergebenen Arbeitsblatt (kein mehrfach Wechsel der Worksheets)
        /// </summary>
        /// <param name="ws">Excel-Arbeitsblatt aus dem Workbook, das nicht gelöscht wird</param>
        public static void DeleteAllWorkSheetsExceptThis(Worksheet ws)
        {
            // Removes every worksheet of the owning workbook except ws. Chart sheets are not part
            // of Worksheets and stay. Excel refuses to delete the last visible sheet, so ws should
            // be visible when it is the one kept.
            Excel.Workbook wb;
            int Z;

            wb = ws.Parent as Excel.Workbook;

            // Runs from the highest index down so that deleting sheet Z does not shift the indices
            // still to be visited.
            for (Z = wb.Worksheets.Count; Z > 0; Z--)
            {
                // Compares the two interop wrappers by reference, so ws is only kept when the
                // collection returns the same wrapper object for it.
                if (ws != wb.Worksheets[Z] as Excel.Worksheet)
                {
                    (wb.Worksheets[Z] as Excel.Worksheet).Delete();
                }
            }
            wb = null;
        }

        /// <summary>
        /// Copies all information regarding the pagesetup settings of the source worksheet to the destination worksheet.
        /// The two sheets can belong to two different workbooks.
        /// </summary>
        /// <param name="wsSource">Source Excel worksheet</param>
        /// <param name="wsDest">Destination Excel worksheet</param>
        public static void CopyPageSetup(Excel.Worksheet wsSource, Excel.Worksheet wsDest)
        {
            EvviMex.OfficeTools.Office.MSOfficeException msoe;

            try
            {
                wsDest.PageSetup.PaperSize = wsSource.PageSetup.PaperSize;
                wsDest.PageSetup.Orientation = wsSource.PageSetup.Orientation;
                // Print titles and the print area are address strings and are copied verbatim.
                // When the two sheets lie in different workbooks, their meaning depends on how
                // Excel resolves them on the destination sheet.
                wsDest.PageSetup.PrintTitleColumns = wsSource.PageSetup.PrintTitleColumns;
                wsDest.PageSetup.PrintTitleRows = wsSource.PageSetup.PrintTitleRows;
                wsDest.PageSetup.PrintArea = wsSource.PageSetup.PrintArea;
                wsDest.PageSetup.LeftHeader = wsSource.PageSetup.LeftHeader;
                wsDest.PageSetup.CenterHeader = wsSource.PageSetup.CenterHeader;
                wsDest.PageSetup.RightHeader = wsSource.PageSetup.RightHeader;
                wsDest.PageSetup.LeftFooter = wsSource.PageSetup.LeftFooter;
                wsDest.PageSetup.CenterFooter = wsSource.PageSetup.CenterFooter;
                wsDest.PageSetup.RightFooter = wsSource.PageSetup.RightFooter;
                wsDest.PageSetup.LeftMargin = wsSource.PageSetup.LeftMargin;
                wsDest.PageSetup.RightMargin = wsSource.PageSetup.RightMargin;
                wsDest.PageSetup.TopMargin = wsSource.PageSetup.TopMargin;
                wsDest.PageSetup.BottomMargin = wsSource.PageSetup.BottomMargin;
                wsDest.PageSetup.HeaderMargin = wsSource.PageSetup.HeaderMargin;
                wsDest.PageSetup.FooterMargin = wsSource.PageSetup.FooterMargin;
                wsDest.PageSetup.PrintHeadings = wsSource.PageSetup.PrintHeadings;
                wsDest.PageSetup.PrintGridlines = wsSource.PageSetup.PrintGridlines;
                wsDest.PageSetup.PrintComments = wsSource.PageSetup.PrintComments;
                wsDest.PageSetup.CenterHorizontally = wsSource.PageSetup.CenterHorizontally;
                wsDest.PageSetup.CenterVertically = wsSource.PageSetup.CenterVertically;
                wsDest.PageSetup.Draft = wsSource.PageSetup.Draft;
                wsDest.PageSetup.FirstPageNumber = wsSource.PageSetup.FirstPageNumber;
                wsDest.PageSetup.Order = wsSource.PageSetup.Order;
                wsDest.PageSetup.BlackAndWhite = wsSource.PageSetup.BlackAndWhite;                
                // Zoom is assigned last. The interop property may hold false instead of a
                // percentage, and the shown code copies whatever value the source has.
                wsDest.PageSetup.Zoom = wsSource.PageSetup.Zoom;
            }
            catch (Exception e)
            {
                // Only the inner exception of e is passed on, not e itself, so a failure without
                // an inner exception is rethrown with a null cause.
                msoe = new EvviMex.OfficeTools.Office.MSOfficeException("Error while copy the pagesetup settings", e.InnerException);
                throw (msoe);
            }
        }

        /// <summary>
        /// Löscht PageBreaks im angegebenen Worksheet
        /// </summary>
        /// <param name="ws">Arbeitsblatt, dessen PageBreaks gelöscht werden sollen</param>
        /// <param name="pageBreak">Art der zu löschenden PageBreaks</param>
        public static int DeletePageBreaks(Worksheet ws, PageBreak pageBreak)
        {
            // Counts the manual breaks deleted. Automatic breaks are skipped because Excel
            // recomputes them.
            int iCount = 0;

            if (pageBreak == PageBreak.All || pageBreak == PageBreak.HPageBreaks)
            {
                //Zeilenumbrüche im Excel-Dokument löschen
                for (int Z = ws.HPageBreaks.Count; Z >= 1; Z--)
                {
                    if (ws.HPageBreaks[Z].Type == XlPageBreak.xlPageBreakManual)
                    {
                        ws.HPageBreaks[Z].Delete();
                        iCount++;
                    }
                }
            }

            if (pageBreak == PageBreak.All || pageBreak == PageBreak.VPageBreaks)
            {
                //Spaltenumbrüche im Excel-Dokument löschen
                for (int Z = ws.VPageBreaks.Count; Z >= 1; Z--)
                {
                    if (ws.VPageBreaks[Z].Type == XlPageBreak.xlPageBreakManual)
                    {
                        ws.VPageBreaks[Z].Delete();
                        iCount++;
                    }
                }
            }
            return iCount;
        }

        /// <summary>
        /// Copies PageBreaks form wsSource to wsDestination
        /// </summary>
        /// <param name="wsSource">Quell-Arbeitsblatt, das es zu kopieren gilt</param>
        /// <param name="wsDest">Ziel-Arbeitsblatt, in das kopiert werden soll</param>
        /// <param name="pageBreak">Art der zu kopierenden PageBreaks</param>
        public static void CopyPageBreaks(Worksheet wsSource, Worksheet wsDest, PageBreak pageBreak)
        {

            if (pageBreak == PageBreak.All || pageBreak == PageBreak.HPageBreaks)
            {
                // Only manual breaks are added to wsDest. Existing breaks on wsDest are left in
                // place, so calling this twice can add the same breaks again. The reverse order
                // only follows the delete loops; Add does not change the source collection.
                for (int Z = wsSource.HPageBreaks.Count; Z >= 1; Z--)
                {
                    if (wsSource.HPageBreaks[Z].Type == XlPageBreak.xlPageBreakManual)
                    {
                        // Location is a cell of wsSource. The cell at the same row and column of
                        // wsDest is passed to Add.
                        wsDest.HPageBreaks.Add(wsDest.Cells[wsSource.HPageBreaks[Z].Location.Row, wsSource.HPageBreaks[Z].Location.Column] as Excel.Range);
                    }
                }
            }

            if (pageBreak == PageBreak.All || pageBreak == PageBreak.VPageBreaks)
            {
                //Spaltenumbrüche in das Ziel-Arbeitsblatt kopieren
                for (int Z = wsSource.VPageBreaks.Count; Z >= 1; Z--)
                {
                    if (wsSource.VPageBreaks[Z].Type == XlPageBreak.xlPageBreakManual)
                    {
                        // As with the horizontal breaks, the break is added at the source cell's
                        // position on wsDest.
                        wsDest.VPageBreaks.Add(wsDest.Cells[wsSource.VPageBreaks[Z].Location.Row, wsSource.VPageBreaks[Z].Location.Column] as Excel.Range);
                    }
                }
            }
        }

        /// <summary>
        /// Bestimmt ob ein Arbeitsblatt für den Code unter Berücksichtigung der ProtectionMode-Einstellung geschützt ist
        /// </summary>
        /// <param name="ws">zu prüfendes Worksheet</param>
        /// <returns>Rückgabe TRUE wenn das Arbeitsblatt geschützt ist</returns>
        public static bool IsSheetProtectedForCode(Worksheet ws)
        {
            //Prüfen ob in ws überhaupt irgend welche Änderungen erlaubt sind
            if (ws.ProtectContents == false)
            {
                // Without ProtectContents, the cells of ws are not protected for anyone, including
                // code.
                return false;
            }

            // ProtectionMode is true when the sheet was protected with UserInterfaceOnly, so
            // macros and automation may still change it.
            if (ws.ProtectionMode)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unprotects all sheets in the workbook
        /// </summary>
        /// <param name="wb">Workbook in which all sheets should be unprotected</param>
        /// <param name="password">Enter the password if the sheets are protected with one</param>
        /// <returns>True if all worsheets has been unprotected successfully</returns>
        public static bool UnprotectAllSheets(Excel.Workbook wb, string password)
        {
            // Leaves screen updating untouched.
            return UnprotectAllSheets(wb, password, false);            
        }

        /// <summary>
        /// Unprotects all sheets in the workbook
        /// </summary>
        /// <param name="wb">Workbook in which all sheets should be unprotected</param>
        /// <param name="password">Enter the password if the sheets are protected with one</param>
        /// <param name="disableScreenUpdating">Disable the screenupdating during the unprotecting process to make the operation faster</param>
        /// <returns>True if all worsheets has been unprotected successfully</returns>
        public static bool UnprotectAllSheets(Excel.Workbook wb, string password, bool disableScreenUpdating)
        {
            int Z;
            int iWorksheetCount;
            try
            {
                if (disableScreenUpdating)
                {
                    // Set back on both the success and the failure path below, so an exception
                    // does not leave Excel without screen updating.
                    wb.Application.ScreenUpdating = false;
                }

                // The count is read once. Unprotecting does not add or remove sheets, so the
                // indices stay valid.
                iWorksheetCount = wb.Worksheets.Count;

                for (Z = 1; Z <= iWorksheetCount; Z++)
                {
                    (wb.Worksheets[Z] as Excel.Worksheet).Unprotect(password);
                }                               

                if (disableScreenUpdating)
                {
                    wb.Application.ScreenUpdating = true;
                }

                // True only when every sheet was unprotected. The first failure, such as a wrong
                // password, stops the loop, and later sheets keep their protection.
                return true;
            }
            catch
            {
                // Screen updating is switched back on here unconditionally, even if it was already
                // off before the call.
                if (disableScreenUpdating)
                {
                    wb.Application.ScreenUpdating = true;
                }
                return false;
            }
        }


        /// <summary>
        /// Protects every worksheet whose CodeName does not end with "_ns". The fifth argument,
        /// true, is UserInterfaceOnly, which makes IsSheetProtectedForCode report these sheets as
        /// changeable by code. The first failure returns false and leaves the remaining sheets
        /// unchanged.
        /// </summary>
        public static bool ProtectAllSheets(Excel.Workbook wb, string password)
        {
            int Z;
            int iWorksheetCount;
            try
            {

                iWorksheetCount = wb.Worksheets.Count;

                for (Z = 1; Z <= iWorksheetCount; Z++)
                {
                    // The CodeName comparison is case-sensitive and ordinal-culture, unlike the
                    // Name checks in the hide and show routines.
                    if (!(wb.Worksheets[Z] as Excel.Worksheet).CodeName.EndsWith("_ns"))
                    {
                        (wb.Worksheets[Z] as Excel.Worksheet).Protect(password, mis, mis, mis, true, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis, mis);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// ShowAllData für das Tabellenblatt
        /// </summary>
        /// <param name="ws"></param>
        public static void ShowAllData(Excel.Worksheet ws)
        {
            // ShowAllData raises an error when no filter is active, hence the FilterMode check.
            if (ws.FilterMode)
            {
                ws.ShowAllData();
            }
        }

        /// <summary>
        /// Blendet alle versteckten Tabellenblätter der angegebenen Excel-Datei ein
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="inklVeryHidden"></param>
        public static void ShowAllHiddenSheets(Excel.Workbook wb, bool inklVeryHidden)
        {
            int Z;
            int iWorksheetCount;
            Excel.Worksheet ws = null;

            iWorksheetCount = wb.Worksheets.Count;

            for (Z = 1; Z <= iWorksheetCount; Z++)
            {
                ws = wb.Worksheets[Z] as Excel.Worksheet;
                // Very-hidden sheets are only made visible when inklVeryHidden is set.
                if (ws.Visible == XlSheetVisibility.xlSheetHidden)
                {
                    ws.Visible = XlSheetVisibility.xlSheetVisible;
                }
                else if (inklVeryHidden && ws.Visible == XlSheetVisibility.xlSheetVeryHidden)
                {
                    ws.Visible = XlSheetVisibility.xlSheetVisible;
                }                
            }
            ws = null;
        }

        /// <summary>
        /// Blendet alle versteckten Tabellenblätter der angegebenen Excel-Datei ein, deren Name mit dem Postfix endet
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="postfix"></param>
        public static void ShowAllHiddenSheets(Excel.Workbook wb, string postfix = "_hidden")
        {
            int Z;
            int iWorksheetCount;
            Excel.Worksheet ws = null;

            iWorksheetCount = wb.Worksheets.Count;

            for (Z = 1; Z <= iWorksheetCount; Z++)
            {
                ws = wb.Worksheets[Z] as Excel.Worksheet;
                // Matches the sheet's Name, not its CodeName, ignoring case, and shows both hidden
                // and very-hidden sheets.
                if (ws.Name.EndsWith(postfix, StringComparison.CurrentCultureIgnoreCase) && ws.Visible != XlSheetVisibility.xlSheetVisible)
                {
                    ws.Visible = XlSheetVisibility.xlSheetVisible;
                }              
            }
            ws = null;
        }

        /// <summary>
        /// Hides every sheet whose Name ends with postfix. If that would hide all visible sheets,
        /// Excel raises an error, because one sheet must stay visible.
        /// </summary>
        public static void HideAllHiddenSheets(Excel.Workbook wb, bool veryHidden = false, string postfix = "_hidden")
        {
            int colWorksheets = wb.Worksheets.Count;
            XlSheetVisibility visibilityParameter = XlSheetVisibility.xlSheetHidden;
            Excel.Worksheet tempWS;

            if (veryHidden)
            {
                visibilityParameter = XlSheetVisibility.xlSheetVeryHidden;
            }

            tempWS = null;

            for (int i = 1; i <= colWorksheets; i++)
            {
                tempWS = wb.Worksheets[i] as Excel.Worksheet;
                // Skips sheets that already have the target visibility. A very-hidden sheet is
                // switched back to hidden when veryHidden is false.
                if (tempWS.Name.EndsWith(postfix, StringComparison.CurrentCultureIgnoreCase) && tempWS.Visible != visibilityParameter)
                {
                    tempWS.Visible = visibilityParameter;
                }
            }

            tempWS = null;
        }

        /// <summary>
        /// Sheet names cannot exceed 31 characters in length. 
        /// Invalid characters include:  :  \  /  ?  *  [  or  ]
        /// </summary>
        /// <param name="sheetName">sheetname that will be sanitized</param>
        /// <returns></returns>
        public static string RemoveInvalidSheetnameCharacters(string sheetName)
        {
            // Characters are removed, not replaced, so "Q1/Q2" becomes "Q1Q2". Truncation comes
            // last so that the removals cannot push a valid name below the limit.
            sheetName = sheetName.Replace(":", "");
            sheetName = sheetName.Replace(@"\", "");
            sheetName = sheetName.Replace("/", "");
            sheetName = sheetName.Replace("*", "");
            sheetName = sheetName.Replace("[", "");
            sheetName = sheetName.Replace("]", "");
            sheetName = sheetName.Replace("?", "");
            // Excel caps sheet names at 31 characters. An empty result, or a name already used in
            // the workbook, is still rejected when assigned.
            sheetName = StringTools.Left(sheetName, 31);
            return sheetName;
        }

        /// <summary>
        /// Builds a new one-sheet workbook that shows lookupTable to the user, and returns it
        /// activated. Raises an error if sheetName is not a valid sheet name.
        /// </summary>
        public static Excel.Workbook CreateLookupTableForUser<T1, T2>(Excel.Application App, Dictionary<T1, T2> lookupTable, string HeaderTextKey, string HeaderTextValue, string sheetName)
        {
            Excel.Workbook wb = null;
            Excel.Worksheet ws;
            Excel.Range startCell;

            // The empty template argument is passed through to Workbooks.Add as it stands.
            wb = App.Workbooks.Add(string.Empty);

            ws = wb.Worksheets[1] as Excel.Worksheet;
            // The sheet is renamed before the others are deleted, so a name clash with another
            // default sheet could make this assignment fail first.
            ws.Name = sheetName;
            DeleteAllWorkSheetsExceptThis(ws);

            startCell = ws.Range["A1"];

            ExcelBase.InsertLookupTableForUser<T1, T2>(lookupTable, startCell, HeaderTextKey, HeaderTextValue);

            wb.Activate();
            return wb;
        }

        public static void InsertLookupTableForUser<T1, T2>(Dictionary<T1, T2> lookupTable, Excel.Range startCell, string HeaderTextKey, string HeaderTextValue)
        {
            // Zero-based array with one row per entry and key and value columns. It is written to
            // the sheet in one call, which avoids a COM call for each cell.
            object[,] newWorkSheetContent = new object[lookupTable.Count, 2];
            int rowIndex = 0;

            // Rows follow the Dictionary's enumeration order, which is not guaranteed to be
            // insertion order.
            foreach (KeyValuePair<T1, T2> entry in lookupTable)
            {
                newWorkSheetContent[rowIndex, 0] = entry.Key;
                newWorkSheetContent[rowIndex, 1] = entry.Value;
                rowIndex++;
            }

            startCell.Value = HeaderTextKey;
            startCell.Offset[0, 1].Value = HeaderTextValue;
            startCell.Resize[1, 2].Font.Bold = true;

            // Data starts one row below the header. With an empty dictionary, a zero-length array
            // is passed to CopyValues.
            ExcelBase.CopyValues(newWorkSheetContent, startCell.Offset[1, 0]);

            // Autofits only the key column. The value column gets a fixed width of 100 with
            // wrapping, so long values grow in height instead of width.
            startCell.EntireColumn.AutoFit();
            startCell.Offset[0, 1].ColumnWidth = 100;
            startCell.Offset[0, 1].EntireColumn.WrapText = true;
        }

        /// <summary>
        /// Konvertiert die Spaltennummer in den zugehörigen Spaltennamen (A-Z, AA, AB, ...)
        /// </summary>
        /// <param name="colNr"></param>
        /// <returns></returns>
        public static string ColumnToChar(int colNr)
        {
            // Bijective base 26 with no zero digit. A remainder of 0 means "Z", and 26 is
            // subtracted before dividing. Example: 52 gives Z, then (52 - 26) / 26 = 1 gives A, so
            // the result is "AZ". 28 gives "AB". Values of 0 or less give wrong results.
            string outColumn = string.Empty;

            do
            {
                if (colNr % 26 > 0)
                {
                    // Adds 64, the char code just below 'A', so 1 becomes 'A' and 25 becomes 'Y'.
                    outColumn = Convert.ToChar(64 + colNr % 26).ToString() + outColumn;
                }
                else
                {
                    outColumn = "Z" + outColumn;
                    colNr -= 26;
                }
                colNr = colNr / 26;
            }
            while (colNr != 0);

            return outColumn;
        }

        /// <summary>
        /// The inverse of ColumnToChar, e.g. "AB" gives 2 + 1*26 = 28. Case is ignored. Other
        /// characters are not rejected and yield meaningless numbers; an empty string gives 0.
        /// </summary>
        public static int CharToColumn(string column)
        {
            int retval = 0, mul = 1;
            column = column.ToUpper();

            for (int i = column.Length - 1; i >= 0; i--)
            {
                retval += (Convert.ToInt32(column[i]) - 64) * mul;
                mul *= 26;
            }
            return retval;
        }

        public static List<double> ReadSelectedColumnWidths(Excel.Application app)
        {
            Excel.Range rngActSelection = app.Selection as Excel.Range;

            // One width per selected column, in order. If the selection is not a Range, for
            // example a shape, rngActSelection is null and this line throws.
            List<double> curColumnWidths = new List<double>(rngActSelection.Columns.Count);
            for (int colIndex = 1; colIndex <= rngActSelection.Columns.Count; colIndex++)
            {
                curColumnWidths.Add(DVConvert.ToDouble((rngActSelection.Columns[colIndex] as Excel.Range).ColumnWidth));
            }

            return curColumnWidths;
        }

        /// <summary>
        /// Applies the stored widths to the selected columns from left to right. Only as many
        /// columns as both lists have are changed; extra widths or extra columns are ignored.
        /// </summary>
        public static void ApplyColumnWidthsToSelecion(Excel.Application app, List<double> columnWidth, bool askUser = false)
        {
            // A null list means no widths were read yet. An empty list applies nothing without a
            // message.
            if (columnWidth == null)
            {
                System.Windows.Forms.MessageBox.Show("Bevor Sie die Spaltenbreiten anwenden können müssen Sie zuerst die Spaltenbreiten von einer Quelle einlesen!", "Warnung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }

            Excel.Range rngActSelection = app.Selection as Excel.Range;
            int Z;
            int iMax = rngActSelection.Columns.Count;

            if (iMax > columnWidth.Count)
            {
                iMax = columnWidth.Count;
            }

            // Anything but Yes, including Cancel and No, aborts. The dialog reports the number of
            // columns that will actually be changed.
            if (askUser && MessageBox.Show(string.Format("Möchten Sie die gespeicherten Spaltenbreiten (total {0}) auf die selektierten Spalten übertragen?", iMax), "Spaltenbreiten übertragen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) { return; };

            for (Z = 1; Z <= iMax; Z++)
            {
                (rngActSelection.Columns[Z] as Excel.Range).ColumnWidth = columnWidth[Z - 1];
            }
        }

        /// <summary>
        /// Hides or shows the columns given with a list of the column numbers.
        /// This procedure optimizes the range address.
        /// </summary>
        /// <param name="myRange">Range which holds the header rows (any range of the specified worksheet)</param>
        /// <param name="colList">List of column numbers starting with column 1 (A)</param>
        /// <param name="bShow">False: hide columns; True: show columns</param>
        public static void ShowHideColumns(Excel.Range myRange, List<int> colList, bool bShow)
        {
            Excel.Range myShowRange = null;                       

            if (colList.Count == 0) { return; }

            // Row 1 is only used to form cell addresses. EntireColumn later widens them to whole
            // columns. Merging adjacent columns into blocks such as "B1:D1" keeps the Union short.
            List<string> colAddresses = ExcelBase.OptimizeColumnAddresses(colList, 1);

            // get_Range on the worksheet of myRange resolves the address from A1 of that sheet,
            // so myRange can be any range of the sheet.
            myShowRange = myRange.Worksheet.get_Range(colAddresses[0], Type.Missing);
            for (int y = 1; y < colAddresses.Count; y++)
            {
                // Union requires all ranges to be on the same sheet. They are, because every
                // address is resolved on the worksheet of myRange.
                myShowRange = myRange.Application.Union(myShowRange, myRange.Worksheet.get_Range(colAddresses[y], Type.Missing));
            }
            myShowRange.EntireColumn.Hidden = !bShow;
        }

        /// <summary>
        /// Hides or shows the columns given with a list of the column adresses (A, B, AB, ...).
        /// </summary>
        /// <param name="myRange">Range in the worksheet to obtain the formating and styles etc.</param>
        /// <param name="colAddresses">List of column adresses (A, B, AB, ...)</param>
        /// <param name="bShow">False: hide columns; True: show columns</param>
        public static void ShowHideColumns(Excel.Range myRange, List<string> colAddresses, bool bShow)
        {
            Excel.Range myShowRange = null;

            if (colAddresses.Count == 0) { return; }

            myShowRange = myRange.get_Range(colAddresses[0], Type.Missing);
            for (int y = 1; y < colAddresses.Count; y++)
            {
                myShowRange = myRange.Application.Union(myShowRange, myRange.get_Range(colAddresses[y]));
            }
            myShowRange.EntireColumn.Hidden = !bShow;
        }

        /// <summary>
        /// Generates a comma-separted list from the list given as parameter.
        /// Starting and ending cell/column addresses in that list are no longer seperated by commas.
        /// </summary>
        /// <param name="colList">list of integers where each integer represents the column number (1 = A)</param>
        /// <param name="rowNr">Rownumber is the number of the row that should be link to the optimized address</param>
        /// <returns>List of strings where each string represents a column or a column block</returns>
        public static List<string> OptimizeColumnAddresses(List<int> colList, int rowNr)
        {
            // Expects colList sorted ascending and free of duplicates. Only runs that increase by
            // exactly 1 are merged. Example: [1, 2, 3, 5] with rowNr 1 gives ["A1:C1", "E1"].
            int countItems = colList.Count;
            if (countItems == 0) { return new List<string>(); }
            List<string> colAddresses = new List<string>(countItems);
            if (countItems == 1)
            {
                colAddresses.Add(ExcelBase.ColumnToChar(colList[0]) + rowNr.ToString());
                return colAddresses;
            }

            int begCell = colList[0];
            int x = 0;
            bool b = false;
            for (int y = 1; y < countItems; y++)
            {
                if (colList[y] != colList[y - 1] + 1)
                {
                    // x is the index where the current run began. If the run ended at that same
                    // index, it is a single column, not a block.
                    if (y - 1 == x)
                    {
                        colAddresses.Add(ColumnToChar(begCell) + rowNr.ToString());
                    }
                    else
                    {
                        colAddresses.Add(ColumnToChar(begCell) + rowNr.ToString() + ":" + ColumnToChar(colList[y - 1]) + rowNr.ToString());
                    }
                    begCell = colList[y];
                    x = y;
                    // b records whether the last element started a new run, which decides below
                    // whether the final run is a single cell or a block.
                    b = true;
                }
                else
                {
                    b = false;
                }
            }
            if (b)
            {
                colAddresses.Add(ExcelBase.ColumnToChar(begCell) + rowNr.ToString());
            }
            else
            {
                // Closes the last run, which extends up to the final element of the list.
                colAddresses.Add(ColumnToChar(begCell) + rowNr.ToString() + ":" + ColumnToChar(colList[countItems - 1]) + rowNr.ToString());
            }
            return colAddresses;
        }

        /// <summary>
        /// Berechnet die Zeilenhöhe der Zelle myTarget (unter Berücksichtigung optionaler zusätzlicher Spalten in derselben Zeile) mit Hilfe eines temporären Arbeitsblattes und setzt sie.
        /// Das Ergebnis wird auf Viertel gerundet und ist mindestens minRowHeight.
        /// </summary>
        /// <param name="myTarget">Range Die "maintarget-Range" Bei myTarget.MergeCells True wird die Höhe auf alle Zeilen des verbundenen Bereichs verteilt</param>
        /// <param name="tempSheet">Excel.Worksheet temporäres Tabellenblatt, auf dem AutoFit ausgeführt wird</param>
        /// <param name="additionalCols">String der CommaSeparated die Nummern der zusätzlich zu berücksichtigenden Spalten enthält</param>
        /// <param name="minRowHeight">Minimale Zeilenhöhe</param>
        /// <param name="overrideScreenUpdating">das screenUpdate-Flag des kompletten Excels wird nicht abgeschaltet</param>
        public static void SetAutoRowHeight(Excel.Range myTarget, Excel.Worksheet tempSheet, string additionalCols = "", float minRowHeight = 12.75f, bool overrideScreenUpdating = false)
        {
            float columnWidthUnits = 0;
            int actCol;
            Range extraCell;
            bool backUpEvents = true;

            if (myTarget == null) { return; }
            if (tempSheet == null) { return; }

            try
            {
                // Only the top-left cell of myTarget is measured and resized. Its value is copied
                // to A1 of tempSheet, and the row height comes from AutoFit there, which also
                // works for merged cells, where Excel does not autofit.
                Range myTargetRange = myTarget.get_Range("A1");

                if (DVConvert.ToBoolean(myTargetRange.MergeCells))
                {
                    // Sets a width of 100 character units on the temp sheet and reads its width in
                    // points to get the conversion factor. Example: if 100 units are 525 points, a
                    // merged area 210 points wide becomes 40 units.
                    tempSheet.get_Range("A1").ColumnWidth = 100;
                    double unitsPerPoint = 100.0 / Convert.ToDouble(tempSheet.get_Range("A1").Width);
                    columnWidthUnits = Convert.ToSingle(Convert.ToDouble(myTargetRange.MergeArea.Width) * unitsPerPoint);
                }
                else
                {
                    // This width is already in character units, so no conversion is needed.
                    columnWidthUnits = Convert.ToSingle(myTargetRange.ColumnWidth);
                }

                if (!overrideScreenUpdating)
                {
                    myTarget.Application.ScreenUpdating = false;
                }

                // Events are switched off so that the temp-sheet writes do not trigger sheet event
                // handlers. The previous state is kept for the finally block.
                backUpEvents = myTarget.Application.EnableEvents;
                myTarget.Application.EnableEvents = false;

                // Clears the whole of row 1, so content from earlier calls does not affect the new
                // AutoFit.
                tempSheet.get_Range("A1").EntireRow.Clear();
                tempSheet.get_Range("A1").EntireColumn.ColumnWidth = columnWidthUnits;
                tempSheet.get_Range("A1").Font.Name = myTargetRange.Font.Name;
                tempSheet.get_Range("A1").Font.Size = myTargetRange.Font.Size;
                tempSheet.get_Range("A1").Font.Bold = myTargetRange.Font.Bold;
                tempSheet.get_Range("A1").WrapText = true;
                tempSheet.get_Range("A1").NumberFormat = myTargetRange.NumberFormat;
                tempSheet.get_Range("A1").Value = myTargetRange.Value;

                if (!string.IsNullOrEmpty(additionalCols))
                {
                    string[] cols = additionalCols.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < cols.Length; i++)
                    {
                        columnWidthUnits = 0;
                        actCol = DVConvert.ToInt(cols[i]);

                        // The target's own column is skipped, since it already sits in A1. A
                        // skipped column leaves an empty column i + 2 on the temp sheet.
                        if (actCol != myTargetRange.Column)
                        {
                            extraCell = myTargetRange.Worksheet.Cells[myTargetRange.Row, actCol] as Range;

                            if (DVConvert.ToBoolean(extraCell.MergeCells))
                            {
                                // For merged cells, the column widths of the merge area are summed
                                // in character units. Unlike the main target, no points conversion
                                // is applied here.
                                for (int j = 1; j <= extraCell.MergeArea.Columns.Count; j++)
                                {
                                    columnWidthUnits += Convert.ToSingle((extraCell.MergeArea.Cells[1, j] as Excel.Range).ColumnWidth);
                                }
                            }
                            else
                            {
                                columnWidthUnits = Convert.ToSingle((myTargetRange.Worksheet.Cells[myTargetRange.Row, actCol] as Range).ColumnWidth);
                            }
                            (tempSheet.Columns[i + 2] as Excel.Range).ColumnWidth = columnWidthUnits;

                            (tempSheet.Cells[1, i + 2] as Excel.Range).Font.Name = extraCell.Font.Name;
                            (tempSheet.Cells[1, i + 2] as Excel.Range).Font.Size = extraCell.Font.Size;
                            (tempSheet.Cells[1, i + 2] as Excel.Range).Font.Bold = extraCell.Font.Bold;
                            (tempSheet.Cells[1, i + 2] as Excel.Range).WrapText = true;
                            (tempSheet.Cells[1, i + 2] as Excel.Range).NumberFormat = extraCell.NumberFormat;
                            (tempSheet.Cells[1, i + 2] as Excel.Range).Value = extraCell.Value;
                        }
                    }
                }

                // AutoFit uses the tallest of A1 and the extra columns, so the resulting row fits
                // every considered cell.
                tempSheet.get_Range("A1").EntireRow.AutoFit();
                double rowHeight = Convert.ToDouble(tempSheet.get_Range("A1").Height);

                //Höhe auf die Zeilen des verbundenen Bereichs verteilen und auf Viertel runden
                //minimale größen (Excel kann für die reihenhöhe dinge eingeben die peng unlesbar sind..wird hier berichtigt
                rowHeight = Math.Round(rowHeight / myTargetRange.MergeArea.Rows.Count * 4, 0) / 4;

                if (rowHeight < minRowHeight)
                {
                    rowHeight = minRowHeight;
                }

                for (int i = 1; i <= myTargetRange.MergeArea.Rows.Count; i++)
                {
                    (myTargetRange.MergeArea.Rows[i] as Excel.Range).RowHeight = rowHeight;
                }

            }
            catch (Exception e)
            {
                // Errors are shown to the user and not rethrown. The caller cannot tell whether
                // the height was set.
                WinTools.DisplayErrorMsg(e);
            }
            finally
            {
                // Screen updating is always switched on afterwards, even if it was off before the
                // call.
                if (!overrideScreenUpdating)
                {
                    myTarget.Application.ScreenUpdating = true;
                }
                // EnableEvents is only written back when it had been true. Otherwise it stays off,
                // which is also how it started.
                if (backUpEvents)
                {
                    myTarget.Application.EnableEvents = backUpEvents;
                }
            }

            return;
        }
    }
}
