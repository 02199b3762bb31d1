using EvviMex.OfficeTools.Excel.Helper;
using EvviMex.OfficeTools.Office;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;
using Rectangle = System.Drawing.Rectangle;

namespace EvviMex.OfficeTools.Excel
{
    /// <summary>
    /// Class library for communication with Microsoft Excel
    /// </summary>
    public sealed class ExcelAdapter : IOfficeAdapter
    {
        #region Properties

        /// <summary>
        /// The central Excel object
        /// </summary>
        private Application _excelApp = null;

        /// <summary>
        /// The open template dialog window
        /// </summary>
        private OpenFileDialog _fdNewTTDocument = null;

        // speed bolster caching
        private ExcelWorkbookAdapter _lastEWA = null;


        #endregion

        #region Initialization

        /// <summary>
        /// Create Excel objects
        /// </summary>
        public ExcelAdapter()
        {
            // The parameterless constructor always starts a new Excel instance and makes it
            // visible.
            this._excelApp = new Application();
            this._excelApp.Visible = true;
        }

        /// <summary>
        /// Create Excel objects by parsing in an instance of Excel.Application.
        /// </summary>
        /// <param name="excelApp"></param>
        public ExcelAdapter(Application excelApp)
        {
            this._excelApp = excelApp;
        }


        /// <summary>
        /// Init the Excel applications
        /// </summary>
        /// <param name="useRunningExcel">Set true for using an existing instance</param>
        /// <param name="visible">For displaying Excel's user interface</param>
        public ExcelAdapter(bool useRunningExcel, bool visible)
        {

            if (useRunningExcel)
            {
                // Try to get a running excel application
                try
                {
                    // This attaches to a running instance if there is one. Such an instance keeps
                    // its own visibility, and the visible flag applies only when a new instance is
                    // created.
                    this._excelApp = (Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Excel.Application");
                }
                catch
                {
                    // If no running Excel can be found, a new instance is started instead of
                    // failing.
                    this._excelApp = new Application();
                    this._excelApp.Visible = visible;
                }
            }
            else
            {
                this._excelApp = new Application();
                this._excelApp.Visible = visible;
            }

            

        }
        #endregion

        #region Public methods

        /// <summary>
        /// Getter for the Microsoft.Office.Interop.Excel.Application Object 
        /// </summary>
        public Application App
        {
            get { return this._excelApp; }
        }


        /// <summary>
        /// Returns the active Workbook 
        /// </summary>
        /// <returns>A Microsoft.Office.Interop.Excel.Workbook requested</returns>
        public Workbook ActiveWorkbook
        {
            get { return this._excelApp.ActiveWorkbook; }
        }

        /// <summary>
        /// Returns the active Worksheet (Multithread and event safe) 
        /// </summary>
        /// <returns>A Microsoft.Office.Interop.Excel.Worksheet requested</returns>
        public Worksheet ActiveWorksheet
        {
            get
            {
                if (this.ActiveWorkbook == null)
                    return null;
                else
                    return this.ActiveWorkbook.ActiveSheet as Worksheet;
            }
        }


        /// <summary>
        /// Retrieve the ActiveSheet attribute from the open Excel Application Object
        /// </summary>
        /// <returns>The desired object or null</returns>
        public Object ActiveSheet
        {
            get
            {
                try
                {
                    return this._excelApp.ActiveSheet;
                }
                catch
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Access to the current active cell
        /// </summary>
        public Range ActiveCell
        {
            get
            {
                try
                {
                    return this._excelApp.ActiveCell;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Get the Rectangle of the Excel Application
        /// </summary>
        public Rectangle ApplicationWindowRectangle
        {
            get
            {
                // Excel reports its position and size in points, 72 per inch. Multiplying by the
                // system DPI and dividing by 72 gives pixels. At 96 DPI, Left = 36 gives x = 36 *
                // 96 / 72 = 48.
                float fZoom = WinTools.GetSystemDPI();

                // Need to get the zoom factor
                int x = System.Convert.ToInt32(this._excelApp.Left * fZoom / 72.0);
                int y = System.Convert.ToInt32(this._excelApp.Top * fZoom / 72.0);
                int width = System.Convert.ToInt32(this._excelApp.Width * fZoom / 72.0);
                int height = System.Convert.ToInt32(this._excelApp.Height * fZoom / 72.0);
                return new Rectangle(x, y, width, height);

            }
        }


        /// <summary>
        /// Getter for the EWA Object, initilized by the active selected workbook 
        /// </summary>
        public ExcelWorkbookAdapter EWA
        {
            get
            {
                Workbook ActWb = this.ActiveWorkbook;
                if (ActWb == null)
                    return null;

                // create new one if has not been initialized
                if (_lastEWA == null)
                {
                    _lastEWA = new ExcelWorkbookAdapter(ActWb);
                    return _lastEWA;
                }

                // already there
                bool bOK = false;
                try
                {
                    // Comparing with the cached WB can throw once that workbook has been closed.
                    // The catch treats that case as a mismatch, so a new adapter is built.
                    bOK = _lastEWA.WB == ActWb;
                }
                catch
                {
                    bOK = false;
                }

                if (bOK)
                    return _lastEWA;

                // not correct => create new one
                _lastEWA = new ExcelWorkbookAdapter(ActWb);

                return _lastEWA;


            }
        }

        /// <summary>
        /// Getter for the EWS Object, initilized by the acitve selected worksheet
        /// </summary>
        public ExcelWorksheetAdapter EWS
        {
            get
            {
                // Unlike EWA, a new worksheet adapter is created on every access. Callers must not
                // rely on getting the same instance twice.
                if (this.ActiveWorksheet == null)
                    return null;
                else
                    return new ExcelWorksheetAdapter(this.ActiveWorksheet);
            }
        }

        /// <summary>
        /// Retrieve the desired Worksheet from the open Excel Application Object
        /// </summary>
        /// <param name="worksheetName">Name of the desired Worksheet</param>
        /// <param name="showError">Determines whether an error message should appear in the event that the Worksheet is not found</param>
        /// <param name="tryAlternativeNames">Try also alternative names, e.g. if there is a backup worksheet: Name+"_hidden"</param>
        /// <returns>The desired ExcelWorksheetAdapter</returns>
        public ExcelWorksheetAdapter GetEWS(string worksheetName, bool showError, bool tryAlternativeNames = false)
        {
            // return any worksheet object
            try
            {
                if (this.ActiveWorkbook != null)
                {
                    // The indexer throws when no sheet has that name, which sends control into the
                    // catch that tries the other names. With no active workbook, nothing is tried
                    // and the method returns null.
                    return new ExcelWorksheetAdapter(this.ActiveWorkbook.Worksheets[worksheetName] as Worksheet);
                }
            }
            catch
            {
                if (tryAlternativeNames)
                {
                    string WSName;
                    // try with alternative name "_hidden" ?
                    if ((StringTools.Right(worksheetName, 7)).ToLower() == "_hidden")
                    {
                        WSName = StringTools.CutLR(worksheetName, 0, 7);
                        if (ExcelBase.WorksheetExists(this.ActiveWorkbook, WSName))
                            return new ExcelWorksheetAdapter(this.ActiveWorkbook.Worksheets[WSName] as Worksheet);
                    }
                        

                    // try with CodeName
                    WSName = worksheetName;
                    // The sheet found by its code name is used directly.
                    Worksheet wsByCodeName = ExcelBase.GetWorksheetByCodeName(this.ActiveWorkbook, WSName);
                    if (wsByCodeName != null)
                        return new ExcelWorksheetAdapter(wsByCodeName);

                }

            }


            // The message is shown for every miss, including the case with no active workbook.
            if (showError)
            {
                MessageBox.Show("Fehler: Das Blatt [" + worksheetName + "] existiert nicht!", "Fehler",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return null;
        }

        /// <summary>
        /// Close all open files
        /// </summary>
        /// <param name="askToSave"> Ask to save for changed files</param>
        /// <returns>The amount of files that remained open</returns>
        public int CloseAllFiles(bool askToSave= true)
        {
            int OpenFiles = this._excelApp.Workbooks.Count;
            int ChangedFiles = 0;
            // Changed files are counted before any workbook is closed, because the count is used
            // in the confirmation text.
            for (int I = 1; I <= OpenFiles; I++)
            {
                if (this._excelApp.Workbooks[I].Saved == false)
                {
                    ChangedFiles++;
                }
            }
                
            // With no open workbook the method returns at once, and no dialog is shown.
            if (OpenFiles == 0)
                return 0;

            if (askToSave == false)
            {
                // A single workbook is closed without saving and without asking, even when it has
                // changes. The confirmation is only shown when more than one file is open.
                if (OpenFiles == 1)
                {
                    this._excelApp.Workbooks[1].Close(false, Type.Missing, Type.Missing);
                }
                else
                {
                    if (ChangedFiles > 0)
                    {
                        if (MessageBox.Show(string.Format(Excel.Properties.Resources.msgCloseAllOpenDocumentsWithoutSaving, ChangedFiles),
                                            Excel.Properties.Resources.titCloseAllOpenDocuments,
                                            MessageBoxButtons.YesNoCancel,
                                            MessageBoxIcon.Exclamation) != DialogResult.Yes)
                            return this._excelApp.Workbooks.Count;
                    }

                    // Workbooks are closed from the last index down to 1, because closing one
                    // renumbers the workbooks after it. Counting upward would skip workbooks or
                    // run past the end of the collection.
                    for (int I = OpenFiles; I > 0; I--)
                    {
                        this._excelApp.Workbooks[I].Close(false, Type.Missing, Type.Missing);
                    }

                }
            }
            else
            {
                for (int I = OpenFiles; I > 0; I--)
                {
                    // The save argument is left missing, so Excel asks about each changed workbook
                    // itself. If the user cancels, that workbook stays open and is counted in the
                    // returned number.
                    this._excelApp.Workbooks[I].Close(Type.Missing, Type.Missing, Type.Missing);
                }
            }

            // The number of workbooks left open, which is 0 only when every close went through.
            return this._excelApp.Workbooks.Count;
        }

        /// <summary>
        /// Open Microsoft Office info dialog window
        /// </summary>
        public void ShowOfficeVersionDialog()
        {
            // Built-in dialog Infos Microsoft Excel
            this._excelApp.CommandBars.ExecuteMso("About");
        }

        /// <summary>
        /// Convert Office tri-state to bool (null)
        /// </summary>
        /// <param name="tristateBool">The tri-state-boolean belongs to MsoTriState</param>
        /// <returns>Converted value</returns>
        public static Nullable<bool> ConvertTriStateBoolToBool(Microsoft.Office.Core.MsoTriState tristateBool)
        {
            // Every value other than true and false, for example mixed, maps to null.
            switch (tristateBool)
            {
                case Microsoft.Office.Core.MsoTriState.msoTrue:
                    return true;
                case Microsoft.Office.Core.MsoTriState.msoFalse:
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Convert Bool to  TristateBool (null)
        /// </summary>
        /// <param name="value">bool? value</param>
        /// <returns>Converted value </returns>
        public static Microsoft.Office.Core.MsoTriState ConverBoolToTriStateBool(Nullable<bool> value)
        {
            if (value.HasValue)
            {
                if (value.Value)
                {
                    return Microsoft.Office.Core.MsoTriState.msoTrue;
                }
                else
                {
                    return Microsoft.Office.Core.MsoTriState.msoFalse;
                }
            }
            else
            {
                // Null maps to mixed, so converting back returns null and the round trip is kept.
                return Microsoft.Office.Core.MsoTriState.msoTriStateMixed;
            }
        }

        /// <summary>
        /// Reactivates the Excel application and brings it to front 
        /// </summary>
        public bool ReActivateWindow()
        {
            if (this.ActiveWorkbook == null)
                return false;

            // ActiveWindow is read only after checking that a workbook is open, since without one
            // it may not exist.
            XlWindowState WindowState = this._excelApp.ActiveWindow.WindowState;

            // Restore to normal and back to the previous state
            if (WindowState == XlWindowState.xlMaximized)
            {
                this._excelApp.ActiveWindow.WindowState = XlWindowState.xlNormal;
                this._excelApp.ActiveWindow.WindowState = WindowState;
            }
            else
            {
                // Maximize and back to the previous state
                this._excelApp.ActiveWindow.WindowState = XlWindowState.xlMaximized;
                this._excelApp.ActiveWindow.WindowState = WindowState;

                // Activate the window
                this._excelApp.ActiveWindow.Activate();

            }

             

            return true;
        }

        /// <summary>
        /// Get the selected Object-Name
        /// </summary>
        /// <returns>Object-Name (TypeName)</returns>
        public string GetSelectedTypeName()
        {
            // The VB TypeName gives the COM class name, for example "Range" or "ChartArea". Both
            // colour methods switch on these exact strings.
            return Microsoft.VisualBasic.Information.TypeName(this._excelApp.Selection);
        }


        /// <summary>
        /// Set Color for the selected Text (RGB Code of Windows)
        /// </summary>
        public void SetTextColorForSelection(int rgbColor)
        {
            try
            {
                string sObjectName = GetSelectedTypeName();
                switch (sObjectName)
                {
                    case "Range":
                        Range currRange = this._excelApp.Selection as Range;
                        currRange.Font.Color = rgbColor;
                        break;
                    case "Rectangle":
                        // Empty name, size 0 and null bold/italic mean that only the colour is
                        // changed; the other font settings are left as they are.
                        ShapeHelper.FormatText((ShapeRange)this._excelApp.Selection.ShapeRange,
                                               sNewFontName: string.Empty,
                                               fNewFontSize: 0,
                                               bNewBold: null,
                                               bNewItalic: null,
                                               iRGBColor: rgbColor);
                        break;
                    case "Axis":
                        ChartHelper.FormatAxisFont(this._excelApp.Selection as Axis,
                                                   fontName: string.Empty,
                                                   fontSize: 0,
                                                   bold: null,
                                                   italic: null,
                                                   rgbColor: rgbColor);
                        break;
                    case "DataLabel":
                    case "AxisTitle":
                    case "ChartTitle":
                    case "DataLabels":
                    case "LegendEntry":
                    case "Legend":
                        ChartHelper.FormatChartTitleFont(this._excelApp.Selection,
                                                         fontName: string.Empty,
                                                         fontSize: 0,
                                                         bold: null,
                                                         italic: null,
                                                         rgbColor: rgbColor);

                        break;
                    case "ChartArea":
                        // Colouring a chart area applies the colour to the legend, title, axes and
                        // data labels. Legend and title are formatted only when they exist.
                        Chart ActiveChart = (this._excelApp.Selection as ChartArea).Parent as Chart;

                        // Legend
                        if (ActiveChart.HasLegend)
                        {
                            ChartHelper.FormatChartTitleFont(ActiveChart.Legend,
                                                               fontName: string.Empty,
                                                               bold: null,
                                                               italic: null,
                                                               fontSize: 0,
                                                               rgbColor: rgbColor);
                        }

                        // titles
                        if (ActiveChart.HasTitle)
                        {
                            ChartHelper.FormatChartTitleFont(ActiveChart.ChartTitle,
                                                               fontName: string.Empty,
                                                               bold: null,
                                                               italic: null,
                                                               fontSize: 0,
                                                               rgbColor: rgbColor);
                        }


                        // axis
                        ChartHelper.FormatAllChartAxis(ActiveChart,
                                                         fontName: string.Empty,
                                                         fontSize: 0,
                                                         bold: null,
                                                         italic: null,
                                                         rgbColor: rgbColor);

                        // data labels
                        ChartHelper.FormatAllDataLabels(ActiveChart,
                                                        fontName: string.Empty,
                                                        fontSize: 0,
                                                        bold: null,
                                                        italic: null,
                                                        rgbColor: rgbColor);

                        break;


                    // Selection types that are not listed get a notice instead of an exception.
                    default:
                        MessageBox.Show(string.Format("Das selektierte Objkete {0} wird nicht unterstützt.", sObjectName),
                                        "Hinweis",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        break;
                }
            }
            catch (Exception ex)
            {
                WinTools.DisplayErrorMsg(ex);
            }
            
        }

        /// <summary>
        ///  Get Color of the selected Text (RGB Code of Windows)
        /// </summary>
        public int GetTextColorFromSelection()
        {
            // -1 is returned when the type is not handled, the colour cannot be read, or reading
            // throws. Callers must treat -1 as "no colour".
            int rgbColor = -1;
            string sObjectName = GetSelectedTypeName();

            try
            {
                switch (sObjectName)
                {
                    case "Range":
                        Range currRange = this._excelApp.Selection as Range;
                        // Font.Color can come back null for a mixed selection, for example cells
                        // with different font colours. In that case -1 is kept.
                        if (currRange.Font.Color != null)
                        {
                            rgbColor = DVConvert.ToInt(currRange.Font.Color);
                        }
                        break;
                    case "Rectangle":
                        rgbColor = DVConvert.ToInt(((ShapeRange)this._excelApp.Selection.ShapeRange).TextFrame2.TextRange.Font.Fill.ForeColor.RGB);
                        break;
                    case "Axis":
                        Axis CurrAxis = this._excelApp.Selection as Axis;
                        if (CurrAxis.TickLabels.Font.Color != null)
                        {
                            rgbColor = DVConvert.ToInt(CurrAxis.TickLabels.Font.Color);
                        }
                        break;
                    case "DataLabel":
                    case "AxisTitle":
                    case "ChartTitle":
                    case "DataLabels":
                    case "LegendEntry":
                    case "Legend":

                        dynamic CurrObj = this._excelApp.Selection;

                        // late bound access to the format
                        if (CurrObj.Format.TextFrame2.TextRange.Font.Fill.ForeColor.RGB != null)
                        {
                            rgbColor = DVConvert.ToInt(CurrObj.Format.TextFrame2.TextRange.Font.Fill.ForeColor.RGB);
                        }

                        break;
                }
            }
            catch
            {
                
            }

            return rgbColor;
        }


        /// <summary>
        /// Set Color for selection background (RGB Code of Windows)
        /// </summary>
        /// <param name="rgbColor">The background color</param>
        public void SetBackgroundColorForSelection(int rgbColor)
        {

            string sObjectName = GetSelectedTypeName();
            try
            {
                switch (sObjectName)
                {
                    case "Range":
                        // Cell, Cells, Row, Column
                        Range currRange = this._excelApp.Selection as Range;
                        // -1 means "no fill": cells lose their interior colour, and shapes get an
                        // invisible fill.
                        if (rgbColor == -1)
                        {
                            // Standard-Hintergrundfarbe
                            currRange.Interior.Color = XlColorIndex.xlColorIndexNone;
                        }
                        else
                        {
                            // The pattern is set to solid and the tint to 0 so that the given RGB
                            // value shows exactly, with no leftover pattern or tint.
                            currRange.Interior.Pattern = XlPattern.xlPatternSolid;
                            currRange.Interior.Color = rgbColor;
                            currRange.Interior.TintAndShade = 0;
                        }
                        break;

                    case "Series":
                        ChartHelper.SetBackgroundColorForSeries(this._excelApp.Selection as Series, rgbColor);
                        break;

                    // Any other selection is handled late-bound through Format.Fill. Objects
                    // without it throw, and that exception is swallowed without a message.
                    default:

                        dynamic Current = this._excelApp.Selection;
                        if (rgbColor == -1)
                        {
                            // The values 0 and -1 are the Office false and true values that the
                            // Visible property expects.
                            Current.Format.Fill.Visible = 0;
                        }
                        else
                        {
                            Current.Format.Fill.Visible = -1;
                            Current.Format.Fill.ForeColor.RGB = rgbColor;
                            Current.Format.Fill.Transparency = 0;
                            Current.Format.Fill.Solid();
                        }
                        
                        break;
                }
            }
            catch (Exception)
            {
                
            }

        }

        /// <summary>
        /// Selected a Range
        /// </summary>
        /// <returns>The selected range or null</returns>
        public Range GetSelectedRange()
        {
            return this._excelApp.Selection as Range;
        }

        /// <summary>
        /// Selected a Range with conditions
        /// </summary>
        /// <returns>The selected range or null</returns>
        public Range GetSelectedRangeForCondition(string text, string title)
        {
            Range SelectRange = this.GetSelectedRange();
            if (SelectRange == null)
                return null;

            MessageBoxDefaultButton Default = MessageBoxDefaultButton.Button1;
            // The warning appears at 1000 rows or more, but only above 1000 columns. It also moves
            // the default button to Cancel.
            if (SelectRange.Rows.Count >= 1000 || SelectRange.Columns.Count >1000)
            {
                text += "\r\n\r\nWarnung: Sie haben entweder mehr als 1000 Zeilen oder mehr als 1000 Spalten markiert!";
                Default = MessageBoxDefaultButton.Button2;
            }

            // Anything other than OK, including closing the dialog, returns null, the same result
            // as having no range selected.
            if (MessageBox.Show(text, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, Default) != DialogResult.OK)
                return null;

            return SelectRange;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Open New Template-Dialog-Box (Excel)
        /// </summary>
        public void CreateNewTTDocument(string initialDirectory="")
        {
            initialDirectory = DVFile.PathAddBackslashEx(initialDirectory);

            NameIDItem extFilter = new NameIDItem(OfficeBase.GetOfficeTemplateFilter(OfficeBase.OfficeDocType.Excel, true, true),  "*"  +  OfficeBase.GetOfficeDocumentFilter(OfficeBase.OfficeDocType.Excel, true, false) + ";*" + OfficeBase.GetOfficeTemplateFilter(OfficeBase.OfficeDocType.Excel, true, false)   );
            List<NameIDItem> extFilters = new List<NameIDItem>() { extFilter };
            string Filename =  EvviMex.OfficeTools.Office.OfficeBase.ShowOfficeFileChoose(this._excelApp.Application,
                            extFilters,
                            EvviMex.OfficeTools.Excel.Properties.Resources.MsgTitNewTTDocument,
                            initialDirectory);
            if (! string.IsNullOrEmpty(Filename))
            {
                // AutoOpen macros do not run for workbooks created by automation, so they are
                // started explicitly here. Errors from them are not caught.
                this._excelApp.Workbooks.Add(Filename).RunAutoMacros(XlRunAutoMacro.xlAutoOpen);
            }
        }



        /// <summary>
        /// Call native Excel New workbook dialog (like for File-New)
        /// </summary>
        public void ShowDialogNewDocument()
        {
            this._excelApp.Dialogs[XlBuiltInDialog.xlDialogNew].Show(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
        }

        /// <summary>
        /// Creates document based on template file
        /// </summary>
        /// <param name="templateFile">The file name of the document (xlsx)</param>
        public void CreateFavoritDocument(string templateFile)
        {
            Workbook newWorkbook = this._excelApp.Workbooks.Add(templateFile);
            string sExt = Path.GetExtension(templateFile).ToLower();
            // Only these extensions can contain macros, so auto macros are run only for them. Any
            // failure is reported and the new workbook stays open.
            if (sExt == ".xlsm" || sExt == ".xltm" || sExt == ".xlsb")
            {
                try
                {
                    newWorkbook.RunAutoMacros(XlRunAutoMacro.xlAutoOpen);
                }
                catch (Exception e)
                {
                    WinTools.DisplayErrorMsg(e, "Error try to run VBA-AutoMacros");
                }
            }
        }

        /// <summary>
        /// Gets the default path for excel start up features
        /// </summary>
        /// <returns>The path</returns>
        public string GetStartUpFolderCurrentUser()
        {
            return this._excelApp.StartupPath;
        }


        /// <summary>
        /// Loads any file as an add-in
        /// </summary>
        /// <param name="fileName">AddIn fileName</param>
        /// <param name="runAutoOpen">Determines whether the macros of the document are executed automatically</param>
        /// <returns></returns>
        public bool LoadAddIn(string fileName, bool runAutoOpen = false)
        {
            Workbook objWorkbook = null;
            bool bResult = false;
            string sShortAddInName = Path.GetFileName(fileName);

            // open and save global (=> excel process must alive)
            if (ExcelBase.IsAddInLoaded(_excelApp,fileName) == false)
            {
                if (File.Exists(fileName))
                {
                    try
                    {
                        // The file is opened read-only, and its AutoOpen runs only when asked for.
                        // If the file is missing or the open fails, the result is false.
                        objWorkbook = this._excelApp.Workbooks.Open(fileName, Type.Missing, true);
                        if (runAutoOpen)
                        {
                            objWorkbook.RunAutoMacros(XlRunAutoMacro.xlAutoOpen);
                        }
                        bResult = true;
                    }
                    catch
                    {
                       
                    }

                }
            }
            else
            {
                bResult = true;
            }

            return bResult;
        }


        /// <summary>
        /// Loads an xll file (shared dll) as an add-in
        /// </summary>
        /// <param name="filename">xll fileName</param>
        public bool LoadXLLAddIn(string filename)
        {
            filename = filename.ToLower();
            string sShortAddInName = Path.GetFileName(filename);

            AddIn objAddIn = null;

            // The search does not stop at the first name match; every entry with the same short
            // name but another path that is not open is uninstalled, and the loop goes on.
            for (int I = 1; I <= this._excelApp.AddIns2.Count; I++)
            {
                objAddIn = this._excelApp.AddIns2[I];
                string sCompare = string.Empty;
                try
                {
                    sCompare = objAddIn.Name.ToLower();
                }
                catch
                {
                }

                // Names are compared lower-cased on both sides, so "My.XLL" and "my.xll" are the
                // same library. If reading the Name fails, the entry is compared as an empty
                // string and does not match a real file name.
                if (sCompare == sShortAddInName)
                {
                    // Name has to be the same (!)
                    if (objAddIn.FullName.ToLower() == filename)
                    {
                        if (objAddIn.IsOpen == false)
                        {
                            objAddIn.Installed = true;
                        }

                        objAddIn = null;
                        return true;
                    }
                    // path does not match => uninstall addin
                    if (objAddIn.IsOpen)
                    {
                        // can not close an open addin
                        objAddIn = null;
                        return true;
                    }
                    else
                    {
                        objAddIn.Installed = false;
                    }
                }
            }


            // add it to the library list
            objAddIn = this._excelApp.AddIns2.Add(filename, false);

            // set to installed library
            objAddIn.Installed = true;

            // The result is whether the library actually opened after installing, not merely that
            // Add succeeded.
            bool bResult = objAddIn.IsOpen;

            objAddIn = null;
            
            return bResult;
        }

        /// <summary>
        /// Check whether xll-addin is loaded or not
        /// </summary>
        /// <param name="filename">Name of the desired file, (full path OR short name)</param>
        public bool IsXLLAddInLoaded(string filename)
        {
            bool bResult = false;
            
            filename = filename.ToLower();
            string sShortAddInName = Path.GetFileName(filename);

            AddIn objAddIn = null;

            for (int I = 1; I <= this._excelApp.AddIns2.Count; I++)
            {
                objAddIn = this._excelApp.AddIns2[I];
                string sCompare = string.Empty;
                try
                {
                    sCompare = objAddIn.Name.ToLower();
                }
                catch
                {
                }

                if (sCompare == sShortAddInName)
                {
                    bResult= objAddIn.IsOpen;
                    break;
                }
            }

            return bResult;
        }


        /// <summary>
        /// Clean up AddIn super list (remove deleted ones)
        /// </summary>
        /// <param name="filename">Name of the desired xll-addin, (full path OR short name)</param>
        /// <returns></returns>
        public int CleanUpXLL(string filename)
        {
            string sShortAddInName = Path.GetFileName(filename).ToLower();

            AddIn objAddIn = null;
            int iLibsRemoved = 0;
            filename = filename.ToLower();
            for (int I = 1; I <= this._excelApp.AddIns2.Count; I++)
            {
                objAddIn = this._excelApp.AddIns2[I];
                string sCompare = string.Empty;
                try
                {
                    sCompare = objAddIn.Name.ToLower();
                }
                catch
                {
                }

                if (sCompare == sShortAddInName)
                {
                    // Only libraries whose registered file no longer exists are uninstalled.
                    // Entries whose file still exists are left untouched, whatever their state.
                    if (DVFile.FileExists(objAddIn.FullName, false) == false)
                    {
                        objAddIn.Installed = false;
                        iLibsRemoved++;
                    }
                }
            }

            return iLibsRemoved;
        }


        /// <summary>
        /// Set Macroshortcuts
        /// </summary>
        /// <param name="macroshortcutinfos">The List of macro-shortcuts</param>
        public void MakeKeyBindings(List<OfficeShortCutInfo> macroshortcutinfos)
        {
            // Set ShortCuts

            for (int ishc = 0; ishc < macroshortcutinfos.Count; ishc++)
            {
                if (!string.IsNullOrEmpty(macroshortcutinfos[ishc].Shortcut))
                {
                    CreateKeyBindings(macroshortcutinfos[ishc].Macroname, macroshortcutinfos[ishc].Shortcut);
                }
            }
        }

        /// <summary>
        /// Set Keybindings
        /// </summary>
        /// <param name="sMacroName">The Macroname</param>
        /// <param name="sShortCutName">The ShortcutName introduced by "+"</param>
        private bool CreateKeyBindings(string sMacroName, string sShortCutName)
        {
            // syntax of key names at  
            // Shift    +
            // Control  ^
            // Alt      %

            string sKeys = string.Empty;

            List<string> aKeyTokens = StringTools.StringToStringList(sShortCutName, "+", StringSplitOptions.RemoveEmptyEntries, true);

            // Every token except the last is a modifier. Unknown modifier names are skipped
            // without a message.
            for (int Token = 0; Token < aKeyTokens.Count - 1; Token++)
            {
                switch (aKeyTokens[Token].ToUpper())
                {
                    case "ALT":
                        sKeys += "%";
                        continue;

                    case "CTRL":
                    case "STRG":
                        sKeys += "^";
                        continue;

                    case "SHIFT":
                    case "UMSCHALT":
                        sKeys += "+";
                        continue;
                }
            }

            // last one is ALWAYS the "normal" key, longer names are put in braces

            string sKey = aKeyTokens[aKeyTokens.Count - 1].ToLower();
            if (sKey.Length > 1)
            {
                sKeys += "{" + sKey + "}";
            }
            else
            {
                sKeys += sKey;
            }


            try
            {
                // OnKey throws for an invalid key code, and that is reported as false instead of
                // being raised to the caller.
                this._excelApp.OnKey(sKeys, sMacroName);
                return true;
            }
            catch
            {
                return false;
            }


        }

        #endregion

        /// <summary>
        /// Get all resources fo the assembly (dll)
        /// </summary>
        /// <param name="keyName">The variable to take out</param>
        /// <param name="language">Take the value for a specific language (default = Cuerrent User UI culture)</param>
        /// <returns></returns>
        public static string GetMLText(string keyName, string language = "")
        {
            string mlValue;
            // An empty language uses the current UI culture. A culture name that is not valid
            // makes the CultureInfo constructor throw. A key that is not found returns null.
            if (string.IsNullOrEmpty(language))
            {
                mlValue = EvviMex.OfficeTools.Excel.Properties.Resources.ResourceManager.GetString(keyName);
            }
            else
            {
                mlValue = EvviMex.OfficeTools.Excel.Properties.Resources.ResourceManager.GetString(keyName, new CultureInfo(language));
            }
            return mlValue;
        }


    }
}
