using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvviMex.Collections;
using EvviMex.OfficeTools.Office;
using Microsoft.Office.Interop.Excel;

namespace EvviMex.OfficeTools.Excel
{
    /// <summary>
    /// Wraps an Excel workbook: its sheets, names, document properties and the printing of a
    /// choice of sheets
    /// </summary>
    public class ExcelWorkbookAdapter : IDisposable
    {
        private const string PropertyName_Password = "dvDocPW";
        private const string PropertyName_SheetsToPrint = "dvSheetsToPrint";

        private Workbook _wb;
        private OfficePropertiesCollection _wpc;
        private string _password;

        public ExcelWorkbookAdapter(Workbook wb)
        {
            _wb = wb;
            _wpc = new OfficePropertiesCollection(wb);
        }

        /// <summary>
        /// The wrapped workbook
        /// </summary>
        public Workbook WB
        {
            get { return _wb; }
        }

        /// <summary>
        /// Folder of the workbook, empty while it was never saved
        /// </summary>
        public string Path
        {
            get { return _wb.Path; }
        }

        public Range ActiveCell
        {
            get { return _wb.Application.ActiveCell; }
        }

        /// <summary>
        /// The active sheet of the workbook, null if it is a chart sheet
        /// </summary>
        public Worksheet ActiveWorksheet
        {
            get { return _wb.ActiveSheet as Worksheet; }
        }

        /// <summary>
        /// The custom document properties of the workbook
        /// </summary>
        public OfficePropertiesCollection CustomDocProperties
        {
            get { return _wpc; }
        }

        /// <summary>
        /// The variables of the workbook; they are kept in its custom document properties
        /// </summary>
        public IVariableCollection Variables
        {
            get { return _wpc; }
        }

        /// <summary>
        /// Password of the sheet protection, kept encrypted in a document property; empty if none
        /// </summary>
        public string Password
        {
            get
            {
                if (_password == null)
                {
                    _password = _wpc.GetProperty<string>(PropertyName_Password, string.Empty);
                    if (_password != string.Empty)
                        _password = StringTools.DecryptMessage(_password, Constants.Base.OfficeKeyPW) ?? string.Empty;
                }
                return _password;
            }
            set
            {
                _password = value ?? string.Empty;
                if (_password == string.Empty)
                    _wpc.DeleteProperty(PropertyName_Password);
                else
                    _wpc.SetProperty(PropertyName_Password, StringTools.EncryptMessage(_password, Constants.Base.OfficeKeyPW));
            }
        }

        /// <summary>
        /// Names of the worksheets in their order
        /// </summary>
        /// <param name="onlyVisible">Leave out hidden and very hidden sheets</param>
        /// <param name="includeCharts">Also list the chart sheets</param>
        public List<string> GetAllSheetNames(bool onlyVisible, bool includeCharts)
        {
            Sheets sheets = includeCharts ? _wb.Sheets : _wb.Worksheets;
            List<string> names = new List<string>(sheets.Count);
            for (int i = 1; i <= sheets.Count; i++)
            {
                dynamic sh = sheets[i];
                if (!onlyVisible || (XlSheetVisibility)sh.Visible == XlSheetVisibility.xlSheetVisible)
                    names.Add((string)sh.Name);
            }
            return names;
        }

        /// <summary>
        /// Names of the worksheets selected (grouped) in the active window
        /// </summary>
        public List<string> GetAllSelectedWorksheetNames()
        {
            List<string> names = new List<string>();
            foreach (object sh in _wb.Windows[1].SelectedSheets)
            {
                if (sh is Worksheet)
                    names.Add(((Worksheet)sh).Name);
            }
            return names;
        }

        public Range GetSelectedRange()
        {
            return _wb.Application.Selection as Range;
        }

        public Worksheet GetWorksheetByCodeName(string codeName, bool showError = true)
        {
            return ExcelBase.GetWorksheetByCodeName(_wb, codeName, showError);
        }

        public Worksheet GetWorksheetByName(string sheetName, bool showError = false)
        {
            return ExcelBase.GetWorksheetByName(_wb, sheetName, showError);
        }

        /// <summary>
        /// Name of the range (e.g. "Sheet1!Total" or "Total"); empty if it has none
        /// </summary>
        public string GetRangeName(Range myRange)
        {
            return ExcelBase.GetRangeName(myRange);
        }

        /// <summary>
        /// Deletes the names of the workbook, all or only those with an invalid reference (#REF)
        /// </summary>
        /// <returns>Count of deleted names</returns>
        public int DeleteRangeNames(bool onlyWithInvalidReference)
        {
            return ExcelBase.DeleteRangeNames(_wb, onlyWithInvalidReference, false, !onlyWithInvalidReference);
        }

        /// <summary>
        /// Puts the comments of the cells in myRange next to their cell again
        /// </summary>
        /// <param name="myRange">Range whose comments are moved</param>
        /// <param name="offsetLeft">Distance from the right border of the cell (points)</param>
        /// <param name="offsetTop">Distance from the top of the cell (points)</param>
        /// <param name="width">New width of the comment, 0 keeps it</param>
        /// <param name="height">New height of the comment, 0 keeps it</param>
        public void ReAdjustAllComments(Range myRange, float offsetLeft, float offsetTop, float width, float height)
        {
            foreach (Comment c in myRange.Worksheet.Comments)
            {
                Range cell = c.Parent as Range;
                if (!ExcelBase.IsChildRange(cell, myRange))
                    continue;
                if (width > 0)
                    c.Shape.Width = width;
                if (height > 0)
                    c.Shape.Height = height;
                c.Shape.Left = Convert.ToSingle(cell.Left) + Convert.ToSingle(cell.Width) + offsetLeft;
                c.Shape.Top = Convert.ToSingle(cell.Top) + offsetTop;
            }
        }

        public void SetWorkbookVariable(string variableName, object value, bool visible = true)
        {
            ExcelBase.SetWorkbookVariable(_wb, variableName, value, visible);
        }

        /// <summary>
        /// Saves the named sheets together as one PDF file. The other sheets are hidden for the
        /// export and shown again afterwards.
        /// </summary>
        /// <returns>False if the export failed (a message was shown)</returns>
        public bool SaveThisSheetsAsPDF(string fileName, List<string> sheetNames, bool openAfterPublish)
        {
            Dictionary<Worksheet, XlSheetVisibility> hidden = new Dictionary<Worksheet, XlSheetVisibility>();
            try
            {
                for (int i = 1; i <= _wb.Worksheets.Count; i++)
                {
                    Worksheet ws = _wb.Worksheets[i] as Worksheet;
                    if (ws.Visible == XlSheetVisibility.xlSheetVisible && !sheetNames.Exists(x => x.Equals(ws.Name, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        hidden.Add(ws, ws.Visible);
                        ws.Visible = XlSheetVisibility.xlSheetHidden;
                    }
                }
                _wb.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, fileName, XlFixedFormatQuality.xlQualityStandard, true, false, Type.Missing, Type.Missing, openAfterPublish);
                return true;
            }
            catch
            {
                MessageBox.Show(string.Format(Properties.Resources.MsgErrorSaveWorkbookAsPDF.Replace("\\r\\n", "\r\n"), fileName), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                foreach (KeyValuePair<Worksheet, XlSheetVisibility> item in hidden)
                    item.Key.Visible = item.Value;
            }
        }

        /// <summary>
        /// Prints the named worksheets, one after the other
        /// </summary>
        public void PrintThisSheets(List<string> sheetNames)
        {
            foreach (string name in sheetNames)
                (_wb.Worksheets[name] as Worksheet).PrintOut();
        }

        /// <summary>
        /// The sheets chosen last time for printing, as far as they are still among sheetNames;
        /// null if none were stored
        /// </summary>
        public List<string> ReadSheetsToPrintFromCustomDocProperties(List<string> sheetNames)
        {
            string stored = _wpc.GetProperty<string>(PropertyName_SheetsToPrint, string.Empty);
            if (stored == string.Empty)
                return null;
            return StringTools.StringToStringList(stored, ";").FindAll(x => sheetNames.Exists(y => y.Equals(x, StringComparison.CurrentCultureIgnoreCase)));
        }

        /// <summary>
        /// Stores the sheets chosen for printing in the document properties
        /// </summary>
        public void WriteSheetsToPrintToCustomDocProperties(List<string> sheetNames)
        {
            _wpc.SetProperty(PropertyName_SheetsToPrint, StringTools.StringListToString(sheetNames, ";"));
        }

        /// <summary>
        /// Drops the references; the workbook stays open
        /// </summary>
        public void Dispose()
        {
            _wb = null;
            _wpc = null;
        }
    }
}
