/*
 * Keeps the export, calendar and file settings for this planner in fixed cells of the admin sheet
 * (_mainHelper.EWSAdmin) and builds export files from the calendar sheet
 * (_mainHelper.EWSKalender). SAPExportMain runs the export in a set order: it picks a date range,
 * writes the day-by-day CSV, then writes the qualification CSV, optionally uploads both over SFTP,
 * and finally records the exported range and time in the admin sheet. Most properties read or
 * write one admin cell each, and some clamp the value on the way in or out. The qualification list
 * read from a semicolon-separated text file is cached in the helper until a forced reread. A
 * separate routine toggles an AutoFilter so that marked comment rows in the calendar can be hidden
 * or shown.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LeavePlanner.IXTEREN.Forms;
using Microsoft.Office.Interop.Excel;
using DorraTra;
using EvviMex.OfficeTools.Excel;

namespace LeavePlanner.IXTEREN
{
    /// <summary>
    /// All state except the qualification cache lives in admin-sheet cells, so two instances built
    /// on the same MainHelper see the same settings.
    /// </summary>
    public class IXTERENHelper
    {
        private MainHelper _mainHelper;
        /// <summary>
        /// Null until ReadQualifikationen first gets past its filename and file-exists checks. A
        /// later failed forced read returns null but leaves this list unchanged.
        /// </summary>
        private List<IXTERENQualifikationInfo>? _qualifikationenList;


        public IXTERENHelper(MainHelper helper)
        {
            _mainHelper = helper;
        }

        /// <summary>
        /// Zeigt den Dialog für die Bereichseinstellungen
        /// </summary>
        /// <returns>true = OK, false = Cancel gedrückt</returns>
        public bool ShowSettingsDialog()
        {
            frmIXTERENSettings fmIXTERENSettings = new frmIXTERENSettings(_mainHelper);
            if (fmIXTERENSettings.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zeigt den Dialog für die Verwaltung der IXTEREN-Qualifikationen
        /// </summary>
        /// <returns>true = OK, false = Cancel gedrückt</returns>
        public bool ShowQualifikationenDialog()
        {
            // Returns false without building the dialog when IsUserSelected(true) returns false.
            if (!_mainHelper.IsUserSelected(true))
            {
                return false;
            }

            frmIXTERENQualifikationen fmIXTERENQualifikationen = new frmIXTERENQualifikationen(_mainHelper);
            // Unlike ShowSettingsDialog, only Cancel counts as false here, so any other dialog
            // result returns true.
            if (fmIXTERENQualifikationen.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the print dialog for the given storeNr and returns true only when it closes with
        /// OK.
        /// </summary>
        public bool ShowWeekPDFSettings(int storeNr)
        {
            frmPrintIXTEREN dlg = new frmPrintIXTEREN(_mainHelper, storeNr);
            return (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK);
        }

        /// <summary>
        /// Liest alle konfigurierten Qualifikationen aus der csv-Datei ein und speichert sie im Objekt
        /// </summary>
        /// <param name="force">Wenn false und schon eine Liste vorhanden ist, dann wird die vorhandene Liste zurückgegeben</param>
        /// <returns>null, wenn die Datei nicht gelesen werden kann</returns>
        public List<IXTERENQualifikationInfo>? ReadQualifikationen(bool force = false)
        {
            // Returns the cached list unless force is set. With force, the file is read again and
            // the list is replaced.
            if (_qualifikationenList != null &&  !force ) return _qualifikationenList;

            // The path to the qualification file is taken from admin cell L21, with an empty
            // default.
            string filename = _mainHelper.EWSAdmin.GetCellValue("L21", string.Empty);
            if (string.IsNullOrEmpty(filename))
            {
                MessageBox.Show("Bitte bei den SAP-Einstellungen noch den Pfad zum Arbeitsplatzfile (Qualifikationen) eintragen.", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }

            if (!EvviMex.DVFile.FileExistsEx(filename))
            {
                MessageBox.Show("Das File mit den Arbeitsplatzinfos wurde nicht gefunden!\r\n\r\n" + filename, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            // CRLF is replaced first so it collapses to a single CR, and then lone LF becomes CR,
            // so files with Windows, Unix or old Mac line endings all split on CR. Blank lines are
            // dropped by RemoveEmptyEntries.
            List <string> qList = EvviMex.StringTools.StringToStringList(EvviMex.DVFile.ReadTextFile(filename).Replace("\r\n","\r").Replace("\n", "\r"), "\r", StringSplitOptions.RemoveEmptyEntries);
            // A new list replaces the cache before parsing, so on return it holds only the lines
            // of this read. The 100 is just the starting capacity.
            _qualifikationenList = new List<IXTERENQualifikationInfo>(100);
            for (int i = 0; i < qList.Count; i++)
            {
                // Fields are split on ";" and empty fields are kept, so field positions stay fixed
                // even when a value is missing.
                List<string> info = EvviMex.StringTools.StringToStringList(qList[i], ";", StringSplitOptions.None, true);
                // Lines with fewer than two fields are skipped, and any fields after the second
                // are ignored. Field 0 becomes SAPId and field 1 becomes Displayname, which is why
                // info[1] is passed first. For example, "Q01;Kasse" gives Displayname "Kasse" and
                // SAPId "Q01".
                if (info.Count >= 2)
                {
                    _qualifikationenList.Add(new IXTERENQualifikationInfo(info[1], info[0]));
                }
            }
            return _qualifikationenList;
        }

        /// <summary>
        /// Die minimale Spaltenbreite für den Kalender in Excel-Einheiten.
        /// </summary>
        public double CalendarMinColumnWidth
        {
            get
            {
                return GetCalendarColumnWidthIntern("L22");
            }

            set
            {
                SetCalendarColumnWidthIntern(value, "L22");
            }
        }

        /// <summary>
        /// Die maximale Spaltenbreite für den Kalender in Excel-Einheiten.
        /// </summary>
        public double CalendarMaxColumnWidth
        {
            get
            {
                return GetCalendarColumnWidthIntern("L23");
            }

            set
            {
                SetCalendarColumnWidthIntern(value, "L23");
            }
        }

        /// <summary>
        /// The default is 2 for any cell other than L23, which gets 30. The stored value is then
        /// clamped to 1..150, so a stored 0.5 reads as 1 and a stored 200 reads as 150.
        /// </summary>
        private double GetCalendarColumnWidthIntern(string fieldName)
        {
            double defaultTest = 2;
            if (fieldName == "L23") defaultTest = 30;
            double testVal = _mainHelper.EWSAdmin.GetCellValue(fieldName, defaultTest);
            if (testVal < 1) testVal = 1;
            if (testVal > 150) testVal = 150;
            return testVal;
        }

        /// <summary>
        /// Clamps to the same 1..150 range as the getter, so a value written here reads back
        /// unchanged.
        /// </summary>
        private void SetCalendarColumnWidthIntern(double value, string fieldName)
        {
            if (value < 1) value = 1;
            if (value > 150) value = 150;
            _mainHelper.EWSAdmin.SetCellValue(fieldName, value, false);
        }

        /// <summary>
        /// Toggles an AutoFilter on the column whose header is "Kommentarzeile". That header is
        /// searched for in the first row of the range returned by GetEmpDataRange(true).
        /// </summary>
        public void ShowHideCommentRow()
        {
            Microsoft.Office.Interop.Excel.Range firstCells = null;
            int colNrComment = -1;

            firstCells = _mainHelper.GetEmpDataRange(true);
            // col is the 1-based position inside that range, and the same number is later passed
            // as the AutoFilter field index.
            for (int col = 1; col <= firstCells.Columns.Count; col++)
            {
                if ( ((firstCells.Cells[1, col]) as Microsoft.Office.Interop.Excel.Range).Value == "Kommentarzeile")
                {
                    colNrComment = col;
                    break;
                }
            }

            // If no column has that header, an explanation is shown and the worksheet is left
            // unchanged.
            if ( colNrComment <= 0)
            {
                MessageBox.Show("Damit diese Funktion zum ein-/ausblenden aller Kommentarzeilen genutzt werden kann, muss eine Mitarbeiterspalte den Titel\r\n\r\n" +
                                "Kommentarzeile\r\n\r\n" + "haben. Meist wird dafür die Spalte A verwendet. In dieser Spalte kann dann bei den Kommentarzeilen z.B. ein 'x' eingetragen werden um diese zu markieren. Beim Ein-/Ausblenden setzt die Software einfach den Autofilter in dieser Spalte und blendet so alle Zeilen aus, die nicht leer sind.", "Hinweis zur Funktion Kommentarzeilen ein-/ausblenden", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The address of the existing AutoFilter range is reused, so the filter is reapplied
            // to the same cells.
            string autoFilterRange = _mainHelper.EWSKalender.WS.AutoFilter.Range.get_Address(false, false, XlReferenceStyle.xlA1);

            // If a filter is active on that field, calling AutoFilter without criteria clears it
            // and every row shows again. Otherwise the criterion "=" keeps only rows where that
            // column is blank, which hides the marked comment rows.
            if (_mainHelper.EWSKalender.WS.AutoFilter.Filters[colNrComment].On)
                _mainHelper.EWSKalender.WS.get_Range(autoFilterRange).AutoFilter(colNrComment,Type.Missing, XlAutoFilterOperator.xlAnd);
            else
                _mainHelper.EWSKalender.WS.get_Range(autoFilterRange).AutoFilter(colNrComment, "=");

        }


        /// <summary>
        /// Stored in L4. The value becomes part of the export file names, so the setter strips
        /// characters that are not allowed in file names before storing it.
        /// </summary>
        public string SAPBereich
        {
            get
            {
                return _mainHelper.EWSAdmin.GetCellValue("L4", string.Empty);
            }
            set
            {
                value = EvviMex.DVFile.RemoveInvalidCharsInFilename(value, false);
                _mainHelper.EWSAdmin.SetCellValue("L4", value, false);
            }
        }


        /// <summary>
        /// Number of days for the automatic export range, default 30. Both getter and setter clamp
        /// it to 1..366.
        /// </summary>
        public int SAPCountExportDays
        {
            get
            {
                int days = _mainHelper.EWSAdmin.GetCellValue( "L6", 30);
                if (days < 1) days = 1;
                if (days > 366) days = 366;
                return days;
            }

            set
            {
                if (value < 1) value = 1;
                if (value > 366) value = 366;
                _mainHelper.EWSAdmin.SetCellValue("L6", value, false);
            }
        }

        /// <summary>
        /// Stored in L5, default ";". Both file builders replace the literal "TAB", in any letter
        /// case, with a tab character.
        /// </summary>
        public string SAPExportDelimiter
        {
            get
            {
                return _mainHelper.EWSAdmin.GetCellValue("L5", ";");
            }

            set
            {
                _mainHelper.EWSAdmin.SetCellValue("L5", value, false);
            }
        }


        /// <summary>
        /// When true, both CSV files start with a header line naming their columns.
        /// </summary>
        public bool SAPExportWithHeader
        {
            get
            {
                return _mainHelper.EWSAdmin.GetCellValue("L7", false);
            }

            set
            {
                _mainHelper.EWSAdmin.SetCellValue("L7", value, false);
            }
        }

        /// <summary>
        /// Same cell L14 that SAPExportMain reads directly to decide whether to upload.
        /// </summary>
        public bool SAPSendCSVFile
        {
            get
            {
                return _mainHelper.EWSAdmin.GetCellValue("L14", false);
            }

            set
            {
                _mainHelper.EWSAdmin.SetCellValue("L14", value, false);
            }
        }

        /// <summary>
        /// Checked by CopyFilesFTP, and only after every file has uploaded without error.
        /// </summary>
        public bool SAPDeleteLocalCSVFile
        {
            get
            {
                return _mainHelper.EWSAdmin.GetCellValue("L15", false);
            }

            set
            {
                _mainHelper.EWSAdmin.SetCellValue("L15", value, false);
            }
        }



        /// <summary>
        /// Trimmed on both read and write. When empty, SAPExportFolder falls back to the temp
        /// folder.
        /// </summary>
        public string 
            SAPExportPath
        {
            get
            {
                return _mainHelper.EWSAdmin.GetCellValue("L28", string.Empty).Trim();
            }
            set
            {
                _mainHelper.EWSAdmin.SetCellValue("L28", value.Trim(), false);
            }
        }

        /// <summary>
        /// Gibt die Zeitverzögerung in Minuten an, die seit dem letzten Export gewartet werden soll.
        /// </summary>
        public int SAPExportReminderDelay
        {
            // Default 30. A stored value that is negative or above 9999 reads as 0 instead of
            // being clamped, and the setter stores whatever it is given.
            get
            {
                int testVal = _mainHelper.EWSAdmin.GetCellValue("L20", 30);
                if (testVal < 0 || testVal > 9999) testVal = 0;
                return testVal;
            }

            set
            {
                _mainHelper.EWSAdmin.SetCellValue("L20", value, false);
            }
        }

        /// <summary>
        /// Erstellt die SAP-Files mit den Kalenderdaten und überträgt sie bei Bedarf per SFTP
        /// </summary>
        public bool SAPExportMain(bool showDialog = false)
        {
            // Stays false on every early exit, so the caller gets true only when the files were
            // created and then either uploaded or written to a configured export path.
            bool result = false;

            DateTime? fromDate, toDate;

            if (showDialog)
            {
                frmIXTERENExportDialog dlg = new frmIXTERENExportDialog(_mainHelper);
                if (dlg.ShowDialog() == DialogResult.Cancel) return result;

                // Dates come from the dialog's text boxes. Convert.ToDateTime parses them with the
                // current culture and throws on text it cannot parse.
                fromDate = Convert.ToDateTime(dlg.txtStartDate.Text);
                toDate = Convert.ToDateTime(dlg.txtEndDate.Text);
            }
            else
            {
                // Without the dialog, the range comes from FindExportDate, based on the calendar's
                // first and last dates, today and SAPCountExportDays. If it returns false, nothing
                // is written.
                if (!EvviMex.DateTools.FindExportDate(_mainHelper.GetFirstCalendarDate(), _mainHelper.GetLastCalendarDate(), DateTime.Today, SAPCountExportDays, true, out fromDate, out toDate))
                {
                    MessageBox.Show("Es liegen keine aktuellen Daten für den SAP-Export vor.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return result;
                }
            }

            // Passing null makes each builder use its default name in SAPExportFolder. Each
            // builder returns an empty string on failure, which ends the export.
            string fileCSV = CreateSAPCSVFile(null, fromDate.Value, toDate.Value);
            if (string.IsNullOrEmpty(fileCSV)) return result;

            string fileAP = CreateSAPAPFile(null);
            if (string.IsNullOrEmpty(fileAP)) return result;

            bool sendToFTPServer = _mainHelper.EWSAdmin.GetCellValue<bool>("L14", false);
            if (sendToFTPServer)
            {
                List<string> fileList = new List<string>() { fileCSV, fileAP };
                // Both files are uploaded together. Any transfer error returns false before the
                // export is recorded.
                string transferError = CopyFilesFTP(fileList);
                if (!string.IsNullOrEmpty(transferError)) return result;
                result = true;
            }


            // The range and timestamp are recorded only when the files were uploaded or an export
            // path is set. When neither holds, the files still land in the temp folder, but false
            // is returned and nothing is recorded.
            if (sendToFTPServer || !string.IsNullOrEmpty(SAPExportPath))
            {
                // Export beim aktuellen User nachtragen
                _mainHelper.EWSAdmin.SetCellValue("L18", fromDate.Value, false);
                _mainHelper.EWSAdmin.SetCellValue("L19", toDate.Value, false);
                _mainHelper.EWSAdmin.SetCellValue("L16", DateTime.Now, false);

                result = true;
            }
            return result;
        }

        /// <summary>
        /// Writes one line per employee and per day: personnel number, the same date twice, last
        /// name, first name and the cell's absence code. It returns the file path, or an empty
        /// string on failure.
        /// </summary>
        public string CreateSAPCSVFile(string filename, DateTime startDate, DateTime endDate)
        {
            const string csvTabDelimiterName = "TAB";

            string delimiter = SAPExportDelimiter;
            if (delimiter.ToUpper() == csvTabDelimiterName) delimiter = "\t";

            if (string.IsNullOrEmpty(filename))
            {
                // Dateinamen vorgeben ...
                filename = "Planung_" + SAPBereich + "_" + DateTime.Today.ToString("yyyyMMdd") + ".csv";
                // The default name has the form Planung_<SAPBereich>_<yyyyMMdd>.csv, built from
                // today's date, inside SAPExportFolder.
                filename = System.IO.Path.Combine(SAPExportFolder(), filename);
            }

            // An old file is deleted first. If deletion fails, this is only logged and writing
            // still goes ahead.
            if (EvviMex.DVFile.FileExists(filename, false))
            {
                if (!EvviMex.DVFile.DeleteFile(filename, true))
                {
                    MyGlobals.Instance.MyLogger.WriteError("Fehler beim CreateSAPCSVFile, das alte CSV-File konnte nicht gelöscht werden. File: " + filename);
                }
            }

            DateTime date = startDate;
            // Columns are found from the two dates, but each following column is labelled by
            // adding one day to startDate. So the cells from colStart to colEnd are treated as one
            // column per consecutive day.
            int colStart = _mainHelper.GetColNrByDate(startDate);
            int colEnd = _mainHelper.GetColNrByDate(endDate);

            Microsoft.Office.Interop.Excel.Range empRange = _mainHelper.GetEmpDataRange(false);
            if (empRange == null)
            {
                MyGlobals.Instance.MyLogger.WriteError("Fehler beim CreateSAPCSVFile, es hat keine Mitarbeiterzeilen.");
                return string.Empty;
            }

            int rowStart = empRange.Row;
            int rowEnd = rowStart + empRange.Rows.Count - 1;
            int rowCount = rowEnd - rowStart + 1;
            int colCount = colEnd - colStart + 1;

            int colNrPersNo = _mainHelper.EWSKalender.GetRangeByName("field_PersNo", true, false, false).Column;
            int colNrName = _mainHelper.EWSKalender.GetRangeByName("field_Lastname", true, false, false).Column;
            int colNrFirstname = _mainHelper.EWSKalender.GetRangeByName("field_Firstname", true, false, false).Column;

            // All four arrays are read in one step each and indexed from 0, relative to rowStart
            // and colStart, which is why the loops below start at 0.
            string[,] absenceCodeList = ExcelBase.RangeToStringArray(_mainHelper.EWSKalender.GetRange(rowStart, colStart, rowEnd, colEnd));
            string[] personnelNoList = ExcelBase.Range1DToStringArray(_mainHelper.EWSKalender.GetRange(rowStart, colNrPersNo, rowEnd, colNrPersNo));
            string[] lastnameList = ExcelBase.Range1DToStringArray(_mainHelper.EWSKalender.GetRange(rowStart, colNrName, rowEnd, colNrName));
            string[] firstnameList = ExcelBase.Range1DToStringArray(_mainHelper.EWSKalender.GetRange(rowStart, colNrFirstname, rowEnd, colNrFirstname));

            StringBuilder sb = new StringBuilder(1024 * 400);
            if (SAPExportWithHeader)
            {
                sb.Append("PersonalNr");
                sb.Append(delimiter);
                sb.Append("DatumVon");
                sb.Append(delimiter);
                sb.Append("DatumBis");
                sb.Append(delimiter);
                sb.Append("Nachname");
                sb.Append(delimiter);
                sb.Append("Vorname");
                sb.Append(delimiter);
                sb.AppendLine("Absencode");
            }

            for (int row = 0; row < rowCount; row++)
            {
                date = startDate;
                // Rows with an empty personnel number are skipped entirely. For example, 3
                // numbered employees over a 7-day range give 21 data lines, plus the header if it
                // is enabled.
                if (!string.IsNullOrEmpty(personnelNoList[row]))
                {
                    // A line is written for every day, even when the absence code is empty.
                    for (int col = 0; col < colCount; col++)
                    {
                        sb.Append(personnelNoList[row]);
                        sb.Append(delimiter);
                        sb.Append(date.ToString("yyyy-MM-dd"));
                        sb.Append(delimiter);
                        sb.Append(date.ToString("yyyy-MM-dd"));
                        sb.Append(delimiter);
                        sb.Append(lastnameList[row]);
                        sb.Append(delimiter);
                        sb.Append(firstnameList[row]);
                        sb.Append(delimiter);
                        sb.AppendLine(absenceCodeList[row, col]);
                        date = date.AddDays(1);
                    }
                }
            }

            // Written in Windows-1252. A non-empty return from WriteTextFileEx is an error text,
            // which is logged and shown before an empty string is returned.
            string result = EvviMex.DVFile.WriteTextFileEx(filename, sb.ToString(), Encoding.GetEncoding(1252));
            if (!string.IsNullOrEmpty(result))
            {
                MyGlobals.Instance.MyLogger.WriteError("Fehler beim Schreiben vom SAPCSVFile. File: " + filename + ". Fehler: " + result);
                MessageBox.Show("Das File\r\n" + filename + "\r\nkonnte nicht erstellt werden.\r\nFehler: " + result, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return string.Empty;
            }
            return filename;
        }

        /// <summary>
        /// Both the default "" and the null passed by SAPExportMain count as empty and select the
        /// name AP_&lt;SAPBereich&gt;_&lt;yyyyMMdd&gt;.csv.
        /// </summary>
        public string CreateSAPAPFile(string filename = "")
        {
            const string csvTabDelimiterName = "TAB";

            string delimiter = SAPExportDelimiter;
            string bereich = SAPBereich;
            if (delimiter.ToUpper() == csvTabDelimiterName) delimiter = "\t";

            if (string.IsNullOrEmpty(filename))
            {
                // Dateinamen vorgeben ...
                filename = "AP_" + bereich + "_" + DateTime.Today.ToString("yyyyMMdd") + ".csv";
                filename = System.IO.Path.Combine(SAPExportFolder(), filename);
            }


            if (EvviMex.DVFile.FileExists(filename, false))
            {
                if (!EvviMex.DVFile.DeleteFile(filename, true))
                {
                    MyGlobals.Instance.MyLogger.WriteError("Fehler beim CreateSAPAPFile, das alte CSV-File konnte nicht gelöscht werden. File: " + filename);
                }
            }

            Microsoft.Office.Interop.Excel.Range empRange = _mainHelper.GetEmpDataRange(false);
            if (empRange == null)
            {
                MyGlobals.Instance.MyLogger.WriteError("Fehler beim CreateSAPAPFile, es hat keine Mitarbeiterzeilen.");
                return string.Empty;
            }

            int rowStart = empRange.Row;
            int rowEnd = rowStart + empRange.Rows.Count - 1;
            int rowCount = rowEnd - rowStart + 1;

            int colNrPersNo = _mainHelper.EWSKalender.GetRangeByName("field_PersNo", true, false, false).Column;
            // Each employee's qualification IDs are read from the column named field_Reserve1 as a
            // comma-separated list.
            int colNrQual = _mainHelper.EWSKalender.GetRangeByName("field_Reserve1", true, false, false).Column;

            string[] personnelNoList = ExcelBase.Range1DToStringArray(_mainHelper.EWSKalender.GetRange(rowStart, colNrPersNo, rowEnd, colNrPersNo));
            string[] qualifikationFirstCol = ExcelBase.Range1DToStringArray(_mainHelper.EWSKalender.GetRange(rowStart, colNrQual, rowEnd, colNrQual));

            StringBuilder sb = new StringBuilder(1024 * 400);
            if (SAPExportWithHeader)
            {
                sb.Append("Bereich");
                sb.Append(delimiter);
                sb.Append("PersonalNr");
                sb.Append(delimiter);
                sb.AppendLine("Qualifikationen");
            }

            for (int row = 0; row < rowCount; row++)
            {
                if (!string.IsNullOrEmpty(personnelNoList[row]))
                {
                    string personnelNo = personnelNoList[row];
                    // Empty entries are dropped, so ",," or an empty cell produces no lines for
                    // that employee. For example, with ";" as delimiter, area B1, personnel number
                    // 4711 and the cell "Q01,Q02", the lines are "B1;4711;Q01" and "B1;4711;Q02".
                    List<string> valMatrix = EvviMex.StringTools.StringToStringList(qualifikationFirstCol[row], ",", StringSplitOptions.RemoveEmptyEntries, true);
                    for (int col = 0; col < valMatrix.Count; col++)
                    {
                        sb.Append(bereich);
                        sb.Append(delimiter);
                        sb.Append(personnelNo);
                        sb.Append(delimiter);
                        sb.AppendLine(valMatrix[col]);
                    }
                }
            }

            // Same encoding and error handling as CreateSAPCSVFile.
            string result = EvviMex.DVFile.WriteTextFileEx(filename, sb.ToString(), Encoding.GetEncoding(1252));
            if (!string.IsNullOrEmpty(result))
            {
                MyGlobals.Instance.MyLogger.WriteError("Fehler beim Schreiben vom SAPAPFile. File: " + filename + "  Fehler: " + result);
                MessageBox.Show("Das File\r\n" + filename + "\r\nkonnte nicht erstellt werden.\r\nFehler: " + result, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return string.Empty;
            }
            return filename;
        }


        /// <summary>
        /// Transferiert die csv-Dateien per sftp auf den SAP-Server
        /// </summary>
        /// <returns>Leerstring bei Erfolg, sonst die Fehlermeldung</returns>
        public string CopyFilesFTP(List<string> fileList)
        {
            // Connection settings come from admin cells: L8 host (trimmed), L26 port (default 22),
            // L9 user, L10 password, L11 remote folder, L24 private key and L25 passphrase.
            string result = string.Empty;
            DVSFTPClient sftpClient = null;
            string user = _mainHelper.EWSAdmin.GetCellValue<string>("L9", string.Empty);
            string host = _mainHelper.EWSAdmin.GetCellValue<string>("L8", string.Empty).Trim();
            int port = _mainHelper.EWSAdmin.GetCellValue<int>("L26", 22);
            string ftpPath = _mainHelper.EWSAdmin.GetCellValue<string>("L11", string.Empty).Trim();
            string pwd = _mainHelper.EWSAdmin.GetCellValue<string>("L10", string.Empty);
            string privateKey = _mainHelper.EWSAdmin.GetCellValue<string>("L24", string.Empty);
            string passphrase = _mainHelper.EWSAdmin.GetCellValue<string>("L25", string.Empty);

            // A trailing slash is added so that ftpPath + filename forms the remote path. An empty
            // folder leaves just the bare file name.
            if (!string.IsNullOrEmpty(ftpPath))
            {
                if (!ftpPath.EndsWith("/"))
                {
                    ftpPath += "/";
                }
            }

            // If a private key file is configured it takes precedence, together with its passphrase,
            // and the password is ignored.
            if (!string.IsNullOrEmpty(privateKey))
            {
                sftpClient = new DVSFTPClient(host, port, user, privateKey, passphrase);
            }
            else
            {
                sftpClient = new DVSFTPClient(host, port, user, pwd);
            }

            // Files are uploaded in list order, each under its local file name. The first error
            // stops the loop, so files uploaded before it stay on the server and no local file is
            // deleted.
            for (int i = 0; i < fileList.Count; i++)
            {
                string filename = System.IO.Path.GetFileName(fileList[i]);
                result = sftpClient.UploadFile(fileList[i], ftpPath + filename);
                if (!string.IsNullOrEmpty(result))
                {
                    MessageBox.Show(result, "Fehler beim SFTP-Transfer ins SAP", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    MyGlobals.Instance.MyLogger.WriteError("Fehler beim SFTP-Transer ins SAP. File: " + filename + " Error: " + result);
                    return result;
                }
            }

            // Local files are removed only after all uploads succeed. A failed delete is ignored,
            // and the method still returns an empty string.
            if (_mainHelper.MyIXTERENHelper.SAPDeleteLocalCSVFile)
            {
                // Lokales CSV-File löschen
                for (int i = 0; i < fileList.Count; i++)
                {
                    EvviMex.DVFile.DeleteFile(fileList[i], false);
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// The folder of the export files: SAPExportPath, or the temp folder when none is set.
        /// </summary>
        private string SAPExportFolder()
        {
            string path = SAPExportPath;
            if (string.IsNullOrEmpty(path)) path = EvviMex.DVFile.GetTempFolderName();
            // Environment variables in the chosen path, such as %TEMP%, are expanded after the
            // fallback to the temp folder is applied.
            return Environment.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// If today's export file exists, it is selected in Explorer and its full path is returned.
        /// Otherwise an information message is shown and an empty string is returned.
        /// </summary>
        public string SAPBLSShowExportFileInExplorer()
        {
            string filename;

            // This looks in SAPExportPath, or in the temp folder when none is set, and only for
            // today's file name.
            filename = "Planung_" + this.SAPBereich + "_" + DateTime.Today.ToString("yyyyMMdd") + ".csv";
            filename = System.IO.Path.Combine(SAPExportFolder(), filename);

            if (EvviMex.DVFile.FileExists(filename, false))
            {
                EvviMex.WinTools.SelectFileInExplorer(filename);
                return filename;
            }

            MessageBox.Show("Das File ist nicht vorhanden.\r\n\r\n" + filename, "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return string.Empty;
        }

        /// <summary>
        /// Same lookup as SAPBLSShowExportFileInExplorer, but for today's AP_ qualification file.
        /// </summary>
        public string SAPBLSShowQFileInExplorer()
        {
            string filename;

            filename = "AP_" + this.SAPBereich + "_" + DateTime.Today.ToString("yyyyMMdd") + ".csv";
            filename = System.IO.Path.Combine(SAPExportFolder(), filename);

            if (EvviMex.DVFile.FileExists(filename, false))
            {
                EvviMex.WinTools.SelectFileInExplorer(filename);
                return filename;
            }

            MessageBox.Show("Das File ist nicht vorhanden.\r\n\r\n" + filename, "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return string.Empty;
        }


    }

    /// <summary>
    /// Holds one qualification as read by ReadQualifikationen: a display name and its export ID,
    /// plus a Checked flag.
    /// </summary>
    public class IXTERENQualifikationInfo
    {
        /// <summary>
        /// Wird im Planer oben angezeigt
        /// </summary>
        public string Displayname { get; set; }
        /// <summary>
        /// Wird als ID für SAP genutzt
        /// </summary>
        public string SAPId { get; set; }
        public bool Checked {  get; set; }

        /// <summary>
        /// Leaves Displayname and SAPId null until they are set.
        /// </summary>
        public IXTERENQualifikationInfo() { }

        public IXTERENQualifikationInfo(string displayname, string sapID)
        {
            Displayname = displayname; SAPId = sapID;
        }

        /// <summary>
        /// For example, Displayname "Kasse" with SAPId "Q01" gives "Kasse  [Q01]", with two spaces
        /// before the bracket.
        /// </summary>
        public override string ToString()
        {
            return Displayname + "  [" + SAPId + "]";
        }

    }

}
