/*
 * Builds a leave-planning workbook in Excel through COM interop. It opens a new workbook from a
 * template file, lays out named header cells, statistic columns and a day-by-day calendar header,
 * then adds a legend of default actions and document properties and offers a save dialog.
 * CreateTemplateMain shows a dialog that receives this instance and, on OK, calls CreateTemplate
 * with the instance's template type, start date and action count. The build steps run in a fixed
 * order because each step finds earlier output by workbook name: styles by style name, and cells
 * by defined names such as field_StopHeader, field_Summary_End, field_FirstDay and field_Default.
 * The adapter fields are set only inside CreateTemplate and are disposed and cleared at its end,
 * so the methods that use them only work during that call; V34 gives each day one column, V44 two
 * merged columns.
 */
namespace LeavePlanner
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    using EvviMex;
    using EvviMex.OfficeTools.Excel;
    using EvviMex.OfficeTools.Office;

    using LeavePlanner.Forms;
    using LeavePlanner.Properties;

    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// The template creator.
    /// </summary>
    public class TemplateCreator
    {
        #region Excel Instance and Object

        /// <summary>
        /// The _ app.
        /// </summary>
        private Excel.Application _App;

        /// <summary>
        /// The _ewa.
        /// </summary>
        private ExcelWorkbookAdapter _ewa;

        /// <summary>
        /// The _ews.
        /// </summary>
        private ExcelWorksheetAdapter _ews;

        #endregion

        #region Others

        /// <summary>
        /// The _count legend.
        /// </summary>
        public int _countLegend = 12;

        // true => im Template sollen BL-Ferien zusätzlich zu den Feiertagen berücksichtigt werden
        /// <summary>
        /// The _is ixteren.
        /// </summary>
        public bool _isIXTEREN;

        // das kann TemplateType.TemplateTypeV34 oder TemplateType.TemplateTypeV44 sein.
        /// <summary>
        /// The _template type.
        /// </summary>
        public TemplateType _templateType = TemplateType.TemplateTypeV34;

        /// <summary>
        /// The _template file.
        /// </summary>
        public string _templateFile = string.Empty;

        /// <summary>
        /// The _language version.
        /// </summary>
        public string _languageVersion = string.Empty;

        /// <summary>
        /// The _start date.
        /// </summary>
        public DateTime _startDate;

        #endregion

        #region Public-Methoden

        /// <summary>
        /// Keeps the Excel application that CreateTemplate adds its workbook to. The public fields
        /// keep their initial values (12 actions, the V34 layout, an empty template path and
        /// language) until something assigns them, and CreateTemplateMain passes whatever they hold
        /// at that moment into CreateTemplate.
        /// </summary>
        public TemplateCreator(Excel.Application App)
        {
            this._App = App;
        }

        /// <summary>
        /// The create template main.
        /// </summary>
        public void CreateTemplateMain()
        {
            // New Version
            var frm = new frmCreateNewTemplate(this);
            // The form receives this instance. Only a DialogResult of OK leads on to building; any
            // other result skips CreateTemplate entirely.
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Passes the instance's own fields back in, and CreateTemplate copies them into
                // the same fields again. So whatever the fields hold after the dialog decides the
                // layout type, the title year, the calendar start and the number of action
                // columns.
                this.CreateTemplate(this._templateType, this._startDate, this._countLegend);
            }
        }

        /// <summary>
        /// The create template.
        /// </summary>
        /// <param name="myTemplateType">
        /// Welcher Ausgabetyp soll genutzt werden. 
        /// TemplateType.TemplateTypeV34 oder TemplateType.TemplateTypeV44.
        /// </param>
        /// <param name="startDate">
        /// Startdatum. Die abgerundete Zahl an Tagen soll angezeigt werden.
        /// Wert muss das erste Datum im Jahr sein., z.B.: 1.1., 1.4.
        /// </param>
        /// <param name="countLegend">
        /// Aktionsanzahl
        /// </param>
        public void CreateTemplate(TemplateType myTemplateType, DateTime startDate, int countLegend)
        {
            Excel.Workbook workbook = null;

            // The new workbook is based on the file in _templateFile, so its sheets come from that
            // file. This includes the sheet with code name Sheet_Admin that is looked up and
            // hidden later.
            workbook = this._App.Workbooks.Add(this._templateFile);

            // _ewa wraps the new workbook and _ews wraps its first worksheet. Every later step
            // reads these two fields instead of taking parameters, so they must be set before any
            // builder method runs.
            this._ewa = new ExcelWorkbookAdapter(workbook);
            this._ews = new ExcelWorksheetAdapter((Excel.Worksheet)this._ewa.WB.Worksheets[1]);
            // Only the first worksheet becomes the calendar sheet. All names created below through
            // WS.Names are sheet-level names on this sheet.
            this._ews.WS.Name = Resources.SheetName_Calendar;
            // The arguments are stored in fields before any builder step runs, because the
            // builders read _startDate, _countLegend and _templateType from the fields rather than
            // from arguments.
            this._startDate = startDate;
            this._countLegend = countLegend;
            this._templateType = myTemplateType;
            this._ews.WS.Activate();
            // Styles must exist before the layout steps, which fetch them by name through
            // WB.Styles[...]. The template type passed here decides whether the upward ...90
            // day-label styles or the horizontal ones are created, and it must match _templateType
            // for CreateDateHeader's lookups to find them.
            this.PrepareDefaultStyles(this._ewa.WB, this._templateType);
            // field_Default (A1) must exist before CreateDateHeader runs, because the
            // conditional-format helpers use that cell as scratch space to translate formulas into
            // the local formula language.
            this.PrepareDefaultCells();
            // Defines field_StopHeader on the last standard column. CreateStatisticColumns needs
            // that name to place its first column.
            this.CreateStandardColumns();
            // Defines field_Summary_End on the last total column. CreateDateHeader places the
            // calendar two columns to the right of it.
            this.CreateStatisticColumns();
            // Defines field_FirstDay, field_LastDay and range_Feiertage. The legend call below and
            // SetBorderForEachDayInHeader both rely on these names.
            this.CreateDateHeader();
            // GetDefaultActions is called twice below with the same arguments, once to store the
            // actions on the admin sheet and once to draw the legend. The legend is anchored four
            // rows below field_FirstDay (row 9 + 4 = row 13) in the first calendar column.
            // PRG_IXTEREN is written only when _isIXTEREN is set. Sheet_Admin is then made very
            // hidden, a state that the Excel user interface cannot undo.
            var legendHelper = new LegendHelper();

            // store 12 (countLegend) default actions to sheet admin
            legendHelper.SaveActions(this._ewa, legendHelper.GetDefaultActions(this._countLegend, this._languageVersion));

            // create legend
            legendHelper.CreateLegend(
                this._ews,
                this._ews.GetRangeByName("field_FirstDay", true, false, false).Offset[4, 0],
                legendHelper.GetDefaultActions(this._countLegend, this._languageVersion),
                this._templateType,
                0,
                15,
                "range_Legend");

            // save PRG_IXTEREN =true if state has ixterenFerien
            if (this._isIXTEREN)
            {
                // The variable is only written when _isIXTEREN is true; otherwise it is not set at
                // all, not set to false.
                this._ewa.Variables.SetVariable("PRG_IXTEREN", true);
            }

            // Verstecke Arbeitsblatt: Admin
            this._ewa.GetWorksheetByCodeName("Sheet_Admin", false).Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
            // Document properties are written after the layout is complete. They record the
            // template marker, the version taken from the assembly, the action count and the
            // integer value of the template type.
            this.SetDefaultProperties();
            // Activates the calendar sheet again before A1 is selected on it, because Range.Select
            // only works on the active sheet.
            this._ews.WS.Activate();

            // Zelle A1 wird aktiv geschaltet.
            this._ews.WS.Range["A1"].Select();

            // Using OfficeTools
            if (OfficeBase.ShowAndExecuteOfficeFileOpenSaveDialog(
                this._ewa.WB.Application,
                true,
                "Save Template",
                string.Empty,
                "HKCU\\Software\\EvviMex\\LeavePlanner",
                "DefaultImportPath"))
            {
                // When the save dialog helper returns true, the workbook is closed with
                // SaveChanges false, so Excel does not ask about saving again. When the helper
                // returns false, the new workbook stays open in Excel.
                this._ewa.WB.Close(false);
            }

            // Restliche Variablen freigeben.
            workbook = null;

            // Disposes both adapters and clears the fields. After this, public methods that read
            // _ews or _ewa, such as the conditional-format helpers, cannot be used until
            // CreateTemplate runs again.
            this._ews.Dispose();
            this._ewa.Dispose();
            this._ews = null;
            this._ewa = null;
        }

        /// <summary>
        /// The prepare default styles.
        /// </summary>
        /// <param name="wb">
        /// The wb.
        /// </param>
        /// <param name="overrideTemplateType">
        /// The override template type.
        /// </param>
        public void PrepareDefaultStyles(Excel.Workbook wb, TemplateType overrideTemplateType)
        {
            // Changing the built-in Normal style sets Arial and the default font size for every
            // cell that keeps the default style, and styles derived from it start from these
            // values.
            Excel.Style imyStyle = wb.Styles["Normal"];
            imyStyle.Font.Name = "Arial";
            imyStyle.Font.Size = LPConst.DefaultFontSize;

            // Style: DVUnprotected
            imyStyle = this.GetOrCreateStyle(wb, "DVUnprotected");
            // The Include flags choose which attribute groups a style applies when it is assigned.
            // DVUnprotected applies only number, font and protection, so cells keep their own
            // borders, fill and alignment but become unlocked.
            imyStyle.IncludeNumber = true;
            imyStyle.IncludeFont = true;
            imyStyle.IncludeAlignment = false;
            imyStyle.IncludeBorder = false;
            imyStyle.IncludePatterns = false;
            imyStyle.IncludeProtection = true;
            imyStyle.Locked = false;

            // Style: DVTitle
            imyStyle = this.GetOrCreateStyle(wb, "DVTitle");
            // The title style is bold, uses the title font size and is centred, with no borders or
            // fill. CreateStandardColumns applies it to the merged title row.
            imyStyle.IncludeNumber = true;
            imyStyle.IncludeFont = true;
            imyStyle.IncludeAlignment = true;
            imyStyle.IncludeBorder = false;
            imyStyle.IncludePatterns = false;
            imyStyle.IncludeProtection = true;
            imyStyle.Font.Bold = true;
            imyStyle.Font.Size = LPConst.TitleFontSize;
            imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignBottom;
            imyStyle.Locked = false;

            // Style: DVLabel
            imyStyle = this.GetOrCreateStyle(wb, "DVLabel");
            // The header label style for the standard columns is bold on the label background with
            // hairline borders. Protection is included, but Locked is not set here, so
            // CreateHeaderField unlocks single cells itself.
            imyStyle.IncludeNumber = true;
            imyStyle.IncludeFont = true;
            imyStyle.IncludeAlignment = true;
            imyStyle.IncludeBorder = true;
            imyStyle.IncludePatterns = true;
            imyStyle.IncludeProtection = true;
            imyStyle.Font.Bold = true;
            imyStyle.Interior.Color = LPConst.color_LabelBackground;
            this.SetHairLineStyle(imyStyle);

            // Style: DVLabelTotal90
            imyStyle = this.GetOrCreateStyle(wb, "DVLabelTotal90");
            // Created for every template type, because CreateStatisticColumns uses it for the
            // merged statistic headers in both layouts. The text runs upward in size 9 bold.
            imyStyle.IncludeNumber = true;
            imyStyle.IncludeFont = true;
            imyStyle.IncludeAlignment = true;
            imyStyle.IncludeBorder = true;
            imyStyle.IncludePatterns = true;
            imyStyle.IncludeProtection = true;
            imyStyle.Font.Size = 9;
            imyStyle.Font.Bold = true;
            imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignBottom;
            imyStyle.Orientation = Excel.XlOrientation.xlUpward;
            this.SetHairLineStyle(imyStyle);

            // Style: DVNumberTotal
            imyStyle = this.GetOrCreateStyle(wb, "DVNumberTotal");
            // IncludeNumber is false, so a cell given this style keeps its own number format while
            // taking the font, centring and hairline borders.
            imyStyle.IncludeNumber = false;
            imyStyle.IncludeFont = true;
            imyStyle.IncludeAlignment = true;
            imyStyle.IncludeBorder = true;
            imyStyle.IncludePatterns = true;
            imyStyle.IncludeProtection = true;
            imyStyle.Font.Size = 10;
            imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignBottom;
            this.SetHairLineStyle(imyStyle);

            // Style: DVTextTotal
            imyStyle = this.GetOrCreateStyle(wb, "DVTextTotal");
            // Applied to the row-10 action initials in the statistic columns: bold size 10,
            // centred, with hairline borders. The cell colours are set separately per action.
            imyStyle.IncludeNumber = false;
            imyStyle.IncludeFont = true;
            imyStyle.IncludeAlignment = true;
            imyStyle.IncludeBorder = true;
            imyStyle.IncludePatterns = true;
            imyStyle.IncludeProtection = true;
            imyStyle.Font.Size = 10;
            imyStyle.Font.Bold = true;
            imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignBottom;
            this.SetHairLineStyle(imyStyle);

            //////////////
            //// Dieser Teil erzeugt davon abhängige Styles.

            // Style: DVLabelDay90 (ab V34)
            if (overrideTemplateType == TemplateType.TemplateTypeV34)
            {
                // Only the day-label styles for the chosen type are created. V34 labels run upward
                // in 1.14-wide single columns, while the V44 counterparts below are horizontal
                // across two merged columns.
                imyStyle = this.GetOrCreateStyle(wb, "DVLabelDay90");
                imyStyle.IncludeNumber = true;
                imyStyle.IncludeFont = true;
                imyStyle.IncludeAlignment = true;
                imyStyle.IncludeBorder = true;
                imyStyle.IncludePatterns = true;
                imyStyle.IncludeProtection = true;
                imyStyle.Font.Size = 8;
                // The number format "d" shows only the day of the month, so a date on the 14th
                // displays as 14.
                imyStyle.NumberFormat = "d";
                imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                imyStyle.Orientation = Excel.XlOrientation.xlUpward;
                this.SetHairLineStyle(imyStyle);
            }

            // Style: DVLabelDay 44 (ab V44)
            if (overrideTemplateType == TemplateType.TemplateTypeV44)
            {
                // The V44 day style matches the V34 one except that it is bold and horizontal.
                imyStyle = this.GetOrCreateStyle(wb, "DVLabelDay");
                imyStyle.IncludeNumber = true;
                imyStyle.IncludeFont = true;
                imyStyle.IncludeAlignment = true;
                imyStyle.IncludeBorder = true;
                imyStyle.IncludePatterns = true;
                imyStyle.IncludeProtection = true;
                imyStyle.Font.Size = 8;
                imyStyle.Font.Bold = true;
                imyStyle.NumberFormat = "d";
                imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                imyStyle.Orientation = Excel.XlOrientation.xlHorizontal;
                this.SetHairLineStyle(imyStyle);
            }

            // Style: DVLabelWeekday90
            if (overrideTemplateType == TemplateType.TemplateTypeV34)
            {
                imyStyle = this.GetOrCreateStyle(wb, "DVLabelWeekday90");
                imyStyle.IncludeNumber = true;
                imyStyle.IncludeFont = true;
                imyStyle.IncludeAlignment = true;
                imyStyle.IncludeBorder = true;
                imyStyle.IncludePatterns = true;
                imyStyle.IncludeProtection = true;
                imyStyle.Font.Size = 8;
                // The number format "ddd" shows the abbreviated weekday name in Excel's display
                // language.
                imyStyle.NumberFormat = "ddd";
                imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                imyStyle.Orientation = Excel.XlOrientation.xlUpward;
                this.SetHairLineStyle(imyStyle);
            }

            // Style: DVLabelWeekday
            if (overrideTemplateType == TemplateType.TemplateTypeV44)
            {
                imyStyle = this.GetOrCreateStyle(wb, "DVLabelWeekday");
                imyStyle.IncludeNumber = true;
                imyStyle.IncludeFont = true;
                imyStyle.IncludeAlignment = true;
                imyStyle.IncludeBorder = true;
                imyStyle.IncludePatterns = true;
                imyStyle.IncludeProtection = true;
                imyStyle.Font.Size = 8;
                imyStyle.NumberFormat = "ddd";
                imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                imyStyle.Orientation = Excel.XlOrientation.xlHorizontal;
                this.SetHairLineStyle(imyStyle);
            }

            // Style: DVLabelMonth90
            if (overrideTemplateType == TemplateType.TemplateTypeV34)
            {
                imyStyle = this.GetOrCreateStyle(wb, "DVLabelMonth90");
                imyStyle.IncludeNumber = true;
                imyStyle.IncludeFont = true;
                imyStyle.IncludeAlignment = true;
                imyStyle.IncludeBorder = true;
                imyStyle.IncludePatterns = true;
                imyStyle.IncludeProtection = true;
                imyStyle.Font.Size = 8;
                // The number format "MMM" shows the abbreviated month name of the date.
                imyStyle.NumberFormat = "MMM";
                imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                imyStyle.Orientation = Excel.XlOrientation.xlUpward;
                this.SetHairLineStyle(imyStyle);
            }

            // Style: DVLabelMonth
            if (overrideTemplateType == TemplateType.TemplateTypeV44)
            {
                imyStyle = this.GetOrCreateStyle(wb, "DVLabelMonth");
                imyStyle.IncludeNumber = true;
                imyStyle.IncludeFont = true;
                imyStyle.IncludeAlignment = true;
                imyStyle.IncludeBorder = true;
                imyStyle.IncludePatterns = true;
                imyStyle.IncludeProtection = true;
                imyStyle.Font.Size = 8;
                imyStyle.NumberFormat = "MMM";
                imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                imyStyle.Orientation = Excel.XlOrientation.xlHorizontal;
                this.SetHairLineStyle(imyStyle);
            }

            // Style: DVLabelKW90
            if (overrideTemplateType == TemplateType.TemplateTypeV34)
            {
                imyStyle = this.GetOrCreateStyle(wb, "DVLabelKW90");
                imyStyle.IncludeNumber = true;
                imyStyle.IncludeFont = true;
                imyStyle.IncludeAlignment = true;
                imyStyle.IncludeBorder = true;
                imyStyle.IncludePatterns = true;
                imyStyle.IncludeProtection = true;
                imyStyle.Font.Size = 8;
                // Calendar-week numbers use the plain integer format "0" and the font colour built
                // from the components 0, 0 and 204.
                imyStyle.Font.Color = DVConvert.RGB(0, 0, 204);
                imyStyle.NumberFormat = "0";
                imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                imyStyle.Orientation = Excel.XlOrientation.xlUpward;
                this.SetHairLineStyle(imyStyle);
            }

            // Style: DVLabelKW (44)
            if (overrideTemplateType == TemplateType.TemplateTypeV44)
            {
                imyStyle = this.GetOrCreateStyle(wb, "DVLabelKW");
                imyStyle.IncludeNumber = true;
                imyStyle.IncludeFont = true;
                imyStyle.IncludeAlignment = true;
                imyStyle.IncludeBorder = true;
                imyStyle.IncludePatterns = true;
                imyStyle.IncludeProtection = true;
                imyStyle.Font.Size = 8;
                imyStyle.Font.Color = DVConvert.RGB(0, 0, 204);
                imyStyle.NumberFormat = "0";
                imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                imyStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                imyStyle.Orientation = Excel.XlOrientation.xlHorizontal;
                this.SetHairLineStyle(imyStyle);
            }

            //////////////
            //// Ende des Teils erzeugt davon abhängige Styles.

            // Style: DVHoliday
            imyStyle = this.GetOrCreateStyle(wb, "DVHoliday");
            // Applied to the holiday row range_Feiertage. Locked is false, so entries can still be
            // typed there when the sheet is protected. The text is centred in General format.
            imyStyle.IncludeNumber = true;
            imyStyle.IncludeFont = true;
            imyStyle.IncludeAlignment = true;
            imyStyle.IncludeBorder = true;
            imyStyle.IncludePatterns = true;
            imyStyle.IncludeProtection = true;
            imyStyle.Font.Size = 10;
            imyStyle.Font.Name = "Arial";
            imyStyle.Locked = false;
            imyStyle.NumberFormat = "General";
            imyStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            this.SetHairLineStyle(imyStyle);

            // Style: DVSetupFields
            imyStyle = this.GetOrCreateStyle(wb, "DVSetupFields");
            // Applied to the two setup rows that hold the weekday flags. These cells stay locked,
            // use the setup background and are drawn without borders.
            imyStyle.IncludeNumber = true;
            imyStyle.IncludeFont = true;
            imyStyle.IncludeAlignment = true;
            imyStyle.IncludeBorder = false;
            imyStyle.IncludePatterns = true;
            imyStyle.IncludeProtection = true;
            imyStyle.Font.Size = 10;
            imyStyle.Font.Name = "Arial";
            imyStyle.Locked = true;
            imyStyle.Interior.Color = LPConst.color_SetupBackground;
            imyStyle.NumberFormat = "General";

            // Style: DVAction
            imyStyle = this.GetOrCreateStyle(wb, "DVAction");
            // An unlocked Arial 10 style in General format that includes fill but no border.
            imyStyle.IncludeNumber = true;
            imyStyle.IncludeFont = true;
            imyStyle.IncludeAlignment = true;
            imyStyle.IncludeBorder = false;
            imyStyle.IncludePatterns = true;
            imyStyle.IncludeProtection = true;
            imyStyle.Font.Size = 10;
            imyStyle.Font.Name = "Arial";
            imyStyle.Locked = false;
            imyStyle.NumberFormat = "General";
        }

        /// <summary>
        /// The prepare default cells.
        /// </summary>
        private void PrepareDefaultCells()
        {
            // define a default row
            this._ews.WS.Names.Add("field_Default", this._ews.GetRange("A1"));
        }

        /// <summary>
        /// The set hair line style.
        /// </summary>
        /// <param name="myStyle">
        /// The my style.
        /// </param>
        private void SetHairLineStyle(Excel.Style myStyle)
        {
            // The four edge indexes come from Excel.Constants and are cast to XlBordersIndex. Each
            // edge gets a continuous hairline with colour 0, which is black.
            List<int> myBorders = new List<int>(4);
            myBorders.Add((int)Excel.Constants.xlTop);
            myBorders.Add((int)Excel.Constants.xlBottom);
            myBorders.Add((int)Excel.Constants.xlLeft);
            myBorders.Add((int)Excel.Constants.xlRight);

            for (int idx = 0; idx < myBorders.Count; idx++)
            {
                myStyle.Borders[(Excel.XlBordersIndex)myBorders[idx]].LineStyle = Excel.XlLineStyle.xlContinuous;
                myStyle.Borders[(Excel.XlBordersIndex)myBorders[idx]].Color = 0;
                myStyle.Borders[(Excel.XlBordersIndex)myBorders[idx]].Weight = Excel.XlBorderWeight.xlHairline;
            }
        }

        /// <summary>
        /// The create style.
        /// </summary>
        public void CreateStyle()
        {
            // Works on the active workbook rather than _ewa, so it does not depend on
            // CreateTemplate running. It sets DVLabelTotal90 exactly as PrepareDefaultStyles does.
            Excel.Workbook wb = this._App.ActiveWorkbook;
            Excel.Style aStyle = null;
            try
            {
                // The Styles indexer throws for a missing name, and the catch then adds the style.
                // The catch takes any exception.
                aStyle = wb.Styles["DVLabelTotal90"];
            }
            catch
            {
                aStyle = wb.Styles.Add("DVLabelTotal90");
            }

            aStyle.IncludeNumber = true;
            aStyle.IncludeFont = true;
            aStyle.IncludeAlignment = true;
            aStyle.IncludeBorder = true;
            aStyle.IncludePatterns = true;
            aStyle.IncludeProtection = true;
            aStyle.Font.Size = 9;
            aStyle.Font.Bold = true;
            aStyle.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            aStyle.VerticalAlignment = Excel.XlVAlign.xlVAlignBottom;
            aStyle.Orientation = Excel.XlOrientation.xlUpward;
            this.SetHairLineStyle(aStyle);
        }

        /// <summary>
        /// The set default properties.
        /// </summary>
        private void SetDefaultProperties()
        {
            // These custom document properties mark the workbook as a LeavePlanner template.
            this._ewa.CustomDocProperties.SetVariable("dvTemplateType", "LeavePlanner");

            // Version aus der AssemblyVersioninfo auslesen
            Version version = Assembly.GetCallingAssembly().GetName().Version;
            string dvTemplateVersion = version.Major + "." + version.Minor;

            this._ewa.CustomDocProperties.SetVariable("dvTemplateVersion", dvTemplateVersion);
            this._ewa.CustomDocProperties.SetVariable("Prg_SheetVersion", dvTemplateVersion);

            // NEU: DISTINCT, Taskpane unterscheiden bei alten / neuen Vorlagen
            this._ewa.CustomDocProperties.SetVariable("PRG_MaxActions", this._countLegend);
            // PRG_MaxActions holds the number of action columns, and PRG_CellsPerDay holds the
            // integer value of the template type enum.
            this._ewa.CustomDocProperties.SetVariable("PRG_CellsPerDay", (int)this._templateType);
        }

        /// <summary>
        /// The create standard columns.
        /// </summary>
        private void CreateStandardColumns()
        {
            Excel.Range aRange = null;

            // The header row is row 10, starting in column A. Each CreateHeaderField call fills
            // one column, and col advances after it.
            int col = ExcelBase.CharToColumn("A");
            int row = 10;

            // The first header cell also gets the name field_StartHeader.
            aRange = this.CreateHeaderField(col, row, "field_OE", Resources.colLabel_OE, 14, false, "field_StartHeader");
            col++;

            aRange = this.CreateHeaderField(col, row, "field_Team", Resources.colLabel_Team, 14, false);
            col++;

            // Lastname, Firstname, Login and Admin are created with locked true, which leaves
            // DVLabel's protection in place. The other header cells are unlocked.
            aRange = this.CreateHeaderField(col, row, "field_Lastname", Resources.colLabel_Nachname, 14, true);
            col++;

            aRange = this.CreateHeaderField(col, row, "field_Firstname", Resources.colLabel_Vorname, 14, true);
            col++;

            aRange = this.CreateHeaderField(col, row, "field_Pensum", Resources.colLabel_Pensum, 8, false);
            col++;

            aRange = this.CreateHeaderField(col, row, "field_Rank", Resources.colLabel_Rang, 7, false);
            col++;

            aRange = this.CreateHeaderField(col, row, "field_Login", Resources.colLabel_Login, 7, true);
            col++;

            aRange = this.CreateHeaderField(col, row, "field_PersNo", Resources.colLabel_PersNo, 7, false);
            col++;

            // Three reserve columns land in I, J and K after the eight columns A to H. Each is
            // named and labelled by appending 1 to 3, for example field_Reserve2.
            for (int i = 1; i <= 3; i++)
            {
                aRange = this.CreateHeaderField(col, row, "field_Reserve" + i, Resources.colLabel_Reserve + i, 8, false);
                col++;
            }

            // Admin lands in column L (12) and also carries field_StopHeader. col is not advanced
            // after it, so it stays 12 for the auto-filter range L-wide row 10 and for the title
            // merge below.
            aRange = this.CreateHeaderField(col, row, "field_Admin", Resources.colLabel_Admin, 8, true, "field_StopHeader");

            // Clear the auto filter
            this._ews.AutoFilterClear(this._ews.GetRange(row, 1, row, col), true);

            // Titelzeile
            row = row - 3;

            // spread sheet version problems DisplayAlerts=false Satz eingefügt
            this._ews.WS.Application.DisplayAlerts = false;
            // The title row is 10 - 3 = 7, so the merge covers A7:L7. Alerts are off around Merge
            // because Excel can prompt before merging cells that hold values, and that prompt
            // would block automation.
            this._ews.WS.Range["A" + row + ":" + ExcelBase.ColumnToChar(col) + row].Merge();
            this._ews.WS.Application.DisplayAlerts = true;
            this._ews.WS.Range["A" + row + ":" + ExcelBase.ColumnToChar(col) + row].Style =
                this._ews.WB.Styles["DVTitle"];
            // The start date's year is the single format argument filled into the title resource
            // text.
            string myTitle = string.Format(Resources.colLabel_Title, this._startDate.Year);
            aRange = this._ews.WS.Range["A" + row];
            aRange.Value = myTitle;
            // field_Title names only A7, the top-left cell of the merge, which holds the text.
            this._ews.WS.Names.Add("field_Title", aRange);
            aRange.EntireRow.RowHeight = LPConst.TitleRowHeight;
            aRange = null;
        }

        /// <summary>
        /// The create header field.
        /// </summary>
        /// <param name="col">
        /// The col.
        /// </param>
        /// <param name="row">
        /// The row.
        /// </param>
        /// <param name="rangeName">
        /// The range name.
        /// </param>
        /// <param name="inhalt">
        /// The inhalt.
        /// </param>
        /// <param name="colWidth">
        /// The col width.
        /// </param>
        /// <param name="locked">
        /// The locked.
        /// </param>
        /// <param name="rangeName2">
        /// The range name 2.
        /// </param>
        /// <returns>
        /// The <see cref="Excel.Range"/>.
        /// </returns>
        private Excel.Range CreateHeaderField(
            int col, int row, string rangeName, string inhalt, int colWidth = 0, bool locked = true, string rangeName2 = "")
        {
            // Builds an A1-style address from the column letter and row; for example, col 12 and
            // row 10 give L10.
            Excel.Range aRange = this._ews.WS.Range[ExcelBase.ColumnToChar(col) + row];
            aRange.Value = inhalt;

            // Both names are optional, and empty ones are skipped. A cell can carry two names, as
            // the first and the last header cells do.
            if (!string.IsNullOrEmpty(rangeName))
            {
                this._ews.WS.Names.Add(rangeName, aRange);
            }

            // StartHeader
            if (!string.IsNullOrEmpty(rangeName2))
            {
                this._ews.WS.Names.Add(rangeName2, aRange);
            }

            // Style:
            aRange.Style = this._ews.WB.Styles["DVLabel"];

            // A width of 0 or less leaves the column's current width unchanged.
            if (colWidth > 0)
            {
                aRange.ColumnWidth = colWidth;
            }

            // This method can only unlock a cell. With locked true the cell keeps whatever
            // protection DVLabel gives it.
            if (!locked)
            {
                aRange.Locked = false;
            }

            return aRange;
        }

        // Page 3 - Statistic Column
        /// <summary>
        /// The create statistic columns.
        /// </summary>
        private void CreateStatisticColumns()
        {
            // With three header lines, each statistic header is a vertical merge of rows 7 to 9
            // above the legend row 10.
            int headerlines = 3;

            // KopfInformationen festlegen
            var legendHelper = new LegendHelper();
            // Index 0 is read for the first four columns, and indexes 0 to _countLegend - 1 are
            // read for the totals. The list therefore needs at least one entry and at least
            // _countLegend entries.
            List<LPAction> myActions = legendHelper.GetDefaultActions(this._countLegend, this._languageVersion);

            int row = 10;

            // Ganz Links ab Summaryspalte
            int startcol = this._ews.GetRangeByName("field_StopHeader", false, false, false).Column + 2;
            // The statistic block starts two columns right of field_StopHeader, for example L + 2
            // = N (14).
            int currentcol = startcol;

            // The column between the blocks (M) is narrowed to 0.5 as a spacer.
            this._ews.GetCell(row, startcol - 1).EntireColumn.ColumnWidth = 0.5;

            // DVLabelTotal90 heads every statistic column in both layouts. The text style is used
            // for the legend cells in row 10.
            Excel.Style myHeaderStyleV44 = this._ews.WB.Styles["DVLabelTotal90"];

            Excel.Style myHeaderStyleV44Number = this._ews.WB.Styles["DVNumberTotal"];
            Excel.Style myHeaderStyleV44Text = this._ews.WB.Styles["DVTextTotal"];

            // Range: Vorjahr bis Saldo
            List<string> myHeaders1 = new List<string>(4);
            // Four fixed headers (previous year, current year, start, balance), each paired with a
            // resource comment at the same list index.
            myHeaders1.Add(Resources.colLabel_VorJahr);
            myHeaders1.Add(Resources.colLabel_AktJahr);
            myHeaders1.Add(Resources.colLabel_Start);
            myHeaders1.Add(Resources.colLabel_Saldo);
            List<string> myHeaders1Comments = new List<string>(4);
            myHeaders1Comments.Add(Resources.colLabel_Vorjahr_Comment);
            myHeaders1Comments.Add(Resources.colLabel_AktJahr_Comment);
            myHeaders1Comments.Add(Resources.colLabel_Start_Comment);
            myHeaders1Comments.Add(Resources.colLabel_Saldo_Comment);

            // Each of the four columns gets a merged three-row header with its text and comment.
            // Row 10 shows the first action's initial in that action's background and font
            // colours.
            for (int y = 1; y <= 4; y++)
            {
                this._ews.GetRange(row - headerlines, currentcol, row - 1, currentcol).Merge();
                this._ews.GetRange(row - headerlines, currentcol, row - 1, currentcol).Style = myHeaderStyleV44;
                this._ews.GetCell(row - headerlines, currentcol).Value = myHeaders1[y - 1];
                this._ews.GetCell(row - headerlines, currentcol).AddComment(myHeaders1Comments[y - 1]);

                // Legende
                this._ews.GetCell(row, currentcol).Style = myHeaderStyleV44Text;
                this._ews.GetCell(row, currentcol).Value = myActions[0].Initial;
                this._ews.GetCell(row, currentcol).Interior.Color = myActions[0].BGColor;
                this._ews.GetCell(row, currentcol).Font.Color = myActions[0].FGColor;
                currentcol = currentcol + 1;
            }

            // field_FE_PreYear and field_Stat_Start both name the first statistic header cell.
            // ActYear, Start and Saldo follow at +1, +2 and +3.
            this._ews.WS.Names.Add("field_FE_PreYear", this._ews.GetCell(row - headerlines, startcol));
            this._ews.WS.Names.Add("field_Stat_Start", this._ews.GetCell(row - headerlines, startcol));
            this._ews.WS.Names.Add("field_FE_ActYear", this._ews.GetCell(row - headerlines, startcol + 1));
            this._ews.WS.Names.Add("field_FE_Start", this._ews.GetCell(row - headerlines, startcol + 2));
            this._ews.WS.Names.Add("field_FE_Saldo", this._ews.GetCell(row - headerlines, startcol + 3));

            // Range: Total
            for (int z = 1; z <= this._countLegend; z++)
            {
                // Range: Summary EIN Wert vertikal gemerged.
                this._ews.GetRange(row - headerlines, currentcol, row - 1, currentcol).Merge();
                // There is one total column per action. Every header reads the Total label, and
                // row 10 shows action z - 1's initial and colours.
                this._ews.GetRange(row - headerlines, currentcol, row - 1, currentcol).Style = myHeaderStyleV44;
                this._ews.GetCell(row - headerlines, currentcol).Value = Resources.colLabel_Total;
                // Only the first total column gets the explanatory comment.
                if (z == 1)
                {
                    this._ews.GetCell(row - headerlines, currentcol).AddComment(Resources.colLabel_Total_Comment);
                }

                // Legende
                this._ews.GetCell(row, currentcol).Style = myHeaderStyleV44Text;
                this._ews.GetCell(row, currentcol).Value = myActions[z - 1].Initial;
                this._ews.GetCell(row, currentcol).Interior.Color = myActions[z - 1].BGColor;
                this._ews.GetCell(row, currentcol).Font.Color = myActions[z - 1].FGColor;
                currentcol = currentcol + 1;
            }

            // After the loops currentcol is one past the last total column, and stepping back
            // makes it the last one. With 12 actions and start 14: the fixed columns are 14 to 17,
            // the totals 18 to 29, and currentcol ends at 29 (AC). With zero actions it ends on
            // the Saldo column.
            currentcol = currentcol - 1;
            // field_FE_Total and field_Summary_Start both name the first total header at startcol
            // + 4.
            this._ews.WS.Names.Add("field_FE_Total", this._ews.GetCell(row - headerlines, startcol + 4));

            // Total := Statistik + Summe
            this._ews.WS.Names.Add("field_Summary_Start", this._ews.GetCell(row - headerlines, startcol + 4));
            this._ews.WS.Names.Add("field_Summary_End", this._ews.GetCell(row - headerlines, currentcol));
            // Every statistic column from startcol to currentcol gets width 2.71.
            this._ews.GetRange(row, startcol, row, currentcol).EntireColumn.ColumnWidth = 2.71;
        }

        // Vorlagenkalender
        /// <summary>
        /// The create date header.
        /// </summary>
        private void CreateDateHeader()
        {
            // Werte Festlegen

            // Je nach Template-Version Andere Vorlage verwenden.
            int row = 10;

            // The calendar starts two columns right of the last total column; with 12 actions that
            // is 29 + 2 = 31 (AE). Column 30 becomes a 0.5-wide spacer.
            int startcol = this._ews.GetCell("field_Summary_End").Column + 2;
            int endcol = 0;
            Excel.Range aRange = null;
            Excel.Range aStartCell = null;
            Excel.Range aEndCell = null;
            Excel.Range aRowFeiertage = null;
            Excel.Range aRowKW = null;
            Excel.Range aSetupHeaderRange = null;
            Excel.Range aSetupDataRange = null;
            Excel.Range aFormatRange = null;

            // Performance
            ApplicationControl myAppControl = new ApplicationControl(this._App);
            // Speed mode stays on for the bulk of the cell writes and is switched back by
            // RestoreOldMode near the end of this method.
            myAppControl.SetSpeedMode(true, true, true);

            // Endcolumn vorberechnen.
            switch (this._templateType)
            {
                // V34 has 366 day columns, startcol to startcol + 365, one per day. With startcol
                // 31, endcol is 396.
                case TemplateType.TemplateTypeV34:
                    endcol = startcol + 365;
                    break;
                case TemplateType.TemplateTypeV44:
                    // V44 has two columns for each of 366 days, 732 columns in all, so endcol =
                    // startcol + 731. With startcol 31, endcol is 762.
                    endcol = startcol + 1 + 730;
                    break;
            }

            ////--------------------
            //// Spaltenbreite 0.5 damit die DropListe zwischen von A4 UND B4 eingefügt wird.
            this._ews.GetCell(row, startcol - 1).EntireColumn.ColumnWidth = 0.5;

            // Range: Field_Firstday
            aStartCell = this._ews.GetCell(row - 1, startcol);
            // field_FirstDay is the first cell of the hidden date row 9. The legend, the month and
            // weekend formats and the border routine all locate the calendar through this name.
            this._ews.WS.Names.Add("field_FirstDay", aStartCell);

            // Range: Field_Lastday V34 : startcol + 365, V44: startcol + 731
            aEndCell = this._ews.GetCell(row - 1, endcol);
            // field_LastDay is the same row at endcol. It bounds the border routine.
            this._ews.WS.Names.Add("field_LastDay", aEndCell);

            // Range: Feiertage
            aRowFeiertage = this._ews.GetRange(row - 5, startcol, row - 5, endcol);
            // The holiday row is row 5 across every calendar column. The weekend format reads it
            // to decide whether a day counts as a holiday.
            this._ews.WS.Names.Add("range_Feiertage", aRowFeiertage);
            aRowFeiertage.Style = this._ewa.WB.Styles["DVHoliday"];

            // Range: KW
            aRowKW = this._ews.GetRange(row - 4, startcol, row - 4, endcol);
            // range_KW names row 6, the row that the week-number formulas fill below.
            this._ews.WS.Names.Add("range_KW", aRowKW);

            // Range SetupData
            aSetupHeaderRange = this._ews.GetRange(row - 8, startcol, row - 8, startcol + 6);
            // Setup header row 2 has seven flag cells starting at the first calendar column.
            this._ews.WS.Names.Add("range_SetupHeaderFormatConditions", aSetupHeaderRange);
            aSetupHeaderRange.Style = this._ewa.WB.Styles["DVSetupFields"];
            // Range["F1"] on a range is relative to its top-left, so these are the 6th and 7th
            // cells. They are the Saturday and Sunday flags read by
            // AddConditionalFormatingWeekend; the Monday (A1) and Friday (E1) flags start empty,
            // so only weekends shade by default.
            aSetupHeaderRange.Range["F1"].Value = 1;
            aSetupHeaderRange.Range["G1"].Value = 1;

            // Setup data row 3 gets the same seven cells and default flags.
            aSetupDataRange = this._ews.GetRange(row - 7, startcol, row - 7, startcol + 6);
            this._ews.WS.Names.Add("range_SetupDataFormatConditions", aSetupDataRange);
            aSetupDataRange.Style = this._ewa.WB.Styles["DVSetupFields"];
            aSetupDataRange.Range["F1"].Value = 1;
            aSetupDataRange.Range["G1"].Value = 1;

            switch (this._templateType)
            {
                case TemplateType.TemplateTypeV34:
                    {
                        // The V34 first date cell holds the start date as a value. Every later
                        // cell in row 9 is linked to it through formulas.
                        this._ews.GetCell(row - 1, startcol).Value = this._startDate;
                        this._ews.GetCell(row - 1, startcol).Style = this._ews.WB.Styles["DVLabelDay90"];

                        // Fülle Datum horizontal aus
                        aRange = this._ews.GetRange(row - 1, startcol + 1, row - 1, endcol);
                        // The formula takes the cell to the left plus one day, so the k-th column
                        // holds start + (k - 1) days, and changing the first cell shifts the whole
                        // row. Row 9 is then hidden, and the visible rows only read from it.
                        aRange.Formula = "=RC[-1]+1";
                        aRange.Style = this._ews.WB.Styles["DVLabelDay90"];
                        aRange.EntireRow.Hidden = true;

                        // Datum-Zahl AB V34
                        aRange = this._ews.GetRange(row, startcol, row, endcol);
                        // Row 10 copies the date from the cell directly above, and the "d" style
                        // shows it as a day number.
                        aRange.Formula = "=R[-1]C";
                        aRange.Style = this._ews.WB.Styles["DVLabelDay90"];
                        aRange.ShrinkToFit = true;

                        // Wochentag
                        aRange = this._ews.GetRange(row - 2, startcol, row - 2, endcol);
                        // Row 8 refers one row down, to the hidden date in row 9, and shows the
                        // weekday.
                        aRange.FormulaR1C1 = "=R[1]C";
                        aRange.Style = this._ews.WB.Styles["DVLabelWeekday90"];
                        aRange.ShrinkToFit = true;

                        // Monat
                        aRange = this._ews.GetRange(row - 3, startcol, row - 3, endcol);
                        // Row 7 refers two rows down, to row 9, and shows the month name.
                        aRange.FormulaR1C1 = "=R[2]C";
                        aRange.Style = this._ews.WB.Styles["DVLabelMonth90"];
                        aRange.ShrinkToFit = true;

                        // KW
                        aRange = this._ews.GetRange(row - 4, startcol, row - 4, endcol);
                        // WEEKNUM with return type 21 gives ISO 8601 week numbers, where Monday
                        // starts the week and the week containing the first Thursday is week 1.
                        // The first days of a year can therefore show week 52 or 53.
                        aRange.FormulaR1C1 = "=Weeknum(R[3]C, 21)";
                        aRange.Style = this._ews.WB.Styles["DVLabelKW90"];
                        aRange.ShrinkToFit = true;

                        // Spaltenbreite
                        aRange = this._ews.GetRange(row - 5, startcol, row, endcol);
                        // Rows 5 to 10 of every calendar column become 1.14 wide. The two
                        // conditional formats below apply to this same six-row block.
                        aRange.Columns.ColumnWidth = 1.14;

                        // conditional formatting
                        this.AddConditionalFormatingMonth(aRange);
                        // The weekend and holiday rule is added second, but it moves itself ahead
                        // of the month shading. The following statement hides the endcol column
                        // when IsLeapYear is false for the start date, which leaves 365 visible
                        // day columns.
                        this.AddConditionalFormatingWeekend(aRange, aSetupHeaderRange, false);

                        // Ausblenden der 29.02.
                        this._ews.GetRange(row, endcol, row, endcol).EntireColumn.Hidden =
                            !DateTools.IsLeapYear(this._startDate);
                    }

                    break;
                case TemplateType.TemplateTypeV44:
                    {
                        // V44: both columns of the first day pair get the start date as a value.
                        this._ews.GetRange(row - 1, startcol, row - 1, startcol + 1).Value = this._startDate;
                        this._ews.GetRange(row - 1, startcol, row - 1, startcol + 1).Style =
                            this._ews.WB.Styles["DVLabelDay"];

                        // Fülle Datum horizontal aus
                        aRange = this._ews.GetRange(row - 1, startcol + 2, row - 1, endcol);
                        // The formula reads the cell two columns to the left, so both columns of a
                        // pair hold the same date and each pair is one day after the previous one.
                        // Columns 1 and 2 hold the start date, columns 3 and 4 hold start + 1, and
                        // so on.
                        aRange.Formula = "=RC[-2]+1";
                        aRange.Style = this._ews.WB.Styles["DVLabelDay"];
                        aRange.EntireRow.Hidden = true;

                        // Datum-Zahl AB V44
                        int mergeoffset = startcol;
                        // 366 merges of two cells each cover startcol to startcol + 731, exactly
                        // up to endcol. The same merging repeats below for rows 8, 7 and 6.
                        for (int y = 0; y < 366; y++)
                        {
                            this._ews.GetRange(row, mergeoffset, row, mergeoffset + 1).Merge();
                            mergeoffset = mergeoffset + 2;
                        }

                        // The formula is written across the merged row. Each merged area displays
                        // the value of its left cell, which refers to that pair's date in row 9.
                        this._ews.GetRange(row, startcol, row, endcol).FormulaR1C1 = "=R[-1]C";
                        this._ews.GetRange(row, startcol, row, endcol).Style = this._ews.WB.Styles["DVLabelDay"];
                        this._ews.GetRange(row, startcol, row, endcol).ShrinkToFit = true;

                        // Wochentag
                        mergeoffset = startcol;
                        for (int y = 0; y < 366; y++)
                        {
                            this._ews.GetRange(row - 2, mergeoffset, row - 2, mergeoffset + 1).Merge();
                            mergeoffset = mergeoffset + 2;
                        }

                        this._ews.GetRange(row - 2, startcol, row - 2, endcol).FormulaR1C1 = "=R[1]C";
                        this._ews.GetRange(row - 2, startcol, row - 2, endcol).Style =
                            this._ews.WB.Styles["DVLabelWeekday"];
                        this._ews.GetRange(row - 2, startcol, row - 2, endcol).ShrinkToFit = true;

                        // Monat
                        mergeoffset = startcol;
                        for (int y = 0; y < 366; y++)
                        {
                            this._ews.GetRange(row - 3, mergeoffset, row - 3, mergeoffset + 1).Merge();
                            mergeoffset = mergeoffset + 2;
                        }

                        this._ews.GetRange(row - 3, startcol, row - 3, endcol).FormulaR1C1 = "=R[2]C";
                        this._ews.GetRange(row - 3, startcol, row - 3, endcol).Style =
                            this._ews.WB.Styles["DVLabelMonth"];
                        this._ews.GetRange(row - 3, startcol, row - 3, endcol).ShrinkToFit = true;

                        // KW
                        mergeoffset = startcol;
                        for (int y = 0; y < 366; y++)
                        {
                            this._ews.GetRange(row - 4, mergeoffset, row - 4, mergeoffset + 1).Merge();
                            mergeoffset = mergeoffset + 2;
                        }

                        // Same ISO week numbering as in the V34 branch, shown horizontally across
                        // each pair.
                        this._ews.GetRange(row - 4, startcol, row - 4, endcol).FormulaR1C1 = "=Weeknum(R[3]C, 21)";
                        this._ews.GetRange(row - 4, startcol, row - 4, endcol).Style = this._ews.WB.Styles["DVLabelKW"];
                        this._ews.GetRange(row - 4, startcol, row - 4, endcol).ShrinkToFit = true;

                        // Spaltenbreite
                        aRange = this._ews.GetRange(row - 5, startcol, row, endcol);
                        aRange.Columns.ColumnWidth = 1.14;

                        // conditional formatting
                        this.AddConditionalFormatingMonth(aRange);
                        // In a non-leap start year the statement after this hides the last pair
                        // (endcol - 1 and endcol).
                        this.AddConditionalFormatingWeekend(aRange, aSetupHeaderRange, false);

                        // Ausblenden der 29.02.
                        this._ews.GetRange(row, endcol - 1, row, endcol).EntireColumn.Hidden =
                            !DateTools.IsLeapYear(this._startDate);

                        // Outlines each two-column day. It needs field_FirstDay, field_LastDay and
                        // range_Feiertage, all of which are defined earlier in this method.
                        this.SetBorderForEachDayInHeader();
                    }

                    break;
            }

            // Range der Vorlage, welche als Arbeitsbereich freigegeben wird.
            aFormatRange = this._ews.GetRange(row + 3, startcol, row + 8, endcol);
            // range_LFree spans rows 13 to 18 under every calendar column, and DVUnprotected
            // unlocks those cells. After this, rows 1 to 4 above the holiday row are hidden, which
            // includes both setup rows.
            this._ews.WS.Names.Add("range_LFree", aFormatRange);
            aFormatRange.Style = this._ewa.WB.Styles["DVUnprotected"];

            // Zeilen oberhalb der Feiertage ausblenden
            ((Excel.Range)this._ews.WS.Rows["1:" + (aRowFeiertage.Row - 1)]).Hidden = true;

            // Restore Application Speed
            myAppControl.RestoreOldMode();
            aStartCell = null;
            aEndCell = null;
            aRange = null;
            aRowFeiertage = null;
            aRowKW = null;
            aSetupHeaderRange = null;
            aSetupDataRange = null;
            aFormatRange = null;
        }

        // Einsetzen der conditional Formats für den Bereich.
        /// <summary>
        /// The add conditional formating month.
        /// </summary>
        /// <param name="myHeaderRange">
        /// The my header range.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool AddConditionalFormatingMonth(Excel.Range myHeaderRange)
        {
            // Address[true, false] fixes the row and leaves the column relative, which gives for
            // example AE$9.
            string myMonthFormula = this._ews.WS.Range["field_FirstDay"].Address[true, false];
            // The rule shades even months: for a February date MONTH gives 2 and MOD(2,2)=0 is
            // true, while January gives 1 and stays plain. Neighbouring months therefore
            // alternate.
            string myFormula = "=MOD(MONTH(" + myMonthFormula + "),2)=0";

            try
            {
                // Diese Formel Umwandeln in Form, die vom aktuellen Excel-System verstanden wird.
                this._ews.WS.Range["field_Default"].Formula = myFormula;
                // The formula is written in English through Formula and read back through
                // FormulaLocal in the user's function names and separators. The scratch cell is
                // then emptied, and the local text is what FormatConditions.Add receives.
                string myFormulaXL = StringTools.NullStringToString(this._ews.WS.Range["field_Default"].FormulaLocal);
                this._ews.WS.Range["field_Default"].Value2 = string.Empty;

                Excel.FormatCondition formatCondition =
                    myHeaderRange.FormatConditions.Add(Excel.XlFormatConditionType.xlExpression, Formula1: myFormulaXL) as Excel.FormatCondition;
                // The month colour is applied only through the condition's fill, so the cells' own
                // style stays unchanged.
                formatCondition.Interior.Color = LPConst.color_FormatConditionMonth;
            }
            catch (Exception)
            {
                // Any failure, including in the translation step, returns false. CreateDateHeader
                // does not check the return value.
                return false;
            }

            return true;
        }

        // Einsetzen der conditional Formats für den Bereich.
        /// <summary>
        /// The add conditional formating weekend.
        /// </summary>
        /// <param name="myDataRange">
        /// The my data range.
        /// </param>
        /// <param name="mySetupRange">
        /// The my setup range.
        /// </param>
        /// <param name="bData">
        /// The b data.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool AddConditionalFormatingWeekend(Excel.Range myDataRange, Excel.Range mySetupRange, bool bData)
        {
            // Verwende FirstDay aus dem Kalender.
            string myCalendarFirstdayFormula = ExcelBase.ColumnToChar(myDataRange.Column) + "$"
                                              + this._ews.WS.Range["field_FirstDay"].Row;

            // Die Feiertagsformel dient nur zum Farbgebung des weekend-Hintergrundes.
            string myCalendarHolidayFormula = ExcelBase.ColumnToChar(myDataRange.Column) + "$"
                                              + this._ews.WS.Range["range_Feiertage"].Row;

            // und das Datum der Zelle
            string myRowCellFormula = myDataRange.Range["A1"].Address[false, false, Excel.XlReferenceStyle.xlA1, false];

            // Absolute addresses of the flag cells: A1 is the Monday flag, E1 Friday, F1 Saturday
            // and G1 Sunday, and B1 to D1 are not read. With the setup range at AE2 these become
            // $AE$2, $AI$2, $AJ$2 and $AK$2.
            string clMo = mySetupRange.Range["A1"].Address[true, true];
            string clFr = mySetupRange.Range["E1"].Address[true, true];
            string clSA = mySetupRange.Range["F1"].Address[true, true];
            string clSo = mySetupRange.Range["G1"].Address[true, true];

            // WEEKDAY with type 2 numbers Monday 1 to Sunday 7. The date reference is the range's
            // first column with the date row fixed, for example AE$9. Each term is true when the
            // date is that weekday and its flag holds 1; for example, a Saturday with the F1 flag
            // set to 1 is shaded.
            string cHFMo = "AND((WEEKDAY(" + myCalendarFirstdayFormula + ",2)=1), (" + clMo + "=1))";
            string cHFFr = "AND((WEEKDAY(" + myCalendarFirstdayFormula + ",2)=5), (" + clFr + "=1))";
            string cHFSa = "AND((WEEKDAY(" + myCalendarFirstdayFormula + ",2)=6), (" + clSA + "=1))";
            string cHFSo = "AND((WEEKDAY(" + myCalendarFirstdayFormula + ",2)=7), (" + clSo + "=1))";

            // Einsetzen von BLSDAYFORMULA
            string sFreeWeekday = "OR(" + cHFMo + ", " + cHFFr + ", " + cHFSa + ", " + cHFSo + ")";
            string sIsHoliday = string.Empty;

            // With bData true a day counts as a holiday only when its holiday cell holds "F". With
            // false any non-empty holiday cell counts, which is the form CreateDateHeader uses.
            if (bData)
            {
                // 9+10 Kalender: whole line for column F..
                sIsHoliday = "(" + myCalendarHolidayFormula + "=\"F\")";
            }
            else
            {
                // at least one day in the 4+5 Headerlines
                sIsHoliday = "(" + myCalendarHolidayFormula + "<>\"\")";
            }

            // Bedingung 2
            string sCellIsEmpty = "(ISBLANK(" + myRowCellFormula + "))";

            // Bedingung 1 und 2 are connected with and
            string myFormulaEN = "OR(" + sFreeWeekday + ", " + sIsHoliday + ")";
            // Data rows also require the cell itself to be blank, so the shading only shows while
            // nothing is entered there. Header rows get the plain OR, for example =OR(OR(...),
            // (AE$5<>"")).
            if (bData)
            {
                myFormulaEN = "=AND(" + myFormulaEN + ", " + sCellIsEmpty + ")";
            }
            else
            {
                myFormulaEN = "=" + myFormulaEN;
            }

            try
            {
                // Diese Formel Umwandeln in Form, die vom aktuellen Excel-System verstanden wird.
                this._ews.WS.Range["field_Default"].Formula = myFormulaEN;
                // Uses the same translation through field_Default as the month rule, so
                // field_Default must exist and be free.
                string myFormulaXL = StringTools.NullStringToString(this._ews.WS.Range["field_Default"].FormulaLocal);
                this._ews.WS.Range["field_Default"].Value2 = string.Empty;
                var formatCondition = myDataRange.FormatConditions.Add(
                    Excel.XlFormatConditionType.xlExpression, Formula1: myFormulaXL)
                  as Excel.FormatCondition;
                formatCondition.Interior.Color = LPConst.color_FormatConditionFeiertag;
                // SetFirstPriority moves this rule above the month shading that was added before
                // it. A weekend or holiday in an even month therefore shows the holiday colour.
                formatCondition.SetFirstPriority();
            }
            catch (Exception)
            {
                // Any failure returns false, and the sheet may then lack the weekend shading.
                return false;
            }

            return true;
        }

        /// <summary>
        /// The set border for each day in header.
        /// </summary>
        /// <param name="bOn">
        /// The b on.
        /// </param>
        public void SetBorderForEachDayInHeader(bool bOn = true)
        {
            // The rows run from the holiday row (5) down to the fixed row 10. The columns run from
            // field_FirstDay to field_LastDay, which is 732 columns in the V44 layout.
            int rowStart = this._ews.GetRangeByName("range_Feiertage", false, false, false).Row;
            int rowEnd = 10;
            int colloopstart = this._ews.GetRangeByName("field_FirstDay", false, false, false).Column;
            int colloopend = this._ews.GetRangeByName("field_LastDay", false, false, false).Column;
            Excel.Range aRange = this._ews.GetRange(rowStart, colloopstart, rowEnd, colloopend);

            // Performance
            ApplicationControl myAppControl = new ApplicationControl(this._ewa.WB.Application);
            // Speed mode is switched on with different flags than in CreateDateHeader and restored
            // at the end of this method.
            myAppControl.SetSpeedMode(true, false, false);

            Excel.XlBorderWeight myBorderWeight;
            // bOn true draws thin day outlines, and false draws hairlines instead.
            if (bOn)
            {
                myBorderWeight = Excel.XlBorderWeight.xlThin;
            }
            else
            {
                myBorderWeight = Excel.XlBorderWeight.xlHairline;
            }

            // z runs 1, 3, ..., 731, which makes 366 pairs. Column z gets a left edge and column z
            // + 1 a right edge, which outlines each two-column day; the loop is sized for the V44
            // layout's 732 columns.
            for (int z = 1; z <= 366 + 366; z = z + 2)
            {
                (aRange.Columns[z] as Excel.Range).Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle =
                    Excel.XlLineStyle.xlContinuous;
                ((Excel.Range)aRange.Columns[z]).Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = myBorderWeight;
                ((Excel.Range)aRange.Columns[z + 1]).Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle =
                    Excel.XlLineStyle.xlContinuous;
                ((Excel.Range)aRange.Columns[z + 1]).Borders[Excel.XlBordersIndex.xlEdgeRight].Weight =
                    myBorderWeight;
            }

            // Restore Application Speed
            myAppControl.RestoreOldMode();
            aRange = null;
        }

        /// <summary>
        /// The get or create style.
        /// </summary>
        /// <param name="wb">
        /// The wb.
        /// </param>
        /// <param name="styleName">
        /// The style name.
        /// </param>
        /// <returns>
        /// The <see cref="Excel.Style"/>.
        /// </returns>
        private Excel.Style GetOrCreateStyle(Excel.Workbook wb, string styleName)
        {
            // Looking up a missing style throws, and the catch then adds a new style with that
            // name. An existing style is returned as it is, and the caller overwrites its
            // properties.
            try
            {
                return wb.Styles[styleName];
            }
            catch
            {
                return wb.Styles.Add(styleName);
            }
        }

        #endregion
    }
}
