/*
 * Wraps one Excel table (ListObject) and reads and writes its data rows, column visibility, totals
 * and selection through Excel interop. Row and column numbers that methods take and return are
 * 1-based and counted within the table, not the sheet; the selection methods translate sheet
 * numbers into this space. Column names are resolved either live through ListColumns or through
 * case-insensitive name-to-index dictionaries, one of them cached in _colDic and reused across
 * calls. Column visibility round-trips as prefixed boolean keys in a variable collection:
 * GetVisibleColumns fills them, SetVisibleColumns applies them, and the Save/Load methods persist
 * them as XML.
 */
using EvviMex.Base;
using EvviMex.Collections;
using EvviMex.OfficeTools.Excel.Forms;
using EvviMex.OfficeTools.Excel.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace EvviMex.OfficeTools.Excel.Helper
{
    using Excel = Microsoft.Office.Interop.Excel;


	/// <summary>
	/// Most members read _myListObject directly, so a table must be assigned through the
	/// constructor or MyListObject before any other call.
	/// </summary>
	public class ListObjectHelper
    {
	    #region "Zugriff"



        /// <summary>
        /// Key prefix that marks visibility entries in a variable collection: GetVisibleColumns
        /// writes the prefix plus the column name, and SetVisibleColumns matches the prefix
        /// ignoring case and strips it to find the column.
        /// </summary>
        public const string ShowColumnPrefix = "ShowColumn_";



        private Excel.ListObject _myListObject;
        /// <summary>
        /// Name-to-index cache, filled on first use by GetColumnNrByNameFromCache (and so by
        /// ReadData); it is rebuilt only when refreshCache is passed.
        /// </summary>
        private SortedDictionary<string, int> _colDic;

        /// <summary>
        /// Leaves the table unset; MyListObject must be assigned before any member that touches the
        /// table.
        /// </summary>
        public ListObjectHelper()
        {

        }


        public ListObjectHelper(Excel.ListObject myListObject)
        {
            this._myListObject = myListObject;
        }

        /// <summary>
        /// Replacing the table here keeps any _colDic built for the previous table, so pass
        /// refreshCache to GetColumnNrByNameFromCache after a switch.
        /// </summary>
        public Excel.ListObject MyListObject
        {
            get
            {
                return _myListObject;
            }
            set
            {
                _myListObject = value;
            }
        }


        #endregion



        #region "Public"





        /// <summary>
        /// Anzahl der Datenzeilen in der Tabelle gibt Bereich ohne überschriften und punkte zurück
        /// </summary>
        public int CountDataRows
        {

            get
            {
                // DataBodyRange is null when the table has no data rows, so an empty table counts
                // 0 instead of throwing.
                if ((this._myListObject.DataBodyRange is object))
                {
                    return this._myListObject.DataBodyRange.Rows.Count;
                }
                else
                {
                    return 0;
                }
            }

        }


        public Excel.Range FirstDataCell
        {
            get
            {
                if ((this._myListObject.DataBodyRange is object))
                {
                    // Range["A1"] on a range is relative, so this is the top-left cell of the data
                    // body, not sheet cell A1.
                    return this._myListObject.DataBodyRange.Range["A1"];
                }
                else
                {
                    // Without a body, the table's top-left cell is taken by its absolute sheet
                    // address and moved one row down, giving the cell directly below the first
                    // table cell.
                    return MyListObject.Range.Worksheet.Range[MyListObject.Range.Range["A1"].Address[Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1]].Offset[1, 0];
                }
            }
        }

        /// <summary>
        /// Datensätze löschen alle in der Datenbank
        /// </summary>
        public void DeleteAllDataRows()
        {

            if (_myListObject.DataBodyRange is null)
                return;
            // EntireRow deletes whole worksheet rows, so any other content in those sheet rows is
            // removed as well.
            _myListObject.DataBodyRange.EntireRow.Delete();

        }





        /// <summary>
        /// Anzahl der Datensätze einstellen löschen löschen überschüssige hinzufügen
        /// </summary>
        public void SetCountDataRows(int countDataRows, bool deleteDataOnShrink = true)
        {

            // Zero or negative counts are ignored, so this method never shrinks a table to an
            // empty body.
            if (countDataRows < 1)
                return;

            if (_myListObject.DataBodyRange is object && _myListObject.DataBodyRange.Rows.Count == countDataRows)
                return;


            // The table's top row and its first and last column letters are captured before any
            // change, so the new address keeps the same top-left corner and width.
            int firstRow = _myListObject.Range.Row;
            string firstCol = ExcelBase.ColumnToChar(_myListObject.Range.Column);
            string lastCol = ExcelBase.ColumnToChar(_myListObject.Range.Columns.Count + _myListObject.Range.Column - 1);


            // letzte datenzeile löschen

            if (_myListObject.DataBodyRange is object)
            {

                if (deleteDataOnShrink && countDataRows < _myListObject.DataBodyRange.Rows.Count)
                {
                    // Clears the values of the surplus body rows before the resize drops them from
                    // the table; the address is relative to the body and runs from column A to the
                    // last body column, rows count+1 to the last body row (count 6 of 10 rows
                    // clears body rows 7 to 10).
                    _myListObject.DataBodyRange.Range["A" + (countDataRows + 1) + ":" + ExcelBase.ColumnToChar(_myListObject.DataBodyRange.Columns.Count) + _myListObject.DataBodyRange.Rows.Count].Value = string.Empty;
                }

            }



            // letzte Zeile berechnen

            int lastRow = firstRow + countDataRows - 1;
            // Header and totals rows lie inside the table range, so each one shown adds a row to
            // the target. Example: a table at row 5 with headers and totals and count 3 gives
            // lastRow 5+3-1=7, then 8, then 9.
            if (_myListObject.ShowHeaders)
            {
                lastRow = lastRow + 1;
            }

            if (_myListObject.ShowTotals)
            {
                lastRow = lastRow + 1;
            }


            string address = firstCol + firstRow + ":" + lastCol + lastRow;
            var newRange = (_myListObject.Parent as Excel.Worksheet).Range[address];


            // Resize applies the computed block as the new table range.
            _myListObject.Resize(newRange);



            if (_myListObject.DataBodyRange is object)
            {
                // If the body still has more rows than requested after the resize, the target is
                // shortened by one row and applied again; only one such correction is made.
                if (_myListObject.DataBodyRange.Rows.Count > countDataRows)
                {
                    lastRow = lastRow - 1;

                    address = firstCol + firstRow + ":" + lastCol + lastRow;
                    newRange = (_myListObject.Parent as Excel.Worksheet).Range[address];
                    _myListObject.Resize(newRange);


                }
            }

        }



        /// <summary>
        /// Opens the modal column-visibility form, handing it this helper, and returns the form's
        /// DialogResult.
        /// </summary>
        public DialogResult ShowDialogVisibleColumns()
        {

            var frm = new frmVisibleColumns(this);
            return frm.ShowDialog();

        }



        public void SetVisibleColumns(IVariableCollection vc, bool showWaitDialog = false)
        {

            // Returns quietly on a null or empty collection.
            if (vc is null)
                return;

            if (vc.Count == 0)
            {
                return;
            }



            // The wait dialog is positioned over the Excel application window and closed again in
            // the finally block.
            if (showWaitDialog)
            {
                WinTools.ShowPleaseWaitDialog(true, "", null, ExcelBase.GetApplicationWindowRectangle(_myListObject.Application));

            }



            // The lookup ignores case, so the key "ShowColumn_price" matches a column named Price.
            var dicColNr = GetColumnNrLookupDic();

            var appCnt = new ApplicationControl(_myListObject.Application);
            // Speed mode stays on for the batch of column changes and is restored in finally, even
            // when an error is shown.
            appCnt.SetSpeedMode(true, true, true);

            try
            {

                var listShowCol = new List<int>(vc.Count);
                var listHideCol = new List<int>(vc.Count);

                var listKeys = new List<string>(vc.Keys);

                int cntKeys = listKeys.Count;

                string keyName, vcKey;
                int colNr;
                for (int i = 0, loopTo = cntKeys - 1; i <= loopTo; i++)
                {
                    vcKey = listKeys[i];

                    // Keys without the prefix, and prefixed names with no matching column, are
                    // skipped without error.
                    if (vcKey.StartsWith(ShowColumnPrefix, StringComparison.InvariantCultureIgnoreCase))
                    {
                        keyName = vcKey.Substring(ShowColumnPrefix.Length);

                        if (dicColNr.ContainsKey(keyName))
                        {
                            colNr = dicColNr[keyName];


                            if (vc.GetVariable(vcKey, false))
                            {
                                listShowCol.Add(colNr);
                            }
                            else
                            {
                                listHideCol.Add(colNr);
                            }

                        }
                    }
                }



                // Column numbers are condensed into address groups. The side with fewer groups is
                // chosen: all table columns are first set to one state, then only those groups are
                // switched.
                var listAddressesShow = ExcelBase.OptimizeColumnAddresses(listShowCol);
                var listAddressesHide = ExcelBase.OptimizeColumnAddresses(listHideCol);


                // Example: 2 shown columns in one group against 8 hidden columns in three groups
                // hides everything and then reveals the one group. Table columns not named in the
                // collection end up hidden in this branch and visible in the other.
                if (listAddressesShow.Count < listAddressesHide.Count)
                {
                    // EntireColumn affects the whole worksheet columns under the table, not just
                    // the table cells.
                    _myListObject.Range.EntireColumn.Hidden = true;
                    ExcelBase.ShowHideColumns(_myListObject.Range, listAddressesShow, true);
                }
                else

                {
                    _myListObject.Range.EntireColumn.Hidden = false;
                    ExcelBase.ShowHideColumns(_myListObject.Range, listAddressesHide, false);
                }



            }
            catch (Exception ex)
            {
                // Errors are reported to the user and not rethrown, so callers such as
                // LoadVisibleColumns don't see them.
                WinTools.DisplayErrorMsg(ex);
            }
            finally
            {
                appCnt.RestoreOldMode();


                if (showWaitDialog)
                {
                    WinTools.ShowPleaseWaitDialog(false, "");

                }
            }



        }


        /// <summary>
        /// Fills the given collection, or a new one, and returns it; unrelated keys already in a
        /// passed collection stay untouched.
        /// </summary>
        public IVariableCollection GetVisibleColumns(IVariableCollection vc = null)
        {

            if (vc is null)
            {
                vc = new VariableCollection(false, _myListObject.ListColumns.Count);
            }


            int cnt = _myListObject.ListColumns.Count;
            string name;
            bool hidden;

            for (int i = 1; i <= cnt; i++)

            {
                name = _myListObject.ListColumns[i].Name;

                // The stored flag is true when the column width is above zero, which means the
                // column is shown; hidden columns read as width 0.
                hidden = DVConvert.ToDouble(_myListObject.ListColumns[i].Range.ColumnWidth) > 0;


                vc[ShowColumnPrefix + name] = hidden;

            }


            return vc;
        }


        public void ShowAllColumns()
        {
            // Works on the entire sheet columns spanning the data body.
            _myListObject.DataBodyRange.EntireColumn.Hidden = false;
        }

        public void HideAllColumns()
        {
            _myListObject.DataBodyRange.EntireColumn.Hidden = true;
        }

        /// <summary>
        /// Writes the current visibility flags to an XML file that LoadVisibleColumns can apply
        /// later.
        /// </summary>
        public void SaveVisibleColumns(string filename)
        {
            var vc = new VariableCollection(false, _myListObject.ListColumns.Count);

            GetVisibleColumns(vc);

            vc.SaveToXML(filename);
        }

        public bool LoadVisibleColumns(string filename, bool showError = false)
        {
            try
            {
                // Any exception while loading, or before SetVisibleColumns enters its own try
                // block, yields false; errors inside that block are shown there, and this method
                // still returns true.
                var vc = new VariableCollection(false, 50);
                vc.LoadFromXML(filename);
                SetVisibleColumns(vc);

                return true;
            }
            catch (Exception ex)
            {
                if (showError)
                {
                    // The resource text has "<br>" turned into line breaks and receives the file
                    // name as its first placeholder.
                    System.Windows.Forms.MessageBox.Show(string.Format(Resources.msgErrorReadingFile.Replace("<br>", "\r\n"), filename), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }
        }








        /// <summary>
        /// Datensatz hinzufügen 
        /// </summary>
        public int AddRow()
        {
            // Filtering is cleared only when the table has no data rows yet; when rows exist, the
            // new row is added under the current filter.
            if (_myListObject.DataBodyRange is null)
            {
                if (_myListObject.AutoFilter is object)
                {
                    _myListObject.AutoFilter.ShowAllData();
                }
            }

            // The returned Index serves as the 1-based rowNr for UpdateRow, SetValue and GetValue.
            return _myListObject.ListRows.AddEx().Index;

        }


        /// <summary>
        /// Datensatzwerte übertragen
        /// </summary>
        public void UpdateRow(int rowNr, IVariableCollection vc)
        {




            // A key counts as a column number when StringTools.OnlyNumbers returns it unchanged;
            // otherwise it counts as a column name. Example: key "3" writes column 3, and "Amount"
            // is looked up by name.
            var listKey = new List<string>(vc.Keys);

            int cntKeys = listKey.Count;


            string key, value;
            int colNr;

            int cntCols = _myListObject.ListColumns.Count;

            // The name lookup is built lazily, only when the first name key appears, and is then
            // reused for the remaining keys.
            SortedDictionary<string, int> dicColLookup = null;


            for (int i = 0; i < cntKeys; i++)
            {
                key = listKey[i];
                value = StringTools.OnlyNumbers(key);


                if (value == key)
                {
                    // Spaltennummer

                    colNr = Convert.ToInt32(value);

                    // Numbers outside 1..column count, such as "0", are dropped.
                    if (colNr > cntCols || colNr < 1)
                    {
                        colNr = -1;
                    }

                }
                else
                {
                    // SpaltenName

                    if (dicColLookup is null)
                    {
                        dicColLookup = GetColumnNrLookupDic();
                    }


                    if (!dicColLookup.TryGetValue(key, out colNr))
                    {
                        colNr = -1;
                    }
                }


                // Unknown names and out-of-range numbers leave colNr at -1, so nothing is written.
                if (colNr >= 1)
                {
                    ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, colNr]).Value = vc[key];
                }
            }


        }






        /// <summary>
        /// Writes an object's values into one row and touches only cells whose value differs.
        /// propertyColumnMapping maps property name (key) to column name (value); when it is null,
        /// each column maps to a property of the same name.
        /// </summary>
        public void UpdateRowEx<T>(int rowNr, T info, Dictionary<string, object> propertyColumnMapping)
        {


            var columnNameList = GetColumnNameList();

            IVariableCollection vc;

            if (propertyColumnMapping is null)
            {
                propertyColumnMapping = new Dictionary<string, object>(columnNameList.Count);

                foreach (string columnName in columnNameList)
                {
                    propertyColumnMapping.Add(columnName, columnName);
                }
            }


            vc = new VariableCollection(false, 30);

            // DVConvert.ConvertFromObject turns the object into a key/value collection, and its
            // keys are then reached through the mapping.
            vc = DVConvert.ConvertFromObject(info, vc);

            for (int i = 0; i <= columnNameList.Count - 1; i++)
            {
                // Picks the first mapping entry whose value equals the column name, ignoring case;
                // columns without an entry are left unchanged.
                string key = (from x in propertyColumnMapping where x.Value.ToString().Equals(columnNameList[i], StringComparison.CurrentCultureIgnoreCase) select x.Key).FirstOrDefault<string>();


                if (!string.IsNullOrEmpty(key))
                {



                    object vBefore = ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, i + 1]).Value;

                    // Empty cells and null values both become empty strings, so writing an empty
                    // value into an already empty cell counts as no change.
                    if (vBefore is null)
                    {
                        vBefore = string.Empty;
                    }


                    var vAfter = vc[key];

                    if (vAfter is null)
                    {
                        vAfter = string.Empty;
                    }



                    // Each branch compares old and new values in a form both types share and
                    // writes only on a difference; type pairs not listed fall through to an
                    // unconditional write.
                    if (vAfter.GetType() == typeof(string) && vBefore.GetType() == typeof(string))
                    {
                        if (vBefore.ToString() != vAfter.ToString())
                        {
                            ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, i + 1]).Value = vAfter;
                        }
                    }
                    else if (vAfter.GetType() == typeof(bool) && vBefore.GetType() == typeof(bool))
                    {
                        if (vBefore.ToString() != vAfter.ToString())
                        {
                            ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, i + 1]).Value = vAfter;
                        }
                    }
                    else if (vAfter.GetType() == typeof(DateTime) && vBefore.GetType() == typeof(DateTime))
                    {

                        if (Convert.ToDateTime(vBefore) != Convert.ToDateTime(vAfter))
                        {
                            ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, i + 1]).Value = vAfter;
                        }
                    }
                    else if (vBefore.GetType() == typeof(double) && DVConvert.IsNumberValue(vAfter))
                    {
                        if (Convert.ToDouble(vBefore) != Convert.ToDouble(vAfter))
                        {
                            ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, i + 1]).Value = vAfter;
                        }
                    }
                    else if (vBefore.GetType() == typeof(double) && vAfter.GetType() == typeof(DateTime))
                    {

                        double v1 = Convert.ToDouble(vBefore);
                        var v2 = Convert.ToDateTime(vAfter);

          

                        // Doubles in [0,1) are treated as a time of day and compared against that
                        // time on default(DateTime). Example: 0.5 becomes 12:00 on 1 January of
                        // year 1, and an equal new value is not written. Other doubles are always
                        // overwritten.
                        if (v1 >= 0 && v1 < 1)
                        {
                            //nur einen uhrzeitwert ohne Datum
                            DateTime dtZero = default;
                            if (dtZero.AddDays(v1) != v2)
                            {
                                ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, i + 1]).Value = vAfter;
                            }
                        }
                        else
                        {
                            ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, i + 1]).Value = vAfter;
                        }
                    }
                    else
                    {
                        ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, i + 1]).Value = vAfter;
                    }

                }
            }
        }






        /// <summary>
        /// Setzt ein Wert an bestimmter Postion
        /// </summary>
        public void SetValue(int rowNr, int colNr, object value)
        {

            ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, colNr]).Value = value;

        }



        /// <summary>
        /// Setzt ein Wert an bestimmter Postion
        /// </summary>
        public void SetValue(int rowNr, string colName, object value)
        {

            // ListColumns[colName] raises an exception for an unknown name; unlike GetColumnIndex,
            // nothing is caught here.
            int colNr = _myListObject.ListColumns[colName].Index;

            ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, colNr]).Value = value;

        }





        /// <summary>
        /// Convertiert eine Liste in ein DataArray, array enthält die Datenzeilen.
        /// </summary>
        public object[,] ConvertListToDataArray<T>(List<T> myList, Dictionary<string, object> propertyNameMapping)
        {

            // Datenfelder aufbauen

            if (myList is null)
            {
                throw new ArgumentNullException("myList");
            }

            if (propertyNameMapping is null)
            {
                throw new ArgumentNullException("propertyNameMapping");
            }

            // An empty list is rejected rather than producing an array with no rows.
            if (myList.Count == 0)
            {
                throw new ArgumentException("myList muss mindestens 1 Element beinhalten");
            }


            // Builds one property name per table column, in column order; a column with no mapping
            // entry gets an empty name, because "" + null is "". The mapping runs from property
            // name (key) to column name (value).
            var tmpColumnNameList = GetColumnNameList();
            var tmpPropertyNameList = new List<string>(tmpColumnNameList.Count);


            for (int i = 0; i < tmpColumnNameList.Count; i++)
            {
                string key = (from x in propertyNameMapping where x.Value.ToString().Equals(tmpColumnNameList[i], StringComparison.CurrentCultureIgnoreCase) select x.Key).FirstOrDefault<string>();

                tmpPropertyNameList.Add("" + key);

            }



            return DVConvert.ConvertListToDataArray<T>(myList, tmpPropertyNameList);

        }






        /// <summary>
        /// gibt alle Daten aller Datensätzen (ohne Überschrift) zurück
        /// </summary>
        public object[,] ReadData(List<string> columnNameList, bool onlyVisibleRows)
        {

            // An empty table yields an empty row list, because GetAllRowList reads the data body
            // directly; the visible-row path copes because ListRows.Count is then 0.
            var visRows = onlyVisibleRows ? GetVisibleRowList() : (CountDataRows > 0 ? GetAllRowList() : new List<int>());


            // The result is 0-based, rows by requested columns; a requested name the table lacks
            // leaves its column null.
            var data = new object[visRows.Count, columnNameList.Count];


            var bodyRange = _myListObject.DataBodyRange;

            int row;
            int colNr;
            string columnName;
            for (int i = 0; i < visRows.Count; i++)

            {
                row = visRows[i];

                for (int j = 0; j < columnNameList.Count; j++)
                {
                    columnName = columnNameList[j];

                    // Columns resolve through the _colDic cache, so if the table's columns changed
                    // after the cache was built, a refresh call is needed first.
                    colNr = GetColumnNrByNameFromCache(columnName);

                    if (colNr > 0)
                    {
                        data[i, j] = ((Excel.Range)bodyRange.Cells[row, colNr]).Value;
                    }
                }


            }

            return data;
        }





        /// <summary>
        /// ListDataRow an Position lesen
        /// </summary>
        public T GetValue<T>(int rowNr, int colNr)
        {

            // A null result from ExcelBase.CV is replaced by the empty string converted to T, so
            // string reads give "" instead of null.
            T rslt = ExcelBase.CV<T>(((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, colNr]).Value);

            if (rslt is null)
                return (T)Convert.ChangeType(string.Empty, typeof(T));

            return rslt;
        }



        public T GetValue<T>(int rowNr, string columnName, bool showError = false)
        {

            // A missing column gives "" for string and default(T) for other types; the error box
            // appears only when showError is set.
            int colNr = GetColumnIndex(columnName, showError);

            if (colNr > 0)
            {
                return GetValue<T>(rowNr, colNr);
            }

            if (typeof(T) == typeof(string))
            {
                return (T)Convert.ChangeType(string.Empty, typeof(T));
            }


            return default;





        }




        public bool HasTotalValue(int colNr)
        {

            if (_myListObject.TotalsRowRange is null)
                return false;
            // True when the totals cell in that column holds any value; a table without a totals
            // row answers false.
            return ((Excel.Range)_myListObject.TotalsRowRange.Cells[1, colNr]).Value != null;


        }



        public T GetTotalValue<T>(int colNr)
        {


            return ExcelBase.CV<T>(((Excel.Range)_myListObject.TotalsRowRange.Cells[1, colNr]).Value);

        }



        public T GetTotalValue<T>(string columnName)
        {

            // A missing column always raises the error box here and then returns default(T).
            int colNr = GetColumnIndex(columnName, true);

            if (colNr > 0)
            {
                return GetTotalValue<T>(colNr);
            }


            return default;


        }


        public int GetRowNrBySearchValue(string columnName, object searchValue)
        {


            int colNr = GetColumnIndex(columnName, true);

            // GetColumnIndex reports a missing column as -1, which is passed on; otherwise the
            // search covers only that column's data body.
            if (colNr < 0)
                return -1;

            return ExcelBase.GetIDRowEx(MyListObject.ListColumns[colNr].DataBodyRange, searchValue);


        }









        /// <summary>
        /// alle Werte des Datensatzes als Value-Collection einlesen
        /// </summary>
        public VariableCollection ReadRowData(int rowNr)
        {

            // Values are gathered in dictionary order, which is sorted by column name ignoring
            // case, not by table position; empty cells become empty strings.
            var colNrLookup = GetColumnNrLookupDic();

            var vc = new VariableCollection(false, colNrLookup.Count);



            int colNr;
            object value;

            foreach (var item in colNrLookup)
            {

                colNr = item.Value;

                value = ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, colNr]).Value;

                if (value is null) { value = string.Empty; }

                vc.Add(item.Key, value);
            }



            return vc;
        }



        /// <summary>
        /// nur bestimmte Spalten einlesen
        /// </summary>
        public VariableCollection ReadRowData(int rowNr, List<string> onlyThisKeys)
        {

            // Only the requested keys are read, matched ignoring case; unlike the full overload,
            // empty cells stay null here.
            var colNrLookup = GetColumnNrLookupDic();

            var vc = new VariableCollection(false, colNrLookup.Count);

            int colNr;
            object value;




            foreach (var item in colNrLookup)
            {

                colNr = item.Value;

                if (onlyThisKeys.Contains(item.Key, StringComparer.CurrentCultureIgnoreCase))
                {


                    value = ((Excel.Range)_myListObject.DataBodyRange.Cells[rowNr, colNr]).Value;

                    vc.Add(item.Key, value);

                }

            }



            return vc;
        }



        /// <summary>
        /// einfachen config bereich auslesen aus tabelle mit nur key und value spalte
        /// </summary>
        public VariableCollection ReadConfig()
        {
            // Expects a key/value table: column 1 holds the key, trimmed, and column 2 the value.
            // Rows with blank keys are skipped, and further columns are ignored.
            var variableCol = new VariableCollection(false);

            try
            {


                // The Value of a multi-cell range comes back as a 1-based array, which is why the
                // loop starts at 1.
                var data = (object[,])_myListObject.DataBodyRange.Value;
                int rowMax = data.GetLength(0);

                if (data.GetLength(1) < 2)
                {
                    // Any failure, including this column check, is shown in a message box, and the
                    // collection read so far is returned instead of an exception.
                    throw (new Exception("Fehler beim Lesen der Konfiguration aus der Tabelle " + _myListObject.Name + ". Die Tabelle muss mindestens 2 Spalten haben!"));
                }
                for (int rowNr = 1; rowNr <= rowMax; rowNr++)
                {
                    string key = StringTools.NullStringToString(data[rowNr, 1]).Trim();


                    if (!string.IsNullOrEmpty(key))
                    {
                        variableCol.Add(key, data[rowNr, 2]);
                    }
                }
            }
            catch (Exception ex)
            {

                System.Windows.Forms.MessageBox.Show("Fehler beim Lesen der Konfiguration aus der Tabelle " + _myListObject.Name + ".\r\n" + ex.Message, "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }


            return variableCol;
        }





        /// <summary>
        /// Nummern der ausgewählten ListDataRows(Datensätze) zurückgeben
        /// </summary>
        public List<int> GetSelectedDataRows()
        {

            // The selection counts only while the table's sheet is active; otherwise the list is
            // empty.
            if (this.MyListObject.Range.Worksheet != (this.MyListObject.Application.ActiveSheet as Excel.Worksheet))
            {
                return new List<int>();
            }


            if (MyListObject.DataBodyRange is null)
            {
                return new List<int>();
            }

            var rowNrs = ExcelBase.GetSelectedRowNumbers(this.MyListObject.Application.Selection as Excel.Range);



            // Sheet row numbers become 1-based body rows by subtracting the row above the body.
            // Example: a body starting at sheet row 6 gives offset 5; selected rows 5, 8 and 20
            // with 10 body rows give [3], since 5 maps to 0 and 20 to 15.
            int offset = MyListObject.DataBodyRange.Row - 1;

            int newScRow;
            int maxRows = MyListObject.DataBodyRange.Rows.Count;


            // Walks backwards so that RemoveAt doesn't shift entries not yet visited.
            for (int i = rowNrs.Count - 1; i >= 0; i -= 1)
            {
                newScRow = rowNrs[i] - offset;
                if ((newScRow) <= maxRows & newScRow >= 1)
                {
                    rowNrs[i] = newScRow;
                }
                else
                {
                    rowNrs.RemoveAt(i);
                }

            }
            return rowNrs;


        }





        /// <summary>
        /// Nummern der ausgewählten Spalten zurückgeben
        /// </summary>
        public List<int> GetSelectedDataColumns()
        {

            if (this.MyListObject.Range.Worksheet != (this.MyListObject.Application.ActiveSheet as Excel.Worksheet))
            {
                return new List<int>();
            }


            var colNrs = ExcelBase.GetSelectedColumnNumbers(this.MyListObject.Application.Selection as Excel.Range);



            // Columns are translated the same way: the sheet column number minus the column before
            // the body, kept only within 1..column count. Example: a body starting in column C
            // gives offset 2, so sheet column E becomes 3.
            int offset = MyListObject.DataBodyRange.Column - 1;

            int newScRow;
            int maxRows = MyListObject.DataBodyRange.Columns.Count;


            for (int i = colNrs.Count - 1; i >= 0; i -= 1)
            {
                newScRow = colNrs[i] - offset;
                if ((newScRow) <= maxRows & newScRow >= 1)
                {
                    colNrs[i] = newScRow;
                }
                else
                {
                    colNrs.RemoveAt(i);
                }

            }
            return colNrs;


        }






        /// <summary>
        /// diese Sub scrollen um die gesamte Tabelle soweit Sichtbar ist Linke obere Ecke auf den Bildschirm bringen
        /// </summary>
        public void ScrollLeftTop()
        {

            // Acts only on the active sheet; errors from the Select steps are swallowed, so the
            // call doesn't throw.
            if (this.MyListObject.Range.Worksheet != (this.MyListObject.Application.ActiveSheet as Excel.Worksheet))
            {
                return;
            }



            try
            {
                MyListObject.Range.End[Excel.XlDirection.xlToLeft].Select();
                MyListObject.Range.End[Excel.XlDirection.xlUp].Select();
            }
            catch (Exception)
            {
            }

        }



        public enum eUpdateMode
        {
            SelectOne = 1,
            SelectMulti = 2,
            SelectAll = 4,
            SelectVisible = 5

        }


        /// <summary>
        /// SelectOne keeps only the first selected row, SelectMulti all selected rows,
        /// SelectVisible the non-hidden rows and SelectAll every row; any other value returns null,
        /// which callers must handle.
        /// </summary>
        public List<int> GetRowListBySelectMode(eUpdateMode selectMode)
        {


            switch (selectMode)
            {
                case eUpdateMode.SelectOne:
                    {
                        var rows = GetSelectedDataRows();

                        if (rows.Count > 0)
                        {
                            return new List<int> { rows[0] };
                        }
                        else
                        {
                            return rows;
                        }
                    }

                case eUpdateMode.SelectMulti:



                    return GetSelectedDataRows();


                case eUpdateMode.SelectVisible:

                    return GetVisibleRowList();

                case eUpdateMode.SelectAll:

                    return GetAllRowList();

                default:

                    return null;
            }

        }


        /// <summary>
        /// Reads DataBodyRange.Rows directly, so call it only when CountDataRows is above zero, as
        /// ReadData does.
        /// </summary>
        private List<int> GetAllRowList()
        {

            var list = new List<int>(50);
            int cntRows = this.MyListObject.DataBodyRange.Rows.Count;
            for (int i = 1; i <= cntRows; i++)
            {
                list.Add(i);
            }

            return list;
        }


        #endregion


        #region "Prozedur"


        /// <summary>
        /// Without an AutoFilter object, the range's AutoFilter is invoked with no criteria;
        /// otherwise ShowAllData lifts the current filtering so all rows show.
        /// </summary>
        public void ClearAutoFilter()
        {
            if (_myListObject.AutoFilter is null)
            {
                _myListObject.Range.AutoFilter(Type.Missing, Type.Missing, Excel.XlAutoFilterOperator.xlAnd);
            }
            else
            {
                _myListObject.AutoFilter.ShowAllData();
            }
        }





        /// <summary>
        /// gibt spalten nr zurück
        /// </summary>
        public int GetColumnIndex(string columnName, bool showError = false)
        {
            // Any failure of the live ListColumns lookup, such as an unknown name, turns into -1,
            // optionally after an error box naming the column, table and sheet.
            try
            {
                return _myListObject.ListColumns[columnName].Index;
            }
            catch (Exception)
            {
                if (showError)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(Resources.msgErrorColumnInListObjectNotFound, columnName, MyListObject.Name, (MyListObject.Range.Worksheet as Excel.Worksheet).Name), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return -1;
            }

        }

        public List<string> GetColumnNameList()
        {
            int cnt = _myListObject.ListColumns.Count;

            var nameList = new List<string>(cnt);

            for (int i = 1; i <= cnt; i++)
            {
                nameList.Add(_myListObject.ListColumns[i].Name);
            }

            return nameList;
        }


        public SortedDictionary<string, int> GetColumnNrLookupDic()
        {

            // Uses current-culture comparison that ignores case and is sorted by name; Add would
            // throw on duplicates, which Excel's unique column headers rule out.
            var dic = new SortedDictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);

            int cnt = _myListObject.ListColumns.Count;

            for (int i = 1; i <= cnt; i++)
            {

                dic.Add(_myListObject.ListColumns[i].Name, _myListObject.ListColumns[i].Index);
            }


            return dic;


        }


        /// <summary>
        /// Builds _colDic on first use and rebuilds it only when refreshCache is true; lookups
        /// ignore case, and a miss gives -1, with the error box if showError is set.
        /// </summary>
        public int GetColumnNrByNameFromCache(string columnName, bool showError = false, bool refreshCache = false)
        {
            if (_colDic is null)
            {
                _colDic = GetColumnNrLookupDic();
            }
            else if (refreshCache)
            {
                _colDic = GetColumnNrLookupDic();
            }

            try
            {
                return _colDic[columnName];

            }
            catch (Exception)
            {
                if (showError)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(Resources.msgErrorColumnInListObjectNotFound, columnName, MyListObject.Name, (MyListObject.Range.Worksheet as Excel.Worksheet).Name), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                return -1;
            }



        }




        /// <summary>
        /// gibt alle Zeilennummern zurück, welche nit versteckt sind
        /// </summary>
        public List<int> GetVisibleRowList()
        {

            // Indices are 1-based list row positions; a row counts as visible unless its sheet row
            // is hidden, whether by a filter or by hand.
            int cnt = _myListObject.ListRows.Count;

            var list = new List<int>(1000);

            for (int i = 1; i <= cnt; i++)
            {
                if (!DVConvert.ToBoolean(_myListObject.ListRows[i].Range.EntireRow.Hidden))
                {
                    list.Add(i);
                }
            }

            return list;
        }


        #endregion


    }


}
