/*
 * Runs the Excel helper library against the fresh three-sheet workbook that ExcelTestBase builds
 * for each test. Each test sets up cells, names, tables, charts or page settings, calls one
 * library routine and then asserts the state of the workbook. When a routine opens a modal form,
 * Dialogs.Drive's timer callback fills in the form's controls and clicks a button while the show
 * call blocks. Checks on the form's results come after Drive returns. All tests sit in the "Excel"
 * collection, so they run one after another against one application.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvviMex.Collections;
using EvviMex.OfficeTools.Excel;
using EvviMex.OfficeTools.Excel.CTP;
using EvviMex.OfficeTools.Excel.Forms;
using EvviMex.OfficeTools.Excel.Helper;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Enterprise.Tests.Excel
{
    /// <summary>
    /// One test per job of the Excel library, run on a stand-in workbook.
    /// </summary>
    [Collection("Excel")]
    public class ExcelJobTests : ExcelTestBase
    {
        [Fact]
        public void CellValuesGoInAndOut()
        {
            Worksheet ws = Sheet(1);
            var ews = new ExcelWorksheetAdapter(ws);

            // The arguments are row first, then column, so row 2, column 3 is C2, which the first
            // assert reads back.
            ews.SetCellValue(2, 3, 42.5);
            ExcelBase.SetCellValue(ws, "A1", "Titel");
            // The 2x2 array starting at E1 fills E1:F2, and RangeToStringArray later gives the
            // doubles back as "1" to "4".
            ExcelBase.CopyValues(new object[,] { { 1.0, 2.0 }, { 3.0, 4.0 } }, ws.Range["E1"]);

            Assert.Equal(42.5, ews.GetCellValue<double>("C2"));
            Assert.Equal("Titel", ExcelBase.GetCellValue<string>(ws, 1, 1));
            // D9 was never written, so the overload with a default returns 7.
            Assert.Equal(7, ews.GetCellValue("D9", 7));
            Assert.Equal(new[,] { { "1", "2" }, { "3", "4" } }, ExcelBase.RangeToStringArray(ws.Range["E1:F2"]));
        }

        [Fact]
        public void CellValuesGoIntoTheGivenWorkbookWhileAnotherIsActive()
        {
            ExcelBase.AddRangeName(Sheet(2).Range["B3"], "Ziel");
            // The new workbook becomes the active one, so the two writes below must follow the WB
            // argument rather than the active book for the asserts on Sheet2 and Sheet3 to pass.
            App.Workbooks.Add();

            ExcelBase.SetCellValue(WB, "Ziel", 5.0);
            // A sheet-qualified address ("Sheet3!C4") is resolved in the same way as a workbook
            // name.
            ExcelBase.SetCellValue(WB, Sheet(3).Name + "!C4", "x");

            Assert.Equal(5.0, Sheet(2).Range["B3"].Value2);
            Assert.Equal("x", Sheet(3).Range["C4"].Value2);
        }

        [Fact]
        public void RangesByAddressAndByName()
        {
            Worksheet ws = Sheet(1);
            var ews = new ExcelWorksheetAdapter(ws);
            ExcelBase.AddRangeName(ws.Range["B2:C3"], "Total");
            ExcelBase.AddRangeName(ws.Range["D4"], "Eingabe", true, true);

            // B2:C3 is 2 rows by 2 columns, so Count is 4.
            Assert.Equal(4, ews.GetRange("B2:C3").Count);
            Assert.Equal("$B$2:$C$3", ews.GetRangeByName("Total", false, true).get_Address());
            Assert.Equal("$D$4", ews.GetRangeByName("Eingabe").get_Address());
            Assert.Equal("$B$2:$C$3", ExcelBase.GetRangeByName(WB, "Total").get_Address());
            // An unknown name yields null rather than an exception.
            Assert.Null(ExcelBase.GetRangeByName(WB, "Fehlt"));
        }

        [Fact]
        public void RangeNamesLocalGlobalAndNextFreeName()
        {
            var ews = new ExcelWorksheetAdapter(Sheet(1));

            // A return of 1 means the name was created; false makes it local to the sheet and true
            // makes it workbook-wide, as the two lists below show.
            Assert.Equal(1, ews.CreateRangeName(Sheet(1).Range["A1"], "Preis", false));
            Assert.Equal(1, ews.CreateRangeName(Sheet(1).Range["A2"], "Summe", true));
            // With the extra false, a second "Preis" is not created and 0 comes back, so the local
            // list still holds a single "Preis".
            Assert.Equal(0, ews.CreateRangeName(Sheet(1).Range["A3"], "Preis", false, false));

            Assert.Equal(new[] { "Preis" }, ews.GetAllLocalRangeNames(true));
            Assert.Equal(new[] { "Summe" }, ews.GetAllGlobalRangeNames("*", true));
            // A name that is taken gets the separator and a counter ("Preis" becomes "Preis_1"),
            // while a free name such as "Menge" comes back unchanged.
            Assert.Equal("Preis_1", ews.GetNextFreeRangeName("Preis", "_"));
            Assert.Equal("Menge", ews.GetNextFreeRangeName("Menge", "_"));
        }

        [Fact]
        public void VariablesInASheetAndInTheWorkbook()
        {
            var ews = new ExcelWorksheetAdapter(Sheet(1));
            var ewa = new ExcelWorkbookAdapter(WB);

            // Sheet variables and workbook variables are set through different adapters, and each
            // is read back through its own getter below.
            ews.SetSheetVariable("Version", 3);
            ewa.SetWorkbookVariable("Stichtag", new DateTime(2024, 3, 1));
            ewa.Variables.SetVariable("Kunde", "Muster AG");

            Assert.Equal(3, ews.GetSheetVariable("Version", 0));
            Assert.Equal(new DateTime(2024, 3, 1), ExcelBase.GetWorkbookVariable(WB, "Stichtag", DateTime.MinValue));
            Assert.True(ExcelBase.WorkbookVariableExists(WB, "Stichtag"));
            // A value written through Variables is expected to be readable through
            // CustomDocProperties, so both views reach the same property store.
            Assert.Equal("Muster AG", ewa.CustomDocProperties.GetProperty("Kunde", string.Empty));
        }

        [Fact]
        public void AutoFilterIsSavedClearedAndAppliedAgain()
        {
            Worksheet ws = Sheet(1);
            // The header plus three data rows land in A1:B4; filtering field 1 on "Bern" hides
            // only row 3 ("Zug").
            Range data = Fill(ws, new object[,] { { "Ort", "Anzahl" }, { "Bern", 1.0 }, { "Zug", 2.0 }, { "Bern", 3.0 } });
            data.AutoFilter(1, "Bern");
            Assert.True((bool)ws.Rows[3].Hidden);
            string file = Path.Combine(Folder, "filter.xml");

            var helper = new AutoFilterHelper();
            // ReadFilterSettings returns 1 because one column of the AutoFilter carries a
            // criterion.
            Assert.Equal(1, helper.ReadFilterSettings(ws.AutoFilter));
            Assert.True(helper.SaveAutoFilterSettings(file));
            // Clearing switches the criterion off and shows row 3 again, but keeps the AutoFilter
            // range, since Filters[1] and the A1:B4 range are still there afterwards.
            new ExcelWorksheetAdapter(ws).AutoFilterClear(data);
            Assert.False(ws.AutoFilter.Filters[1].On);
            Assert.False((bool)ws.Rows[3].Hidden);

            var loaded = new AutoFilterHelper();
            Assert.True(loaded.LoadAutoFilterSettings(file));
            // A new helper knows nothing but the XML file, so these asserts prove the file alone
            // restores the "=Bern" criterion: row 3 is hidden and row 4, the second "Bern", stays
            // visible.
            Assert.Equal(1, loaded.ApplyFilterSettings(ws));
            Assert.True(ws.AutoFilter.Filters[1].On);
            Assert.Equal("=Bern", ws.AutoFilter.Filters[1].Criteria1);
            Assert.True((bool)ws.Rows[3].Hidden);
            Assert.False((bool)ws.Rows[4].Hidden);
            Assert.Equal("A1:B4", ws.AutoFilter.Range.get_Address(false, false));
        }

        [Fact]
        public void CommentsAreShownHiddenAndEdited()
        {
            Range cell = Sheet(1).Range["B2"];
            var helper = new CommentHelper();

            // Each call toggles the display mode: the first shows comments together with
            // indicators, the second goes back to indicators only.
            helper.ShowHideAllComments(App);
            Assert.Equal(XlCommentDisplayMode.xlCommentAndIndicator, App.DisplayCommentIndicator);
            helper.ShowHideAllComments(App);
            Assert.Equal(XlCommentDisplayMode.xlCommentIndicatorOnly, App.DisplayCommentIndicator);

            // EditComment blocks in a modal frmComment; the callback types the text and clicks OK,
            // and the comment is on the cell once Drive returns.
            Dialogs.Drive<frmComment>(() => helper.EditComment(cell), f =>
            {
                Dialogs.Find<TextBox>(f, "txtComment").Text = "Bitte prüfen";
                Dialogs.Click(f, "cmdOk");
            });
            Assert.Equal("Bitte prüfen", cell.Comment.Text());
        }

        [Fact]
        public void PageBreaksAreCopiedAndDeleted()
        {
            Worksheet ws = Sheet(1);
            // This sets a horizontal break before row 10 and a vertical break before column D, one
            // of each kind.
            ws.HPageBreaks.Add(ws.Range["A10"]);
            ws.VPageBreaks.Add(ws.Range["D1"]);

            // All copies both kinds of break, but only the horizontal one is checked on Sheet2.
            ExcelBase.CopyPageBreaks(ws, Sheet(2), ExcelBase.PageBreak.All);
            Assert.Equal(1, Sheet(2).HPageBreaks.Count);
            Assert.Equal(10, Sheet(2).HPageBreaks[1].Location.Row);

            // Deleting only the horizontal breaks removes 1; the later All call then finds only
            // the vertical break left, so it also returns 1.
            Assert.Equal(1, ExcelBase.DeletePageBreaks(ws, ExcelBase.PageBreak.HPageBreaks));
            Assert.Equal(1, new ExcelWorksheetAdapter(ws).DeletePageBreaks(ExcelBase.PageBreak.All));
            Assert.Equal(0, ws.VPageBreaks.Count);
        }

        [Fact]
        public void BordersAreDrawn()
        {
            Range r = Sheet(1).Range["B2:D4"];

            // Only the top edge and the inside horizontal lines are checked as continuous; other
            // borders are not asserted.
            ExcelBase.FormatGridLines(r);
            Assert.Equal((int)XlLineStyle.xlContinuous, (int)r.Borders[XlBordersIndex.xlEdgeTop].LineStyle);
            Assert.Equal((int)XlLineStyle.xlContinuous, (int)r.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle);

            // The color 255 passed here is read back unchanged from the left edge, together with
            // the dash style.
            new ExcelWorksheetAdapter(Sheet(1)).SetBorder(r, XlLineStyle.xlDash, XlBorderWeight.xlMedium, 255, false, false);
            Assert.Equal((int)XlLineStyle.xlDash, (int)r.Borders[XlBordersIndex.xlEdgeLeft].LineStyle);
            Assert.Equal(255, (int)r.Borders[XlBordersIndex.xlEdgeLeft].Color);
        }

        [Fact]
        public void PageSettingsAreChosenAndCopied()
        {
            Sheet(2).PageSetup.Orientation = XlPageOrientation.xlLandscape;
            Sheet(2).PageSetup.CenterHeader = "Budget";
            // The form is built outside Drive so that DialogResult and MyParameter can still be
            // read after it has closed.
            var form = new frmCopyPageSettings(new ExcelWorkbookAdapter(WB));

            Dialogs.Drive<frmCopyPageSettings>(() => form.ShowDialog(), f =>
            {
                // Sheet2 is picked as the master, "Sheet3" as the target filter and orientation as
                // the setting to apply; all three end up in MyParameter.
                Dialogs.Find<ComboBox>(f, "cboMasterSheet").SelectedItem = "Sheet2";
                Dialogs.Find<TextBox>(f, "txtSlaveFilterName").Text = "Sheet3";
                Dialogs.Find<CheckBox>(f, "chkOrientation").Checked = true;
                Dialogs.Click(f, "cmdOk");
            });
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("Sheet2", form.MyParameter.Master);
            Assert.Equal("Sheet3", form.MyParameter.SlaveFilter);
            Assert.True(form.MyParameter.ApplyOrientation);

            // The copy itself is done directly by CopyPageSetup, not through the form, and it
            // carries both orientation and the center header.
            ExcelBase.CopyPageSetup(Sheet(2), Sheet(3));
            Assert.Equal(XlPageOrientation.xlLandscape, Sheet(3).PageSetup.Orientation);
            Assert.Equal("Budget", Sheet(3).PageSetup.CenterHeader);
        }

        [Fact]
        public void ChosenSheetsAreProtected()
        {
            var ewa = new ExcelWorkbookAdapter(WB);

            // Only Sheet2 is ticked, and both password boxes get the same text before OK is
            // clicked.
            Dialogs.Drive<frmProtection>(() => new frmProtection(ewa).ShowDialog(), f =>
            {
                var sheets = Dialogs.Find<CheckedListBox>(f, "lstWorksheetNames");
                sheets.SetItemChecked(sheets.Items.IndexOf("Sheet2"), true);
                Dialogs.Find<TextBox>(f, "txtPassword").Text = "geheim";
                Dialogs.Find<TextBox>(f, "txtVerifyPassword").Text = "geheim";
                Dialogs.Click(f, "cmdOk");
            });

            Assert.False(Sheet(1).ProtectContents);
            Assert.True(Sheet(2).ProtectContents);
            // A new adapter still reports the password, so it is kept with the workbook and not in
            // the adapter used by the form.
            Assert.Equal("geheim", new ExcelWorkbookAdapter(WB).Password);
        }

        [Fact]
        public void VisibleColumnsAreChosen()
        {
            Worksheet ws = Sheet(1);
            Range data = Fill(ws, new object[,] { { "Name", "Ort", "Alter" }, { "Anna", "Bern", 30.0 }, { "Beat", "Zug", 40.0 } });
            // The table takes its header from row 1 of A1:C3 (xlYes).
            ListObject table = ws.ListObjects.Add(XlListObjectSourceType.xlSrcRange, data, Type.Missing, XlYesNoGuess.xlYes);
            var helper = new ListObjectHelper(table);

            Dialogs.Drive<frmVisibleColumns>(() => helper.ShowDialogVisibleColumns(), f =>
            {
                // lst2 lists the visible columns; removing "Ort" from it hides column B.
                var visible = Dialogs.Find<ListBox>(f, "lst2");
                visible.SelectedItem = "Ort";
                Dialogs.Click(f, "cmdRemove");
                Dialogs.Click(f, "cmdOk");
            });

            Assert.True((bool)ws.Range["B1"].EntireColumn.Hidden);
            Assert.False((bool)ws.Range["C1"].EntireColumn.Hidden);
        }

        [Fact]
        public void ClipboardTextIsSplitIntoCells()
        {
            Range cell = Sheet(1).Range["A1"];
            string output = null;

            // The callback reads the output preview before clicking Insert, so the first assert
            // checks the ";"-split, tab-joined preview and the second checks the cells written
            // from A1 to C1.
            Dialogs.Drive<frmClipboardToExcel>(() => new frmClipboardToExcel(cell).ShowDialog(), f =>
            {
                Dialogs.Find<TextBox>(f, "txtDelimiter1").Text = ";";
                Dialogs.Find<RadioButton>(f, "optLeftRight").Checked = true;
                Dialogs.Find<TextBox>(f, "txtInput").Text = "Bern;Zug;Basel";
                output = Dialogs.Find<TextBox>(f, "txtOutput").Text;
                Dialogs.Click(f, "cmdInsert");
            });

            Assert.Equal("Bern\tZug\tBasel", output);
            Assert.Equal("Basel", Sheet(1).Range["C1"].Value2);
        }

        [Fact]
        public void ChosenSheetsAreSavedAsOnePdf()
        {
            Sheet(1).Range["A1"].Value2 = "Erstes Blatt";
            Sheet(2).Range["A1"].Value2 = "Zweites Blatt";
            // The workbook is saved first so it has a file name; with name choosing off, the PDF
            // is expected beside it as Bericht.pdf.
            WB.SaveAs(Path.Combine(Folder, "Bericht.xlsx"));
            var ewa = new ExcelWorkbookAdapter(WB);

            Dialogs.Drive<frmSelectSheets>(() => new frmSelectSheets(ewa, "pdf").ShowDialog(), f =>
            {
                var sheets = Dialogs.Find<CheckedListBox>(f, "lstSheets");
                sheets.SetItemChecked(sheets.Items.IndexOf("Sheet2"), true);
                Dialogs.Find<CheckBox>(f, "chkChooseFilename").Checked = false;
                Dialogs.Find<CheckBox>(f, "chkOpenPDF").Checked = false;
                Dialogs.Click(f, "cmdOk");
            });

            // Reading the PDF as text is enough to find which sheet's cell text it holds.
            string pdf = File.ReadAllText(Path.Combine(Folder, "Bericht.pdf"));
            Assert.Contains("Zweites Blatt", pdf);
            Assert.DoesNotContain("Erstes Blatt", pdf);
            // The unticked Sheet1 is still visible after the export.
            Assert.Equal(XlSheetVisibility.xlSheetVisible, Sheet(1).Visible);
            // The ticked sheet is also stored in the custom document properties and read back as
            // just "Sheet2".
            Assert.Equal(new[] { "Sheet2" }, ewa.ReadSheetsToPrintFromCustomDocProperties(ewa.GetAllSheetNames(true, false)));
        }

        [Fact]
        public void CompanyLogoIsPutIntoHeaderAndFooter()
        {
            Worksheet ws = Sheet(1);
            string logo = Path.Combine(Folder, "logo.png");
            // The file only has to exist, because the header picture keeps its path, which is
            // checked at the end.
            File.WriteAllBytes(logo, new byte[] { 1 });
            // "&G" is the header code that places the header picture.
            ws.PageSetup.LeftHeader = "&G";
            ws.PageSetup.LeftHeaderPicture.Filename = logo;
            var ews = new ExcelWorksheetAdapter(ws);

            Dialogs.Drive<frmCompanyLogoHeaderFooter>(() => ews.ShowDialogDefineCompanyLogoInHeaderFooter(), f =>
            {
                Dialogs.Find<CheckBox>(f, "chkLeftHeader").Checked = true;
                Dialogs.Click(f, "cmdOk");
            });

            // Hiding empties the left header; showing it again puts back both "&G" and the same
            // picture file.
            ews.ShowHideCompanyLogos(false, true, true);
            Assert.Equal(string.Empty, ws.PageSetup.LeftHeader);
            ews.ShowHideCompanyLogos(true, true, true);
            Assert.Equal("&G", ws.PageSetup.LeftHeader);
            Assert.Equal(logo, ws.PageSetup.LeftHeaderPicture.Filename);
        }

        [Fact]
        public void RangeNamePanesListTheNamesOfTheActiveSheet()
        {
            var ews = new ExcelWorksheetAdapter(Sheet(1));
            ews.CreateRangeName(Sheet(1).Range["A1"], "Lokal1", false);
            ews.CreateRangeName(Sheet(1).Range["A2"], "Global1", true);
            new ExcelWorksheetAdapter(Sheet(2)).CreateRangeName(Sheet(2).Range["A1"], "Lokal2", false);

            // Both panes watch App: the local pane lists only the names of the active sheet, and
            // the global pane lists only workbook-wide names, so "Lokal2" shows in neither at
            // first.
            using (var local = new ctpRangenames(App))
            using (var global = new ctpGlobalRangenames(App))
            {
                var localList = Dialogs.Find<ListBox>(local, "lstRangenames");
                Assert.Equal(new object[] { "Lokal1" }, localList.Items.Cast<object>());
                Assert.Equal(new object[] { "Global1" }, Dialogs.Find<ListBox>(global, "lstRangenames").Items.Cast<object>());

                // Activating Sheet2 refills the same list box with Sheet2's local names, without
                // building a new pane.
                Sheet(2).Activate();
                Assert.Equal(new object[] { "Lokal2" }, localList.Items.Cast<object>());
            }
        }

        [Fact]
        public void ListObjectRowsAreAddedWrittenAndRead()
        {
            Range data = Fill(Sheet(1), new object[,] { { "Name", "Ort" }, { "Anna", "Bern" } });
            var helper = new ListObjectHelper(Sheet(1).ListObjects.Add(XlListObjectSourceType.xlSrcRange, data, Type.Missing, XlYesNoGuess.xlYes));

            // AddRow returns the index of the new data row, here 2 after the existing row, which
            // UpdateRow then fills by column name.
            int row = helper.AddRow();
            helper.UpdateRow(row, new VariableCollection(false) { ["Name"] = "Beat", ["Ort"] = "Zug" });

            // Data rows and columns count from 1 below the header: row 1 still holds the first
            // record, row 2 the new one, and "Ort" is column 2.
            Assert.Equal(2, helper.CountDataRows);
            Assert.Equal("Zug", helper.GetValue<string>(2, "Ort"));
            Assert.Equal("Anna", helper.ReadRowData(1).GetVariable<string>("Name"));
            Assert.Equal(2, helper.GetColumnIndex("Ort"));
        }

        [Fact]
        public void ColumnHelperFindsColumnsByHeader()
        {
            Fill(Sheet(1), new object[,] { { "Kunde", "Preis", "Menge" } });
            var helper = new ColumnHelper();

            // Init returns the number of header cells (3). The lookup ignores case, since "preis"
            // finds column 2, and a missing key gives -1.
            Assert.Equal(3, helper.Init(Sheet(1).Range["A1:C1"]));
            Assert.Equal(2, helper.GetColNrByKeyName("preis"));
            Assert.Equal(-1, helper.GetColNrByKeyName("Rabatt"));
            // With "Rabatt" missing, CheckColumnsExist returns -1.
            Assert.Equal(-1, helper.CheckColumnsExist(new List<string> { "Kunde", "Rabatt" }, false, string.Empty));
        }

        [Fact]
        public void ChartAxesAndLabelsAreFormatted()
        {
            Range data = Fill(Sheet(1), new object[,] { { 1.0, 2.0 }, { 3.0, 4.0 } });
            // The chart object is placed at 10,10 with a size of 300 by 200, and it gets one
            // series over A1:A2 with data labels.
            Chart chart = Sheet(1).ChartObjects().Add(10, 10, 300, 200).Chart;
            Series series = ((SeriesCollection)chart.SeriesCollection()).NewSeries();
            series.Values = Sheet(1).Range["A1:A2"];
            series.HasDataLabels = true;

            // A chart with one plain series has two axes, category and value.
            Assert.Equal(2, ChartHelper.GetAllAxis(chart).Count);
            // The font name and the color value 255 are checked only on the value axis tick
            // labels.
            ChartHelper.FormatAllChartAxis(chart, "Arial", 9, true, null, 255);
            Axis value = chart.Axes(XlAxisType.xlValue);
            Assert.Equal("Arial", (string)value.TickLabels.Font.Name);
            Assert.Equal(255, (int)value.TickLabels.Font.Color);

            // Point 2 is checked, so the label format reaches points beyond the first.
            ChartHelper.FormatAllDataLabels(chart, "Verdana", 0, null, null, 255);
            Assert.Equal("Verdana", ((Points)series.Points()).Item(2).DataLabel.Format.TextFrame2.TextRange.Font.Name);
        }

        [Fact]
        public void SpeedModeIsSetAndRestored()
        {
            // SetSpeedMode switches screen updating and events off and sets manual calculation;
            // RestoreOldMode brings back the values the new application started with.
            var control = new ApplicationControl(App);

            control.SetSpeedMode();
            Assert.False(App.ScreenUpdating);
            Assert.False(App.EnableEvents);
            Assert.Equal(XlCalculation.xlCalculationManual, App.Calculation);

            control.RestoreOldMode();
            Assert.True(App.ScreenUpdating);
            Assert.True(App.EnableEvents);
            Assert.Equal(XlCalculation.xlCalculationAutomatic, App.Calculation);
        }

        [Fact]
        public void MacrosAreAddedAndDeleted()
        {
            // The module is created before the macro is added to it; the macro is deleted before
            // the module is removed.
            ExcelMacro.AddModule(WB, "Werkzeuge");
            ExcelMacro.AddMacro(WB, "Werkzeuge", "Sub Hallo()\r\n    MsgBox \"Hallo\"\r\nEnd Sub");
            Assert.True(ExcelMacro.MacroExists(WB, "Werkzeuge", "Hallo"));

            ExcelMacro.DeleteMacro(WB, "Werkzeuge", "Hallo");
            Assert.False(ExcelMacro.MacroExists(WB, "Werkzeuge", "Hallo"));
            ExcelMacro.DeleteModule(WB, "Werkzeuge");
            // Once the module is gone, the workbook's VBA project has no components left.
            Assert.Equal(0, WB.VBProject.VBComponents.Count);
        }

        [Fact]
        public void NewDocumentFromTemplateAndXllAddIn()
        {
            Sheet(1).Range["A1"].Value2 = "Vorlage";
            string template = Path.Combine(Folder, "Offerte.xltx");
            // Saving as .xltx makes the workbook a template; CreateFavoritDocument opens a new
            // workbook from it, whose name only starts with "Offerte", hence StartsWith.
            WB.SaveAs(template);
            string xll = Path.Combine(Folder, "formeln.xll");
            // The add-in file holds one zero byte; only its path is used to check loaded before
            // and after LoadXLLAddIn.
            File.WriteAllBytes(xll, new byte[] { 0 });
            var adapter = new ExcelAdapter(App);

            adapter.CreateFavoritDocument(template);
            Assert.StartsWith("Offerte", adapter.ActiveWorkbook.Name);
            Assert.Equal("Vorlage", adapter.ActiveWorksheet.Range["A1"].Value2);

            Assert.False(adapter.IsXLLAddInLoaded(xll));
            Assert.True(adapter.LoadXLLAddIn(xll));
            Assert.True(adapter.IsXLLAddInLoaded(xll));
        }

        [Fact]
        public void VisibleColumnsOfATableWithoutDataRows()
        {
            // The table has a header row and no data rows, and column B is hidden beforehand, so
            // the dialog starts with "Name" visible (lst2) and "Ort" hidden (lst1).
            Range data = Fill(Sheet(1), new object[,] { { "Name", "Ort" } });
            var helper = new ListObjectHelper(Sheet(1).ListObjects.Add(XlListObjectSourceType.xlSrcRange, data, Type.Missing, XlYesNoGuess.xlYes));
            Sheet(1).Range["B1"].EntireColumn.Hidden = true;

            Dialogs.Drive<frmVisibleColumns>(() => helper.ShowDialogVisibleColumns(), f =>
            {
                Assert.Equal(new object[] { "Name" }, Dialogs.Find<ListBox>(f, "lst2").Items.Cast<object>());
                Assert.Equal(new object[] { "Ort" }, Dialogs.Find<ListBox>(f, "lst1").Items.Cast<object>());
                Dialogs.Find<ListBox>(f, "lst1").SelectedItem = "Ort";
                Dialogs.Click(f, "cmdAdd");
                Dialogs.Click(f, "cmdOk");
            });

            Assert.False((bool)Sheet(1).Range["B1"].EntireColumn.Hidden);
        }

        [Fact]
        public void TableFilterOnDateGroupsOnly()
        {
            // The dates go in as OLE Automation serial numbers, the numeric form in which Excel
            // keeps dates.
            Range data = Fill(Sheet(1), new object[,] { { "Datum" }, { new DateTime(2024, 3, 5).ToOADate() }, { new DateTime(2024, 4, 5).ToOADate() } });
            ListObject table = Sheet(1).ListObjects.Add(XlListObjectSourceType.xlSrcRange, data, Type.Missing, XlYesNoGuess.xlYes);
            // Criteria2Array pairs the value 1 with a date string, together with the
            // xlFilterValues operator; only the row whose date falls in that group (row 2) is
            // expected to stay visible.
            var info = new AutoFilterInfo { columnName = "Datum", On = true, Operator = (int)XlAutoFilterOperator.xlFilterValues, Criteria2Array = new List<object> { 1, "2024-03-01" } };

            Assert.Equal(1, new AutoFilterHelper().ApplyAutoFilter2(table, info));
            Assert.False((bool)Sheet(1).Rows[2].Hidden);
            Assert.True((bool)Sheet(1).Rows[3].Hidden);
        }

        [Fact]
        public void ColumnHelperTakesTheNamesOfACsvHeader()
        {
            var helper = new ColumnHelper();

            // Init2 splits the header line on ";" and returns the number of parts, which become
            // the column names in order.
            Assert.Equal(2, helper.Init2("Kunde;Preis", ";"));
            Assert.Equal(new List<string> { "Kunde", "Preis" }, helper.GetColumnNames(false));
        }

        [Fact]
        public void ShrinkingATableClearsOnlyItsOwnDroppedRows()
        {
            Worksheet ws = Sheet(1);
            // Values fill B1:D4, but the table covers only B1:C4, so column D holds cells next to
            // the table that belong to no table.
            ws.Range["B1:D4"].Value2 = new object[,] { { "Name", "Ort", "Notiz" }, { "Anna", "Bern", "n1" }, { "Beat", "Zug", "n2" }, { "Cleo", "Chur", "n3" } };
            var helper = new ListObjectHelper(ws.ListObjects.Add(XlListObjectSourceType.xlSrcRange, ws.Range["B1:C4"], Type.Missing, XlYesNoGuess.xlYes));

            // Shrinking to one data row clears the dropped table cells (B4 becomes empty), while
            // D4 outside the table keeps its value.
            helper.SetCountDataRows(1);
            Assert.Equal(1, helper.CountDataRows);
            Assert.Null(ws.Range["B4"].Value2);
            Assert.Equal("n3", ws.Range["D4"].Value2);

            // With no data rows left, GetSelectedDataRows is empty.
            helper.DeleteAllDataRows();
            Assert.Empty(helper.GetSelectedDataRows());
        }

        [Fact]
        public void ListIsWrittenIntoATableWithoutStyle()
        {
            Range data = Fill(Sheet(1), new object[,] { { "Name", "Ort" }, { "Anna", "Bern" } });
            ListObject table = Sheet(1).ListObjects.Add(XlListObjectSourceType.xlSrcRange, data, Type.Missing, XlYesNoGuess.xlYes);
            // The table style is emptied before writing, and the row written from A1 lands in the
            // first data row, so B2 reads "Zug".
            table.TableStyle = string.Empty;

            new ExcelWorksheetAdapter(Sheet(1)).WriteVCListToSheet(new List<VariableCollection> { new VariableCollection(false) { ["Name"] = "Beat", ["Ort"] = "Zug" } }, Sheet(1).Range["A1"]);
            Assert.Equal("Zug", Sheet(1).Range["B2"].Value2);
        }
    }
}
