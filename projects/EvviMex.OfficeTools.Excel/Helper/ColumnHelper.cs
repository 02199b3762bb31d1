using Microsoft.Office.Interop.Excel;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EvviMex.OfficeTools.Excel.Properties;

namespace EvviMex.OfficeTools.Excel.Helper {
    /// <summary>
    /// Holds the header names und there position in excelsheet (start at 1)
    /// </summary>
    public class ColumnHelper {
        public ColumnHelper() {

        }
        /// <summary>
        /// The column names, saved in order of excel
        /// </summary>
        private Dictionary<string, int> _columnNameList;
        private List<string> _ColumnNames;
        public List<string> GetColumnNames(bool suppressEmptyNames) {
            if (suppressEmptyNames) {
                // Whitespace-only names are filtered out, but the names that are returned are not
                // trimmed.
                return _ColumnNames.Where(x => x.Trim() != string.Empty).ToList();
            } else {
                // This hands back the internal list itself, so changes made by the caller affect
                // this instance.
                return _ColumnNames;
            }
        }

        private int _offset;
        /// <summary>
        /// Loads the column names of an given header range.
        /// </summary>
        /// <param name="headerRange">Range of row to load as header.</param>
        /// <returns>Number of columns if successful otherwise -1</returns>
        public int Init(Microsoft.Office.Interop.Excel.Range headerRange, string concatSign = "|", bool autoName = false) {
            _columnNameList = new Dictionary<string, int>(headerRange.Columns.Count);
            List<string> hl = ExcelBase.SAPHeaderRangeToList(headerRange, concatSign, autoName);
            _ColumnNames = new List<string>(hl);
            // Keys are stored lower-cased and GetColNrByKeyName lower-cases its key too, so
            // lookups ignore case.
            _columnNameList = new Dictionary<string, int>(hl.Count);
            for (int i = 0; i < hl.Count; i++) {
                string headerName = hl[i].ToLower();
                // Empty header cells get no key but still take up a position, so later columns
                // keep their real place.
                if (headerName != string.Empty) {
                    // On a duplicate the method stops with -1, and the keys added so far stay in
                    // the dictionary.
                    if (_columnNameList.ContainsKey(headerName)) {
                        MessageBox.Show(string.Format("The headername {0} is not unique!", headerName), @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return -1;
                    }
                    // Positions are 1-based and relative to the start of the range, so the first
                    // header cell is 1.
                    _columnNameList.Add(headerName, i + 1);
                }
            }
            // Offset turns relative positions into sheet columns. For a range starting in column C
            // (3), the offset is 2, so relative 1 becomes absolute 3.
            _offset = headerRange.Column - 1;
            return _columnNameList.Count;
        }
        /// <summary>
        /// Initialize Header Position for CsvFiles
        /// </summary>
        /// <param name="headerline">Headerline -> StringTools.StringToStringList(headerline, delimiter, StringSplitOptions.None, true);</param>
        public int Init2(string headerline, string delimiter) {
            List<string> hl = StringTools.StringToStringList(headerline, delimiter, StringSplitOptions.None, true);
            _ColumnNames = new List<string>(hl);
            _columnNameList = new Dictionary<string, int>(hl.Count);
            for (int i = 0; i < hl.Count; i++) {
                string headerName = hl[i].ToLower();
                if (headerName != string.Empty) {
                    if (_columnNameList.ContainsKey(headerName)) {
                        MessageBox.Show(string.Format("The headername {0} is not unique!", headerName), @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return -1;
                    }
                    // Unlike Init, positions here are 0-based, matching the index into the split
                    // line. The offset is not changed.
                    _columnNameList.Add(headerName, i);
                }
            }
            return _columnNameList.Count;
        }
        /// <summary>
        /// Return the collumn position of given header name
        /// </summary>
        /// <param name="key">Key name of headercell in exceldatasheet</param>
        /// <returns>Positionsnumber of a headercell. start at 1. If fail, return -1, -2  if intern _columnList is not available</returns>
        public int GetColNrByKeyName(string key, bool absolut = false, bool showError = false) {
            // -2 means neither Init nor Init2 has run yet. This is kept apart from -1, which means
            // the name was not found.
            if (_columnNameList == null) return -2;
            int value;
            if (_columnNameList.TryGetValue(key.ToLower(), out value)) {
                if (absolut) {
                    //Falls nicht in A1
                    return value + _offset;
                } else {
                    return value;
                }

            } else {
                if (showError) {
                    MessageBox.Show(string.Format("Column [{0}] not found!", key), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return -1;
            }
        }
        public int CheckColumnsExist(List<string> colNameList, bool showError, string errorTextInfo) {
            List<string> missingCols = new List<string>();
            foreach (string col in colNameList) {
                if (GetColNrByKeyName(col) < 0) {
                    missingCols.Add(col);
                }
            }
            if (showError && missingCols.Count > 0) {
                if (string.IsNullOrEmpty(errorTextInfo)) {
                    errorTextInfo = "Folgende Spalten fehlen:\r\n\r\n";
                }
                errorTextInfo += StringTools.StringListToString(missingCols, "\r\n");
                MessageBox.Show(errorTextInfo, "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Returns 0 when every column exists, otherwise the number of missing columns negated.
            // For example, two missing columns give -2.
            return missingCols.Count * -1;
        }
    }
}
