using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EvviMex;
using EvviMex.Collections;
using EvviMex.Log;
using EvviMex.OfficeTools.Excel.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Chart = Microsoft.Office.Interop.Excel.Chart;
using Information = Microsoft.VisualBasic.Information;
using K = Microsoft.Office.Interop.Excel.Constants;
using Shape = Microsoft.Office.Interop.Excel.Shape;


namespace EvviMex.OfficeTools.Excel
{
    public class ExcelWorksheetAdapter
    {
        
        #region Constructor, Fields and Dispose
        private Worksheet _ws;
        private Workbook _wb;
        private IStandardLog _logger;
        private object mis = System.Type.Missing;

        public ExcelWorksheetAdapter(Worksheet ws)
        {
            _ws = ws;
            if (_ws != null)
                _wb = _ws.Parent as Workbook;
        }

        /// <summary>
        /// Gibt die Referenz auf das Arbeitsblatt (Worksheet) zurück
        /// </summary>
        public Worksheet WS { get { return _ws; } }

        /// <summary>
        /// Gibt die Referenz auf das Excelworkbook des Worksheets zurück
        /// </summary>
        public Workbook WB { get { return _ws.Parent as Workbook; } }

        #endregion Konstruktor,


        #region Codename

        /// <summary>
        /// Liest oder schreibt den Codenamen des Arbeitsblattes. Wenn das zugeordnete Worksheet keinen Code- namen hat wird findet die Property selbst einen eindeutigen Namen und ordnet ihn dem Worksheet zu.
        /// </summary>
        public string CodeName
        {
            get
            {
                // The code name is cached in a hidden sheet variable. Once stored, that value wins
                // over the worksheet's own CodeName.
                string sValue = GetSheetVariable<string>("CodeName", string.Empty);
                if (sValue == string.Empty)
                {
                    // A sheet without a code name gets "Sheet" plus a pseudo-unique number. It is
                    // stored at once so later reads return the same name.
                    if (_ws.CodeName == string.Empty)
                        sValue = "Sheet" + NumberTools.CreatePseudoUniqueID().ToString();
                    else
                        sValue = _ws.CodeName;

                    // Written with visible = false, so the variable stays hidden even in debug
                    // mode.
                    SetSheetVariable("CodeName", sValue, false);
                }
                return sValue;
            }
            set
            {
                SetSheetVariable("CodeName", value, false);
            }
        }
        #endregion Codename


        #region SheetVariable
        /// <summary>
        /// Ließt eine Private Sheet Variable aus.
        /// Attention: Do not use "using" because we send the worksheet comming from VSTO and "using" Dispose() the worksheet after this function, leading to an RPC Error the next time addins programmer use the worksheet!
        /// </summary>
        /// <typeparam name="T">Datentyp der Sheetvariable</typeparam>
        /// <param name="variableName">Name der Variable</param>
        /// <param name="defaultValue">Default-Wert, der zurückgegeben werden soll, wenn die Variable nicht gefunden wird</param>
        public T GetSheetVariable<T>(string variableName, T defaultValue)
        {
            return ExcelBase.GetSheetVariable<T>(_ws, variableName, defaultValue);
        }

        /// <summary>
        /// Schreibt oder ändert den Wert einer Privaten Sheet Variable
        /// Attention: Do not use "using" because we send the worksheet comming from VSTO, and "using" Dispose() the worksheet after this function, leading to an RPC Error the next time addins programmer use the worksheet!
        /// </summary>
        /// <param name="variableName">Name der Variable</param>
        /// <param name="value">Wert der Variable</param>
        /// <param name="visible">True wenn die Variable im Debug-Modus sichtbar sein darf. False wenn die Variable immer unsichtbar sein soll</param>
        public void SetSheetVariable(string variableName, object value, bool visible = true)
        {
            ExcelBase.SetSheetVariable(_ws, variableName, value, visible);
        }

        #endregion SheetVariable


        #region GetValueMethods

        /// <summary>
        /// Liesst den Wert einer Zelle oder eines Treffers  aus und gibt ihn als definierten Wert zurück. Leere Zellen verursachen die Rückgabe von null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        private T CV<T>(object value)
        {
            return CV<T>(value, default(T));
        }

        /// <summary>
        /// Liesst den Wert einer Zelle oder eines Treffers  aus und gibt ihn als definierten Wert zurück. Leere Zellen verursachen die rückgabe des Defaultwertes.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private T CV<T>(object value, T defaultValue)
        {
            return ExcelBase.CV<T>(value, defaultValue);
        }

        /// <summary>
        /// Liest den Wert einer Zelle aus - Zelle mit Bezeichnung als letzten Param
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cellName"></param>
        /// <returns></returns>
        public T GetCellValue<T>(string cellName)
        {
            return CV<T>(_ws.get_Range(cellName, mis).get_Value(mis));
        }

        /// <summary>
        /// Liesst den Wert einer Zelle  aus. Hat die Zelle keinen Wert, wird defaultValue zurückgegeben.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cellName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public T GetCellValue<T>(string cellName, T defaultValue)
        {
            return CV<T>(_ws.get_Range(cellName, mis).get_Value(mis), defaultValue);
        }

        /// <summary>
        /// Liest den Wert einer Zelle aus. Keine Zelle mit Bezeichnung, sondern absolute Angaben in Zeilen / Spalten als letzten Param
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public T GetCellValue<T>(int row, int col)
        {
            return CV<T>((_ws.Cells[row, col] as Range).get_Value(System.Type.Missing));
        }

        /// <summary>
        /// Liesst den Wert einer Zelle aus. Hat die Zelle keinen Wert, wird defaultValue zurückgegeben.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public T GetCellValue<T>(int row, int col, T defaultValue)
        {
            return CV<T>((_ws.Cells[row, col] as Range).get_Value(System.Type.Missing), defaultValue);
        }

        /// <summary>
        /// Liest den Wert einer Zelle aus, die innerhalb eines Range ist. Zeilen und Spaltenangaben sind relativ.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="r"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public T GetCellValue<T>(Range r, int row, int col)
        {
            return CV<T>((r.Cells[row, col] as Range).get_Value(mis));
        }

        /// <summary>
        /// Liest den Wert einer Zelle aus, die innerhalb eines Range ist. Zeilen und Spaltenangaben sind relativ.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="r"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public T GetCellValue<T>(Range r, int row, int col, T defaultValue)
        {
            return CV<T>((r.Cells[row, col] as Range).get_Value(mis), defaultValue);
        }
        #endregion GetValueMethods


        #region Get/Set Cell/Range

        /// <summary>
        /// Schreibt einen Wert in eine Zelle via einer Zeilen, Spaltenangabe.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="value"></param>
        /// <returns>True wenn der Wert geschrieben werden konnte</returns>
        public bool SetCellValue(int row, int col, object value)
        {
            (this._ws.Cells[row, col] as Range).set_Value(System.Type.Missing, value);
            return true;
        }

        /// <summary>
        /// Schreibt einen Wert in eine Zelle per rangename.
        /// Wenn der Name nicht gefunden wurde bleibt das Blatt unverändert.
        /// </summary>
        /// <param name="cellName">Ranges den die Zelle hat, in die der Wert geschrieben werden soll</param>
        /// <param name="value">Wert der geschrieben werden soll. Typ muss Excelkompatibel sein (string, int, double...)</param>
        /// <param name="showWarningIfMissing">Wenn True wird eine Warnung angezeigt falls der Name auf dem Blatt nicht gefunden wurde.</param>
        /// <returns>True wenn der Wert geschrieben wurde, False im Fehlerfall - Zelle nicht gefunden</returns>
        public bool SetCellValue(string cellName, object value, bool showWarningIfMissing = false)
        {
            try
            {
                Range r = GetRangeByName(cellName, showWarningIfMissing, false, false);
                r.set_Value(System.Type.Missing, value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Schreibt eine Zelle per Rangename oder adresse.
        /// Wenn der Bereich zu gross ist dann nimmt die Methode SetCellValue die Zelle links oben im Bereich.
        /// Kann der Name nicht gefunden werden kann als Fehlermeldung angezeit werden mit showWarning=true, oder wenn silent=false ist ohne Fehlermeldung. Es wird dann eine Exception geworfen
        /// </summary>
        /// <param name="cellName"></param>
        /// <param name="value"></param>
        /// <param name="showWarningIfMissing"></param>
        /// <returns>True wenn der Wert geschrieben wurde</returns>
        public bool SetCellValueEx(string cellName, object value, bool showWarningIfMissing = false)
        {
            try
            {
                // get_Range("A1") on a range is relative to it, so this writes to the top-left
                // cell of a named block. For example, a name on C5:E9 writes to C5.
                _ws.get_Range(cellName).get_Range("A1").set_Value(System.Type.Missing, value);

                return true;
            }
            catch
            {
                if (showWarningIfMissing)
                    MessageBox.Show(string.Format(Properties.Resources.MsgRangeByNameNotFound.Replace("\\r\\n", "\r\n"), cellName), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        /// <summary>
        /// Gibt ein Range basierend auf dem angegebenen Name oder der Adresse zurück. Liefert viel spezifischere Ergebnisse als GetRangeByName, wenn zusätzliche namen im WS verfügbar sind. GetRange gibt main den Namen der linken Oberen Zelle aus einer Range zurück.
        /// </summary>
        /// <param name="nameOrAddress">RangeName oder Adresse des Ranges</param>
        /// <returns>Range wenn Erfolgreich, null wenn Name nicht gefunden wird</returns>
        public Range GetRange(string nameOrAddress)
        {
            try
            {
                // Any lookup failure is swallowed and gives null.
                return _ws.get_Range(nameOrAddress, mis);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gibt ein Range anhand der Angabe einer Linke Obere und der rechten Unterne Zelle zurück.
        /// </summary>
        /// <param name="row1"></param>
        /// <param name="col1"></param>
        /// <param name="row2"></param>
        /// <param name="col2"></param>
        /// <returns>Range</returns>
        public Range GetRange(int row1, int col1, int row2, int col2)
        {
            // Both corners are absolute sheet coordinates. For example, (2,1,4,3) gives A2:C4.
            return _ws.get_Range(_ws.Cells[row1, col1], _ws.Cells[row2, col2]);
        }

        /// <summary>
        /// Gibt ein Range anhand der Angabe einer Zelle zurück.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns>Range</returns>
        public Range GetRange(int row, int col)
        {
            return _ws.get_Range(_ws.Cells[row, col], _ws.Cells[row, col]);
        }

        /// <summary>
        /// Gibt ein Range anhand der Angabe einer Linke Obere und der rechten Unterne Zelle innerhalt eines vorgegebenen Ranges zurück. Die Werte row und col sind relativ innerhalb des an den Parameter r übergebenen Ranges.
        /// </summary>
        /// <param name="r"></param>
        /// <param name="row1"></param>
        /// <param name="col1"></param>
        /// <param name="row2"></param>
        /// <param name="col2"></param>
        /// <returns>Range</returns>
        public Range GetRange(Range r, int row1, int col1, int row2, int col2)
        {
            // The corners are relative to r, so (1,1,1,1) on C5:E9 gives C5.
            return r.get_Range(r.Cells[row1, col1], r.Cells[row2, col2]);
        }

        /// <summary>
        /// Gibt ein Excelrange zu einem Rangename aus. Verursacht der Rangename auf dem WS keinen Erfolg, wird null zurückgegeben. Mit erweiterten Suchfunktionen aktiviert kann auch nach lokalen Namen geschaut werden.
        /// </summary>
        /// <param name="rangeName">Rangename, nach dem gesucht wird</param>
        /// <param name="showWarningIfMissing">Wenn der Rangename nicht gefunden wurde kann eine Info auf den Bildschirm geschrieben werden. Default=false</param>
        /// <param name="includeGlobalName">Erweiterte Suche aktivieren. Defalt = false. Wenn noch nichts gefunden wurde wird zusätzlich noch nach einem globalen Namen gesucht. Falls einer gefunden wird kann man nicht unterscheiden welcher lokale Namen gemeint war. </param>
        /// <param name="includeListObjects">Erweiterte Suche aktivieren. Defalt = false. Wenn auch kein globaler Name gefunden wurde wird zusätzlich noch nach einem ListObject gesucht mit der Methode ListObjects(rangename).</param>
        /// <returns>Eine Range mit dem gefundenen Namen</returns>
        public Range GetRangeByName(string rangeName, bool showWarningIfMissing = false, bool includeGlobalName = false, bool includeListObjects = false)
        {
            Range r = null;
            Name n = null;
            try
            {
                // The sheet-level lookup is tried first. Global names and table names are only
                // tried when it throws and the flags allow it.
                r = _ws.get_Range(rangeName);
            }
            catch
            {
                if (includeGlobalName)
                {
                    //Noch nach einem globalen Namen gucken.
                    try
                    {
                        // Names whose text contains '!' are sheet-local ("Sheet!Name") and are not
                        // taken as a global hit.
                        n = _wb.Names.Item(rangeName);
                        //Noch ein Filter: Globale Namen kommen immer mit !... also [Dateiname]!varRangeName .   Also alle Namen welche das ! im Namen haben ausfiltern
                        if (!n.Name.Contains('!'))
                            r = n.RefersToRange;
                    }
                    catch
                    {
                        if (includeListObjects)
                        {
                            try
                            {
                                r = _ws.ListObjects[rangeName].Range;
                                // A table hit returns at once and skips the missing-name warning
                                // below.
                                return r;
                            }
                            catch
                            { }
                        }
                    }
                }
            }

            if (showWarningIfMissing && r == null)
                System.Windows.Forms.MessageBox.Show(string.Format(Properties.Resources.MsgRangeByNameNotFound.Replace("\\r\\n", "\r\n"), rangeName), Properties.Resources.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            return r;

        }
        /// <summary>
        /// Gibt ein Excelrange zu einem Rangename aus. Verursacht der Rangename auf dem WS keinen Erfolg, wird null zurückgegeben.
        /// </summary>
        /// <param name="rangeName">Rangename, nach dem gesucht wird</param>
        /// <param name="showWarningIfMissing">Wenn der Rangename nicht gefunden wurde kann eine Info auf den Bildschirm geschrieben werden. Default=false</param>
        ///<returns>Eine Range mit dem gefundenen Namen</returns>
        public Range GetGlobalRangeByName(string rangeName, bool showWarningIfMissing = false)
        {
            Range r = null;
            Name n = null;
            try
            {
                //Globale Namen kommen immer mit !... also [Dateiname]!varRangeName .   Also alle Namen welche  mit ! beginnen ausfiltern
                n = _wb.Names.Item(rangeName);
                // Same filter: only names without '!' count as global.
                if (!n.Name.Contains('!'))
                    r = n.RefersToRange;
            }
            catch { }

            if (showWarningIfMissing && r == null)
                MessageBox.Show($"Der Range mit dem Namen {rangeName} konnte nicht gefunden werden", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return r;
        }

        /// <summary>
        /// Gibt den Range / die Zelle zu einem Namen oder Adresse zurück. Falls ein Zellname angegeben wird, wird der Name von links Oben im Bereich ausgegeben. Einzelzellen von zusammengefügten Zellen können auch als Namen ausgegeben werden. 
        /// </summary>
        /// <param name="nameOrAddress"></param>
        /// <returns></returns>
        public Range GetCell(string nameOrAddress)
        {
            try
            {
                // A1 relative to the found range gives its top-left cell, which is also the cell
                // that holds the value of a merged block.
                return _ws.get_Range(nameOrAddress, mis).get_Range("A1", mis);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gibt eine einzelne Zelle anhand der Zeilen und Spaltennummer zurück. Kann die Zelle nicht gefunden werden wird null geliefert. In dem Fall musste die Zeilen und Spaltennummer geprüft und korrigiert werden.
        /// </summary>
        /// <param name="row">Zeilen</param>
        /// <param name="col">Spalten</param>
        public Range GetCell(int row, int col)
        {
            try
            {
                return _ws.Cells[row, col] as Range;
            }
            catch
            {
                return null;
            }
        }
        #endregion Get/Set Cell/Range


        #region PrintArea und ausgewählter Range

        /// <summary>
        /// Gibt den Print-Bereich zurück (über den Namen Print_range).
        /// </summary>
        /// <param name="showWarning">Wenn der Bereich nicht gefunden wird, kann eine Meldung mit der Information angezeigt werden. Der Default-Wert ist false</param>
        /// <param name="doSelect">Wenn der Wert auf true gesetzt wird, wird der Bereich auch selektiert (markiert)</param>
        public Range GetPrintAreaRange(bool showWarning = false, bool doSelect = false)
        {
            try
            {
                // Print_Area is looked up as a sheet-level name. A sheet without a print area
                // throws and returns null.
                Range r = _ws.Names.Item("Print_Area").RefersToRange;
                if (doSelect)
                    r.Select();

                return r;
            }
            catch
            {
                if (showWarning)
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.ews_MsgNoPrintRangeDefined.Replace("\\r\\n", "\r\n"), Properties.Resources.Info, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                return null;
            }
        }

        /// <summary>
        /// Gibt den ausgewählten Bereich aus (Range). Handelt es sich beim ausgewählten Range um ein Diagramm oder eine andere Grafik, oder ist kein Bereich ausgewählt, ist das Resultat null.
        /// </summary>
        public Range GetSelectedRange()
        {
            // The as-cast gives null when a shape or chart is selected.
            return this._ws.Application.Selection as Range;
        }


        /// <summary>
        /// Liest den Druckbereich aus um zu schauen, ob bereits ein Druckbereich definiert wurde im Blatt. Falls kein Bereich definiert wurde wird der Range selectiert.
        /// </summary>
        public Range SelectPrintArea(bool showWarning = false)
        {
            return GetPrintAreaRange(showWarning, true);
        }

        /// <summary>
        /// Braucht 2 X längert als 1 X !!
        /// </summary>
        public void AddSelectionToPrintArea()
        {
            Range r = GetSelectedRange();
            if (r == null)
                return;

            // An empty PrintArea is replaced; otherwise the selection is added as one more area.
            if (string.IsNullOrEmpty(r.Worksheet.PageSetup.PrintArea))
            {
                r.Worksheet.PageSetup.PrintArea = r.get_Address(mis, mis, XlReferenceStyle.xlA1, mis, mis);
            }
            else
            {
                string sChar = r.Application.get_International(XlApplicationInternational.xlListSeparator).ToString();
                string sAddress = r.Worksheet.PageSetup.PrintArea + sChar + r.get_Address(mis, mis, XlReferenceStyle.xlA1, mis, mis);
                // The new address is appended with the local list separator, then every separator
                // is turned into ",". For example "$A$1:$B$2;$D$4" becomes "$A$1:$B$2,$D$4".
                r.Worksheet.PageSetup.PrintArea = sAddress.Replace(sChar, ",");
            }

        }

        /// <summary>
        /// Gibt die Breite der Markierten Spalten als Summe zurück. Die Werte sind immer Point (normale ausgabe von width)
        /// </summary>
        public double MeasureSelectedColumnWidth(bool inPoints = false)
        {
            // A shape selection makes r null here, and 0 is returned.
            Range r = _ws.Application.Selection as Range;
            if (r == null)
                return 0.0;
            double myWidth = 0.0;
            double sWidth = 0.0;
            for (int i = 1; i <= r.Areas.Count; i++)
            {
                for (int j = 1; j <= r.Areas[i].Columns.Count; j++)
                {
                    // ColumnWidth is in character units, while Width is in points. The inPoints flag
                    // picks Width.
                    if (!inPoints)
                        myWidth = DVConvert.ToDouble((r.Areas[i].Columns[j, mis] as Range).ColumnWidth);
                    else
                        myWidth = DVConvert.ToDouble((r.Areas[i].Columns[j, mis] as Range).Width);

                    sWidth += myWidth;
                }
            }
            return sWidth;
        }
        #endregion  PrintArea und ausgewähltem Range


        #region HTML, Suchen und Rangenamen

        /// <summary>
        /// Gibt den Inhalt eines Ranges als HTML-String zurück. Der Range wird dazu über eine temporäre Datei veröffentlicht.
        /// </summary>
        /// <param name="myRange">Range, der als HTML ausgegeben werden soll</param>
        /// <returns>HTML-String oder ein leerer String im Fehlerfall</returns>
        public string GetRangeAsHTML(Range myRange)
        {
            XlSheetVisibility oldVisibility;
            // The temporary .htm file is deleted after it is read. On an exception it stays on
            // disk.
            string tempFile = DVFile.GetTempFileName(true, string.Empty, ".htm");
            try
            {
                // Every publish object in the workbook is removed first, so publishing with the
                // fixed ID does not clash with an earlier entry.
                _wb.PublishObjects.Delete();
                oldVisibility = _ws.Visible;
                // A hidden sheet is made visible for the publish and set back to its old state
                // afterwards.
                if (oldVisibility != XlSheetVisibility.xlSheetVisible)
                    _ws.Visible = XlSheetVisibility.xlSheetVisible;

                WB.PublishObjects.Add(XlSourceType.xlSourceRange, tempFile, _ws.Name, myRange.get_Address(mis, mis, XlReferenceStyle.xlA1, mis, mis), XlHtmlType.xlHtmlStatic, "MILEZARangeToHtmlID", mis).Publish(true);

                if (_ws.Visible != oldVisibility)
                    _ws.Visible = oldVisibility;

                string html = DVFile.ReadTextFile(tempFile);
                DVFile.DeleteFile(tempFile, false);

                string divCenter = "<div id=MILEZARangeToHtmlID align=center";
                string divLeft = "<div id=MILEZARangeToHtmlID align=left";
                // The published block is centered; the replacement aligns it left in the returned
                // HTML.
                return html.Replace(divCenter, divLeft);
            }
            catch (Exception ex)
            {
                WinTools.DisplayErrorMsg(ex, "Fehler beim Erstellen eines HTML-Strings aus einem Range");
                return string.Empty;
            }
        }

        /// <summary>
        /// Zeigt den Dialog zum Suchen und Ersetzen an.
        /// </summary>
        /// <param name="onlySelection">True wenn nur in der Markierung gesucht werden soll</param>
        public void ShowSearchAndReplaceDialog(bool onlySelection)
        {
            try
            {
                frmSearchAndReplace myFrm = new frmSearchAndReplace(this, onlySelection, "HKCU\\Software\\EvviMex\\ExcelPowerTools");
                myFrm.ShowDialog();
            }
            catch (Exception ex)
            {
                WinTools.DisplayErrorMsg(ex);
            }
        }

        /// <summary>
        /// Sucht im angegebenen Bereich (oder im UsedRange) nach Zellen, deren Wert dem Suchbegriff entspricht, und ersetzt den Inhalt durch replace.
        /// </summary>
        /// <param name="myRange">Bereich, in dem gesucht wird. Bei null wird der UsedRange verwendet.</param>
        /// <param name="search">Suchbegriff</param>
        /// <param name="replace">Neuer Inhalt der gefundenen Zellen</param>
        /// <param name="casesensitive">True wenn Gross-/Kleinschreibung beachtet werden soll</param>
        /// <param name="withWildCards">True wenn der Suchbegriff Platzhalter enthalten darf</param>
        /// <returns>Anzahl ersetzter Zellen</returns>
        public long SearchAndReplace(Range myRange, string search, string replace, bool casesensitive, bool withWildCards)
        {
            long count = 0;
            // A null range means the whole used range. Otherwise only the part inside the used
            // range is searched.
            if (myRange == null)
                myRange = _ws.UsedRange;
            else
                myRange = _ws.Application.Intersect(myRange, _ws.UsedRange);

            if (myRange == null)
                return 0;

            int cols = myRange.Columns.Count;
            int rows = myRange.Rows.Count;
            bool match;
            string cellValue;

            //Einzelne Zelle direkt bearbeiten
            if (rows == 1 && cols == 1)
            {
                cellValue = StringTools.NullStringToString(myRange.get_Value(mis));
                if (withWildCards)
                    match = cellValue.MatchSearchStringEx(search, casesensitive);
                else if (casesensitive)
                    match = cellValue == search;
                else
                    match = cellValue.ToLower() == search.ToLower();

                if (match)
                {
                    myRange.set_Value(mis, replace);
                    count++;
                }
                return count;
            }

            object[,] values = myRange.get_Value(mis) as object[,];
            // Matching uses the displayed values, but the write-back uses the Formula array. Cells
            // that do not match are written back with their own formulas and keep them.
            object[,] formulas = myRange.Formula as object[,];
            // The search text is lowered once here. The single-cell branch above lowers both sides
            // on every comparison instead.
            if (!casesensitive)
                search = search.ToLower();

            for (int col = 1; col <= cols; col++)
            {
                for (int row = 1; row <= rows; row++)
                {
                    cellValue = StringTools.NullStringToString(values[row, col]);
                    if (withWildCards)
                        match = cellValue.MatchSearchStringEx(search, casesensitive);
                    else if (casesensitive)
                        match = cellValue == search;
                    else
                        match = cellValue.ToLower() == search;

                    if (match)
                    {
                        count++;
                        formulas[row, col] = replace;
                    }
                }
            }

            if (count > 0)
            {
                // EnableEvents is switched on again right after the write, also when the write
                // throws.
                myRange.Application.EnableEvents = false;
                // Writing the whole formula array in one assignment costs one interop call instead
                // of one per replaced cell. Events are off meanwhile so sheet change handlers do
                // not fire for this bulk write.
                try
                {
                    myRange.Formula = formulas;
                }
                finally
                {
                    myRange.Application.EnableEvents = true;
                }
            }
            return count;
        }

        /// <summary>
        /// Gibt von einer Adresse nur den Teil nach dem Blattnamen (nach dem !) zurück.
        /// </summary>
        public string GetOnlyAddress(string address)
        {
            int pos = address.IndexOf("!");
            if (pos < 0)
                return address;

            // Keeps what follows the '!'. For example, "Sheet1!$A$1" gives "$A$1".
            return address.CutLR(pos + 1, 0);
        }

        /// <summary>
        /// Sucht einen freien lokalen Rangenamen. Ist der gewünschte Name bereits vergeben, wird ein Zähler mit dem Trennzeichen angehängt.
        /// </summary>
        /// <param name="preferedName">Gewünschter Name</param>
        /// <param name="separator">Trennzeichen zwischen Name und Zähler</param>
        /// <returns>Freier Name oder "error" wenn keiner gefunden wurde</returns>
        public string GetNextFreeRangeName(string preferedName, string separator)
        {
            int count = _ws.Names.Count;
            // With no local names, the preferred name is free.
            if (count == 0)
                return preferedName;

            string sheetPrefix = _ws.Names.Item(1, mis, mis).Name;
            // The prefix is everything up to and including the first '!' of the first local name,
            // e.g. "Sheet1!" from "Sheet1!Total". If that name has no '!', IndexOf gives -1 and
            // the prefix is empty.
            sheetPrefix = sheetPrefix.Substring(0, sheetPrefix.IndexOf('!') + 1);
            try
            {
                // Only the throw matters here. If the lookup fails, the preferred name is free and
                // is returned unchanged.
                string existing = _ws.Names.Item(sheetPrefix + preferedName, mis, mis).Name;
            }
            catch
            {
                return preferedName;
            }

            string lowerName = preferedName.ToLower();
            int i = 0;
            do
            {
                try
                {
                    i++;
                    // Candidates are built from the lowered name, but the returned name keeps the
                    // caller's casing.
                    string candidate = sheetPrefix + lowerName + separator + i.ToString();
                    string existing = _ws.Names.Item(candidate, mis, mis).Name;
                }
                catch
                {
                    return preferedName + separator + i.ToString();
                }
            } while (i <= count);

            // Reached only when every suffix in the loop was taken.
            return "error";
        }

        /// <summary>
        /// Gibt eine Liste aller sichtbaren globalen Rangenamen der Mappe zurück.
        /// </summary>
        /// <param name="filter">Filter für die Namen (Platzhalter erlaubt). Leer oder * für alle.</param>
        /// <param name="onlyFromThisSheet">True wenn nur Namen geliefert werden sollen, die auf dieses Blatt verweisen.</param>
        public List<string> GetAllGlobalRangeNames(string filter, bool onlyFromThisSheet = true)
        {
            int count = _wb.Names.Count;
            List<string> names = new List<string>(count);
            if (count == 0)
                return names;

            int filterLength = 0;
            if (!string.IsNullOrEmpty(filter))
            {
                // "*" and an empty filter both mean "all names".
                filter = filter.ToLower().Trim();
                if (filter == "*")
                    filter = string.Empty;
                filterLength = filter.Length;
            }

            string sheetName = _ws.Name;
            for (int i = 1; i <= count; i++)
            {
                Name n = _wb.Names.Item(i, mis, mis);
                if (!n.Visible)
                    continue;

                string name = n.Name;
                //Lokale Namen enthalten ein ! und werden übersprungen
                if (name.Contains('!'))
                    continue;

                if (onlyFromThisSheet)
                {
                    // n.Value has the form "=Sheet1!$A$1" or "='My Sheet'!$A$1". The part between
                    // "=" and the last '!' is the sheet name.
                    string refersTo = n.Value;
                    int pos = refersTo.LastIndexOf('!');
                    // pos <= 1 means there is no '!' (or it sits right after "=", which leaves no
                    // room for a sheet name). Such names refer to constants or formulas and are
                    // skipped.
                    if (pos <= 1)
                        continue;

                    // Left(pos) keeps "=Sheet1" and Substring(1) drops the "=". For "='My
                    // Sheet'!$A$1" this gives "'My Sheet'", and the next line removes the quotes.
                    refersTo = refersTo.Left(pos).Substring(1);
                    if (refersTo[0] == '\'' && refersTo[refersTo.Length - 1] == '\'')
                        refersTo = refersTo.CutLR(1, 1);

                    if (refersTo != sheetName)
                        continue;
                }

                if (filterLength == 0 || name.MatchSearchString(filter, false))
                    names.Add(name);
            }
            return names;
        }

        /// <summary>
        /// Gibt eine Liste aller lokalen Rangenamen des Blattes zurück.
        /// </summary>
        /// <param name="withoutTableName">True wenn der Blattname (Tabelle!) entfernt werden soll.</param>
        /// <param name="prefix">Nur Namen die mit diesem Prefix beginnen (Gross-/Kleinschreibung wird ignoriert).</param>
        public List<string> GetAllLocalRangeNames(bool withoutTableName = false, string prefix = "")
        {
            int count = _ws.Names.Count;
            List<string> names = new List<string>(count);
            if (count == 0)
                return names;

            int prefixLength = 0;
            if (!string.IsNullOrEmpty(prefix))
            {
                prefix = prefix.ToLower();
                prefixLength = prefix.Length;
            }

            int start = 0;
            if (withoutTableName)
                start = _ws.Names.Item(1, mis, mis).Name.IndexOf('!') + 1;

            for (int i = 1; i <= count; i++)
            {
                // The cut position comes from the first name only, so all local names are assumed
                // to share the same "Sheet!" prefix length.
                string name = _ws.Names.Item(i, mis, mis).Name.Substring(start);
                if (prefixLength == 0 || name.Left(prefixLength).ToLower() == prefix)
                    names.Add(name);
            }
            return names;
        }

        /// <summary>
        /// Gibt eine Liste aller lokalen Rangenamen des Blattes zurück, die dem Filter entsprechen.
        /// </summary>
        /// <param name="withoutTableName">True wenn der Blattname (Tabelle!) entfernt werden soll.</param>
        /// <param name="filter">Filter für die Namen (Platzhalter erlaubt). Leer oder * für alle.</param>
        /// <param name="onlyRealRanges">True wenn nur Namen geliefert werden sollen, die auf einen Zellbereich verweisen.</param>
        public List<string> GetAllLocalRangeNames(bool withoutTableName, string filter, bool onlyRealRanges)
        {
            int count = _ws.Names.Count;
            List<string> names = new List<string>(count);
            if (count == 0)
                return names;

            int filterLength = 0;
            if (!string.IsNullOrEmpty(filter))
            {
                filter = filter.ToLower().Trim();
                if (filter == "*")
                    filter = string.Empty;
                filterLength = filter.Length;
            }

            for (int i = 1; i <= count; i++)
            {
                Name n = _ws.Names.Item(i, mis, mis);
                string name = n.Name;
                if (withoutTableName)
                    name = name.Substring(name.IndexOf('!') + 1);

                bool isMatch = filterLength == 0 || name.MatchSearchString(filter, false);
                if (onlyRealRanges && isMatch)
                    isMatch = ((object)n.RefersTo).ToString().Contains('!');

                if (isMatch)
                    names.Add(name);
            }
            return names;
        }

        /// <summary>
        /// Löscht alle lokalen Namen des Blattes oder nur jene mit ungültiger Referenz (#REF).
        /// </summary>
        /// <param name="showWarning">True wenn vor dem Löschen nachgefragt werden soll.</param>
        /// <param name="onlyWithInvalidReference">True wenn nur Namen mit ungültiger Referenz gelöscht werden sollen.</param>
        /// <returns>Anzahl gelöschter Namen, -1 bei Abbruch durch den Benutzer</returns>
        public int DeleteAllLocalNames(bool showWarning = true, bool onlyWithInvalidReference = false)
        {
            int count = _ws.Names.Count;
            if (showWarning)
            {
                if (onlyWithInvalidReference)
                {
                    if (MessageBox.Show(Properties.Resources.MsgAskDeleteAllInvalidNames, Properties.Resources.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                        return -1;
                }
                else if (MessageBox.Show(string.Format(Properties.Resources.MsgAskDeleteAllLocalNames, count), Properties.Resources.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return -1;
                }
            }

            int deleted = 0;
            // Names are deleted from the highest index down, because deleting item i shifts every
            // later item one index lower and a forward loop would skip names.
            for (int i = count; i >= 1; i--)
            {
                if (onlyWithInvalidReference)
                {
                    // A name counts as invalid when its RefersTo text contains "#REF" in any
                    // casing.
                    if (((object)_ws.Names.Item(i, mis, mis).RefersTo).ToString().IndexOf("#REF", StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        _ws.Names.Item(i, mis, mis).Delete();
                        deleted++;
                    }
                }
                else
                {
                    _ws.Names.Item(i, mis, mis).Delete();
                    deleted++;
                }
            }
            return deleted;
        }

        /// <summary>
        /// Gibt alle lokalen Rangenamen zurück, deren Bereich innerhalb des angegebenen Ranges liegt.
        /// </summary>
        public List<string> GetLocalRangeNamesInRange(Range baseRange)
        {
            List<string> names = new List<string>(20);
            int count = baseRange.Worksheet.Names.Count;
            // Each name is kept when its coordinates lie inside the base range's coordinates.
            RangeCoordinates baseCoordinates = new RangeCoordinates(baseRange);
            for (int i = 1; i <= count; i++)
            {
                Name n = baseRange.Worksheet.Names.Item(i, mis, mis);
                RangeCoordinates nameCoordinates = new RangeCoordinates(((object)n.RefersTo).ToString());
                if (nameCoordinates.IsChildRange(baseCoordinates))
                    names.Add(n.Name);
            }
            return names;
        }

        /// <summary>
        /// Erstellt einen lokalen oder globalen Rangenamen für den angegebenen Range.
        /// </summary>
        /// <returns>1 bei Erfolg, 0 wenn der Name bereits existiert und nicht überschrieben werden darf, -1 bei einem Fehler</returns>
        public int CreateRangeName(Range myRange, string rangeName, bool globalName, bool allowOverwrite = true, bool showError = false)
        {
            string scope = Properties.Resources.msgLocal;
            if (globalName)
                scope = Properties.Resources.msgGlobal;

            // Existence is only checked when overwriting is not allowed. With allowOverwrite,
            // Names.Add replaces an existing name of the same scope.
            if (!allowOverwrite)
            {
                string msg = string.Format(Properties.Resources.msgErrorCreateRangeName, scope, rangeName);
                // A global lookup also finds sheet-local names first through GetRangeByName.
                if (GetRangeByName(rangeName, false, globalName, false) != null)
                {
                    if (showError)
                        MessageBox.Show(msg, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // 0 means "exists and kept"; -1 at the end means Names.Add failed.
                    return 0;
                }
            }

            try
            {
                if (!globalName)
                    myRange.Worksheet.Names.Add(rangeName, myRange);
                else
                    (myRange.Worksheet.Parent as Workbook).Names.Add(rangeName, myRange);

                return 1;
            }
            catch (Exception ex)
            {
                if (showError)
                    WinTools.DisplayErrorMsg(ex, string.Format(Properties.Resources.msgErrorCreateRangeInvalidName, scope, rangeName));
                return -1;
            }
        }

        /// <summary>
        /// Erstellt für alle Zellen der Markierung Rangenamen aus dem jeweiligen Zellinhalt. Der Name wird der um rowOffset/colOffset verschobenen Zelle zugewiesen.
        /// </summary>
        /// <returns>Anzahl erstellter Namen. Bei einem Abbruch wird die bisherige Anzahl negativ zurückgegeben, -1 wenn keine Markierung vorhanden ist.</returns>
        public int CreateRangeNamesFromSelection(Range mySelection = null, bool globalName = false, int rowOffset = 0, int colOffset = 0, bool allowOwerwrite = false, int cutLeft = 0, int cutRight = 0, string prefix = "", string postfix = "")
        {
            if (mySelection == null)
                mySelection = _ws.Application.Selection as Range;
            if (mySelection == null)
                return -1;
            // The names are created on the adapter's sheet, so a selection on another sheet is
            // rejected.
            if (mySelection.Worksheet != _ws)
                throw new ArgumentException("The selection is on a different sheet as the sheet from the WorksheetAdapter!");

            List<string> existingNames = null;
            // existingNames is only filled when overwriting is forbidden, and only read under the
            // same condition below.
            if (!allowOwerwrite)
            {
                if (!globalName)
                    existingNames = GetAllLocalRangeNames(true, "");
                else
                    existingNames = GetAllGlobalRangeNames("*", false);
            }

            int created = 0;
            for (int a = 1; a <= mySelection.Areas.Count; a++)
            {
                Range area = mySelection.Areas[a];
                int cols = area.Columns.Count;
                int rows = area.Rows.Count;
                for (int row = 1; row <= rows; row++)
                {
                    for (int col = 1; col <= cols; col++)
                    {
                        Range cell = area.Cells[row, col] as Range;
                        // Inner cells of merged blocks are skipped, so each block is named once.
                        if (!IsNormalCellOrFirstMergedCell(cell))
                            continue;

                        string name = StringTools.NullStringToString(cell.get_Value(mis));
                        if (string.IsNullOrEmpty(name))
                            continue;

                        // CutLR removes cutLeft characters from the start and cutRight from the
                        // end before the prefix and postfix are added.
                        if (cutLeft > 0 || cutRight > 0)
                            name = name.CutLR(cutLeft, cutRight);
                        if (!string.IsNullOrEmpty(prefix))
                            name = prefix + name;
                        if (!string.IsNullOrEmpty(postfix))
                            name += postfix;

                        if (!allowOwerwrite && existingNames.Contains(name, StringComparer.CurrentCultureIgnoreCase))
                        {
                            MessageBox.Show(string.Format(Properties.Resources.msgErrorCreateRangeNameExists, name), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // Partial progress is reported as a negative count. Names created so
                            // far stay in place.
                            return created * -1;
                        }

                        // The name goes to the cell shifted by the offsets, while the text comes
                        // from the scanned cell. For example, colOffset 1 names the cell to the
                        // right of the label.
                        if (CreateRangeName(area.Cells[row + rowOffset, col + colOffset] as Range, name, globalName, true, true) <= 0)
                            return created * -1;

                        created++;
                    }
                }
            }
            return created;
        }

        /// <summary>
        /// Erstellt für alle Zellen der Markierung Rangenamen nach einer Vorlage mit genau einem Platzhalter in {}. Ist der Platzhalter eine Zahl wird hochgezählt, sonst wird der Buchstabe erhöht.
        /// </summary>
        /// <returns>Anzahl erstellter Namen. Bei einem Abbruch wird die bisherige Anzahl negativ zurückgegeben.</returns>
        public int CreateRangeNamesFromSelectionEx(string templateText, Range mySelection = null, bool globalName = false, bool allowOwerwrite = false)
        {
            List<string> placeholders = StringTools.GetAllPlaceholderNames(templateText, "{", "}");
            // The template must contain exactly one placeholder in braces.
            if (placeholders.Count != 1)
            {
                MessageBox.Show("Wir unterstützen im Moment nur 1 Platzhalter!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            int number = 1;
            string letter = "A";
            bool isNumeric = true;
            // A numeric placeholder is the start number, e.g. "Pos{5}" gives Pos5, Pos6, and so
            // on. Otherwise the placeholder text is stepped with IncrementChar.
            if (StringTools.IsNumeric(placeholders[0]))
            {
                number = DVConvert.ToInt(placeholders[0]);
            }
            else
            {
                letter = placeholders[0];
                isNumeric = false;
            }
            // The placeholder is turned into "{0}" for string.Format. For example, "Pos{5}"
            // becomes "Pos{0}".
            string format = templateText.Replace("{" + placeholders[0] + "}", "{0}");

            if (mySelection == null)
                mySelection = _ws.Application.Selection as Range;
            if (mySelection == null)
                return 0;
            if (mySelection.Worksheet != _ws)
                throw new ArgumentException("The selection is on a different sheet as the sheet from the WorksheetAdapter!");

            List<string> existingNames = null;
            if (!allowOwerwrite)
            {
                if (!globalName)
                    existingNames = GetAllLocalRangeNames(true, "");
                else
                    existingNames = GetAllGlobalRangeNames("*", false);
            }

            int created = 0;
            for (int a = 1; a <= mySelection.Areas.Count; a++)
            {
                Range area = mySelection.Areas[a];
                int cols = area.Columns.Count;
                int rows = area.Rows.Count;
                for (int row = 1; row <= rows; row++)
                {
                    for (int col = 1; col <= cols; col++)
                    {
                        Range cell = area.Cells[row, col] as Range;
                        if (!IsNormalCellOrFirstMergedCell(cell))
                            continue;

                        string name;
                        if (isNumeric)
                            name = string.Format(format, number);
                        else
                            name = string.Format(format, letter);

                        if (string.IsNullOrEmpty(name))
                            continue;

                        if (!allowOwerwrite && existingNames.Contains(name, StringComparer.CurrentCultureIgnoreCase))
                        {
                            MessageBox.Show(string.Format("Der Rangename [{0}] kann nicht erstellt werden, da er bereits vorhanden ist. Operation abgebrochen.<", name), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return created * -1;
                        }

                        if (CreateRangeName(cell, name, globalName, true, true) <= 0)
                            return created * -1;

                        created++;
                        if (isNumeric)
                            number++;
                        else
                            letter = StringTools.IncrementChar(letter);
                    }
                }
            }
            return created;
        }

        /// <summary>
        /// Zeigt den Dialog zum Erstellen von Rangenamen aus der Markierung an.
        /// </summary>
        public void ShowCreateRangeNamesFromSelectionDialog()
        {
            frmCreateRangeNames myFrm = new frmCreateRangeNames(this);
            myFrm.ShowDialog();
        }

        #endregion HTML, Suchen und Rangenamen


        #region Array/Range <--> List/VC


        /// <summary>
        /// Schreibt ein Array-Coordinate vollständig in das Worsheet. Dieser Code funktioniert nur für ein 2-dimensionales Array mit n Zeilen und m Spalten.
        /// </summary>
        /// <param name="row">Linke Obere Zeile des Ziels</param>
        /// <param name="col">Linke Obere Spalten des Ziels</param>
        /// <param name="values">Array mit zu schreibenden Werten</param>
        public void FillRangeWithArray(int row, int col, object[,] values)
        {
            // The target size follows the array. For example, a 3x2 array at (5,2) fills rows 5 to
            // 7 and columns 2 to 3.
            int row2 = row + values.GetLength(0) - 1;
            int col2 = col + values.GetLength(1) - 1;
            _ws.get_Range(_ws.Cells[row, col], _ws.Cells[row2, col2]).set_Value(mis, values);
        }


        /// <summary>
        /// Schreibt ein Array-Coordinate vollständig in das Worsheet. Dieser Code funktioniert nur für ein 2-dimensionales Array mit n Zeilen und m Spalten.
        /// </summary>
        /// <param name="nameOrAddress">Name oder Adresse der linken oberen Zelle des Ziels</param>
        /// <param name="values">Array mit zu schreibenden Werten</param>
        public void FillRangeWithArray(string nameOrAddress, object[,] values)
        {
            int row = _ws.get_Range(nameOrAddress, mis).Row;
            int col = _ws.get_Range(nameOrAddress, mis).Column ;
            FillRangeWithArray(row,col,values);
        }

        /// <summary>
        /// Liest die Werte aller vordefinierten Rangenamen aus und schreibt sie ins entsprechende Feld im übergebenen Variablen-Container.
        /// </summary>
        /// <param name="vc">Übergebener Variablen-Container</param>
        public void ReadFieldsByName(IVariableCollection vc)
        {
            if (vc.Count == 0)
                return;

            //Holen wir uns eine Liste der Rangenamen von der aktiven Tabelle
            List<string> rlist = GetAllLocalRangeNames(true, "");
            if (rlist.Count == 0)
                return;

            foreach (string k in vc.Keys)
            {
                //Haben wir einen gleichen Namen? (Case-Sensitiv ignorieren)
                if (rlist.Contains(k, StringComparer.CurrentCultureIgnoreCase))
                    vc[k] = GetRangeByName(k).get_Value(mis);//Ja, dann Wert auslesen
            }
        }

        /// <summary>
        /// Erstellt ein VC, mit den angegeben Keynames und gibt den von der Range stammenden Wert zurück. Fals der angegebene KeyName nicht als lokales oder globales RangeName auf dem Worksheet definiert ist, bleibt der Wert leer. Kommt in der Liste ein Name zwei mal vor, so wird nur der erste verwendet, der Doppelte einfach übersprungen.
        /// </summary>
        /// <param name="keyNames">Liste von Strings mit den zu suchenden Werten</param>
        public VariableCollection GetFieldsByNameEx(List<string> keyNames)
        {
            if (keyNames.Count == 0)
                return new VariableCollection(false);
            VariableCollection vc = new VariableCollection(false, keyNames.Count);

            List<string> rlist = GetAllLocalRangeNames(true, "");
            foreach (string k in keyNames)
            {
                //Haben wir einen gleichen Namen? (Case-Sensitiv ignorieren)
                if (rlist.Contains(k, StringComparer.CurrentCultureIgnoreCase))
                    //Ja, dann Wert auslesen
                    vc[k] = GetRangeByName(k).get_Range("A1", mis).get_Value(mis);
            }

            // Global names are read after local ones, so a global value overwrites a local value
            // with the same key.
            rlist = GetAllGlobalRangeNames(string.Empty, true);
            foreach (string k in keyNames)
            {
                //Haben wir einen gleichen Namen? (Case-Sensitiv ignorieren)
                if (rlist.Contains(k, StringComparer.CurrentCultureIgnoreCase))
                    //Ja, dann Wert auslesen
                    vc[k] = GetGlobalRangeByName(k).get_Range("A1", mis).get_Value(mis);
            }

            return vc;
        }

        /// <summary>
        /// Liest die Werte aller vordefinierten lokalen und globalen Rangenamen aus und schreibt sie ins entsprechende Feld im übergebenen Variablen-Container. Im Gegensatz zu ReadFieldsByName werden auch globale Namen berücksichtigt und jeweils die linke obere Zelle gelesen. Kommt im VC ein Name zwei mal vor, so kann im ungünstigsten Fall ein falscher Wert zugewiesen werden.
        /// </summary>
        /// <param name="vc">Übergebener Variablen-Container</param>
        public void ReadFieldsByNameEx(IVariableCollection vc)
        {
            if (vc.Count == 0)
                return;

            //Holen wir uns eine Liste der Rangenamen von der aktiven Tabelle
            List<string> rlist = GetAllLocalRangeNames(true, "");

            foreach (string k in vc.Keys)
            {
                //Haben wir einen gleichen Namen? (Case-Sensitiv ignorieren)
                if (rlist.Contains(k, StringComparer.CurrentCultureIgnoreCase))
                    //Ja, dann Wert auslesen
                    vc[k] = GetRangeByName(k).get_Range("A1", mis).get_Value(mis);
            }

            //Gleiches auch mit globalen Namen
            rlist = GetAllGlobalRangeNames(string.Empty, true);
            foreach (string k in vc.Keys)
            {
                //Haben wir einen gleichen Namen? (Case-Sensitiv ignorieren)
                if (rlist.Contains(k, StringComparer.CurrentCultureIgnoreCase))
                    //Ja, dann Wert auslesen
                    vc[k] = GetGlobalRangeByName(k).get_Range("A1", mis).get_Value(mis);
            }
        }

        /// <summary>
        /// Erstellt ein VC, mit den angegeben Keynames die mit dem filter anfangen und gibt den von der Range stammenden Wert zurück. Fals der angegebene KeyName nicht als lokales oder globales RangeName auf dem Worksheet definiert ist, bleibt der Wert leer.
        /// </summary>
        /// <param name="vc">Varaible Collection, die aufgefüllt wird</param>
        /// <param name="filter">Filter nach dem Start des Rangenames, der eingelesen werden soll</param>
        public int ReadFielsByNameAndFilterEx(IVariableCollection vc, string filter)
        {
            //Ich wiederhole jetzt per Copy'n'paste einfach zwei Mal den gleichen Code um nicht den filter mehrmals zu vergleichen
            Range r;
            int iCount = 0;
            // Local names here are filtered with a pattern, while the other overload takes a
            // prefix.
            var rlist = GetAllLocalRangeNames(true, filter);
            for (int i = 0; i < rlist.Count; i++)
            {
                r = GetRangeByName(rlist[i]);
                if (r != null)
                    vc[rlist[i]] = r.get_Range("A1", mis).get_Value(mis);
            }
            iCount = rlist.Count;

            rlist = GetAllGlobalRangeNames(filter, true);
            for (int i = 0; i < rlist.Count; i++)
            {
                r = GetGlobalRangeByName(rlist[i]);
                if (r != null)
                    vc[rlist[i]] = r.get_Range("A1", mis).get_Value(mis);
            }
            iCount += rlist.Count;

            return iCount;
        }

        /// <summary>
        /// Liesst die Werte der lokalen Ranges, welche mit dem übergebene Filter anfangen in die VC.
        /// </summary>
        /// <param name="vc">Variablen-Container welcher von der Methode verändert wird.</param>
        /// <param name="prefix">Filter nach dem der lokale Name in der VC beginnen muss.</param>
        public void ReadFielsByNameAndFilter(IVariableCollection vc, string prefix)
        {
            //Holen wir uns eine Liste der Rangenamen von der aktiven Tabelle
            List<string> rlist = GetAllLocalRangeNames(true, "");
            if (rlist.Count == 0)
                return;

            Range r;
            int i = 0;
            // A null prefix reads all local single-cell names.
            if (prefix != null)
            {
                prefix = prefix.ToLower();
                i = prefix.Length;
            }

            for (int pos = 0; pos < rlist.Count; pos++)
            {
                if (i == 0)
                {
                    r = GetRangeByName(rlist[pos]);
                    // Multi-cell ranges are skipped, so only single cells go into the collection.
                    if (r != null && ExcelBase.IsOnlyOneCell(r))
                    {
                        vc[rlist[pos]] = r.get_Range("A1", mis).get_Value(mis);
                    }
                }
                else
                {
                    if (StringTools.Left(rlist[pos], i).ToLower() == prefix)
                    {
                        r = GetRangeByName(rlist[pos]);
                        if (r != null && ExcelBase.IsOnlyOneCell(r))
                            vc[rlist[pos]] = r.get_Range("A1", mis).get_Value(mis);
                    }
                }
            }
        }

        /// <summary>
        /// Nimmt die gefüllte VariableCollection und trägt ihren Inhalt in die Tabelle ein
        /// </summary>
        /// <param name="vc">Variablen-Container der die Daten enthält</param>
        /// <param name="ConvertBoolToYesNo">True wenn True in VC als Ja und False als Nein auf der Tabelle gespeichert werden sollen</param>
        public void UpdateLocalFieldsByName(IVariableCollection vc, bool ConvertBoolToYesNo = false)
        {
            if (vc.Count == 0)
                return;

            //Holen wir uns eine Liste der Rangenamen von der aktiven Tabelle
            List<string> rlist = GetAllLocalRangeNames(true, "");
            if (rlist.Count == 0)
                return;

            string sFoundRange = string.Empty;
            try
            {
                for (int i = 0; i < rlist.Count; i++)
                {
                    sFoundRange = rlist[i];
                    if (vc.Contains(sFoundRange))
                    {
                        if (vc[sFoundRange] != null)
                        {
                            if (ConvertBoolToYesNo)
                            {
                                // Booleans are written through ToYesNo when ConvertBoolToYesNo is
                                // set; any other type is written unchanged.
                                if (vc[sFoundRange].GetType() == typeof(bool))
                                    _ws.get_Range(sFoundRange).set_Value(mis, vc.GetVariable<bool>(sFoundRange).ToYesNo());
                                else
                                    _ws.get_Range(sFoundRange).set_Value(mis, vc[sFoundRange]);
                            }
                            else
                            {
                                _ws.get_Range(sFoundRange).set_Value(mis, vc[sFoundRange]);
                            }
                        }
                        else
                        {
                            // A null value in the collection clears the cell.
                            _ws.get_Range(sFoundRange).set_Value(mis, string.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WinTools.DisplayErrorMsg(ex, string.Concat("Rangename=", sFoundRange));
            }
        }

        public int UpdateFieldsByName(IVariableCollection vc, bool ConvertBoolToYesNo = false)
        {
            if (vc.Count == 0)
                return 0;

            List<string> lnames = GetAllLocalRangeNames(true, "");
            List<string> gnames = GetAllGlobalRangeNames(string.Empty, true);
            if (lnames.Count + gnames.Count == 0)
                return 0;

            string sFoundRange = string.Empty;
            int c = 0;
            object tmpValue = string.Empty;

            try
            {
                for (int i = 0; i < lnames.Count; i++)
                {
                    // tmpValue is reset for every name, so a null value in the collection writes
                    // an empty string.
                    tmpValue = string.Empty;
                    sFoundRange = lnames[i];
                    if (vc.Contains(sFoundRange))
                    {
                        if (vc[sFoundRange] != null)
                        {
                            if (ConvertBoolToYesNo)
                            {
                                if (vc[sFoundRange].GetType() == typeof(bool))
                                    tmpValue = vc.GetVariable<bool>(sFoundRange).ToYesNo();
                                else
                                    tmpValue = vc[sFoundRange];
                            }
                            else
                            {
                                tmpValue = vc[sFoundRange];
                            }
                        }
                        _ws.get_Range(sFoundRange).set_Value(mis, tmpValue);
                        c++;
                    }
                }

                for (int i = 0; i < gnames.Count; i++)
                {
                    tmpValue = string.Empty;
                    sFoundRange = gnames[i];
                    if (vc.Contains(sFoundRange))
                    {
                        if (vc[sFoundRange] != null)
                        {
                            if (ConvertBoolToYesNo)
                            {
                                if (vc[sFoundRange].GetType() == typeof(bool))
                                    tmpValue = vc.GetVariable<bool>(sFoundRange).ToYesNo();
                                else
                                    tmpValue = vc[sFoundRange];
                            }
                            else
                            {
                                tmpValue = vc[sFoundRange];
                            }
                        }

                        // Names.Item throws for an unknown name. The catch below ends the whole
                        // update and returns the count reached so far.
                        Name n = _wb.Names.Item(sFoundRange);
                        if (n != null)
                        {
                            if (!n.Name.Contains('!'))
                            {
                                n.RefersToRange.set_Value(mis, tmpValue);
                                c++;
                            }
                        }
                    }
                }
                return c;
            }
            catch (Exception ex)
            {
                WinTools.DisplayErrorMsg(ex, string.Concat("Rangename=", sFoundRange));
                return c;
            }
        }

        public IVariableCollection ReadVCFromSheet(Range startCell, bool directionLeftToRight = false, bool firstCellIsHeader = true, bool ignoreInvalidKeys = true)
        {
            VariableCollection vc = new VariableCollection(false);

            // CurrentRegion grows from the start cell over all adjacent filled cells.
            Range r = startCell.CurrentRegion;
            int count = r.Rows.Count;
            int count2 = r.Columns.Count;

            if (firstCellIsHeader)
            {
                if (!directionLeftToRight)
                {
                    if (count == 1)
                        return vc;
                    // The header row is cut off: shift down one row and shrink by one. For
                    // example, a 5-row region leaves 4 data rows.
                    r = r.get_Offset(1, 0).get_Resize(count - 1, count2);
                    count -= 1;
                }
                else
                {
                    if (count2 == 1)
                        return vc;
                    r = r.get_Offset(0, 1).get_Resize(count, count2 - 1);
                    count2 -= 1;
                }
            }

            // An empty region returns the empty collection.
            if (r.get_Value(mis) == null)
                return vc;

            if (count == 1 && count2 == 1)
            {
                // One remaining cell is taken as a key with an empty value.
                if (!string.IsNullOrEmpty(r.get_Value(mis).ToString()))
                    vc.Add(r.get_Value(mis).ToString(), string.Empty);

                return vc;
            }

            string key; object[,] value = r.get_Value(mis) as object[,];
            if (!directionLeftToRight)
            {
                vc = new VariableCollection(false, count);
                // The loop variable walks rows, not columns. Keys come from column 1 and values
                // from column 2 of the region, and any further columns are ignored.
                for (int coloumn = 1; coloumn <= count; coloumn++)
                {
                    if (value[coloumn, 1] != null)
                    {
                        key = value[coloumn, 1].ToString();
                        // An indexer write replaces a duplicate key; Add would throw on it.
                        if (ignoreInvalidKeys)
                            vc[key] = count2 > 1 ? value[coloumn, 2] : string.Empty;
                        else
                            vc.Add(key, count2 > 1 ? value[coloumn, 2] : string.Empty);
                    }
                }
            }
            else
            {
                vc = new VariableCollection(false, count2);
                // Mirror of the top-down case: keys come from row 1, values from row 2, and the
                // loop variable walks columns.
                for (int row = 1; row <= count2; row++)
                {
                    if (value[1, row] != null)
                    {
                        key = value[1, row].ToString();
                        if (ignoreInvalidKeys)
                            vc[key] = value[2, row];
                        else
                            vc.Add(key, value[2, row]);
                    }
                }
            }

            return vc;
        }

        public void WriteVCToSheet(IVariableCollection vc, Range startCell, bool directionLeftToRight, string keyNameFilter)
        {
            // The start cell must be on this adapter's sheet.
            if (startCell == null)
                throw new ArgumentException("startCell is null!");
            if (startCell.Worksheet != this._ws)
                throw new ArgumentException("startcell is on a other worksheet as the WorksheetAdapter!");

            List<string> klist = new List<string>(vc.Count);

            if (string.IsNullOrEmpty(keyNameFilter) || keyNameFilter == "*")
            {
                klist.AddRange(vc.Keys);
            }
            else
            {
                foreach (string s in vc.Keys)
                {
                    if (s.MatchSearchString(keyNameFilter))
                        klist.Add(s);
                }
            }

            object[,] v;
            if (directionLeftToRight)
            {
                // Left to right means keys in row 1 and values in row 2; otherwise keys in column
                // 1 and values in column 2.
                v = new object[2, klist.Count];
                for (int i = 0; i < klist.Count; i++)
                {
                    v[0, i] = klist[i];
                    v[1, i] = vc[klist[i]];
                }
            }
            else
            {
                v = new object[klist.Count, 2];
                for (int i = 0; i < klist.Count; i++)
                {
                    v[i, 0] = klist[i];
                    v[i, 1] = vc[klist[i]];
                }
            }
            ExcelBase.CopyValues(v, startCell);
        }

        /// <summary>
        /// Ließt von einem Blatt eine Liste von VCs aus. Der Suchbereich von Werten pro VC ist immer links-oben vom startCell aus bis zu einer leeren Zelle.
        /// </summary>
        /// <param name="headerLeftTop">Linke obere Zelle der Kopfzeile.</param>
        /// <param name="useHeaderRangeNameAsKey"></param>
        /// <returns></returns>
        public List<VariableCollection> ReadVCListFromSheet(Range headerLeftTop, bool useHeaderRangeNameAsKey = false)
        {
            Range r = ExcelBase.CurrentRegionFromTopLeft(headerLeftTop);
            string tmpRangeName;

            // The header row is not counted as data.
            int iRowCount = r.Rows.Count - 1;
            int iColCount = r.Columns.Count;

            List<VariableCollection> vcList = new List<VariableCollection>(iRowCount);

            //Die Kopfzeile wird in eine sepparte Range kopiert
            Range rh = r.Rows[1, mis] as Range;
            //Kopf entfernen auf neuer Range
            Range rb = ExcelBase.RangeWithoutHeader(r);
            // A region with only a header gives an empty list.
            if (rb == null)
                return vcList;

            List<string> keyChars = new List<string>(iColCount);
            if (useHeaderRangeNameAsKey)
            {
                for (int i = 1; i <= iColCount; i++)
                {
                    tmpRangeName = ExcelBase.GetRangeName(rh.Cells[1, i] as Range);
                    int x = tmpRangeName.IndexOf("!");
                    // Names like "Sheet!Field" are shortened to "Field" for use as keys.
                    if (x > 0)
                        tmpRangeName = tmpRangeName.Substring(x + 1);

                    keyChars.Add(tmpRangeName);
                }
            }
            else
                keyChars = ExcelBase.ExcelRangeToList<string>(rh);

            object[,] vals = rb.get_Value(mis) as object[,];
            for (int wslRow = 1; wslRow <= iRowCount; wslRow++)
            {
                VariableCollection vc = new VariableCollection(false, iColCount);
                for (int wslCol = 1; wslCol <= iColCount; wslCol++)
                {
                    tmpRangeName = keyChars[wslCol - 1];
                    // Columns without a key are skipped.
                    if (!string.IsNullOrEmpty(tmpRangeName))
                        vc[tmpRangeName] = vals[wslRow, wslCol];
                }
                vcList.Add(vc);
            }
            return vcList;
        }

        /// <summary>
        /// Schreibt eine liste von VariablenCollections untereinander aufs Blatt. Die Keinamen werden dabei als Header interpretiert und beim ersten schreiben geschrieben. Sollten diese Namen bereits den Zellen/Ranges definiert sein, wird die Schrift nicht ersetzt. Falls der Kopf aber als Rangename definiert wird, so wird per Option als Key der Vc einfach der Name des Rangenamen verwendet.
        /// </summary>
        public void WriteVCListToSheet(List<VariableCollection> vcList, Range headerLeftTop, bool useHeaderRangeNameAsKey = false, bool fixRowHeight = false)
        {
            //Errorhandling
            if (vcList == null)
                return;
            if (vcList.Count == 0)
                return;

            string tmpRangeName;

            //Zeilenumbruch Methoden und Tabelle ermitteln
            Range r = ExcelBase.CurrentRegionFromTopLeft(headerLeftTop);
            Range rh = r.Rows[1, mis] as Range;

            //Rowcounter für WSL
            int iRowCount = vcList.Count;
            //Spalten-columncounter in der WSL
            int iColCount = r.Columns.Count;
            //Zeilenhöhe der zweiten Zeile falls gerade unterhalb von der Kopfzeile geschrieben werden muss
            double rh2 = 0.0;
            // The height of the first row under the header is stored, so it can be applied to all
            // written rows afterwards.
            if (fixRowHeight)
                rh2 = DVConvert.ToDouble(headerLeftTop.get_Offset(1, 0).RowHeight);

            //Rangenamen für die jewilligen Werte aus VC auslesen
            List<string> keyChars = new List<string>(iColCount);
            if (useHeaderRangeNameAsKey)
            {
                for (int i = 1; i <= iColCount; i++)
                {
                    tmpRangeName = ExcelBase.GetRangeName(rh.Cells[1, i] as Range);
                    int x = tmpRangeName.IndexOf("!");
                    if (x > 0)
                        tmpRangeName = tmpRangeName.Substring(x + 1);

                    keyChars.Add(tmpRangeName);
                }
            }
            else
            {
                keyChars = ExcelBase.ExcelRangeToList<string>(rh);
            }

            //ListObject Einstellungen aus ermitteln und zwischen speichern
            string sListObjectName = string.Empty;
            Helper.ListObjectTableSettings lbTableSettings = null;
            ListObject loTable = null;
            try
            {
                // A cell outside any table makes the ListObject access throw. The name then stays
                // empty and the table handling is skipped.
                sListObjectName = headerLeftTop.ListObject.Name;
            }
            catch { }
            if (!string.IsNullOrEmpty(sListObjectName))
            {
                loTable = headerLeftTop.ListObject;
                lbTableSettings = new Helper.ListObjectTableSettings(loTable);
                //TotalZeile ausschalten wenn sie Eingeschaltet ist
                if (lbTableSettings.ShowTotals)
                    loTable.ShowTotals = false;
            }

            //Array das später aufs Blatt geschrieben wird.
            object[,] v = new object[iRowCount, iColCount];

            for (int myRow = 0; myRow < iRowCount; myRow++)
            {
                for (int myCol = 0; myCol < iColCount; myCol++)
                {
                    tmpRangeName = keyChars[myCol];
                    if (!string.IsNullOrEmpty(tmpRangeName))
                    {
                        if (vcList[myRow].Contains(tmpRangeName))
                        {
                            v[myRow, myCol] = vcList[myRow][tmpRangeName];
                        }
                        else
                        {
                            // Missing keys and columns without a key both write an empty string,
                            // which clears old content.
                            v[myRow, myCol] = string.Empty;
                        }
                    }
                    else
                    {
                        v[myRow, myCol] = string.Empty;
                    }
                }
            }

            // The data starts in the row directly under the header.
            r = ExcelBase.CopyValues(v, (rh.Cells[1, 1] as Range).get_Offset(1, 0));

            if (fixRowHeight)
                r.RowHeight = rh2;

            //TOTALZEILE ausschalten wenn sie es mal war.
            if (lbTableSettings != null && lbTableSettings.ShowTotals)
                loTable.ShowTotals = true;
        }
        #endregion Array/Range <--> List/VC


        #region Datenblock <--> Liste


        /// <summary>
        /// Liest den Range aus und fint Informationen in Header-Zeile um die Spalten zu identifizieren.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="myRange">Range der alles enthält, Kopfzeile und </param>
        /// <param name="propertyColumnMapping">Wenn countHeaderLines= 0 dann muss dieses Propertymapping verwendet werden. Sonst wird nur das angegebene Mapping aus dem Header benutzt. Richtig leer wird es somit aber nie. Deine eigene Mapping hat immer recht.</param>
        /// <param name="countHeaderLines"></param>
        /// <param name="concatSign"></param>
        /// <returns></returns>
        public List<T> DataBlockToList<T>(Range myRange, Dictionary<string, object> propertyColumnMapping, int countHeaderLines = 1, string concatSign = "|")
            where T : new()
        {
            //Zunächst mal den Range aufteilen in Datenarray und Kopfzeile - Kopfzeile versuchen zu verarbeiten.
            int rowCount = myRange.Rows.Count;
            int colCount = myRange.Columns.Count;
            object[,] valueArray;
            Dictionary<string, object> PropertyNameToColumnNrMapping = null;


            switch (countHeaderLines)
            {
                case 0:
                    valueArray = myRange.get_Value(mis) as object[,];
                    if (propertyColumnMapping == null)
                        throw new ArgumentNullException("propertyColumnMapping darf nicht null sein!");
                    PropertyNameToColumnNrMapping = propertyColumnMapping;
                    break;
                case 1:
                    // Only header captions in the mapping make the conversion skip the header
                    // row; with column numbers alone it is left out of the read here.
                    if (propertyColumnMapping != null && !propertyColumnMapping.Values.Any(v => v is string))
                        valueArray = myRange.get_Offset(1, 0).get_Resize(rowCount - 1, colCount).get_Value(mis) as object[,];
                    else
                        valueArray = myRange.get_Value(mis) as object[,];
                    PropertyNameToColumnNrMapping = propertyColumnMapping;
                    break;
                default:
                    Helper.ColumnHelper chHeader = new Helper.ColumnHelper();
                    Range headerRange = myRange.get_Resize(countHeaderLines, colCount);
                    // When all mapping values are strings, they are header captions and are turned
                    // into column numbers. Otherwise the mapping is taken as it stands.
                    if (propertyColumnMapping.Values.All(v => v is string)) //UND .All ist das Gegenstück zu Any()! 
                    {
                        //für Alle Header vorhanden
                        if (chHeader.Init(headerRange, concatSign, true) < 1)
                            throw new Exception("Die Spalten im Header sind nicht eindeutig!");
                        PropertyNameToColumnNrMapping = new Dictionary<string, object>();
                        foreach (var kv in propertyColumnMapping)
                        {
                            //ist anhand des Headers gemappt worden.
                            int pos = chHeader.GetColNrByKeyName(kv.Value.ToString());
                            // Captions not found in the header are dropped from the mapping.
                            if (pos >= 0)
                                PropertyNameToColumnNrMapping.Add(kv.Key, pos);
                        }
                    }
                    else
                    {
                        PropertyNameToColumnNrMapping = propertyColumnMapping;
                    }

                    // The header lines are removed. For example, 10 rows with 2 header lines give
                    // 8 data rows starting at row 3.
                    valueArray = myRange.get_Resize(rowCount - countHeaderLines, colCount).get_Offset(countHeaderLines, 0).get_Value(mis) as object[,];
                    break;
            }

            //auf leere Zellen prüfen und gegeng "" tauschen
            int arrayCol1 = valueArray.GetLowerBound(0); //pseudo unten links
            int arrayRow1 = valueArray.GetUpperBound(0); //pseudo oben rechts
            int arrayCol2 = valueArray.GetLowerBound(1); //pseudo unten links
            int arrayRow2 = valueArray.GetUpperBound(1); //pseudo oben rechts
            for (int row = arrayCol1; row <= arrayRow1; row++)
            {
                for (int column = arrayCol2; column <= arrayRow2; column++)
                {
                    // Empty cells become "" before the conversion.
                    if (valueArray[row, column] == null)
                        valueArray[row, column] = string.Empty;

                }
            }

            //Daten werden nun konvertiert
            // The conversion is done in parallel, with 8 passed as the thread count.
            return DVConvert.ConvertDataArrayToListParallel<T>(valueArray, PropertyNameToColumnNrMapping, 8);
        }

        #endregion Datenblock <--> Liste



        #region Tables

        /// <summary>
        /// Ruft den Spaltenauswahldialog der Tabelle auf, wenn eine einzige Tabelle im Blatt hinterlegt ist. Im Falle mehrerer Tabellen muss der Mauszeiger irgendwo war in einer Tabelle.
        /// </summary>
        public void ShowTableColumnDialog()
        {
            if (_ws.ListObjects.Count == 0)
            {
                MessageBox.Show(Properties.Resources.msgErrorNoTableInActiveSheet, Properties.Resources.titHinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // A single table is used directly. With several tables, the table at the active cell
            // is used.
            if (_ws.ListObjects.Count == 1)
            {
                Helper.ListObjectHelper lh = new Helper.ListObjectHelper(_ws.ListObjects[1]);
                lh.ShowDialogVisibleColumns();
                return;
            }

            ListObject lo = _wb.Application.ActiveCell.ListObject;
            if (lo != null)
            {
                Helper.ListObjectHelper lh = new Helper.ListObjectHelper(lo);
                lh.ShowDialogVisibleColumns();
                return;
            }
            else
            {
                MessageBox.Show(Properties.Resources.msgErrorMoreThan2TableObjects, Properties.Resources.titHinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }
        #endregion Tables


        #region Logos

        /// <summary>
        /// Gibt eine Liste von Gefundenen Shape-Objekten zurück. Eingabe ist der Name des Shape.
        /// </summary>
        /// <param name="filter">Filter, ist immer im Start des Namen</param>
        /// <returns>Liste von Shapes. Leere Liste wenn Name/Filter nicht gefunden wird.</returns>
        public List<Shape> GetShapesByName(string filter = "*")
        {
            List<Shape> myList = new List<Shape>();

            for (int i = 1; i <= _ws.Shapes.Count; i++)
            {
                // The default "*" matches every shape.
                if (_ws.Shapes.Item(i).Name.MatchSearchStringEx(filter))
                {
                    myList.Add(_ws.Shapes.Item(i));
                }
            }
            return myList;
        }

        /// <summary>
        /// Gibt eine Liste von Gefundenen Shape-Objekten zurück. Eingabe ist der Name und welcher Typ von Shape gesucht wird.
        /// </summary>
        /// <param name="type">Typ der gesuchten Shapes</param>
        /// <param name="filter">Filter, ist immer im Start des Namen</param>
        /// <returns>Liste von Shapes, welche auf das gegebene Criterium passen</returns>
        public List<Shape> GetShapesByName(MsoShapeType type, string filter = "*")
        {
            List<Shape> myList = new List<Shape>();
            for (int i = 1; i <= _ws.Shapes.Count; i++)
            {
                if (type == _ws.Shapes.Item(i).Type && _ws.Shapes.Item(i).Name.MatchSearchStringEx(filter))
                {
                    myList.Add(_ws.Shapes.Item(i));
                }
            }
            return myList;
        }

        /// <summary>
        /// Schneidet eine Grafik ausgehend von der Mitte der Figur zurecht, und lässt die Grafik schrumpfen. Werte ausserhalb des legalen Bereiches (kleiner 0 oder GRÖßER 1 ) werden verworfen.
        /// </summary>
        /// <param name="myShape">Excel.Shape von dem Objekt sollte es sich um ein Bild / Grafik(!) handeln.</param>
        /// <param name="cropTop">Neue Y2 - Position der oberen Kante. Gilt von unten oberhalb der Null-Linie.</param>
        /// <param name="cropBottom">Neue Y1 - Position der unteren Kante. Gilt von unten oberhalb der Null-Linie.</param>
        /// <param name="cropLeft">Neue X1 - Position der linken Kante. Gilt von links aus gesehen. Linke Kante = 0</param>
        /// <param name="cropRight">Neue X2 - Position der rechten Kante. Gilt von links aus gesehen. Linke Kante = 0</param> 
        public void CropShape(Shape myShape, float cropTop = -9999, float cropBottom = -9999, float cropLeft = -9999, float cropRight = -9999)
        {
            float w1 = myShape.Width;
            float h1 = myShape.Height;
            float left1 = myShape.Left;
            float top1 = myShape.Top;

            //Seitenverhältnis sperren
            myShape.LockAspectRatio = MsoTriState.msoTrue;
            //Grösse auf 1 setzen
            myShape.ScaleWidth(1, MsoTriState.msoTrue, MsoScaleFrom.msoScaleFromTopLeft);

            //Wert der aus dem schrumpfen aufkommt.  
            float w2 = myShape.Width;
            float h2 = myShape.Height;
            // w3 is the factor that brings the unscaled picture back to the width it had on entry.
            // For example, 150 pt shown and 300 pt at scale 1 gives w3 = 0.5.
            float w3 = w1 / w2;

            //Cropleft beschreibt die Kante die verschoben wird.
            if (cropTop != -9999)
                myShape.PictureFormat.CropTop = h2 * cropTop;

            if (cropBottom != -9999)
                myShape.PictureFormat.CropBottom = h2 * cropBottom;

            if (cropLeft != -9999)
                myShape.PictureFormat.CropLeft = w2 * cropLeft;

            if (cropRight != -9999)
                myShape.PictureFormat.CropRight = w2 * cropRight;

            // The old scale is applied again after cropping, and the old Left/Top are set again
            // because scaling may move the shape.
            myShape.ScaleWidth(w3, MsoTriState.msoTrue, MsoScaleFrom.msoScaleFromTopLeft);
            myShape.Left = left1;
            myShape.Top = top1;

        }

        /// <summary>
        /// Zeigt den Dialog zu den Firmenlogos an, wo man eingeben kann welches Firmenlogo und wo es angezeigt werden soll.
        /// </summary>
        public void ShowDialogDefineCompanyLogoInHeaderFooter()
        {
            frmCompanyLogoHeaderFooter myFrm = new frmCompanyLogoHeaderFooter(this);
            myFrm.ShowDialog();
        }

        /// <summary>
        /// Zeigt oder verbirgt die Firmenlogos für das aktive Tabellenblatt.
        /// </summary>
        /// <param name="show"></param>
        public void ShowHideCompanyLogos(bool show, bool color, bool bw, bool showNoImageFoundInfo = false, bool autoHide = false)
        {

            Microsoft.Office.Core.MsoTriState MStatusColor = MsoTriState.msoFalse;
            Microsoft.Office.Core.MsoTriState MStatusBW = MsoTriState.msoFalse;
            if (show && color)
                MStatusColor = MsoTriState.msoTrue;

            if (show && bw)
                MStatusBW = MsoTriState.msoTrue;

            // This runs after the two MsoTriState values are computed. It only widens which
            // picture lists are touched; the visibility applied to each list stays as set above.
            if (autoHide && show)
            {
                color = true; bw = true;
            }

            bool bLeftHeader = false;
            bool bCenterHeader = false;
            bool bRightHeader = false;
            bool bLeftFooter = false;
            bool bCenterFooter = false;
            bool bRightFooter = false;
            List<Shape> colorlist = new List<Shape>();
            List<Shape> bwlist = new List<Shape>();
            IVariableCollection vc = EvviMex.OfficeTools.Office.CustomXML.GetVCFromCustomXMLPart(_wb.CustomXMLParts, this.CodeName + "_CompanyLogo");

            if (vc != null)
            {
                if (vc.GetVariable<bool>("LeftHeader"))
                    bLeftHeader = ShowHidePictureInHeaderFooter("LeftHeader", _ws.PageSetup, show, true, vc);

                if (vc.GetVariable<bool>("CenterHeader"))
                    bCenterHeader = ShowHidePictureInHeaderFooter("CenterHeader", _ws.PageSetup, show, true, vc);

                if (vc.GetVariable<bool>("RightHeader"))
                    bRightHeader = ShowHidePictureInHeaderFooter("RightHeader", _ws.PageSetup, show, true, vc);

                if (vc.GetVariable<bool>("LeftFooter"))
                    bLeftFooter = ShowHidePictureInHeaderFooter("LeftFooter", _ws.PageSetup, show, true, vc);

                if (vc.GetVariable<bool>("CenterFooter"))
                    bCenterFooter = ShowHidePictureInHeaderFooter("CenterFooter", _ws.PageSetup, show, true, vc);

                if (vc.GetVariable<bool>("RightFooter"))
                    bRightFooter = ShowHidePictureInHeaderFooter("RightFooter", _ws.PageSetup, show, true, vc);
            }

            if (color)
            {
                colorlist = this.GetShapesByName(MsoShapeType.msoPicture, "CompanyLogoColor*");
                for (int i = 0; i < colorlist.Count; i++)
                {
                    colorlist[i].Visible = MStatusColor;
                }
            }

            if (bw)
            {
                bwlist = this.GetShapesByName(MsoShapeType.msoPicture, "CompanyLogoBW*");
                for (int i = 0; i < bwlist.Count; i++)
                {
                    bwlist[i].Visible = MStatusBW;
                }
            }

            // The single '|' evaluates every flag. The info message appears only when no
            // header/footer slot and no picture shape was handled.
            if (!(bLeftHeader | bCenterHeader | bRightHeader | bLeftFooter | bCenterFooter | bRightFooter) && colorlist.Count <= 0 && bwlist.Count <= 0)
            {
                if (showNoImageFoundInfo)
                    MessageBox.Show(Properties.Resources.msgNoCompanyLogoFound, Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {
                if (show)
                    _ws.Application.ScreenUpdating = true;
            }
        }

        public void ShowHideCompanyLogos2(bool show, bool color, bool showNoImageFoundInfo = false)
        {
            Microsoft.Office.Core.MsoTriState MStatus = MsoTriState.msoFalse;
            if (show)
                MStatus = MsoTriState.msoTrue;

            Microsoft.Office.Core.MsoPictureColorType mColor = MsoPictureColorType.msoPictureAutomatic;
            if (!color)
                mColor = MsoPictureColorType.msoPictureGrayscale;

            bool bLeftHeader = false;
            bool bCenterHeader = false;
            bool bRightHeader = false;
            bool bLeftFooter = false;
            bool bCenterFooter = false;
            bool bRightFooter = false;

            IVariableCollection vc = EvviMex.OfficeTools.Office.CustomXML.GetVCFromCustomXMLPart(_wb.CustomXMLParts, this.CodeName + "_CompanyLogo");
            if (vc != null)
            {
                if (vc.GetVariable<bool>("LeftHeader"))
                    bLeftHeader = ShowHidePictureInHeaderFooter("LeftHeader", _ws.PageSetup, show, color, vc);

                if (vc.GetVariable<bool>("CenterHeader"))
                    bCenterHeader = ShowHidePictureInHeaderFooter("CenterHeader", _ws.PageSetup, show, color, vc);

                if (vc.GetVariable<bool>("RightHeader"))
                    bRightHeader = ShowHidePictureInHeaderFooter("RightHeader", _ws.PageSetup, show, color, vc);

                if (vc.GetVariable<bool>("LeftFooter"))
                    bLeftFooter = ShowHidePictureInHeaderFooter("LeftFooter", _ws.PageSetup, show, color, vc);

                if (vc.GetVariable<bool>("CenterFooter"))
                    bCenterFooter = ShowHidePictureInHeaderFooter("CenterFooter", _ws.PageSetup, show, color, vc);

                if (vc.GetVariable<bool>("RightFooter"))
                    bRightFooter = ShowHidePictureInHeaderFooter("RightFooter", _ws.PageSetup, show, color, vc);
            }


            // The "CompanyLogo*" pattern matches both the color and the BW shapes that the other
            // method handles as separate lists.
            List<Shape> logoShapes = this.GetShapesByName(MsoShapeType.msoPicture, "CompanyLogo*");
            if (logoShapes.Count > 0)
            {
                for (int i = 0; i < logoShapes.Count; i++)
                {
                    logoShapes[i].Visible = MStatus;
                    // The color type is only written when showing and when it differs, which saves
                    // a property write per shape.
                    if (show && logoShapes[i].PictureFormat.ColorType != mColor)
                        logoShapes[i].PictureFormat.ColorType = mColor;
                }
            }


            if (!(bLeftHeader | bCenterHeader | bRightHeader | bLeftFooter | bCenterFooter | bRightFooter) && logoShapes.Count <= 0)
            {
                if (showNoImageFoundInfo)
                    MessageBox.Show(Properties.Resources.msgNoCompanyLogoFound, Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {
                if (show)
                    _ws.Application.ScreenUpdating = true;
            }
        }

        private bool ShowHidePictureInHeaderFooter(string section, Microsoft.Office.Interop.Excel.PageSetup pagesetup, bool show, bool color, IVariableCollection vc)
        {
            Graphic oSheetPic = null;
            // Returns false when the section flag in the collection is not true.
            if (!vc.GetVariable<bool>(section) == true)
                return false;

            //P1.) Ursprünglichen Wert aus Header oder Footer löschen oder muss da noch etwas dran sein?
            string h = string.Empty;
            // "&G" is the header/footer code that shows the section's picture. An empty string
            // clears the section text when hiding.
            if (show)
                h = "&G";

            switch (section)
            {
                case "LeftHeader":
                    pagesetup.LeftHeader = h;
                    oSheetPic = pagesetup.LeftHeaderPicture;
                    break;
                case "CenterHeader":
                    pagesetup.CenterHeader = h;
                    oSheetPic = pagesetup.CenterHeaderPicture;
                    break;
                case "RightHeader":
                    pagesetup.RightHeader = h;
                    oSheetPic = pagesetup.RightHeaderPicture;
                    break;
                case "LeftFooter":
                    pagesetup.LeftFooter = h;
                    oSheetPic = pagesetup.LeftFooterPicture;
                    break;
                case "CenterFooter":
                    pagesetup.CenterFooter = h;
                    oSheetPic = pagesetup.CenterFooterPicture;
                    break;
                case "RightFooter":
                    pagesetup.RightFooter = h;
                    oSheetPic = pagesetup.RightFooterPicture;
                    break;
            }

            //Wenn die Anzeige ausgestellt (ausgeblendet) ist können wir ohne weitere prüfungen zurück
            if (!show)
                return true;

            //P4.) Wenn bis jetzt kein Bild hinterlegt ist, wird es aus der gespeicherten Datei mit den gespeicherten Grössen geladen
            if (string.IsNullOrEmpty(oSheetPic.Filename))
            {
                string filename = vc.GetVariable<string>(section + "File");
                if (System.IO.File.Exists(filename))
                {
                    oSheetPic.Filename = filename;
                    // The aspect ratio is unlocked so that the stored width and height can both be
                    // applied as they are.
                    oSheetPic.LockAspectRatio = MsoTriState.msoFalse;
                    oSheetPic.Width = vc.GetVariable<float>(section + "Width");
                    oSheetPic.Height = vc.GetVariable<float>(section + "Height");
                }
                else
                {
                    return false;
                }
            }
            return true;
        }


        #endregion Logos


        #region Sichtbarkeit inkl. Datenbaum

        /// <summary>
        /// Zeigt oder versteckt (ausgehernd vom Printbereich) Spalten und Zeflien die nich für die Kunden-Sicht relevant sind (Lieferantendaten, Datanbanktabellen etc.) werden mit diesem Code aus/eingeblendet
        /// </summary>
        /// <param name="show">Wenn True, wird der unsichtbare Inhalt gezeigt</param>
        public void ShowHideDeveloperRowsAndColumns(bool show)
        {
            //P1.)Wir holen uns den Printange vom Tabellenblatt um zu sehen wo die die büroterne Spalten A:G? hat
            Range rPA = GetPrintAreaRange(false, false);
            // Without a print area nothing is hidden or shown.
            if (rPA == null)
                return;

            //P3.)Nun holen wir uns die Zeile in welcher der Printbereich anfängt und blenden nun alle Spalten die sich oberhalb von der Printrange-Zeile befinden aus
            if (rPA.Row > 1)
                _ws.get_Range("1:" + (rPA.Row - 1).ToString()).EntireRow.Hidden = !show;

            //P3.)Nun das gleiche mit den Spalten
            if (rPA.Column > 1)
                _ws.get_Range("A:" + ExcelBase.ColumnToChar(rPA.Column - 1)).EntireColumn.Hidden = !show;
        }

        /// <summary>
        /// Liefert einen zusammenen gefassten Range alle unprotecteden zellen.
        /// </summary>
        /// <returns>Range mit allen ungeschützten Zellen.</returns>
        public Range GetUnprotectedCells()
        {

            #region VariableList
            Worksheet myWS = this._ws;
            var _missing = System.Type.Missing;
            bool start;
            int rows;
            int rowstart;
            int columns;
            int colstart;
            Range myRangeTemp = _ws.UsedRange;
            Range tmpRange = null;
            start = true;
            rows = myRangeTemp.Rows.Count;
            // rowstart and colstart turn 1-based positions inside the used range into sheet row
            // and column numbers.
            rowstart = _ws.UsedRange.Row - 1;
            columns = myRangeTemp.Columns.Count;
            colstart = _ws.UsedRange.Column - 1;
            #endregion VariableList

            //Sammeln der Zellen
            for (int row = 1; row <= rows; row++)
            {
                for (int column = 1; column <= columns; column++)
                {
                    if (DVConvert.ToBoolean((myRangeTemp.Cells[row, column] as Range).Locked) == false)
                    {
                        //solo, standard cell
                        if (DVConvert.ToBoolean((myRangeTemp.Cells[row, column] as Range).MergeCells))
                        {
                            // MergeArea.Row is absolute, while row is relative to the used range.
                            // Adding rowstart (UsedRange.Row - 1) makes them comparable. For
                            // example, used range starting in row 5 gives rowstart 4, so relative
                            // row 1 equals sheet row 5.
                            if ((myRangeTemp.Cells[row, column] as Range).MergeArea.Row == row + rowstart && (myRangeTemp.Cells[row, column] as Range).MergeArea.Column == column + colstart)
                            {
                                //beginning of a cell merge
                                if (start)
                                {
                                    tmpRange = myRangeTemp.Cells[row, column] as Range;
                                    start = false;
                                }
                                else
                                {
                                    // The Union interop signature needs all 30 optional arguments
                                    // passed explicitly, so Type.Missing fills the unused slots.
                                    tmpRange = myWS.Application.Union(tmpRange, myRangeTemp.Cells[row, column] as Range, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing,
                                        _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing);
                                }
                            }
                        }
                        else
                        {
                            if (start)
                            {
                                tmpRange = myRangeTemp.Cells[row, column] as Range;
                                start = false;
                            }
                            else
                            {
                                tmpRange = myWS.Application.Union(tmpRange, myRangeTemp.Cells[row, column] as Range, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing,
                                    _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing, _missing);
                            }
                        }
                    }
                }
            }
            return tmpRange;
        }

        /// <summary>
        /// Liefert einen zusammengefassten Range aller ungeschützten Zellen innerhalb des angegebenen Bereiches (oder des UsedRange). Von zusammengefügten Zellen wird nur die erste Zelle berücksichtigt.
        /// </summary>
        /// <param name="workRange">Bereich in dem gesucht wird. Bei null wird der UsedRange verwendet.</param>
        /// <param name="onlyVisibleCells">True wenn ausgeblendete Zeilen und Spalten übersprungen werden sollen.</param>
        /// <returns>Range mit allen ungeschützten Zellen oder null.</returns>
        public Range GetUnprotectedCells(Range workRange = null, bool onlyVisibleCells = false)
        {
            Range result = null;
            Range searchRange;
            Range cell;
            bool start = true;

            if (workRange == null)
                searchRange = _ws.UsedRange;
            else
                searchRange = workRange.Application.Intersect(workRange, workRange.Worksheet.UsedRange);

            if (searchRange == null)
                return null;

            //Ausgeblendete Spalten merken
            SortedDictionary<int, int> hiddenColumns = new SortedDictionary<int, int>();
            if (onlyVisibleCells)
            {
                for (int col = 1; col <= searchRange.Columns.Count; col++)
                {
                    // Hidden columns are collected once up front so the inner loop does a
                    // dictionary lookup instead of one interop call per cell.
                    if (DVConvert.ToBoolean((searchRange.Columns[col, mis] as Range).EntireColumn.Hidden))
                        hiddenColumns.Add(col, col);
                }
            }

            for (int row = 1; row <= searchRange.Rows.Count; row++)
            {
                // "A" + row is relative to searchRange, so this tests whether the row at that
                // position inside the search range is hidden.
                if (onlyVisibleCells && DVConvert.ToBoolean(searchRange.get_Range("A" + row.ToString(), mis).EntireRow.Hidden))
                    continue;

                for (int col = 1; col <= searchRange.Columns.Count; col++)
                {
                    if (onlyVisibleCells && hiddenColumns.ContainsKey(col))
                        continue;

                    cell = searchRange.Cells[row, col] as Range;
                    if (!DVConvert.ToBoolean(cell.Locked) && ExcelBase.IsNormalCellOrFirstMergedCell(cell))
                    {
                        if (start)
                        {
                            result = cell;
                            start = false;
                        }
                        else
                        {
                            // The result may consist of many separate areas. Only unlocked normal
                            // cells and the top-left cells of merged blocks are added.
                            result = _ws.Application.Union(result, cell);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Klont / kopiert einen Bereich verschachtelter Zeilen inkl. der Formelbereiche an den Bereich.
        /// </summary>
        /// <param name="silent">Muss nciht gesetzt werden, wurde da als unterstützung angelegt bei zukünftigen Entwicklungen</param>
        /// <param name="doClean">True wenn die Zeilen in der Print_Range sein müssen und die Felder am gebenen Ort gecleant werden sollen.</param>
        public Range DuplicateSelectedRows(bool silent = false, bool doClean = false)
        {
            Range r2;
            Range r1 = _ws.Application.Selection as Range;

            if (r1 == null)
            {
                if (!silent)
                    MessageBox.Show("Fehler: Es sind keine Zeilen markiert. Aktion fehlgeschlagen!", "Zeilen kopieren", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            //Original-Header, welche kopiert wird
            int firstrow = r1.Row;
            int rows = r1.Rows.Count;
            int lastrow = (r1.Rows[rows, mis] as Range).Row;  //letzte zeile der auszuwählenden Daten
            //neue Zeile, in der kopiert wird
            int destrow = lastrow + 1;

            r1.Worksheet.get_Range(firstrow.ToString() + ":" + lastrow.ToString()).Copy();
            // Inserting right after the Copy inserts the copied rows, not blank ones, below the
            // selection.
            r1.Worksheet.get_Range("A" + destrow.ToString()).EntireRow.Insert(XlInsertShiftDirection.xlShiftDown);
            // Setting CutCopyMode to 0 ends copy mode so the marquee does not stay on the source
            // rows.
            r1.Application.CutCopyMode = (XlCutCopyMode)0;
            r2 = r1.Worksheet.get_Range(destrow.ToString() + ":" + (destrow + rows - 1).ToString());
            if (doClean)
            {
                Range printRange = GetRangeByName("Print_Area", !silent);
                if (printRange != null)
                    ExcelBase.CleanUnprotectedANDNoFormulaCells(r2.Application.Intersect(r2, printRange));

            }
            return r2;
        }

        /// <summary>
        /// Löscht alle Formatbedingungen im gegebenen Arbeitsblatt oder nur im gegebenen Range.
        /// </summary>
        /// <param name="myRange">Wenn angegeben welche auf diesen Bereich eingeschänkt werden soll. Wenn mein Range null ist dann wird der gesamte PrintRange benutzt. Wenn auch dieser nicht gefunden wird, dann wird der Range aus this._ws.Cells verewendet.</param>
        public void DeleteAllFormatConditions(Range myRange = null)
        {
            if (myRange == null)
            {
                // Without a range, the print area is used, and failing that, every cell of the
                // sheet.
                myRange = GetPrintAreaRange();
                if (myRange == null)
                    myRange = _ws.Cells;
            }
            try
            {
                myRange.FormatConditions.Delete();
            }
            catch (Exception ex)
            {
                WinTools.DisplayErrorMsg(ex);
            }
        }

        /// <summary>
        /// Fügt dem angegebenen Range myRange oder dem Printrange  eine bedingte Formatierung für leere normale Zellen hinzu. Entsperrte oder geschützte Zellen sind nicht betroffen.
        /// </summary>
        /// <param name="myRange">Ein optionaler Range. Wenn keiner angegeben ist wird der Printrange genommen. Ist auch dieser nicht vorhanden so wird der UsedRange verwendet.</param>
        /// <param name="backGroundColor">Die Hintergrund-Farbe als Integer (unterstützt RGB)</param>
        /// <param name="borderColor">Die Farbe für den Bereich als Integer  (unterstützt RGB)</param>
        public FormatCondition AddFormatCondition_EmptyCell(Range myRange = null, int backGroundColor = 11337644, int borderColor = 26112)
        {
            Range myRange2;

            if (myRange == null)
            {
                myRange2 = GetPrintAreaRange();
                if (myRange2 == null)
                    myRange2 = _ws.UsedRange;
            }
            else
            {
                myRange2 = myRange;
            }

            string listChar = myRange2.Application.get_International(XlApplicationInternational.xlListSeparator).ToString();

            // The formula refers to the top-left cell with a relative address, so Excel shifts it
            // for every cell of the range.
            string namingA1 = ExcelBase.ColumnToChar(myRange2.Column) + myRange2.Row.ToString();

            // The German function names are tried first. The catch below retries with the English
            // names when Excel rejects the formula.
            string tmpString = "=UND(ISTLEER(" + namingA1 + ")" + listChar + " (ZELLE(\"Schutz\"" + listChar + namingA1 + ")=0))";
            string tmpString1 = "=AND(ISBLANK(" + namingA1 + ")" + listChar + " (CELL(\"protect\"" + listChar + namingA1 + ")=0))";

            Microsoft.Office.Interop.Excel.FormatCondition fc = null;
            try
            {
                fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString) as Microsoft.Office.Interop.Excel.FormatCondition;
            }
            catch
            {
                try
                {
                    fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString1) as Microsoft.Office.Interop.Excel.FormatCondition;
                }
                catch (Exception ex)
                {
                    WinTools.DisplayErrorMsg(ex);
                    return null;
                }
            }

            fc.Interior.Color = backGroundColor;
            if (borderColor >= 0)
            {
                // Only border indices 1 through 4 are set on the condition, each as a thin line in
                // the given color. A negative borderColor skips borders entirely.
                for (int i = 1; i <= 4; i++)
                {
                    fc.Borders.get_Item((XlBordersIndex)i).LineStyle = 1;
                    fc.Borders.get_Item((XlBordersIndex)i).Weight = XlBorderWeight.xlThin;
                    fc.Borders[(XlBordersIndex)i].Color = borderColor;
                }
            }

            fc.StopIfTrue = false;
            // First priority puts the empty-cell rule ahead of the unprotected-cell rule, which
            // goes last at 2448. An empty unprotected cell therefore shows the empty-cell color.
            fc.SetFirstPriority();

            return fc;
        }

        /// <summary>
        /// Fügt dem angegebenen Range, PrintRange oder UsedRange bedingte Formatierungen für nicht geschützte Zellen (Eingabefelder) hinzu. Leere und nicht leere Zellen sind in diesem Fall betroffen. Für leere Zellen gilt Priorität 1, also wird diese Formatierung im Falle einer leeren Zelle die Hintergrundfarbe für leere Zellen anwenden.
        /// </summary>
        /// <param name="myRange">Ein optionaler Range. Wenn keiner angegeben ist wird der Printrange genommen. Ist auch dieser nicht vorhanden so wird der UsedRange verwendet.</param>
        /// <param name="backGroundColor">Die Hintergrund-Farbe als Integer (unterstützt RGB)</param>
        /// <param name="borderColor">Die Farbe für den Bereich als Integer  (unterstützt RGB)</param>
        public FormatCondition AddFormatCondition_UnProtectedCell(Range myRange = null, int backGroundColor = 15663086, int borderColor = 26112)
        {
            Range myRange2;

            if (myRange == null)
            {
                myRange2 = GetPrintAreaRange();
                if (myRange2 == null)
                    myRange2 = _ws.UsedRange;
            }
            else
            {
                myRange2 = myRange;
            }

            string listChar = myRange2.Application.get_International(XlApplicationInternational.xlListSeparator).ToString();

            string namingA1 = ExcelBase.ColumnToChar(myRange2.Column) + myRange2.Row.ToString();

            string tmpString = "=(ZELLE(\"Schutz\"" + listChar + namingA1 + ")=0)";
            string tmpString1 = "=(CELL(\"protect\"" + listChar + namingA1 + ")=0)";

            Microsoft.Office.Interop.Excel.FormatCondition fc = null;
            try
            {
                fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString) as Microsoft.Office.Interop.Excel.FormatCondition;
            }
            catch
            { 
                try
                {
                    fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString1) as Microsoft.Office.Interop.Excel.FormatCondition;
                }
                catch (Exception ex)
                {
                    WinTools.DisplayErrorMsg(ex);
                    return null;
                }
            }

            fc.Interior.Color = backGroundColor;
            if (borderColor >= 0)
            {
                for (int i = 1; i <= 4; i++)
                {
                    fc.Borders.get_Item((XlBordersIndex)i).LineStyle = 1;
                    fc.Borders.get_Item((XlBordersIndex)i).Weight = XlBorderWeight.xlThin;
                    fc.Borders[(XlBordersIndex)i].Color = borderColor;
                }
            }

            fc.StopIfTrue = false;
            fc.SetLastPriority();

            return fc;
        }

        /// <summary>
        /// Fügt dem angegebenen Range, PrintRange oder UsedRange bedingte Formatierungen für Zellen mit Formeln hinzu. Entsperrte oder gesperrte Zellen sind in diesem Fall betroffen. Für leere Zellen gilt Priorität 1, also wird diese Formatierung im Falle einer leeren Zelle die Hintergrundfarbe für leere Zellen anwenden.
        /// </summary>
        /// <param name="myRange">Ein optionaler Range. Wenn keiner angegeben ist wird der Printrange genommen. Ist auch dieser nicht vorhanden so wird der UsedRange verwendet.</param>
        /// <param name="backGroundColor">Die Hintergrund-Farbe als Integer (unterstützt RGB)</param>
        public FormatCondition AddFormatCondition_FormulaCell(int backGroundColor = 16772300, Range myRange = null)
        {
            Range myRange2;

            if (myRange == null)
            {
                myRange2 = GetPrintAreaRange();
                if (myRange2 == null)
                    myRange2 = _ws.UsedRange;
            }
            else
            {
                myRange2 = myRange;
            }

            string namingA1 = ExcelBase.ColumnToChar(myRange2.Column) + myRange2.Row.ToString();

            string tmpString = "=(IsFormula(" + namingA1 + "))";

            Microsoft.Office.Interop.Excel.FormatCondition fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString) as Microsoft.Office.Interop.Excel.FormatCondition;
            fc.Interior.Color = backGroundColor;
            fc.StopIfTrue = false;

            return fc;
        }

        /// <summary>
        /// Fügt dem angegebenen Range, PrintRange oder UsedRange bedingte Formatierungen für entsperrte Zellen hinzu, in denen eine Formel steht. Folglich sind nur ungschützte Zellen mit einer Formel darein betroffen. Für diese gilt Priorität 1, also wird diese Formatierung im Falle einer geschützten Zelle die Hintergrundfarbe für leere Zellen anwenden.
        /// </summary>
        /// <param name="myRange">Ein optionaler Range. Wenn keiner angegeben ist wird der Printrange genommen. Ist auch dieser nicht vorhanden so wird der UsedRange verwendet.</param>
        /// <param name="backGroundColor">Die Hintergrund-Farbe als Integer (unterstützt RGB)</param>
        public FormatCondition AddFormatCondition_UnprotectedFormulaCell(Range myRange = null, int backGroundColor = 13434879)
        {
            Range myRange2;

            if (myRange == null)
            {
                myRange2 = GetPrintAreaRange();
                if (myRange2 == null)
                    myRange2 = _ws.UsedRange;
            }
            else
            {
                myRange2 = myRange;
            }
            {
                string listChar = myRange2.Application.get_International(XlApplicationInternational.xlListSeparator).ToString();

                string namingA1 = ExcelBase.ColumnToChar(myRange2.Column) + myRange2.Row.ToString();

                // Like the two methods above, the German formula is tried first and the English
                // one is the fallback.
                string tmpString = "= UND( ZELLE(\"Schutz\"" + listChar + namingA1 + ")=0 " + listChar + " IsFormula(" + namingA1 + ") )";
                string tmpString1 = "= AND( CELL(\"protect\"" + listChar + namingA1 + ")=0 " + listChar + " IsFormula(" + namingA1 + ") )";

                Microsoft.Office.Interop.Excel.FormatCondition fc;
                try
                {
                    fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString) as Microsoft.Office.Interop.Excel.FormatCondition;
                }
                catch
                {
                    fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString1) as Microsoft.Office.Interop.Excel.FormatCondition;
                }
                fc.Interior.Color = backGroundColor;
                fc.StopIfTrue = false;
                fc.SetFirstPriority();

                return fc;
            }
        }

        /// <summary>
        /// Fügt dem angegebenen Range, PrintRange oder UsedRange bedingte Formatierungen für Zellen mit lokalen Bezeichnungen hinzu. 
        /// </summary>
        /// <param name="myRange">Ein optionaler Range. Wenn keiner angegeben ist wird der Printrange genommen. Ist auch dieser nicht vorhanden so wird der UsedRange verwendet.</param>
        /// <param name="backGroundColor">Die Hintergrund-Farbe als Integer (unterstützt RGB)</param>
        public FormatCondition AddFormatCondition_HasCellLocalName(int backGroundColor = 9221631, Range myRange = null)
        {
            Range myRange2;

            if (myRange == null)
            {
                myRange2 = GetPrintAreaRange();
                if (myRange2 == null)
                    myRange2 = _ws.UsedRange;
            }
            else
            {
                myRange2 = myRange;
            }

            string namingA1 = ExcelBase.ColumnToChar(myRange2.Column) + myRange2.Row.ToString();

            string tmpString = "=(HasCellLocalName(" + namingA1 + "))";

            Microsoft.Office.Interop.Excel.FormatCondition fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString) as Microsoft.Office.Interop.Excel.FormatCondition;
            fc.Interior.Color = backGroundColor;
            fc.StopIfTrue = false;
            fc.SetFirstPriority();

            return fc;
        }

        /// <summary>
        /// Fügt dem angegebenen Range, PrintRange oder UsedRange bedingte Formatierungen für überschriebene lokale Namen hinzu. Die Priorität der Bedingung wird auf Lowest gesetzt.
        /// </summary>
        /// <param name="myRange">Ein optionaler Range. Wenn keiner angegeben ist wird der Printrange genommen. Ist auch dieser nicht vorhanden so wird der UsedRange verwendet.</param>
        /// <param name="backGroundColor">Die Hintergrund-Farbe als Integer (unterstützt RGB)</param>
        public FormatCondition AddFormatCondition_HasRangeLocalName(int backGroundColor = 11592959, Range myRange = null)
        {
            Range myRange2;

            if (myRange == null)
            {
                myRange2 = GetPrintAreaRange();
                if (myRange2 == null)
                    myRange2 = _ws.UsedRange;
            }
            else
            {
                myRange2 = myRange;
            }

            string namingA1 = ExcelBase.ColumnToChar(myRange2.Column) + myRange2.Row.ToString();

            string tmpString = "=(HasRangeLocalName(" + namingA1 + "))";

            Microsoft.Office.Interop.Excel.FormatCondition fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString) as Microsoft.Office.Interop.Excel.FormatCondition;
            fc.Interior.Color = backGroundColor;
            fc.StopIfTrue = false;
            fc.SetLastPriority();

            return fc;
        }

        /// <summary>
        /// Fügt dem angegebenen Range, PrintRange oder UsedRange bedingte Formatierungen für Zellen mit globalen Bezeichnungen hinzu.
        /// </summary>
        /// <param name="myRange">Ein optionaler Range. Wenn keiner angegeben ist wird der Printrange genommen. Ist auch dieser nicht vorhanden so wird der UsedRange verwendet.</param>
        /// <param name="backGroundColor">Die Hintergrund-Farbe als Integer (unterstützt RGB)</param>
        public FormatCondition AddFormatCondition_HasCellGlobalName(int backGroundColor = 16764159, Range myRange = null)
        {
            Range myRange2;

            if (myRange == null)
            {
                myRange2 = GetPrintAreaRange();
                if (myRange2 == null)
                    myRange2 = _ws.UsedRange;
            }
            else
            {
                myRange2 = myRange;
            }

            string namingA1 = ExcelBase.ColumnToChar(myRange2.Column) + myRange2.Row.ToString();

            string tmpString = "=(HasCellGlobalName(" + namingA1 + "))";

            Microsoft.Office.Interop.Excel.FormatCondition fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString) as Microsoft.Office.Interop.Excel.FormatCondition;
            fc.Interior.Color = backGroundColor;
            fc.StopIfTrue = false;
            fc.SetFirstPriority();

            return fc;
        }

        /// <summary>
        /// Fügt dem angegebenen Range, PrintRange oder UsedRange bedingte Formatierungen für überschriebene globale Namen hinzu. Die Priorität der Bedingung wird auf Lowest gesetzt.
        /// </summary>
        /// <param name="myRange">Ein optionaler Range. Wenn keiner angegeben ist wird der Printrange genommen. Ist auch dieser nicht vorhanden so wird der UsedRange verwendet.</param>
        /// <param name="backGroundColor">Die Hintergrund-Farbe als Integer (unterstützt RGB)</param>
        public FormatCondition AddFormatCondition_HasRangeGlobalName(int backGroundColor = 16754643, Range myRange = null)
        {
            Range myRange2;

            if (myRange == null)
            {
                myRange2 = GetPrintAreaRange();
                if (myRange2 == null)
                    myRange2 = _ws.UsedRange;
            }
            else
            {
                myRange2 = myRange;
            }

            string namingA1 = ExcelBase.ColumnToChar(myRange2.Column) + myRange2.Row.ToString();

            string tmpString = "=(HasRangeGlobalName(" + namingA1 + "))";

            Microsoft.Office.Interop.Excel.FormatCondition fc = myRange2.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, tmpString) as Microsoft.Office.Interop.Excel.FormatCondition;
            fc.Interior.Color = backGroundColor;
            fc.StopIfTrue = false;
            fc.SetLastPriority();

            return fc;
        }

        /// <summary>
        /// Sucht vom gegeben Bereich alle FormatConditions und gibt eine Liste davon zurück
        /// </summary>
        /// <param name="conditionType">Optional kann der Typ der Bedingungen noch eingeschränkt werden. Falls Null angegeben ist, kommen alle FormatConditions auf die Liste.</param>
        public List<dynamic> GetAllFormatConditionsForThisRange(Range myRange, int conditionType = 0)
        {
            List<dynamic> retList = new List<dynamic>();
            int count = myRange.FormatConditions.Count;
            for (int i = 1; i <= count; i++)
            {
                dynamic myFC = myRange.FormatConditions.Item(i);
                // conditionType 0 accepts every condition type.
                if ((int)(myFC.Type) == conditionType || conditionType == 0)
                {
                    if (ExcelBase.IsChildRange(myRange, myFC.AppliesTo as Range))
                        retList.Add(myFC);
                }
            }
            return retList;
        }

        /// <summary>
        /// Sucht vom gegeben Bereich alle FormatConditions und gibt eine Liste davon zurück, bei welchen die Range genau der angegebenen Range entsprechen.
        /// </summary>
        /// <param name="conditionType">Optional kann der Typ der Bedingungen noch eingeschränkt werden. Falls Null angegeben ist, kommen alle FormatConditions auf die Liste.</param>
        public List<dynamic> GetAllFormatConditionsForExactThisRange(Range myRange, int conditionType = 0)
        {
            List<dynamic> retList = new List<dynamic>();
            //Zunächst mal schnell die Adresse von myRange holen
            string addr = myRange.get_Address(false, false, XlReferenceStyle.xlA1, mis, mis);

            int count = myRange.FormatConditions.Count;
            for (int i = 1; i <= count; i++)
            {
                dynamic myFC = myRange.FormatConditions.Item(i);
                // The match compares relative A1 addresses as text, so only a condition whose
                // AppliesTo has exactly the same address is returned.
                if ((myFC.AppliesTo as Range).get_Address(false, false, XlReferenceStyle.xlA1, mis, mis) == addr)
                {
                    if (conditionType != 0)
                    {
                        if ((int)(myFC.Type) == conditionType)
                            retList.Add(myFC);
                    }
                    else
                        retList.Add(myFC);
                }
            }
            return retList;
        }
        #endregion Datenzeilen-Sicht
        
        
        #region Charts
        /// <summary>
        /// Selektiert alle Diagramme auf dem Blatt.
        /// </summary>
        /// <returns>Anzahl der Diagramme, -1 wenn die Diagrammnamen nicht eindeutig sind.</returns>
        public int SelectAllCharts()
        {
            int i = 0;
            i = (_ws.ChartObjects(mis) as ChartObjects).Count;
            // The names are collected first because Shapes.get_Range selects by an array of names.
            string[] objNames = new string[i];
            for (int x = 0; x < i; x++)
            {
                objNames[x] = (_ws.ChartObjects(x + 1) as ChartObject).Name;
            }

            if (i > 0)
            {
                if (i > 1)
                {
                    List<string> myList = new List<string>(objNames);
                    // Duplicate names would make the selection by name ambiguous, so the method
                    // stops and returns -1 instead.
                    if (!CheckChartNamesAreUnique(myList))
                        return -1;
                }
                // Selection by name array needs names that are unique, which was checked above.
                _ws.Shapes.get_Range(objNames).Select();
            }
            return i;
        }
        
        private bool CheckChartNamesAreUnique(List<string> myList)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>(myList.Count, StringComparer.CurrentCultureIgnoreCase);
            string tValue = string.Empty;

            //Schnelle Prüfun via Dictionary - kann Doppelte Namen abfangen
            try
            {
                for (int i = 0; i < myList.Count; i++)
                {
                    tValue = myList[i];
                    // Dictionary.Add throws on a duplicate key. The comparer ignores case, so
                    // "Chart 1" and "chart 1" count as the same name. tValue still holds the
                    // duplicate when the catch runs.
                    dict.Add(tValue, tValue);
                }
            }
            catch // Dictionary wirft eine Exception, falls der Key bereits vorhanden ist.
            {
                string s = string.Format(Properties.Resources.MsgDuplicatedChartNameFound, tValue);
                // "chart " is 6 characters. The rest is parsed as the chart number, so "Chart 12"
                // gives 12.
                if (tValue.Left(6).ToLower() == "chart ")
                {
                    int x = DVConvert.ToInt(tValue.Substring(6), 0);
                    if (x > 0)
                        s+= string.Format(EvviMex.OfficeTools.Excel.Properties.Resources.MsgAddInfoDuplicatedChartName, x).Replace("<br>", "\r");
                }
                MessageBox.Show(s, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            //Optionale Zusatzprüfung für Spezialfall Chart X und Diagramm X.
            for (int i = 0; i < myList.Count; i++)
            {
                if (myList[i].Left(6).ToLower() == "chart ")
                {
                    int x = DVConvert.ToInt(myList[i].Substring(6));
                    if (x > 0)
                    {
                        // "Chart X" and "Diagramm X" are treated as clashing names, and the sheet
                        // is rejected when both exist.
                        tValue = "Diagramm " + x.ToString();
                        if (dict.ContainsKey(tValue))
                        {
                            MessageBox.Show(string.Format(Properties.Resources.MsgChartSameAsDiagramm, tValue, "Chart " + x.ToString(), "Diagramm " + x.ToString()), Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Zählt wie viele Charts es mit dem gegebenen Namen existieren.
        /// </summary>
        /// <returns>Anzahl gefundene Charts -oder 0 wenn nicht gefunden</returns>
        private int CountChartsByName(string sName)
        {
            sName = sName.ToLower();
            int iCount = 0;
            for (int i = 1; i <= (_ws.ChartObjects(mis) as ChartObjects).Count; i++)
            {
                if ((_ws.ChartObjects(i) as ChartObject).Name.ToLower() == sName)
                    iCount++;
            }

            //Bei genau einem Treffer schauen wir noch bei der Variante "Diagramm X" nach
            if (iCount == 1 && sName.Left(6) == "chart ")
            {
                int iNummer = DVConvert.ToInt(sName.Substring(6), 0);
                sName = "diagramm " + iNummer.ToString();

                for (int i = 1; i <= (_ws.ChartObjects(mis) as ChartObjects).Count; i++)
                {
                    if ((_ws.ChartObjects(i) as ChartObject).Name.ToLower() == sName)
                        iCount++;
                }
            }

            return iCount;
        }

        /// <summary>
        /// Gibt eine Liste von Charts zurück, die im Blatt selektiert seind, ein Fehler ist eine gefundene DiagrammTitle, ChartArea, DiagrammName, zusammengesetzte DiagrammFelder, CharTitle etc.
        /// </summary>
        /// <returns>Liste mit DiagrammObjekten. Eine leere Liste wenn keine Charts auf dem Blatt selektiert sind.</returns>
        public List<Chart> GetSelectedCharts()
        {
            List<Chart> returnValue = new List<Chart>();
            dynamic myDrawingObject = this._wb.Application.Selection;

            //Ist es ein Diagramm?
            if ((string)(Information.TypeName(myDrawingObject)) == "DrawingObjects")
            {
                // The DrawingObjects selection is enumerated dynamically, and only ChartObject
                // members are kept.
                int iCount = (int)(myDrawingObject.Count);

                foreach (dynamic myObj in (myDrawingObject as System.Collections.IEnumerable))
                {
                    if (Information.TypeName(myObj) == "ChartObject")
                        returnValue.Add(myObj.Chart as Chart);
                }

                //Prüfung ob die charts einen Eindeutigen Namen und Platz haben
                if (returnValue.Count > 1)
                {
                    for (int i = 0; i < returnValue.Count; i++)
                    {
                        string sName = (returnValue[i].Parent as ChartObject).Name;
                        int count = CountChartsByName(sName);
                        if (count > 1)
                        {
                            string msg = string.Format(Properties.Resources.MsgInfoDuplicatedChartName.Replace("\\r\\n", "\r\n"), sName, count.ToString());
                            if (sName.Left(6).ToLower() == "chart ")
                            {
                                int x = DVConvert.ToInt(sName.Substring(6), 0);
                                if (x > 0)
                                    msg += string.Format(EvviMex.OfficeTools.Excel.Properties.Resources.MsgAddInfoDuplicatedChartName, x);
                            }
                            MessageBox.Show(msg, "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            // A null result, not an empty list, tells the caller that the selected
                            // charts could not be told apart by name.
                            returnValue = null;//Damit wird einiges einfacher.
                            break;
                        }
                    }
                }
            }
            else//Evt. auch ein Textfeld im Diagramm?
            {
                switch ((string)Information.TypeName(myDrawingObject))
                {
                    case "ChartObject":
                        // The chart is taken from the selected ChartObject.
                        returnValue.Add(myDrawingObject.Chart as Chart);
                        break;
                    case "ChartArea":
                    case "PlotArea":
                    case "ChartTitle":
                    case "Legend":
                        // Chart parts such as the title or legend resolve to their parent chart.
                        returnValue.Add(myDrawingObject.Parent as Chart);
                        break;
                }
            }
            return returnValue;
        }
        #endregion Charts
        
        
        #region Tränen

        /// <summary>
        /// Gibt den chart anhand eines Strings des Chartnamen heraus.
        /// </summary>
        /// <param name="chartName">Kompletter Name des Charts</param>
        /// <returns>ChartObject wenn es das chart gibt. Null wenn es nicht vorhanden ist.</returns>
        public ChartObject GetChartObjectByName(string chartName)
        {
            try
            {
                return _ws.ChartObjects(chartName) as ChartObject;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sucht alle manuellen PageBreaks im Sheet und löscht sie.
        /// </summary>
        /// <param name="pageBreak">PageBreak.VPageBreaks, .HPageBreaks oder beide</param>
        /// <returns>Bei Erfolg die Anzahl gelöschter PageBreaks, bei einem Fehler -1.</returns>
        public int DeletePageBreaks(ExcelBase.PageBreak pageBreak)
        {
            int iCount = 0;
            bool isError = false;
            if (pageBreak == ExcelBase.PageBreak.All || pageBreak == ExcelBase.PageBreak.HPageBreaks)
            {
                // Page breaks are walked from the last index down for the same reason: a delete
                // would renumber the later breaks in the collection.
                for (int i = _ws.HPageBreaks.Count; i >= 1; i--)
                {
                    try
                    {
                        if (_ws.HPageBreaks[i].Type == XlPageBreak.xlPageBreakManual)
                        {
                            _ws.HPageBreaks[i].Delete();
                            iCount++;
                        }
                    }
                    catch
                    {
                        isError = true;
                    }
                }
            }
            if (pageBreak == ExcelBase.PageBreak.All || pageBreak == ExcelBase.PageBreak.VPageBreaks)
            {
                // Same backward walk for vertical breaks. A failure on one break is recorded in
                // isError and the loop goes on with the next one.
                for (int i = _ws.VPageBreaks.Count; i >= 1; i--)
                {
                    try
                    {
                        if (_ws.VPageBreaks[i].Type == XlPageBreak.xlPageBreakManual)
                        {
                            _ws.VPageBreaks[i].Delete();
                            iCount++;
                        }
                    }
                    catch
                    {
                        isError = true;
                    }
                }
            }
            if (!isError)
                return iCount;

            return -1;
        
        }

        /// <summary>
        /// Lässt Excel die Temporären HPageBreaks für den Druck neu setzen, so dass immer ganze Zellen-Blöcke angezeigt werden.
        /// </summary>
        /// <param name="sCMDCol">Kann ein fester String zwischen A .. Z sein welcher den Spaltenbuchstaben angibt. Man kann aber auch einen Rangenamen übergeben, aus dessen Spalte der Querbalken kommt</param>
        public void MakeHPageBreaks(string sCMDCol)
        {
            //defaults, die im falle Col1 = nicht belegt, verwendet wird.
            int row1 = 1;
            // Without a print area, rows 1 to 1000 are scanned.
            int row2 = 1000;

            //cmd1 reinpacken um den Querbalken rechts, links, mitte oder unten die Querbalken im Text zu bahndln
            if (sCMDCol.Length > 4)
            {
                string namedR = sCMDCol;
                Range r = GetRangeByName(namedR);
                if (r == null)
                    throw new ArgumentOutOfRangeException(@"Es gibt keinen Bereich mit dem Namen " + namedR);

                sCMDCol = ExcelBase.ColumnToChar(r.Column);
                
            }

            //Range reinpacken um row1/row2 zu initialisieren.
            Range myRange = GetPrintAreaRange();
            if (myRange != null)
            {
                row1 = myRange.Row;
                row2 = row1 + myRange.Rows.Count - 1;
            }

            //PageBreak setzen und Werte der Temp-PageBreaks holen.
            int myZoom = DVConvert.ToInt(_ws.PageSetup.Zoom, 100);
            // Resetting removes manual breaks so that Excel's automatic breaks can be read. The
            // zoom is stored before and set again after, because the reset changes it.
            _ws.ResetAllPageBreaks();
            //Das setzen aber wieder rückgängigmachen - sonst können wir nicht mit breaks schauen wo der bereich ist.
            if (myZoom > 1)
            {
                // PrintCommunication is off while the zoom is set, which batches the page setup
                // change.
                _ws.Application.PrintCommunication = false;
                _ws.PageSetup.Zoom = myZoom;
                _ws.Application.PrintCommunication = true;
            }
            
            //Das Design der Seite besehen und neue PageBrakes einfügen
            try
            {
                if (_ws.HPageBreaks.Count > 0)
                {
                    int row = row1; //P4.)-Startwert von Zeile in der geprüft werden muss
                    string text;
                    do
                    {
                        text = StringTools.NullStringToString(_ws.get_Range(sCMDCol + row.ToString()).get_Value(mis));
                        // A block starts at a row whose marker cell begins with "z". It runs down
                        // while the following marker cells hold exactly the same text.
                        if (text.Left(1).ToLower() == "z")//P10.) Wenn der Text für diesen Block mit z beginnt
                        {
                            //es handlet sich um den ersten BLock - wir suchen im folgenden nun den letzten
                            int pb1 = row;
                            int r = row;
                            string text2;
                            do
                            {
                                r++;//Zeile nach Name=prüfen
                                text2 = StringTools.NullStringToString(_ws.get_Range(sCMDCol + r.ToString()).get_Value(mis));
                            } while (text2 == text);
                            // pb2 is the last row of the block. For example, markers in rows 10 to
                            // 14 give pb1 = 10 and pb2 = 14.
                            int pb2 = r - 1; //Zeile vor der Zeile, wo der text nicht mehr gepasst hat

                            //Prüfen ob  *innerhalb* von pb1 und pb2, PageBreaks bereits sind. Nur wenn ein Pagebreak gleich nach Zeife pb1 ist, dann gibt es nichts anzupassen
                            bool hpbs = false;
                            for (int i = 1; i <= _ws.HPageBreaks.Count; i++)
                            {
                                // A break inside the block (after pb1, up to pb2) would split it,
                                // so a manual break is put at pb1 to move the whole block to the
                                // next page.
                                if (_ws.HPageBreaks[i].Location.Row > pb1 && _ws.HPageBreaks[i].Location.Row <= pb2)
                                {
                                    hpbs = true;
                                    break;
                                }
                            }

                            if (hpbs)
                            {
                                Range tmp=_ws.get_Range(pb1.ToString() + ":" + pb1.ToString());
                                _ws.HPageBreaks.Add(tmp);
                            }
                            row = pb2 + 1;
                        }
                        else
                        {
                            row++;//Weiter zur nächsten Zeile
                        }
                    } while (row < row2 && text != "$$$end$$$"); //Überprüfung bis Zeile x oder bis zur Endmarke
                }
            }
            catch (Exception ex)
            {
                WinTools.DisplayErrorMsg(ex);
            }
        } 

        #endregion Tränen


        #region  Rechtschreibprüfung

        /// <summary>
        /// Prüft die Rechtschreibung im Detailsheet und zeigt im Statusbar den aktuellen Prüfungprozess an.
        /// </summary>
        /// <param name="onlySelection">Nur die Markierung Prüfen</param>
        /// <param name="officeLanguageID">Die Sprache für die Rechtschreibkorrektur. Bei 0 oder kleiner wird die Sprache über ExcelBase.GetSpellCheckingLanguage ermittelt.</param>
        /// <param name="onlyPrintArea">Wenn true wird nur der Druckbereich geprüft.</param>
        /// <param name="stepByStep">Die Prüfung erfolgt Zelle um Zelle</param>
        /// <returns></returns>
        public long CheckSpelling(bool onlySelection = false, int officeLanguageID = 0, bool onlyPrintArea = true, bool stepByStep = false, bool silent = false)
        {
            Range myPrintRange = null;
            Range mySelectedRange = null;
            Range myRange = null;
            Range mArea = null;
            Range tRange = null;
            Microsoft.Office.Interop.Excel.XlCalculation OldCalc;

            long count = 0;

            //Precheck
            if (officeLanguageID <= 0)
                officeLanguageID = ExcelBase.GetSpellCheckingLanguage();


            if (onlySelection)
            {
                tRange = GetSelectedRange();
            }
            else
            {
                mySelectedRange = GetSelectedRange();//Für späteren re-select.

                if (onlyPrintArea)
                {
                    // Without a print area the method returns 0, with a message unless silent.
                    myPrintRange = GetPrintAreaRange(!silent, false);
                    if (myPrintRange == null)
                        return 0; //Falls der Bereich nicht gefunden wird mit Rückmeldung abbrechen.
                }

                //Möglichst schnell alle ungeschützten sichtbaren Zellen holen.....
                tRange = GetUnprotectedCells(myPrintRange, true);
                if (tRange == null)
                {
                    if (!silent)
                        MessageBox.Show(Properties.Resources.MsgSpellCheckingNoProtectedCells, Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return 0;
                }
                // The cells are selected first, then read back through Selection, so that the
                // whole-range spell check below runs on exactly these cells.
                tRange.Select();// Vor der Spellchecking auswählen, dann überschreibt CheckSpelling die Selection mit falschem Range-Inhalt

                tRange = GetSelectedRange();
            }
            if (tRange == null)
                return 0;

            if (!stepByStep)
            {
                // Without stepByStep the method always returns 0; the number of checked cells is
                // only counted cell by cell.
                tRange.CheckSpelling(Type.Missing, Type.Missing, Type.Missing, officeLanguageID);

                //Ran-Auswahl wiederherstellen
                if (mySelectedRange != null)
                    mySelectedRange.Select();

                if (!silent)
                    MessageBox.Show(Properties.Resources.MsgSpellCheckingFinish, Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }
            else //Step by Step....dürfte wohl mehr Zeit benötigen................
            {
                OldCalc = _ws.Application.Calculation;
                if (OldCalc != XlCalculation.xlCalculationManual)
                {
                    // Calculation is set to manual during the per-cell check and restored on every
                    // exit path below, including cancel and error.
                    _ws.Application.Calculation = XlCalculation.xlCalculationManual;
                }

                try
                {
                    for (int i = 1; i <= tRange.Areas.Count; i++)
                    {
                        mArea = tRange.Areas[i];
                        for (int row = 1; row <= mArea.Rows.Count; row++)
                        {
                            for (int column = 1; column <= mArea.Columns.Count; column++)
                            {
                                myRange = mArea.Cells[row, column] as Range;
                                if (IsNormalCellOrFirstMergedCell(myRange) && myRange.Value2 != null && DVConvert.ToBoolean(myRange.HasFormula) == false)
                                {
                                    string str = (myRange.Value2.ToString()).ToLower();
                                    DateTime dtA;
                                    double dblA;
                                    // Text that parses as a number or a date is skipped, so only
                                    // real text goes to the spell checker.
                                    if (!double.TryParse(str, out dblA) && !DateTime.TryParse(str, out dtA))//Zahlen und Datumswerte überspringen 
                                    {
                                        //zell ist ein gemegter Bereich?
                                        if ((DVConvert.ToBoolean(myRange.MergeCells)))
                                        {
                                            // A merged cell is widened to its merge area so that
                                            // the whole visible field is selected and checked.
                                            myRange = myRange.MergeArea;
                                        }
                                        myRange.Select();
                                        count++;
                                        // CheckSpelling returns false when the user cancels, which
                                        // ends the whole run with -1.
                                        if (!DVConvert.ToBoolean(myRange.CheckSpelling(Type.Missing, Type.Missing, Type.Missing, officeLanguageID)))
                                        {
                                            //Prüfung manuell abgebrochen
                                            if (OldCalc != _ws.Application.Calculation)
                                            {
                                                _ws.Application.Calculation = OldCalc;
                                            }
                                            return -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    WinTools.DisplayErrorMsg(ex);
                    count = -1;
                }


                if (OldCalc != _ws.Application.Calculation)
                {
                    _ws.Application.Calculation = OldCalc;
                }

                if (!silent && count >= 0)
                    MessageBox.Show(string.Format(Properties.Resources.MsgSpellCheckingFinish + "\r" + Properties.Resources.MsgSpellCheckingAddInfo, count), Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return count;
        }
        #endregion  Rechtschreibprüfung


        #region WorkbookTools

        /// <summary>
        ///  Speichert Das ActiveSheet als PDF mit dem Namen wie das veroriginal Excel mit angehängem Blattnamen. Liefert den Pfad vom PDF-File zurück. Kann auch direkt angezeigt werden und auch einen Dateinamen übernehmen. Bei einem Blatt sollte der  Dateiname aber immer leer gelassen werden. Gibt es einen Fehler oder einen Abbruch, wird ein leerer String zurückgegeben.
        /// </summary>
        /// <param name="displayAfter">True, wenn das PDF nach der erstellung direkt angezeigt werden soll</param>
        /// <param name="filename">Wenn null, wird der Pfad vom XLS/XLSX verwenden und der Name des Originalfiles.
        /// Ist filename aber ein gefüllter String, so wird dieser verwendet.
        /// Ist filename ein leerer String,so wird versucht, mit einem Dialog einen neuen Dateiname zu bekommen. In diesem Fall wird der Pfad und Name des originalen File im Dialog verwendet. tSave as PDF or XPS
        /// </param>
        public string SaveAsPDF(bool displayAfter = false, string filename = null)
        {
            string myFullFilename = string.Empty;

            //PDF-Name erstellen
            if (filename == null)//Aufheupter, Pfad von XLS/XLSX, Vereinfachung der Unit
            {
                // An unsaved workbook has no path, so the PDF goes to the temp folder with the
                // sheet name appended. Characters not valid in a file name are removed from the
                // sheet name.
                if (string.IsNullOrEmpty(_wb.Path))
                    myFullFilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), _wb.Name + " " + _ws.Name.RemoveInvalidCharsInFilename(false) + ".pdf");
                else
                    myFullFilename = System.IO.Path.Combine(_wb.Path, System.IO.Path.GetFileNameWithoutExtension(_wb.Name) + " " + _ws.Name.RemoveInvalidCharsInFilename(false) + ".pdf");
            }
            else if (filename == string.Empty) //Dialog mit Vorschlag
            {
                Microsoft.Office.Core.FileDialog oFDialog = _ws.Application.get_FileDialog(Microsoft.Office.Core.MsoFileDialogType.msoFileDialogSaveAs);
                EvviMex.OfficeTools.Office.OfficeBase.GetFilterIndexForPDF(oFDialog, true);
                oFDialog.InitialFileName = this._wb.Path.PathAddBackslashEx();

                // -1 means the user confirmed the dialog. A chosen file without a ".pdf" extension
                // returns an empty string.
                if (oFDialog.Show() == -1)
                {
                    myFullFilename = oFDialog.SelectedItems.Item(1);
                    if (System.IO.Path.GetExtension(myFullFilename).ToLower() != ".pdf")
                        return string.Empty;
                }
                else
                {
                    return string.Empty;//Abbruch im Dialog.
                }
            }
            else //ist bereits hier irgendeine Benutzer-Übergabe
            {
                myFullFilename = filename;
            }
            try
            {
                // Alerts are off during export so Excel does not ask before overwriting an
                // existing file. Both the success path and the catch turn them on again.
                _ws.Application.DisplayAlerts = false;
                _ws.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF, myFullFilename, Microsoft.Office.Interop.Excel.XlFixedFormatQuality.xlQualityStandard, false, false, Type.Missing, Type.Missing, displayAfter);
                _ws.Application.DisplayAlerts = true;

                return myFullFilename;
            }
            catch
            {
                MessageBox.Show(string.Format(Properties.Resources.MsgErrorSaveWorksheetAsPDF.Replace("\\r\\n", "\r\n"), myFullFilename), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _ws.Application.DisplayAlerts = true;
                return string.Empty;
            }
        }
        #endregion  WorkbookTools


        #region AutoFilter

        /// <summary>
        /// Schaltet den AutoFilter aus oder löscht falls eine Tabelle gefilter wird dort die ListObject-Filter.
        /// </summary>
        /// <param name="myRange"></param>
        /// <param name="createIfNotExists"></param>
        public void AutoFilterClear(Range myRange, bool createIfNotExists = false)
        {
            if (myRange.ListObject == null)
            {
                if (myRange.Worksheet.AutoFilterMode)
                {
                    // Switching AutoFilterMode off drops all criteria. Applying the filter to
                    // field 1 with no criteria then shows the dropdown arrows again, without any
                    // filtering.
                    myRange.Worksheet.AutoFilterMode = false;
                    myRange.AutoFilter(1, mis, XlAutoFilterOperator.xlAnd, mis, mis);
                }
                else
                {
                    if (createIfNotExists)
                    {
                        myRange.AutoFilter(1, mis, XlAutoFilterOperator.xlAnd, mis, mis);
                    }
                }
            }
            else
            {
                //ListObject vorhanden, AutoFilter-Werte löschen.
                if (myRange.ListObject.AutoFilter != null)
                    myRange.ListObject.AutoFilter.ShowAllData();
            }
        }


        /// <summary>
        /// Filtert die Daten eines Ranges per AutoFilter anhand von Filterwerten, die sich oberhalb des Ranges befinden (Standard: 3 bzw. 2 Zeilen oberhalb). Ist pro Spalte nur eine der beiden Filterzellen entsperrt, wird auf deren Wert gefiltert. Sind beide entsperrt, gilt: nur von-Wert gesetzt = alles grösser/gleich, nur bis-Wert gesetzt = alles kleiner/gleich, beide gesetzt = von...bis.
        /// <para/>
        /// offsetRowFrom (optional) : Abstand zwischen dem Range und dem "von-Filterwert" <para/>
        /// offsetRowTo (optional) : Abstand zwischen dem Range und dem "bis-Filterwert" 
        /// </summary>
        /// <param name="myRange"></param>
        /// <param name="offsetRowFrom"></param>
        /// <param name="offsetRowTo"></param>
        public void AutoFilterApplyFromFilterRow(Range myRange, int offsetRowFrom = -3, int offsetRowTo = -2)
        {
            Range rf1 = null;
            Range rf2 = null;

            string sOP = string.Empty;
            object val1 = null;
            object val2 = null;

            //for each column of the range
            for (int c1 = 1; c1 <= myRange.Columns.Count; c1++)
            {
                rf1 = (myRange.Cells[1, c1] as Range).get_Offset(offsetRowFrom, 0);
                rf2 = (myRange.Cells[1, c1] as Range).get_Offset(offsetRowTo, 0);
                bool rf1Locked = DVConvert.ToBoolean(rf1.Locked, true);
                bool rf2Locked = DVConvert.ToBoolean(rf2.Locked, true);

                if (!(rf1Locked && rf2Locked))//not both locked?
                {
                    // Exactly one of the two filter cells is unlocked, and its value is used as an
                    // equality filter.
                    if ((rf1Locked && !(rf2Locked)) || (!rf1Locked && rf2Locked)) //exclusive or
                    {
                        //
                        //if only one value
                        //
                        if (rf1Locked && !(rf2Locked))
                        {
                            val1 = rf2.get_Value(mis);
                            sOP = "=";
                        }
                        else
                        {
                            val1 = rf1.get_Value(mis);
                            sOP = "=";
                        }
                        if (val1 != null && StringTools.NullStringToString(val1) != string.Empty)
                        {
                            // Dates are passed as "yyyy-MM-dd HH:mm:ss" text. Booleans are passed
                            // in the application's own language for true/false.
                            if (val1.GetType().ToString() == "System.DateTime")
                                val1 = Convert.ToDateTime((val1)).ToString("yyyy-MM-dd HH:mm:ss");
                            else if (val1.GetType().ToString() == "System.Boolean")
                            {
                                if ((bool)val1)
                                    val1 = ExcelBase.LocalizedStringForTrue(_ws.Application);
                                else
                                    val1 = ExcelBase.LocalizedStringForFalse(_ws.Application);
                            }
                            myRange.AutoFilter(c1, val1, XlAutoFilterOperator.xlAnd, mis, mis);
                        }
                    }

                    // Both cells unlocked: from only gives ">=", to only gives "<=", both give a
                    // range joined with xlAnd.
                    if (!rf1Locked && !rf2Locked) //both not locked
                    {
                        int iResult = AutoFilterFallNr(rf1.get_Value(mis), rf2.get_Value(mis));
                        switch (iResult)
                        {
                            case 0://both empty
                                break;
                            case 1://value 1
                            case 2: //value 2
                                if (iResult == 1)
                                {
                                    val1 = rf1.get_Value(mis);
                                    sOP = ">=";
                                }
                                else
                                {
                                    val1 = rf2.get_Value(mis);
                                    sOP = "<=";
                                }
                                if (val1.GetType().ToString() == "System.DateTime")
                                {
                                    val1 = Convert.ToDateTime((val1)).ToString("yyyy-MM-dd HH:mm:ss");
                                    myRange.AutoFilter(c1, sOP + val1, XlAutoFilterOperator.xlAnd, mis, mis);
                                }
                                else
                                {
                                    // A value that already starts with "=", ">" or "<" is used as
                                    // a full criterion without an added operator.
                                    if (val1.ToString().Left(1) == "=" || val1.ToString().Left(1) == ">" || val1.ToString().Left(1) == "<")
                                        myRange.AutoFilter(c1, val1, XlAutoFilterOperator.xlAnd, mis, mis);
                                    else
                                    {
                                        myRange.AutoFilter(c1, sOP + val1, XlAutoFilterOperator.xlAnd, mis, mis);
                                    }
                                }

                                break;
                            case 3://both values
                                val1 = rf1.get_Value(mis);
                                if (val1.GetType().ToString() == "System.DateTime")
                                    val1 = Convert.ToDateTime((rf1.get_Value(mis))).ToString("yyyy-MM-dd HH:mm:ss");

                                val2 = rf2.get_Value(mis);
                                if (val2.GetType().ToString() == "System.DateTime")
                                    val2 = Convert.ToDateTime((rf2.get_Value(mis))).ToString("yyyy-MM-dd HH:mm:ss");

                                myRange.AutoFilter(c1, ">=" + val1, XlAutoFilterOperator.xlAnd, "<=" + val2, mis);
                                break;
                        }

                    }
                }
            }
        }


           
        /// <summary>
        /// Returns 0 when both are empty, 1 when only the first is set, 2 when only the second is
        /// set, and 3 when both are set. null counts as empty.
        /// </summary>
        private int AutoFilterFallNr(object value1, object value2)
        {
            if (StringTools.NullStringToString(value1) == string.Empty && StringTools.NullStringToString(value2) == string.Empty)
                return 0;
            if (StringTools.NullStringToString(value1) != string.Empty && StringTools.NullStringToString(value2) == string.Empty)
                return 1;
            if (StringTools.NullStringToString(value1) == string.Empty && StringTools.NullStringToString(value2) != string.Empty)
                return 2;
            if (StringTools.NullStringToString(value1) != string.Empty && StringTools.NullStringToString(value2) != string.Empty)
                return 3;

            return -1;
        }


        /// <summary>
        /// Sucht in einer vorgegebenen Tabelle (myTable) nach einem vorgegebenen Kriterium (searchCol1 und criterium1). Zusätzlich versucht die Methode bis zu 3 weitere Kriterien zu finden. Alle Abfragen prüfen auf Exaktheit. Die Methode gibt im richtige Fall den Inhalt einer Zelle aus der Zeile in der die Suchdaten gefunden wurden (resultCol). Wurde eine Suchdaten gefunden wird immer die erste die gefunden wird verwendet. Gibt es mehr als eine gemäss Suchdaten, so werden alle andern übergangen. Liefert resultCol den Wert False zurück wird der Zeilen-Index geliefert.
        /// </summary>
        /// <param name="myTable">Tabelle in welcher die Suchdaten gesucht werden</param>
        /// <param name="resultCol">Spalte welche ausgewählt wird um sie auszugeben falls die Suchdaten gefunden wurden. Alle Daten in der Spalte werden im TEXT-Format verglichen</param>
        /// <param name="searchCol1">Spalte in welcher das Suchdatum 1 hinterlegt ist</param>
        /// <param name="criterium1">Wert des Suchdatums 1</param>
        /// <returns>Wert der Zelle (Spalte) welche ausgegeben werden soll, falls die Suchdaten alle gefunden wurden. Falls resultCol kleiner 1 ist wird die Zeile aus der myTable geliefert. Falls nichts gefunden wurde wird -1 oder null zurückgeliefert</returns>
        public object LookupInTable(Range myTable, int resultCol, int searchCol1, object criterium1)
        {
            // -2, -3 and -4 are non-positive column numbers, which switch off criteria 2 to 4.
            return LookupInTable(myTable, resultCol, searchCol1, criterium1, -2, null, -3, null, -4, null);
        }

        /// <summary>
        /// Sucht in einer vorgegebenen Tabelle (myTable) nach einem vorgegebenen Kriterium (searchCol1 und criterium1). Zusätzlich versucht die Methode bis zu 3 weitere Kriterien zu finden. Alle Abfragen prüfen auf Exaktheit. Die Methode gibt im richtige Fall den Inhalt einer Zelle aus der Zeile in der die Suchdaten gefunden wurden (resultCol). Wurde eine Suchdaten gefunden wird immer die erste die gefunden wird verwendet. Gibt es mehr als eine gemäss Suchdaten, so werden alle andern übergangen. Liefert resultCol den Wert False zurück wird der Zeilen-Index geliefert.
        /// </summary>
        /// <param name="myTable">Tabelle in welcher die Suchdaten gesucht werden</param>
        /// <param name="resultCol">Spalte welche ausgewählt wird um sie auszugeben falls die Suchdaten gefunden wurden. Alle Daten in der Spalte werden im TEXT-Format verglichen</param>
        /// <param name="searchCol1">Spalte in welcher das Suchdatum 1 hinterlegt ist</param>
        /// <param name="criterium1">Wert des Suchdatums 1</param>
        /// <param name="searchCol2">Spalte in welcher das Suchdatum 2 hinterlegt ist. Falls leer = -2</param>
        /// <param name="criterium2">Wert des Suchdatums 2</param>
        /// <returns>Wert der Zelle (Spalte) welche ausgegeben werden soll, falls die Suchdaten alle gefunden wurden. Falls resultCol kleiner 1 ist wird die Zeile aus der myTable geliefert. Falls nichts gefunden wurde wird -1 oder null zurückgeliefert</returns>
        public object LookupInTable(Range myTable, int resultCol, int searchCol1, object criterium1, int searchCol2, object criterium2)
        {
            return LookupInTable(myTable, resultCol, searchCol1, criterium1, searchCol2, criterium2, -3, null, -4, null);
        }

        /// <summary>
        /// Sucht in einer vorgegebenen Tabelle (myTable) nach einem vorgegebenen Kriterium (searchCol1 und criterium1). Zusätzlich versucht die Methode bis zu 3 weitere Kriterien zu finden. Alle Abfragen prüfen auf Exaktheit. Die Methode gibt im richtige Fall den Inhalt einer Zelle aus der Zeile in der die Suchdaten gefunden wurden (resultCol). Wurde eine Suchdaten gefunden wird immer die erste die gefunden wird verwendet. Gibt es mehr als eine gemäss Suchdaten, so werden alle andern übergangen. Liefert resultCol den Wert False zurück wird der Zeilen-Index geliefert.
        /// </summary>
        /// <param name="myTable">Tabelle in welcher die Suchdaten gesucht werden</param>
        /// <param name="resultCol">Spalte welche ausgewählt wird um sie auszugeben falls die Suchdaten gefunden wurden. Alle Daten in der Spalte werden im TEXT-Format verglichen</param>
        /// <param name="searchCol1">Spalte in welcher das Suchdatum 1 hinterlegt ist</param>
        /// <param name="criterium1">Wert des Suchdatums 1</param>
        /// <param name="searchCol2">Spalte in welcher das Suchdatum 2 hinterlegt ist. Falls leer = -2</param>
        /// <param name="criterium2">Wert des Suchdatums 2</param>
        /// <param name="searchCol3">Spalte in welcher das Suchdatum 3 hinterlegt ist. -3 für "nicht definiert"</param>
        /// <param name="criterium3">Wert des Suchdatums 3</param>
        /// <returns>Wert der Zelle (Spalte) welche ausgegeben werden soll, falls die Suchdaten alle gefunden wurden. Falls resultCol kleiner 1 ist wird die Zeile aus der myTable geliefert. Falls nichts gefunden wurde wird -1 oder null zurückgeliefert</returns>
        public object LookupInTable(Range myTable, int resultCol, int searchCol1, object criterium1, int searchCol2, object criterium2, int searchCol3, object criterium3)
        {
            return LookupInTable(myTable, resultCol, searchCol1, criterium1, searchCol2, criterium2, searchCol3, criterium3, -4, null);
        }

        /// <summary>
        /// Sucht in einer vorgegebenen Tabelle (myTable) nach einem vorgegebenen Kriterium (searchCol1 und criterium1). Zusätzlich versucht die Methode bis zu 3 weitere Kriterien zu finden. Alle Abfragen prüfen auf Exaktheit. Die Methode gibt im richtige Fall den Inhalt einer Zelle aus der Zeile in der die Suchdaten gefunden wurden (resultCol). Wurde eine Suchdaten gefunden wird immer die erste die gefunden wird verwendet. Gibt es mehr als eine gemäss Suchdaten, so werden alle andern übergangen. Liefert resultCol den Wert False zurück wird der Zeilen-Index geliefert.
        /// </summary>
        /// <param name="myTable">Tabelle in welcher die Suchdaten gesucht werden</param>
        /// <param name="resultCol">Spalte welche ausgewählt wird um sie auszugeben falls die Suchdaten gefunden wurden. Alle Daten in der Spalte werden im TEXT-Format verglichen</param>
        /// <param name="searchCol1">Spalte in welcher das Suchdatum 1 hinterlegt ist</param>
        /// <param name="criterium1">Wert des Suchdatums 1</param>
        /// <param name="searchCol2">Spalte in welcher das Suchdatum 2 hinterlegt ist. Falls leer = -2</param>
        /// <param name="criterium2">Wert des Suchdatums 2</param>
        /// <param name="searchCol3">Spalte in welcher das Suchdatum 3 hinterlegt ist. -3 für "nicht definiert"</param>
        /// <param name="criterium3">Wert des Suchdatums 3</param>
        /// <param name="searchCol4">Spalte in welcher das Suchdatum 4 hinterlegt ist. -4 für "nicht definiert"</param>
        /// <param name="criterium4">Wert des Suchdatums 4</param>
        /// <returns>Wert der Zelle (Spalte) welche ausgegeben werden soll, falls die Suchdaten alle gefunden wurden. Falls resultCol kleiner 1 ist wird die Zeile aus der myTable geliefert. Falls nichts gefunden wurde wird -1 oder null zurückgeliefert</returns>
        public object LookupInTable(Range myTable, int resultCol, int searchCol1, object criterium1, int searchCol2, object criterium2, int searchCol3, object criterium3, int searchCol4, object criterium4)
        {
            object[,] tNew = myTable.get_Value(mis) as object[,];
            int rowCount = myTable.Rows.Count;
            int colCount = myTable.Columns.Count;
            bool found = false;
            string s1 = StringTools.NullStringToString(criterium1);
            string s2 = StringTools.NullStringToString(criterium2);
            string s3 = StringTools.NullStringToString(criterium3);
            string s4 = StringTools.NullStringToString(criterium4);

            int i;
            for (i = 1; i <= rowCount; i++)
            {
                // All comparisons are done as text with exact case, so 1 and "1" match but "a" and
                // "A" do not. Only the first matching row counts.
                if (StringTools.NullStringToString(tNew[i, searchCol1]) == s1)
                {
                    if (searchCol2 > 0)
                    {
                        if (StringTools.NullStringToString(tNew[i, searchCol2]) == s2)
                        {
                            if (searchCol3 > 0)
                            {
                                if (StringTools.NullStringToString(tNew[i, searchCol3]) == s3)
                                {
                                    if (searchCol4 > 0)
                                    {
                                        if (StringTools.NullStringToString(tNew[i, searchCol4]) == s4)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        found = true;
                        break;
                    }
                }
            }

            // A resultCol below 1 returns the 1-based row index within myTable (or -1) instead of
            // a cell value.
            if (resultCol >= 1)
            {
                if (found)
                {
                    return tNew[i, resultCol];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                if (found)
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
        }


        /// <summary>
        /// Sucht in einer vorgegebenen Tabelle (myTable) nach einem vorgegebenen Kriterium (searchCol1 und criterium1). Zusätzlich versucht die Methode bis zu 3 weitere Kriterien zu finden. Alle Abfragen prüfen auf Exaktheit. Die Methode gibt im richtige Fall den Inhalt einer Zelle aus der Zeile in der die Suchdaten gefunden wurden (resultCol). Wurde eine Suchdaten gefunden wird immer die erste die gefunden wird verwendet. Gibt es mehr als eine gemäss Suchdaten, so werden alle andern übergangen. Liefert resultCol den Wert False zurück wird der Zeilen-Index geliefert.
        /// <para/>
        /// Alle Angaben im Header werden TRIM gemacht, also am Anfang und am Ende evt. Leerzeichen abgezogen. Rechtschreibung und Grossschreibung muss aber stimmen. Pro Faktor wird jeweils mit der ersten Stelle technisch aufgenommen falls die Grenze verletzt wird.
        /// </summary>
        /// <param name="myTable">Tabelle in welcher die Suchdaten gesucht werden</param>
        /// <param name="resultColName">Spalte welche ausgewählt wird. TRIM muss beachtet werden. Falls das Ergebnis leer ist, wird null zurückgegeben. Falls die Spalte nicht existiert wird ein Fehler geworfen.</param>
        /// <param name="searchColNameCriterium1">Spalte in welcher das Suchdatum 1 hinterlegt ist</param>
        /// <param name="criterium1">Wert des Suchdatums 1</param>
        /// <param name="searchColNameCriterium2">Spalte in welcher das Suchdatum 2 hinterlegt ist. Falls leer oder null, wird ignoriert</param>
        /// <param name="criterium2">Wert des Suchdatums 2</param>
        /// <param name="searchColNameCriterium3">Spalte in welcher das Suchdatum 3 hinterlegt ist. Falls leer oder null, wird ignoriert</param>
        /// <param name="criterium3">Wert des Suchdatums 3</param>
        /// <param name="searchColNameCriterium4">Spalte in welcher das Suchdatum 4 hinterlegt ist. Falls leer oder null, wird ignoriert</param>
        /// <param name="criterium4">Wert des Suchdatums 4</param>
        /// <returns>Wert der Zelle (Spalte) welche ausgegeben werden soll, falls die Suchdaten alle gefunden wurden. </returns>
        public object LookupInTableEx(Range myTable, string resultColName, string searchColNameCriterium1, object criterium1, string searchColNameCriterium2 = "", object criterium2 = null, string searchColNameCriterium3 = "", object criterium3 = null, string searchColNameCriterium4 = "", object criterium4 = null)
        {
            string sAddressOfTable = myTable.get_Address(false, false, XlReferenceStyle.xlA1, mis, mis);
            EvviMex.OfficeTools.Excel.Helper.ColumnHelper ch = new EvviMex.OfficeTools.Excel.Helper.ColumnHelper();
            // A header that cannot be read returns 0. With resultCol 0 that also means "not found"
            // in index mode.
            if (ch.Init(myTable.Rows[1, mis] as Range) <= 0)
                return 0;


            int iResultCol = -1;
            if (!string.IsNullOrEmpty(resultColName))
            {
                iResultCol = ch.GetColNrByKeyName(resultColName);
                if (iResultCol == -1)
                    throw new Exception(string.Format("Fehler, die Spalte {0} wurde in der Tabelle ({1}) nicht gefunden!", resultColName, sAddressOfTable));
            }
            else
            {
                // An empty result column name selects index mode, so the caller gets the row
                // number.
                iResultCol = 0;
            }

            int iColCriterium1 = ch.GetColNrByKeyName(searchColNameCriterium1);
            if (iColCriterium1 == -1)
                throw new Exception(string.Format("Fehler, die Spalte {0} wurde in der Tabelle ({1}) nicht gefunden!", searchColNameCriterium1, sAddressOfTable));

            int iColCriterium2 = -1;
            if (!string.IsNullOrEmpty(searchColNameCriterium2))
            {
                iColCriterium2 = ch.GetColNrByKeyName(searchColNameCriterium2);
                if (iColCriterium2 == -1)
                    throw new Exception(string.Format("Fehler, die Spalte {0} wurde in der Tabelle ({1}) nicht gefunden!", searchColNameCriterium2, sAddressOfTable));
            }
            int iColCriterium3 = -1;
            if (!string.IsNullOrEmpty(searchColNameCriterium3))
            {
                iColCriterium3 = ch.GetColNrByKeyName(searchColNameCriterium3);
                if (iColCriterium3 == -1)
                    throw new Exception(string.Format("Fehler, die Spalte {0} wurde in der Tabelle ({1}) nicht gefunden!", searchColNameCriterium3, sAddressOfTable));
            }

            int iColCriterium4 = -1;
            if (!string.IsNullOrEmpty(searchColNameCriterium4))
            {
                iColCriterium4 = ch.GetColNrByKeyName(searchColNameCriterium4);
                if (iColCriterium4 == -1)
                    throw new Exception(string.Format("Fehler, die Spalte {0} wurde in der Tabelle ({1}) nicht gefunden!", searchColNameCriterium4, sAddressOfTable));
            }

            return LookupInTable(myTable, iResultCol, iColCriterium1, criterium1, iColCriterium2, criterium2, iColCriterium3, criterium3, iColCriterium4, criterium4);

        }

        #endregion AutoFilter


        #region Borders and Errors


        /// <summary>
        /// Setzt die-Zellen-Rahmeneinstellungen für einen gegebenen Bereich.
        /// </summary>
        /// <param name="myRange">Range</param>
        /// <param name="lineStyle">xlNone, xlLineStyle.xlContinuous usw.</param>
        /// <param name="borderWeight">XlBorderWeight.xlThin usw., ignored falls LineStyle = xlNone</param>
        /// <param name="color">integer. Von aussen kann auch eine implizite String-Konvergierung to Integer für RGB-Farben angewendet werden.</param>
        /// <param name="insideVertical">applies to Property Borders to: This method does not apply to Range objects that represent a single cell.</param>
        /// <param name="insideHorizontal">applies to Property Borders to: This method does not apply to Range objects that represent a single cell.</param>
        public void SetBorder(Range myRange, Microsoft.Office.Interop.Excel.XlLineStyle lineStyle, Microsoft.Office.Interop.Excel.XlBorderWeight borderWeight, int color, bool insideVertical = true, bool insideHorizontal = true)
        {
            // Indices 7 to 10 are the four outer edges of XlBordersIndex: left, top, bottom,
            // right.
            for (int i = 7; i <= 10; i++)
            {
                myRange.Borders[(XlBordersIndex)i].LineStyle = lineStyle;
                if (lineStyle != XlLineStyle.xlLineStyleNone)
                {
                    myRange.Borders[(XlBordersIndex)i].Weight = borderWeight;

                    // Color is written only when it differs, so unchanged borders cost no extra
                    // write.
                    if (DVConvert.ToInt(myRange.Borders[(XlBordersIndex)i].Color, -1) != color)
                        myRange.Borders[(XlBordersIndex)i].Color = color;
                }
            }
            if (insideVertical)
            {
                // Inside borders exist only on ranges with more than one column (or row, below),
                // so single rows or columns skip them.
                if (myRange.Columns.Count > 1)
                {
                    myRange.Borders[XlBordersIndex.xlInsideVertical].LineStyle = lineStyle;
                    if (lineStyle != XlLineStyle.xlLineStyleNone)
                    {
                        myRange.Borders[XlBordersIndex.xlInsideVertical].Weight = borderWeight;

                        if (DVConvert.ToInt(myRange.Borders[XlBordersIndex.xlInsideVertical].Color, -1) != color)
                            myRange.Borders[XlBordersIndex.xlInsideVertical].Color = color;
                    }
                }
            }
            if (insideHorizontal)
            {
                if (myRange.Rows.Count > 1)
                {
                    myRange.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = lineStyle;
                    if (lineStyle != XlLineStyle.xlLineStyleNone)
                    {
                        myRange.Borders[XlBordersIndex.xlInsideHorizontal].Weight = borderWeight;

                        if (DVConvert.ToInt(myRange.Borders[XlBordersIndex.xlInsideHorizontal].Color, -1) != color)
                            myRange.Borders[XlBordersIndex.xlInsideHorizontal].Color = color;
                    }
                }
            }
        }

        /// <summary>
        /// Schaltet sämtliche in Frage kommenden Error-Anzeige-Fehler in Excel ab.
        /// </summary>
        public void DisableErrorCheckers(Range myRange, Microsoft.Office.Interop.Excel.XlErrorChecks errorType)
        {
            foreach (object c in myRange.Cells)
            {
                (c as Range).Errors[errorType].Ignore = true;
            }
        }

        /// <summary>
        /// Fügt einen Kommentar zu einer Zelle hinzu um dort einen Fehler anzuzeigen. Der Text wird einem evt. bereits bestehenden Kommentar angehängt, allfällige manuelle Einstellungen (manuelle grösse oder Position etc.) gehen verloren.
        /// </summary>
        /// <param name="myRange">Range wobei die Fehlerhinweise angezeigt werden sollten. Ist der Range grösser als eine Zelle, so wird der Hinweis an die linke, obere Zelle eingefügt.</param>
        /// <param name="errorText">Der Text des Hinweises</param>
        public void AddErrorInfo(Range myRange, string errorText)
        {
            Microsoft.Office.Interop.Excel.Comment c = null;
            try
            {
                c = myRange.Comment;
            }
            catch
            { }
            if (c == null)
            {
                c = myRange.AddComment(errorText);
                // Size, font and the cell fill are set only when a new comment is created. An
                // existing comment just gets the text appended on a new line.
                c.Shape.Width = 300;
                c.Shape.Height = 100;
                c.Shape.TextFrame.Characters(mis, mis).Font.Size = 10;
                // The cell fill marks the cell as carrying an error note.
                myRange.Interior.Color = 0xDBDCF2;
                c.Text(errorText, mis, mis);
            }
            else
            {
                c.Text(c.Text(mis, mis, mis) + "\r\n" + errorText, mis, mis);
            }
        }

        /// <summary>
        /// Löscht die Hintergrundfarbe, Kommentare/Error-Hinweise eines Ranges.
        /// </summary>
        /// <param name="myRange"></param>
        public void ClearErrorInfo(Range myRange)
        {
            if (myRange == null)
                return;

            myRange.Interior.ColorIndex = K.xlNone;
            myRange.ClearComments();
        }

        /// <summary>
        /// Setzt einen kommentar. Der Kommentar wird überschrieben, falls bereits vorhanden - formatierungen im Kommentar werden gelöscht. Der Kommentar wird gelöscht, wenn der Text leer ist. Ein Kommentar kann auch so formatiert werden. Der Kommentar wird aber immer der Zelle oben links hinzugefügt werden. Ein Kommentar wird dem Range-Objekt zugewiesen, d.h. falls der Range verschoben oder gelöscht wird wird auch der Kommentar gelöscht. Der Kommentar wird wieder zurückgegeben.
        /// </summary>
        /// <param name="myRange">Range, falls mehr als ein Feld vorhanden ist wird der Kommentar der CELL.OBEN.LINKS im Range zugewiesen. Sind im Range nicht alle Zellen vereingt wird der kommentar an die Zelle zugewiesen, wo der Range anfängt</param>
        /// <param name="text">Text des Kommentars</param>
        /// <param name="width">Breite falls die Zelle verändert wird. Ist der Wert kleiner 0 so wird die Breite nicht geändert.</param>
        /// <param name="height">Höhe falls Zelle in der Höhe verändert weden soll. Ist der Wert kleiner 0 so wird die Breite nicht geändert.</param>
        /// <param name="fontSize">Schriftgrösse des Kommentars. Ist der Wert kleiner 0 so wird sie nicht verändert.</param>
        public Microsoft.Office.Interop.Excel.Comment SetCellComment(Range myRange, string text, int width = -1, int height = -1, int fontSize = -1)
        {
            Microsoft.Office.Interop.Excel.Comment c = null;
            if (myRange == null)
                return null;

            // Reading Comment is wrapped in try, so any exception here leads to the "no comment"
            // path.
            try { c = myRange.Comment; }
            catch { }
            if (c != null)
            {
                // An empty text deletes an existing comment and returns null.
                if (string.IsNullOrEmpty(text))
                {
                    c.Delete();
                    return null;
                }

                //Kommentar enthalten
                c.Text(text, mis, mis);
            }
            else
            {
                //Text bleibt leer, dann kein Kommentar, also exit
                if (string.IsNullOrEmpty(text))
                    return null;
                c = myRange.AddComment(text);
            }
            //Ab hier wurde ein Text zugewiesen.
            if (width > 0)
                c.Shape.Width = width;

            if (height > 0)
                c.Shape.Height = height;

            if (fontSize > 0)
                c.Shape.TextFrame.Characters(mis, mis).Font.Size = fontSize;

            return c;
        }

        /// <summary>
        /// Löscht den Inhalt einer Zelle und einen allfälligen Kommentar
        /// </summary>
        /// <param name="clearRange">Range der geleert werden soll.</param>
        /// <param name="clearContent">True wenn Inhalt der Zelle gelöscht werden soll.</param>
        /// <param name="clearComment">True wenn Kommentar gelöscht werden soll.</param>
        /// <param name="clearBackgroundColor">True wenn Hintergrund-Farbe gelöscht werden soll (keine Farbe)</param>
        /// <param name="clearFormat">True wenn das Format der Zelle (Dezimal, Datum etc... gelöscht werden soll).</param>
        public void ClearRange(Range clearRange, bool clearContent, bool clearComment, bool clearBackgroundColor, bool clearFormat)
        {
            if (clearContent)
                clearRange.set_Value(mis, string.Empty);

            if (clearComment)
                clearRange.ClearComments();

            if (clearBackgroundColor)
                clearRange.Interior.ColorIndex = K.xlNone;

            if (clearFormat)
            {
                Range rarea, myc;
                for (int iArea = 1; iArea <= clearRange.Areas.Count; iArea++)
                {
                    rarea = clearRange.Areas[iArea];
                    // An area that is only partly merged reports MergeCells without a true/false
                    // value, and its text form is empty here. Such areas are cleared cell by cell,
                    // and each merged block is cleared once through its top-left cell.
                    if (((object)rarea.MergeCells).ToString() == "")
                    {
                        for (int row = 1; row <= rarea.Rows.Count; row++)
                        {
                            for (int col = 1; col <= rarea.Columns.Count; col++)
                            {
                                myc = rarea.Cells[row, col] as Range;
                                if (!DVConvert.ToBoolean(myc.MergeCells))
                                {
                                    myc.ClearFormats();
                                }
                                else
                                {
                                    if (myc.MergeArea.Row == myc.Row && myc.MergeArea.Column == myc.Column)
                                    {
                                        myc.MergeArea.ClearFormats();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A fully merged area is cleared through its merge area; an area without
                        // merges is cleared as a whole.
                        if (DVConvert.ToBoolean(rarea.MergeCells))
                        {
                            rarea.MergeArea.ClearFormats();
                        }
                        else
                        {
                            rarea.ClearFormats();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for an unmerged cell or the top-left cell of a merged block. Every other
        /// cell of a merged block returns false, so each block is handled only once.
        /// </summary>
        public bool IsNormalCellOrFirstMergedCell(Range myCell)
        {
            //normaler Cell?
            if (!DVConvert.ToBoolean(myCell.MergeCells))
                return true;

            //ja, richtig, aber wir sind hier in der ersten Zeile zu hause?
            if (myCell.MergeArea.Row != myCell.Row)
                return false;

            //ja, richtig, aber wir sind hier in der ersten Spalte zu hause?
            if (myCell.MergeArea.Column != myCell.Column)
                return false;

            return true;
        }

        public void ClearThisCells(List<string> nameList, bool clearContent, bool clearComment, bool clearBackgroundColor)
        {
            Range myC;
            for (int i = 0; i < nameList.Count; i++)
            {
                myC = _ws.get_Range(nameList[i]);
                if (clearContent)
                    myC.set_Value(mis, string.Empty);
                if (clearBackgroundColor)
                    myC.Interior.ColorIndex = K.xlNone;

                if (clearComment)
                    myC.ClearComments();
            }
        }
        #endregion Borders and Errors


        #region Tables
        public ListObject GetListObjectByName(string tableName, bool showError)
        {
            List<ListObject> myList = GetListObjectsByName(tableName, showError);
            if (myList.Count > 0)
                return myList[0];
            else
                return null;
        }

        public List<ListObject> GetListObjectsByName(string tableName, bool showError)
        {
            List<ListObject> myList = new List<ListObject>();
            // A "*" in the name switches to pattern matching over all tables; otherwise one direct
            // lookup is made by name.
            if (tableName.Contains("*"))
            {
                for (int i = 1; i <= _ws.ListObjects.Count; i++)
                {
                    if (_ws.ListObjects[i].Name.MatchSearchString(tableName))
                        myList.Add(_ws.ListObjects[i]);
                }
            }
            else
            {
                try
                {
                    myList.Add(_ws.ListObjects[tableName]);
                }
                catch { }
            }

            if (myList.Count == 0 & showError)
                System.Windows.Forms.MessageBox.Show("Die Tabelle mit dem Namen " + tableName + " existiert nicht auf dem Blatt " + _ws.Name, "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            return myList;
        }

        #endregion Tables


        #region GlobalAndLocalRangeNames

        /// <summary>
        /// Initialisiert alle markierten Felder mit einem lokalen Namen, deren Inhalt sie als Wert haben.
        /// </summary>
        public void FillLocalNamedRangeWithRangename()
        {
            if (MessageBox.Show("Möchtest du wirklich in alle markierten Zellen die einen LOKALEN Namen haben als Inhalt den Rangenamen der Zelle setzen? Bereits eingetragene Werte oder Formeln werden dadurch überschrieben! Die Operation kann nicht rückgängig gemacht werden.", "Warning - Änderungen auf dem Blatt " + this._ws.Name, System.Windows.Forms.MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) != DialogResult.Yes)
                return;

            Range mySelection = GetSelectedRange();
            int i = 0;
            // Only local names that refer to real ranges are used.
            List<string> nameList = GetAllLocalRangeNames(true, "*", true);
            for (int j = 0; j < nameList.Count; j++)
            {
                Range r = GetRangeByName(nameList[j]);
                // Only names that lie inside the current selection are filled.
                if (ExcelBase.IsChildRange(r, mySelection))
                {
                    // Only the top-left cell of each named range gets the name text.
                    r.get_Range("A1", mis).set_Value(mis, nameList[j]);
                    i++;
                }
            }
            MessageBox.Show(string.Format("Es wurden total {0} Zellen mit dem Namen initialisiert.", i), "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Initialisiert alle markierten Felder mit einem globalen Namen, deren Inhalt sie als Wert haben.
        /// </summary>
        public void FillGlobalNamedRangeWithRangename()
        {
            if (MessageBox.Show("Möchtest du wirklich in alle markierten Zellen die einen GLOBALEN Namen haben als Inhalt den Rangenamen der Zelle setzen? Bereits eingetragene Werte oder Formeln werden dadurch überschrieben! Die Operation kann nicht rückgängig gemacht werden.", "Warning - Änderungen auf dem Blatt " + this._ws.Name, System.Windows.Forms.MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) != DialogResult.Yes)
                return;

            Range mySelection = GetSelectedRange();
            List<string> nameList = GetAllGlobalRangeNames("*",true);
            int i = 0;
            for (int j = 0; j < nameList.Count; j++)
            {
                // The global lookup falls back to local names first, so a local name with the same
                // text wins.
                Range r = GetRangeByName(nameList[j], false, true);
                if (ExcelBase.IsChildRange(r, mySelection))
                {
                    r.get_Range("A1", mis).set_Value(mis, nameList[j]);
                    i++;
                }
            }
            MessageBox.Show(string.Format("Es wurden total {0} Zellen mit dem Namen initialisiert.", i), "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        #endregion GlobalAndLocalRangeNames


        #region ExternReferences

        /// <summary>
        /// Entfernt in allen Formeln des angegebenen Ranges (oder des UsedRange) die Referenz auf das angegebene externe Workbook.
        /// </summary>
        /// <param name="externWorkbookName"></param>
        /// <param name="myRange"></param>
        public long RemoveExternReferenceInFormulas(string externWorkbookName, Range myRange=null, bool showInfo=false)
        {
            long c=0;

            if (myRange == null)
                myRange = _ws.UsedRange;

            // HasFormula is empty when some cells hold formulas and others do not. That case, like
            // true, goes on to collect the formula cells.
            if (myRange.HasFormula.ToString() == string.Empty || DVConvert.ToBoolean(myRange.HasFormula.ToString()))
            {
                // SpecialCells keeps only formula cells. The intersection keeps the result inside
                // the requested range.
                Range doRange = myRange.SpecialCells(XlCellType.xlCellTypeFormulas, mis);
                myRange = _wb.Application.Intersect(myRange, doRange);
                if(myRange.CountLarge <1)
                    return c;

                _wb.Application.StatusBar = string.Format("Entferne externe Referenzen auf das File [{0}].  Bearbeite Blatt {1}, {2} Zellen mit Formeln gefunden.", externWorkbookName, myRange.Worksheet.Name, myRange.CountLarge);
                ApplicationControl ac = new ApplicationControl(_ws.Application);
                // Speed mode is set for the loop and restored afterwards through RestoreOldMode;
                // alerts are switched off and on around it as well.
                ac.SetSpeedMode(true, true, true);
                _wb.Application.DisplayAlerts = false;
                foreach (Range myCell in myRange)
                {
                    if (IsNormalCellOrFirstMergedCell(myCell))
                    {
                        string sOldFormula = myCell.Formula.ToString();
                        int iPos = sOldFormula.IndexOf(externWorkbookName, 0, StringComparison.CurrentCultureIgnoreCase);
                        // iPos > 0 because a formula starts with "=", so the workbook name can
                        // never sit at position 0.
                        if (iPos > 0)
                        {
                            c++;
                            // Every occurrence of the workbook name is removed in any casing,
                            // like the search above.
                            myCell.Formula = Regex.Replace(sOldFormula, Regex.Escape(externWorkbookName), string.Empty, RegexOptions.IgnoreCase);
                        }
                    }
                }
                _wb.Application.DisplayAlerts = true;
                ac.RestoreOldMode();
                _wb.Application.StatusBar = "";
            }
            if (showInfo)
                MessageBox.Show(string.Format("Auf dem Tabellenblatt [{0}] wurden {1} Zellen bereinigt.", _ws.Name, c.ToString("#,##0")), "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);

            return c;
        }

        /// <summary>
        /// Sucht im aktuellene Blatt nach externe Referenzen in Formeln
        /// </summary>
        /// <param name="showForm">Wenn true, dann wird das Ergebnis direkt in einem Dialog angezeigt.</param>
        public Dictionary<string, Helper.ReferenceSearcherInfo> FindExternalReferences(bool showForm)
        {
            Dictionary<string, Helper.ReferenceSearcherInfo> myDict = new Dictionary<string, Helper.ReferenceSearcherInfo>();
            string sFullFormula = string.Empty;
            string sFilename = string.Empty;

            Range fUsedRange = _ws.UsedRange;
            string hasFormula = (fUsedRange.HasFormula).ToString();
            // An empty HasFormula means a mix of formula and value cells, which is treated like
            // true.
            if (hasFormula == string.Empty || DVConvert.ToBoolean(hasFormula))
            {
                fUsedRange = _ws.UsedRange.SpecialCells(XlCellType.xlCellTypeFormulas);
            }
            else
            {
                fUsedRange = null;
            }

            if (fUsedRange != null)
            {
                foreach (Range aCell in fUsedRange)
                {
                    if (IsNormalCellOrFirstMergedCell(aCell))
                    {
                        sFullFormula = aCell.Formula.ToString();
                        int excM = sFullFormula.IndexOf('!');
                        if (excM > 0)
                        {
                            int LB = sFullFormula.IndexOf('[');
                            int RB = sFullFormula.IndexOf(']');
                            // An external reference looks like "=[Book.xlsx]Sheet1!A1". The
                            // brackets must come before the first '!' and in order, and the text
                            // between them is the file name.
                            if (LB > 0 && RB > 0 && RB < excM && RB > LB)
                            {
                                sFilename = sFullFormula.Substring(LB + 1, RB - LB - 1);

                                // Only the first cell found per file is kept, so each file appears
                                // once in the result.
                                if (!myDict.ContainsKey(sFilename))
                                {
                                    myDict.Add(sFilename, new Helper.ReferenceSearcherInfo(sFilename, _ws.Name, aCell.get_Address(false, false, XlReferenceStyle.xlA1, mis, mis), sFullFormula));
                                }
                            }
                        }
                    }
                }
            }

            if (showForm)
            {
                EvviMex.OfficeTools.Excel.Forms.frmSearchExternalReferences frmSE = new EvviMex.OfficeTools.Excel.Forms.frmSearchExternalReferences(myDict, _ws.Name);
                frmSE.ShowDialog();
            }

            return myDict;
        }

        /// <summary>
        /// Liefert True, wenn eine einzelne Formelzelle eine Refernenz auf ein externes Excelsheet hat. Ist sie nur Wert wird da immer gleich false geliefert
        /// </summary>
        /// <param name="myCell">MyCell soll natürlich eine Range mit einer einzelnen Zelle sein. Bei Gemergten Zellen: 1.) Falls der Range grösser ist als die Zelle wird war versucht die linke obere Zelle zu finden, bei Erfolg wird die Anfrage auf die linke obere Zelle geprüft. Bei einer einzelnen Zelle wird diese von links oben gerade von der Property .formula geprüft.</param>
        /// <returns></returns>
        public bool HasCellFormulaWithExternalReference(Range myCell)
        {
            string sFullFormula = string.Empty;

            if (IsNormalCellOrFirstMergedCell(myCell))
            {
                sFullFormula = myCell.Formula.ToString();
                // Value cells do not start with "=" and return false at once.
                if (sFullFormula.Left(1) == "=")
                {
                    int excM = sFullFormula.IndexOf('!');
                    if (excM > 0)
                    {
                        int LB = sFullFormula.IndexOf('[');
                        int RB = sFullFormula.IndexOf(']');
                        if (LB > 0 && RB > 0 && RB < excM && RB > LB)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion ExternReferences

    
        #region Tools 

        /// <summary>
        /// Befreit alle Objekte von diesem ExcelWorksheetAdapter und setzt ws und wb auf null.
        /// </summary>
        public void Dispose()
        {
            // Only the references are dropped. The COM objects are not released here.
            _ws = null;
            _wb = null;
        } 

        public override string ToString()
        {
            // The result has the form "Book.xlsx!Sheet1".
            return ((_ws.Parent as Workbook).Name + "!" + _ws.Name);
        }
        #endregion Tools
    }
}
