using EvviMex.OfficeTools.Office;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace EvviMex.OfficeTools.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class ExcelBase
    {
        /// <summary>
        /// Diese Funktion setzt die Zeilenhöhe bei Zeilenumbrüchen. <br/>
        /// this function Resize the HEIGHT of a row (which has a Wraptext AND/OR a text with \n (LF)
        /// in the cells
        /// 
        /// public static void SetAutoRowHeightV(Excel.Range myTarget, Excel.Worksheet tempSheet,
        /// float minRowHeight = 12.75f, bool overrideScreenUpdating = false)
        /// </summary>
        public static void SetAutoRowHeightV(Excel.Range myTarget, Excel.Worksheet tempSheet, float minRowHeight = 12.75f, bool overrideScreenUpdating = false)
        {
            // These are assigned before the try block so the finally block always sees a defined
            // value for savedEvents.
            float myColumnWith = 0;
            double newHeight;
            Boolean savedEvents = true;
            Int32 numberOfMergedRows = 1;
            // Null arguments return before anything else, so the finally block never runs with a
            // null myTarget.
            if (myTarget == null) return;
            if (tempSheet == null) return;
            try
            {
                // Only the first cell of the target is measured. Its merge area decides which rows
                // get the new height.
                var rInsert = myTarget.Range["A1"];

                // A merged target is measured across the summed width of all its columns. Without
                // that, text would be wrapped to the first column's width only and the row would
                // come out too tall.
                if (DVConvert.ToBoolean(rInsert.MergeCells))
                {
                    for (Int32 i = 1; i <= rInsert.MergeArea.Columns.Count; i++)
                    {
                        myColumnWith += Convert.ToSingle((rInsert.MergeArea.Cells[1, i] as Excel.Range).ColumnWidth);
                    }
                    numberOfMergedRows = rInsert.MergeArea.Rows.Count;
                }
                else
                {
                    myColumnWith = Convert.ToSingle(rInsert.ColumnWidth);
                }

                if (!overrideScreenUpdating)
                    myTarget.Application.ScreenUpdating = false;

                // The prior EnableEvents state is saved so the finally block can put it back.
                // Events stay off while the temp sheet and the target rows are written.
                savedEvents = myTarget.Application.EnableEvents;
                myTarget.Application.EnableEvents = false;

                //Alles löschen
                tempSheet.Range["A1:A100"].EntireRow.Clear();

                //Spaltenbreite anpassen
                tempSheet.Range["A1"].EntireColumn.ColumnWidth = myColumnWith;

                //Schrift setzen
                tempSheet.Range["A1:A50"].Font.Name = rInsert.Font.Name;
                tempSheet.Range["A1:A50"].Font.Size = rInsert.Font.Size;
                tempSheet.Range["A1:A50"].Font.Bold = rInsert.Font.Bold;
                tempSheet.Range["A1:A50"].WrapText = true;

                //Zahlenformat
                tempSheet.Range["A1:A50"].NumberFormat = rInsert.NumberFormat;

                //Inhalt in Temp kopieren
                tempSheet.Range["A1"].Value = rInsert.Value;

                //beides wegen bug, würde sonst nicht richtig eingepasst!
                tempSheet.Range["A1"].Value = rInsert.Value;

                //Zeilenhöhe anpassen
                tempSheet.Range["A1"].EntireRow.AutoFit();

                newHeight = Convert.ToDouble(tempSheet.Range["A1"].Height);
                // AutoFit of a single cell stops near the 409-point row height limit, so tall text
                // in a merged area is split at each line feed into one temp row per line. The
                // summed height of those rows can then exceed 409 and be shared across the merged
                // rows.
                if (newHeight >= 409 && numberOfMergedRows > 1)
                {
                    //Workaround für bug in Excel von 10.09.2012
                    var s = StringTools.StringToStringList(rInsert.Value.ToString(), StringTools.Chr(10), StringSplitOptions.None);
                    var array = StringTools.ListTo2DArray(s, true);
                    tempSheet.Range["A1:A" + s.Count.ToString()].Value = array;
                    tempSheet.Range["A1:A" + s.Count.ToString()].EntireRow.AutoFit();
                    newHeight = Convert.ToDouble(tempSheet.Range["A1:A" + s.Count.ToString()].Height);
                }

                //Zeilen je verbundenen Bereich setzen
                newHeight = Math.Round(newHeight / rInsert.MergeArea.Rows.Count * 4, 0) / 4;

                if (newHeight < minRowHeight)
                    newHeight = minRowHeight;
                // Each row is capped at 409 points, and the minimum is applied first. A
                // minRowHeight above 409 therefore still ends up at 409.
                if (newHeight > 409) newHeight = 409;
                for (Int32 i = 1; i <= rInsert.MergeArea.Rows.Count; i++)
                {
                    (rInsert.MergeArea.Rows[i] as Excel.Range).RowHeight = newHeight;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and not rethrown, so callers cannot tell whether
                // the row height was actually set.
                WinTools.DisplayErrorMsg(ex);
            }
            finally
            {
                // ScreenUpdating is turned back on whenever this method turned it off, even after
                // an error. When overrideScreenUpdating is true, the caller's setting is left as
                // it is.
                if (!overrideScreenUpdating)
                    myTarget.Application.ScreenUpdating = true;
                // EnableEvents is only switched back on if it was on before. If it was already
                // off, it stays off, which is the state the caller had.
                if (savedEvents)
                {
                    myTarget.Application.EnableEvents = savedEvents;
                }
            }
        }

        /// <summary>
        /// Blendet Zeilen in einem Range basierend auf einer Liste von Zeilennummern ein oder aus.
        /// Die Zeilennummern in der Liste beziehen sich relativ auf den Range.
        /// </summary>
        /// <param name="myRange">Range im Worksheet</param>
        /// <param name="rowList">Liste von int - Zeilennummern relativ innerhalb des Range</param>
        /// <param name="bShow">Anzeigen (true) oder Ausblenden (false)</param>
        public static void ShowHideRows(Excel.Range myRange, List<int> rowList, bool bShow)
        {
            Excel.Range r = null;
            // An empty list returns before rowAdr[0] is read. A null list is not handled here.
            if (rowList.Count == 0) return;

            //Liste in Row-Adressen mit gleichen Spaltenbuchstaben optimieren
            List<string> rowAdr = OptimizeRowAddresses(rowList, "A");

            //Einzelbereiche zusammenfassen
            r = myRange.Range[rowAdr[0]];
            // The per-block addresses from OptimizeRowAddresses are joined with Union into one
            // range, so Hidden is set in a single call.
            for (int i = 1; i < rowAdr.Count; i++)
            {
                r = myRange.Application.Union(r, myRange.Range[rowAdr[i]]);
            }

            //nun verstecken bzw. einblenden
            r.EntireRow.Hidden = !bShow;
        }

        /// <summary>
        /// Zeilenscanner + Ausblenden spezieller Zeilen
        /// </summary>
        /// <param name="myRange"></param>
        /// <param name="criteria"></param>
        /// <param name="bShow"></param>
        /// <param name="casesensitiv"></param>
        public static void ShowHideSpezRows(Excel.Range myRange, string criteria, bool bShow, bool casesensitiv)
        {
            //strings optimieren für Vergleich
            if (!casesensitiv) criteria = criteria.ToLower();

            List<int> toHideList = new List<int>(100);
            int rowCount = myRange.Rows.Count;
            // The offset turns the 1-based loop index into an absolute sheet row. For example, a
            // range starting at row 5 gives i = 1 → row 5. The collected addresses are later
            // resolved against the worksheet, not against myRange.
            int startRow = myRange.Row - 1;
            for (int i = 1; i <= rowCount; i++)
            {
                // Only the first column of myRange is compared. Empty cells become an empty
                // string, so an empty criteria matches blank rows.
                string actValue = StringTools.NullStringToString(myRange.Range["A" + i.ToString()].Value);
                if (casesensitiv)
                {
                    if (criteria == actValue)
                    {
                        toHideList.Add(i + startRow);
                    }
                }
                else
                {
                    // Lower-casing both sides gives a case-insensitive match. criteria was already
                    // lower-cased at the top of the method.
                    if (criteria == actValue.ToLower())
                    {
                        toHideList.Add(i + startRow);
                    }
                }
            }

            //wenn Liste leer -> abbrechen
            if (toHideList.Count == 0) return;

            // The addresses are joined with Excel's own list separator because a multi-area
            // address string must use the separator Excel expects in the current locale.
            string internationalListSeparator = myRange.Application.get_International(Excel.XlApplicationInternational.xlListSeparator).ToString();

            //Adressliste optimieren
            List<string> rowAdr = OptimizeRowAddresses(toHideList, ColumnToChar(myRange.Column));

            //Zeilenadressen sammeln
            List<string> rowList = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rowAdr.Count; i++)
            {
                if (sb.Length > 0) sb.Append(internationalListSeparator);
                sb.Append(rowAdr[i]);

                //nach 32 Addressen -> aus Gründen von EXCEL  setzen!
                if ((i + 1) % 32 == 0)
                {
                    rowList.Add(sb.ToString());
                    sb.Clear();
                }
            }

            //Rest
            if (sb.Length > 0)
                rowList.Add(sb.ToString());

            //Zeilen verstecken/einblenden
            for (int i = 0; i < rowList.Count; i++)
            {
                myRange.Worksheet.Range[rowList[i]].EntireRow.Hidden = !bShow;
            }
        }


        /// <summary>
        /// Liste von Zeilenadressen, welche zur Zeit _jeweils_ eine Zeile abdecken wird
        /// in eine optimierte Form gebracht.
        /// </summary>
        /// <param name="rowList"></param>
        /// <returns></returns>
        public static List<string> OptimizeRowAddresses(List<Int32> rowList, string columnChar)
        {
            #region Beschreibung / Description
            //
            // Arbeitsweise der Funktion:
            //
            // Die Funktion iteriert durch die REIHENFOLGE der Liste rowList (die wir ihr übergeben). Die
            // Reihenfolge ist für das Ergebnis entscheidend, da beispielsweise nicht-aufsteigende Zeilenfolgen,
            // wie in der folgenden Liste, als einzeln verbleiben: 3, 2, 1.
            // Nur aufsteigende lückenlose Folgen werden zusammengefasst (26, 28 -> bleibt 26, 28
            //
            // Es ist also wichtig vorher aufsteigen zu sortieren und gleiche Zeilen auszufiltern (doppelte
            // werden hier nicht berücksichtigt).
            //
            #endregion Beschreibung / Description

            //Erwartet eine Liste mit Zeilen, die der Reihenfolge nach sortiert und ohne Doubletten sein muss!
            int rowCount = rowList.Count;
            // An empty input gives an empty list. Callers that index [0] must check this
            // themselves.
            if (rowCount == 0) return new List<string>();

            List<string> resultList = new List<string>(rowCount);
            if (rowCount == 1)
            {
                //Sonderfall - nur eine Zeile in der Liste
                resultList.Add(columnChar + rowList[0].ToString());
                return resultList;
            }

            //Start- und Endrow
            int rowStart = rowList[0];
            int indexStart = 0;
            bool newStartRow = false;
            for (int i = 1; i < rowCount; i++)
            {
                // Only a step of exactly +1 extends the current block. For example, 3,4,5,8 gives
                // "A3:A5" and "A8", while 5,4 stays as two single rows.
                if (rowList[i] == rowList[i - 1] + 1)
                {
                    //aufsteigende Folge -> merken!
                    newStartRow = false;
                }
                else
                {
                    //ER: Ende der vorherigen Folge erreicht / Start-Zeile ist da
                    if (i - 1 == indexStart)
                    {
                        //LR: Startzeile = Endzeile bei 1 Zeile im Werteintervall
                        resultList.Add(columnChar + rowStart.ToString());
                    }
                    else
                    {
                        //LR: Startzeile und Endzeile unterschiedlich bei mehreren Zeilen im Werteintervall
                        resultList.Add(columnChar + rowStart.ToString() + ":" + columnChar + rowList[i - 1].ToString());
                    }
                    rowStart = rowList[i];
                    indexStart = i;
                    newStartRow = true;
                }
            }

            // newStartRow is true only when the last element began a new block, so that element
            // stands alone. Otherwise the open block runs to the last element.
            if (newStartRow)
            {
                //Die letzte Zeile ist immer ein Einzel-Interval
                resultList.Add(columnChar + rowStart.ToString());
            }
            else
            {
                //Zusammenfassungen bis Ende erreicht!
                resultList.Add(columnChar + rowStart.ToString() + ":" + columnChar + rowList[rowCount - 1].ToString());
            }

            return resultList;
        }

        #region IDTabellen Suche / IDtable search methods
        /// <summary>
        /// Diese Funktion versucht geeigent auf die Suchangaben zu reagieren und eine
        /// erweiterte Suche mit auch unterschiedlichen Datentypen durchzuführen.
        /// Die Funktion unterstützt Datum, String und Numerik.
        /// 
        /// <code>
        /// Hinweis:
        ///
        /// public int GetIDColEx(Excel.Range myRange, object vID, bool showError = false,
        /// bool AutoDectectSearchType = true, bool realtiveColAddress = true)
        /// </code>
        /// Diese Funktion ermittelt die Spaltennummer anhand der vID.
        /// </summary>
        /// <param name="myRange">Bereich in dem die Suche startet</param>
        /// <param name="vID">generischer Datentype, Suchwert (finde vID)</param>
        /// <param name="showError">Wenn der Suchwert nicht gefunden wird, soll eine Fehlermeldung angezeigt werden?</param>
        /// <param name="AutoDectectSearchType">Soll automatisch der Suchtyp ermittelt werden (bei null. sonst nur typeof(vID))?</param>
        /// <param name="realtiveColAddress">Die Spaltennummer relativ zum Range (Ergebnis - 1 + Range.Column)</param>
        /// <returns>int, Spaltennummer, (0, -1) wenn der Wert nicht gefunden wurde</returns>
        public static int GetIDColEx(Excel.Range myRange, object vID, bool showError = false, bool AutoDectectSearchType = true, bool realtiveColAddress = true)
        {
            int cid = -1;

            try
            {
                //bei Datum umwandeln, da Excel keine DATE-Typen im Blatt verarbeitet
                if (vID.GetType().ToString() == "System.DateTime")
                {
                    vID = DVConvert.ToExcelDate(Convert.ToDateTime(vID));
                }
                // MATCH with type 0 is an exact match in the first row of myRange. It returns a
                // 1-based position, and a miss throws, which leads to the fallbacks below.
                cid = DVConvert.ToInt(myRange.Application.WorksheetFunction.Match(vID, myRange.Rows[1], 0));
            }
            catch
            {
                //alternative für typeof(string)
                if (AutoDectectSearchType)
                {
                    // Fallback: a numeric string is searched again as a double, because headers
                    // stored as numbers do not match their text form. Any other type is searched
                    // again as its string form.
                    if (vID.GetType().ToString() == "System.String")
                    {
                        //falls die Zelle als Datentyp xml hat, kann die Umwandlung von string in double falsch sein
                        //besser: wenn numerisch
                        if (StringTools.IsNumeric(vID.ToString()))
                        {
                            double dVID = DVConvert.ToDouble(vID);
                            try
                            {
                                cid = DVConvert.ToInt(myRange.Application.WorksheetFunction.Match(dVID, myRange.Rows[1], 0));
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        //einfach alles in String umwandeln: alternativer Auslöser müsste typeof(double
                        string sVID = vID.ToString();
                        try
                        {
                            cid = DVConvert.ToInt(myRange.Application.WorksheetFunction.Match(sVID, myRange.Rows[1], 0));
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // Zero or below means not found; -1 comes from the initial value. A found position is
            // made absolute on request. For example, range column 3 and position 2 give sheet
            // column 4.
            if (cid <= 0)
            {
                if (showError)
                {
                    MessageBox.Show(string.Format(Properties.Resources.MsgIDNotFound.Replace("\\r\\n", "\r\n"), vID, myRange.Worksheet.Name), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                if (!realtiveColAddress)
                    cid = myRange.Column + cid - 1;
            }

            return cid;
        }

        /// <summary>
        /// Diese Funktion versucht geeigent auf die Suchangaben zu reagieren und eine
        /// erweiterte Suche mit auch unterschiedlichen Datentypen durchzuführen.
        /// Die Funktion unterstützt Datum, String und Numerik.
        /// 
        /// <code>
        /// Hinweis:
        ///
        /// public int GetIDRowEx(Excel.Range myRange, object vID, bool showError = false,
        /// bool AutoDectectSearchType = true, bool realtiveRowAddress = true)
        /// </code>
        /// Diese Funktion ermittelt die Zeilennummer anhand der vID.
        /// </summary>
        /// <param name="myRange">Bereich in dem die Suche startet</param>
        /// <param name="vID">generischer Datentype, Suchwert (finde vID)</param>
        /// <param name="showError">Wenn der Suchwert nicht gefunden wird, soll eine Fehlermeldung angezeigt werden?</param>
        /// <param name="AutoDectectSearchType">Soll automatisch der Suchtyp ermittelt werden (bei null. sonst nur typeof(vID))?</param>
        /// <param name="realtiveRowAddress">Die Zeilennummer relativ zum Range (Ergebnis - 1 + Range.Row)</param>
        /// <returns>int, Zeilennummer, (0, -1) wenn der Wert nicht gefunden wurde</returns>
        public static int GetIDRowEx(Excel.Range myRange, object vID, bool showError = false, bool AutoDectectSearchType = true, bool realtiveRowAddress = true)
        {
            int rid = -1;

            try
            {
                //bei Datum umwandeln, da Excel keine DATE-Typen im Blatt verarbeitet
                if (vID.GetType().ToString() == "System.DateTime")
                {
                    vID = DVConvert.ToExcelDate(Convert.ToDateTime(vID));
                }
                rid = DVConvert.ToInt(myRange.Application.WorksheetFunction.Match(vID, myRange.Columns[1], 0));
            }
            catch
            {
                //alternative für typeof(string)
                if (AutoDectectSearchType)
                {
                    if (vID.GetType().ToString() == "System.String")
                    {
                        //falls die Zelle als Datentyp xml hat, kann die Umwandlung von string in double falsch sein
                        //besser: wenn numerisch
                        if (StringTools.IsNumeric(vID.ToString()))
                        {
                            double dVID = DVConvert.ToDouble(vID);
                            try
                            {
                                rid = DVConvert.ToInt(myRange.Application.WorksheetFunction.Match(dVID, myRange.Columns[1], 0));
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        //einfach alles in String umwandeln: alternativer Auslöser müsste typeof(double
                        string sVID = vID.ToString();
                        try
                        {
                            rid = DVConvert.ToInt(myRange.Application.WorksheetFunction.Match(sVID, myRange.Columns[1], 0));
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // Zero or below means not found. For example, a range starting at row 10 and position
            // 3 give sheet row 12 when absolute.
            if (rid <= 0)
            {
                if (showError)
                {
                    MessageBox.Show(string.Format(Properties.Resources.MsgIDNotFound.Replace("\\r\\n", "\r\n"), vID, myRange.Worksheet.Name), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                if (!realtiveRowAddress)
                    rid = myRange.Row + rid - 1;
            }

            return rid;
        }

        /// <summary>
        /// Ermittelt ab einer Startzelle die letzte gefüllte Zeile in der Spalte.
        /// Es werden bis zu maxEmptyRows leere Zeilen übersprungen.
        /// </summary>
        /// <param name="startCell">Startzelle</param>
        /// <param name="maxEmptyRows">Anzahl erlaubter Leerzeilen</param>
        /// <returns>Nummer der letzten gefüllten Zeile</returns>
        public static int GetLastRowNr(Excel.Range startCell, int maxEmptyRows = 0)
        {
            string columnChar = ColumnToChar(startCell.Column);
            int firstRow = startCell.Row;
            Excel.Worksheet ws = startCell.Worksheet;
            int actRow = firstRow;
            int emptyRows = 0;
            int lastRow = firstRow;
            // The scan continues until more than maxEmptyRows blank cells follow each other. A
            // filled cell resets the count. If the start cell is empty, the start row is still
            // returned.
            while (true)
            {
                // Blank and null cells both count as empty.
                if (StringTools.NullStringToString(ws.Range[columnChar + actRow.ToString()].Value) != string.Empty)
                {
                    lastRow = actRow;
                    emptyRows = 0;
                    actRow++;
                }
                else
                {
                    emptyRows++;
                    if (emptyRows > maxEmptyRows)
                        return lastRow;
                    actRow++;
                }
            }
        }
        #endregion IDTabellen Suche / IDtable search methods

        #region Hilfswerkzeug für gemischtere Arbeit/ Helper helper methods
        /// <summary>
        /// Generische Methode zur Typumwandlung eines Wertes mit optionalem defaultValue-Wert
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T CV<T>(object value)
        {
            return CV<T>(value, default(T));
        }

        /// <summary>
        /// Conversion order: null gives the default, then a direct type match, then the enum rules,
        /// then Convert.ChangeType. A failure in the last step returns the default, but the enum
        /// paths can throw.
        /// </summary>
        public static TVariableType CV<TVariableType>(object value, TVariableType defaultValue)
        {
            // Fall 1: null
            if (value == null)
            {
                // Wert auf den Default setzen.
                return defaultValue;
            }

            // Fall 2: TFinalReturningTyp
            if (value is TVariableType)
            {
                return (TVariableType)value;
            }

            if (value != null)
            {
                // Fall 3: Enumeration
                if (value.GetType().IsEnum || typeof(TVariableType).IsEnum)
                {
                    if (value.GetType().IsEnum && typeof(TVariableType).IsEnum)
                    {
                        return (TVariableType)value;
                    }
                    else
                    {
                        int iValue;

                        // Fall 3A: Übergabe string, Rückgabewert Enumeration
                        if (value.GetType() == typeof(string))
                        {
                            // A numeric string is taken as the enum's underlying int. Any other
                            // string is parsed by member name, ignoring case, and an unknown name
                            // throws.
                            if (int.TryParse(value.ToString(), out iValue))
                            {
                                return (TVariableType)(object)iValue;
                            }
                            else
                            {
                                return (TVariableType)Enum.Parse(typeof(TVariableType), value.ToString(), true);
                            }
                        }

                        // Fall 3B: Übergabe int / double, Rückgabewert Enumeration
                        int iValue2;
                        if (int.TryParse(value.ToString(), out iValue2))
                        {
                            return (TVariableType)(object)iValue2;
                        }

                        // Fall 3C: Übergabe Enumeration, Rückgabewert string
                        if (typeof(TVariableType) == typeof(string))
                        {
                            return (TVariableType)Convert.ChangeType(value.ToString(), typeof(TVariableType));
                        }

                        // Fall 3D: direkte Zuweisung
                        return (TVariableType)value;
                    }
                }
            }

            if (value != null)
            {
                try
                {
                    // Fall 4: Value ist von einem anderen Typ als der Rückgabetyp.
                    if (typeof(TVariableType) == typeof(Boolean))
                        return (TVariableType)Convert.ChangeType(DVConvert.ToBoolean(value), typeof(TVariableType));
                    else
                        return (TVariableType)Convert.ChangeType(value, typeof(TVariableType));
                }
                catch
                {
                    return defaultValue;
                }
            }
            else
            {
                //weitere einfache Zuweisung
                try
                {
                    return (TVariableType)value;
                }
                catch
                {
                    return defaultValue;
                }
            }
        }
        #endregion Hilfswerkzeug für gemischtere Arbeit/ Helper helper methods

        #region Bereichsnamen
        /// <summary>
        /// Gibt den Namen eines bestimmten Objektes zurück.
        /// 
        /// Skipped vollständig Exceptions
        /// </summary>
        /// <param name="myRange"></param>
        /// <returns>eindeutiger Name im jeweiligen Geltungsbereich; nicht berücksichtigt: gleicher Bereich mit unterschiedlichen Namen</returns>
        public static string GetRangeName(Microsoft.Office.Interop.Excel.Range myRange)
        {
            Excel.Name xlName = null;

            // For a merged first cell, the name on A1 is tried before the name of the whole range.
            // A missing name throws, and that is swallowed and treated as no name.
            if (DVConvert.ToBoolean(myRange.Range["A1"].MergeCells))
            {
                //A1 im Range ist verbunden -> zuerst Name von A1
                try
                {
                    xlName = myRange.Range["A1"].Name as Excel.Name;
                }
                catch
                {
                }

                if (xlName == null)
                {
                    try
                    {
                        xlName = myRange.Name as Excel.Name;
                    }
                    catch
                    { }
                }
            }
            else
            {
                try
                {
                    xlName = myRange.Name as Excel.Name;
                }
                catch
                {
                }
            }

            if (xlName != null)
            {
                return xlName.Name;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gibt basierend auf einem Bereichsnamen object Range zurück.
        /// 
        /// Skipped vollständig Exceptions
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="rangeName"></param>
        /// <returns></returns>
        public static Excel.Range GetRangeByName(Excel.Workbook wb, string rangeName)
        {
            try
            {
                // An unknown name or a name that does not refer to a range throws, and that is
                // returned as null.
                return wb.Names.Item(rangeName, mis, mis).RefersToRange;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gibt basierend auf einem Bereichsnamen object Range zurück.
        /// 
        /// Skipped vollständig Exceptions
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="rangeName"></param>
        /// <returns></returns>
        public static Microsoft.Office.Interop.Excel.Range GetRangeByName(Microsoft.Office.Interop.Excel.Worksheet ws, string rangeName, bool showWarningIfMissing = false, bool includeGlobalName = false)
        {
            Excel.Range returnRange = null;

            try
            {
                // The sheet-scoped name is tried first. The workbook-scoped name is only tried if
                // it fails and includeGlobalName is set.
                returnRange = ws.Names.Item(rangeName, Type.Missing, Type.Missing).RefersToRange;
                return returnRange;
            }
            catch
            {
                if (includeGlobalName)
                {
                    try
                    {
                        returnRange = (ws.Parent as Excel.Workbook).Names.Item(rangeName, Type.Missing, Type.Missing).RefersToRange;
                        return returnRange;
                    }
                    catch
                    {
                    }
                }
            }

            if (showWarningIfMissing && returnRange == null)
            {
                MessageBox.Show(string.Format(Properties.Resources.MsgRangeByNameNotFound.Replace("\\r\\n", "\r\n"), rangeName), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return returnRange;
        }

        /// <summary>
        /// Setzt einen RangeName für ein @target.
        /// Sichtbarkeit global.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="rangeName"></param>
        public static string AddRangeName(Excel.Range target, string rangeName)
        {
            return AddRangeName(target, rangeName, false, true);
        }

        /// <summary>
        /// Setzt einen RangeName für ein @target.
        /// Lokaler Name wird erzeugt wie in Excel: 'BlattName'!RangeName.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="rangeName"></param>
        public static string AddRangeName(Excel.Range target, string rangeName, bool local, bool visible)
        {
            Excel.Worksheet wsLocal = null;
            try
            {
                //Workbook
                Excel.Workbook wb = (target.Parent as Excel.Worksheet).Parent as Excel.Workbook;
                string actRangeName = rangeName;
                if (local)
                {
                    wsLocal = target.Parent as Excel.Worksheet;
                    // A local name gets the sheet prefix in quotes, for example 'Sheet 1'!Total,
                    // so sheet names with spaces still work.
                    actRangeName = "'" + wsLocal.Name + "'!" + actRangeName;
                }

                //add name
                wb.Names.Add(actRangeName, target, visible, mis, mis, mis, mis, mis, mis, mis, mis);
                wsLocal = null;
                return actRangeName;
            }
            catch (Exception ex)
            {
                wsLocal = null;
                // Any failure, such as an invalid or duplicate name, is wrapped in
                // MSOfficeException and rethrown.
                throw new MSOfficeException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Löscht Range-Names im WB: alle oder nur solche mit ungültigem bzw. externem Bezug
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="onlyWithInvalidReference"></param>
        /// <param name="onlyWithExternalReference"></param>
        /// <param name="allNames"></param>
        /// <returns></returns>
        public static int DeleteRangeNames(Excel.Workbook wb, bool onlyWithInvalidReference, bool onlyWithExternalReference, bool allNames)
        {
            int counter = 0;
            if (allNames)
            {
                counter = wb.Names.Count;
                // Names are deleted from the end because deleting one shifts the indexes of those
                // after it.
                for (int index = counter; index >= 1; index--)
                    wb.Names.Item(index, mis, mis).Delete();
            }
            else
            {
                //names must be deleted backwards !!

                if (onlyWithInvalidReference)
                {
                    for (int index = wb.Names.Count; index >= 1; index--)
                    {
                        // A name counts as invalid when its RefersTo contains #REF. The two
                        // filters run one after the other, so both can apply in a single call.
                        if (wb.Names.Item(index, mis, mis).RefersTo.ToString().IndexOf("#REF", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            wb.Names.Item(index, mis, mis).Delete();
                            counter++;
                        }
                    }
                }

                if (onlyWithExternalReference)
                {
                    for (int index = wb.Names.Count; index >= 1; index--)
                    {
                        // A "[" in RefersTo marks a reference to another workbook.
                        if (wb.Names.Item(index, mis, mis).RefersTo.ToString().IndexOf("[") >= 0)
                        {
                            wb.Names.Item(index, mis, mis).Delete();
                            counter++;
                        }
                    }
                }
            }

            return counter;
        }

        /// <summary>
        /// Entfernt globale Namen (ohne Blattpräfix) aus der Liste
        /// </summary>
        /// <param name="myList"></param>
        public static void RemoveGlobalNamesInList(List<string> myList)
        {
            for (int i = myList.Count - 1; i >= 0; i--)
            {
                if (myList[i].IndexOf('!') < 0)
                {
                    myList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Gibt die Tabellennamen (Blattpräfix) der Bereichsnamen zurück.
        /// Bei globalen Bereichsnamen wird ein leerer String geliefert.
        /// </summary>
        /// <param name="myList"></param>
        /// <returns></returns>
        public static List<string> GetTableNamesFromRangeNames(List<string> myList)
        {
            int findCharPos;
            List<string> output = new List<string>(myList.Count);
            for (int i = 0; i < myList.Count; i++)
            {
                findCharPos = myList[i].IndexOf('!');
                if (findCharPos >= 0)
                {
                    // Everything before '!' is kept, so local names still carry their quotes, for
                    // example 'Sheet 1'.
                    output.Add(StringTools.Left(myList[i], findCharPos));
                }
                else
                {
                    output.Add(string.Empty);
                }
            }
            return output;
        }
        #endregion Bereichsnamen

        #region Formelwerkzeug / Formulas tool
        /// <summary>
        /// Hinweis: legacy, noch nicht überall länderübergreifend nachgezogen!
        /// </summary>
        /// <param name="myRange"></param>
        /// <param name="formula"></param>
        public static void SetFormula(Excel.Range myRange, string formula)
        {
            object[] parameters = new object[1];
            parameters[0] = formula;
            // The formula is set through late binding with the ciUS culture, so it must be written
            // in that culture's syntax and separators.
            typeof(Excel.Range).InvokeMember("Formula", BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, myRange, parameters, ciUS);
        }

        /// <summary>
        /// Gibt immer ein object[,] zurück (auch bei einer Zelle).
        /// </summary>
        /// <param name="myRange"></param>
        /// <returns></returns>
        public static object[,] GetFormula(Excel.Range myRange)
        {
            //wichtig ist, dass bei 1Cell immer ein object[,] zurück kommt!

            object returnObject = typeof(Excel.Range).InvokeMember("Formula", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, myRange, new object[] { }, ciUS);

            // A single cell gives back a scalar. It is wrapped into a 1-based 1x1 array so that
            // callers always index [1,1] as they would for a multi-cell range.
            if (myRange.Rows.Count == 1 && myRange.Columns.Count == 1)
            {
                Array tmpArr = Array.CreateInstance(typeof(string), new int[2] { 1, 1 }, new int[2] { 1, 1 });
                tmpArr.SetValue(returnObject.ToString(), 1, 1);
                return tmpArr as string[,];
            }
            else
            {
                return returnObject as object[,];
            }
        }

        /// <summary>
        /// NumberFormat abbilden
        /// Hinweis: legacy, noch nich überall länderübergreifend nachgezogen!
        /// </summary>
        /// <param name="myRange"></param>
        /// <param name="format"></param>
        public static void SetNumberFormat(Excel.Range myRange, string format)
        {
            object[] parameters = new object[1];
            parameters[0] = format;
            typeof(Excel.Range).InvokeMember("NumberFormat", BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, myRange, parameters, ciUS);
        }

        /// <summary>
        /// NumberFormat abbilden
        /// Hinweis: legacy, noch nich überall länderübergreifend nachgezogen!
        /// </summary>
        /// <param name="myRange"></param>
        public static string GetNumberFormat(Excel.Range myRange)
        {
            object temp = typeof(Excel.Range).InvokeMember("NumberFormat", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, myRange, new object[] { }, ciUS);
            if (temp != null)
            {
                return temp.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Setzt die Formatvorlage eines Bereichs.
        /// </summary>
        /// <param name="myRange"></param>
        /// <param name="style"></param>
        public static void SetStyle(Excel.Range myRange, string style)
        {
            object[] parameters = new object[1];
            parameters[0] = style;
            typeof(Excel.Range).InvokeMember("Style", BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, myRange, parameters, ciUS);
        }
        #endregion Formelwerkzeug / Formulas tool

        #region Zellenwerkzeug / Cell methods
        public static T GetCellValue<T>(Excel.Worksheet ws, int row, int col)
        {
            return CV<T>((ws.Cells[row, col] as Excel.Range).get_Value(mis));
        }
        public static T GetCellValue<T>(Excel.Worksheet ws, int row, int col, T defaultValue)
        {
            return CV<T>((ws.Cells[row, col] as Excel.Range).get_Value(mis), defaultValue);
        }

        public static T GetCellValue<T>(Excel.Worksheet ws, string address)
        {
            return CV<T>(ws.Range[address].get_Value(mis));
        }
        public static T GetCellValue<T>(Excel.Worksheet ws, string address, T defaultValue)
        {
            try
            {
                return CV<T>(ws.Range[address].get_Value(mis), defaultValue);
            }
            catch
            {
                MessageBox.Show(string.Format(Properties.Resources.MsgRangeByNameNotFound.Replace("\\r\\n", "\r\n"), ws.Name + "!" + address), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return defaultValue;
            }
        }

        public static T GetCellValue<T>(Excel.Workbook wb, string cellName)
        {
            return CV<T>(wb.Names.Item(cellName, mis, mis).RefersToRange.get_Value(mis));
        }
        public static T GetCellValue<T>(Excel.Workbook wb, string cellName, T defaultValue)
        {
            try
            {
                return CV<T>(wb.Names.Item(cellName, mis, mis).RefersToRange.get_Value(mis), defaultValue);
            }
            catch
            {
                MessageBox.Show(string.Format(Properties.Resources.MsgRangeByNameNotFound.Replace("\\r\\n", "\r\n"), cellName), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return defaultValue;
            }
        }

        public static T GetCellValue<T>(Excel.Range r, int row, int col)
        {
            return CV<T>((r.Cells[row, col] as Excel.Range).get_Value(mis));
        }
        public static T GetCellValue<T>(Excel.Range r, int row, int col, T defaultValue)
        {
            return CV<T>((r.Cells[row, col] as Excel.Range).get_Value(mis), defaultValue);
        }

        public static T GetCellValue<T>(Excel.Range r, string address)
        {
            return CV<T>(r.Range[address].get_Value(mis));
        }
        public static T GetCellValue<T>(Excel.Range r, string address, T defaultValue)
        {
            return CV<T>(r.Range[address].get_Value(mis), defaultValue);
        }

        public static T GetCellText<T>(Excel.Worksheet ws, string address)
        {
            return CV<T>(ws.Range[address].Text);
        }
        public static T GetCellText<T>(Excel.Worksheet ws, string address, T defaultValue)
        {
            return CV<T>(ws.Range[address].Text, defaultValue);
        }

        /// <summary>
        /// Schreibt einen Wert in die erste Zelle des Bereichs
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="nameOrAddress"></param>
        /// <param name="value"></param>
        /// <param name="showError"></param>
        public static void SetCellValue(Excel.Worksheet ws, string nameOrAddress, object value, bool showError = false)
        {
            try
            {
                // Only the first cell of the named or addressed range is written. Errors are
                // swallowed and shown only when showError is set.
                ws.Range[nameOrAddress].Range["A1"].Value = value;
            }
            catch
            {
                if (showError)
                {
                    MessageBox.Show(string.Format(Properties.Resources.MsgRangeByNameNotFound.Replace("\\r\\n", "\r\n"), nameOrAddress), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Schreibt einen Wert in die erste Zelle des Bereichs
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="nameOrAddress"></param>
        /// <param name="value"></param>
        /// <param name="showError"></param>
        public static void SetCellValue(Excel.Workbook wb, string nameOrAddress, object value, bool showError = false)
        {
            try
            {
                // A name is resolved through wb.Names. Otherwise the address is resolved on the
                // sheet given before '!' or on the active sheet of wb.
                Excel.Range target;
                try
                {
                    target = wb.Names.Item(nameOrAddress, mis, mis).RefersToRange;
                }
                catch
                {
                    int sep = nameOrAddress.LastIndexOf('!');
                    Excel.Worksheet ws = sep < 0 ? wb.ActiveSheet as Excel.Worksheet : wb.Worksheets[nameOrAddress.Substring(0, sep).Trim('\'').Replace("''", "'")] as Excel.Worksheet;
                    target = ws.Range[nameOrAddress.Substring(sep + 1)];
                }
                target.Range["A1"].Value = value;
            }
            catch
            {
                if (showError)
                {
                    MessageBox.Show(string.Format(Properties.Resources.MsgRangeByNameNotFound.Replace("\\r\\n", "\r\n"), nameOrAddress), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion Zellenwerkzeug / Cell methods

        #region Range-Tools

        /// <summary>
        /// Gibt ein 2-dimensionales String-Array zurück.
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string[,] RangeToStringArray(Excel.Range r)
        {
            int rCnt = r.Rows.Count;
            int cCnt = r.Columns.Count;
            string[,] output = new string[rCnt, cCnt];
            object[,] casted = r.get_Value(mis) as object[,];
            // A single cell gives back a scalar, not an array. The output is 0-based, while
            // Excel's array is 1-based, which is why indexes are shifted by 1 below.
            if (casted == null)
            {
                //scalar kein ein-dimensionales OBJ-Array
                if (r.get_Value(mis) != null) output[0, 0] = r.get_Value(mis).ToString(); else output[0, 0] = string.Empty;
                return output;
            }
            for (int nRows = 1; nRows <= rCnt; nRows++)
            {
                for (int nColumns = 1; nColumns <= cCnt; nColumns++)
                {
                    //leere Zellen werden als "" übernommen
                    if (casted[nRows, nColumns] == null) output[nRows - 1, nColumns - 1] = string.Empty; else output[nRows - 1, nColumns - 1] = casted[nRows, nColumns].ToString();
                }
            }
            return output;
        }

        /// <summary>
        /// Gibt ein 2-dimensionales Double-Array zurück.
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static double[,] RangeToDoubleArray(Excel.Range r)
        {
            int rCnt = r.Rows.Count;
            int cCnt = r.Columns.Count;
            double[,] output = new double[rCnt, cCnt];
            object[,] casted = r.get_Value(mis) as object[,];
            if (casted == null)
            {
                //scalar kein ein-dimensionales OBJ-Array
                object single = r.get_Value(mis);
                if (single != null) output[0, 0] = Convert.ToDouble(single);
                return output;
            }
            for (int nRows = 1; nRows <= rCnt; nRows++)
            {
                for (int nColumns = 1; nColumns <= cCnt; nColumns++)
                {
                    //missing values (nulls within a range) are assigned as 0
                    if (casted[nRows, nColumns] == null) output[nRows - 1, nColumns - 1] = 0; else output[nRows - 1, nColumns - 1] = Convert.ToDouble(casted[nRows, nColumns]);
                }
            }
            return output;
        }

        #endregion Range-Tools
    }
}
