/*
 * Tests of the Excel helper library, each of which arranges workbook, sheet or chart state through
 * the shared ExcelTestBase members (App, WB, Sheet, Folder, Fill, Dialogs) and then asserts on the
 * results. Pure helpers such as address, time and date conversion need no workbook state.
 * Adapters, forms and CustomXML helpers are driven against the live workbook. Because the class
 * belongs to the xUnit collection "Excel", its tests do not run in parallel with other tests in
 * that collection.
 */
using System;
using System.Collections.Generic;
using EvviMex;
using EvviMex.Collections;
using EvviMex.OfficeTools.Excel;
using EvviMex.OfficeTools.Excel.Forms;
using EvviMex.OfficeTools.Office;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Enterprise.Tests.Excel
{
    /// <summary>
    /// The rules, branches and error paths of the Excel library and of the base members it uses.
    /// </summary>
    [Collection("Excel")]
    public class ExcelRuleTests : ExcelTestBase
    {
        /// <summary>
        /// Target type for DataBlockToList and source type for ConvertListToDataArray. Its property
        /// names match the header texts written in DataBlocksBecomeObjectsAndBack.
        /// </summary>
        public class Person
        {
            public string Name { get; set; }
            public int Alter { get; set; }
            public DateTime Geboren { get; set; }
        }

        /// <summary>
        /// Letters are a base-26 numbering with no zero digit. For example, 27 is "AA" (26 + 1),
        /// 702 is "ZZ" (26·26 + 26) and 16384 is "XFD" (24·676 + 6·26 + 4).
        /// </summary>
        [Theory]
        [InlineData(1, "A")]
        [InlineData(26, "Z")]
        [InlineData(27, "AA")]
        [InlineData(702, "ZZ")]
        [InlineData(16384, "XFD")]
        public void ColumnNumbersAndLettersConvertBothWays(int column, string letters)
        {
            Assert.Equal(letters, ExcelBase.ColumnToChar(column));
            // Lower-case input is used so that reading letters back is also shown to ignore case.
            Assert.Equal(column, ExcelBase.CharToColumn(letters.ToLower()));
        }

        [Fact]
        public void AdjacentColumnsAndRowsAreJoinedToBlocks()
        {
            // Runs of consecutive numbers collapse into one range and single numbers stay single
            // cells. Row 1 is used when no row is passed, and a row can be given as in the next
            // assertion.
            Assert.Equal(new[] { "A1:C1", "E1" }, ExcelBase.OptimizeColumnAddresses(new List<int> { 1, 2, 3, 5 }));
            // With 7 passed as the row, the addresses are built on row 7.
            Assert.Equal(new[] { "B7", "D7:E7" }, ExcelBase.OptimizeColumnAddresses(new List<int> { 2, 4, 5 }, 7));
            Assert.Empty(ExcelBase.OptimizeColumnAddresses(new List<int>()));
            // The row variant works on one fixed column letter, here "A".
            Assert.Equal(new[] { "A2:A4", "A9" }, ExcelBase.OptimizeRowAddresses(new List<int> { 2, 3, 4, 9 }, "A"));
        }

        [Fact]
        public void AddressesChangeBetweenAbsoluteAndRelative()
        {
            // The two flags set column and row respectively, as the "B$7" case below shows.
            // undefined leaves the address as it is.
            Assert.Equal("$B$7", ExcelBase.ConvertAddressAbsolutRelativ("$B$7", ExcelBase.AbsolutRelativType.undefined, ExcelBase.AbsolutRelativType.undefined));
            // A sheet prefix survives the conversion.
            Assert.Equal("Sheet1!B7", ExcelBase.ConvertAddressAbsolutRelativ("Sheet1!$B$7", ExcelBase.AbsolutRelativType.relativ, ExcelBase.AbsolutRelativType.relativ));
            Assert.Equal("$B7", ExcelBase.ConvertAddressAbsolutRelativ("B$7", ExcelBase.AbsolutRelativType.absolut, ExcelBase.AbsolutRelativType.relativ));
            // Only single cells are accepted, and a range address throws.
            Assert.Throws<ArgumentException>(() => ExcelBase.ConvertAddressAbsolutRelativ("A1:B2", ExcelBase.AbsolutRelativType.absolut, ExcelBase.AbsolutRelativType.absolut));
            Assert.True(ExcelBase.IsSimpleCellAddress("Sheet1!$XFD$1048576"));
            // XFD is the last column, so XFE is rejected.
            Assert.False(ExcelBase.IsSimpleCellAddress("XFE1"));
            Assert.False(ExcelBase.IsSimpleCellAddress("A1:B2"));
        }

        /// <summary>
        /// "12:30" is 12.5 / 24 = 0.5208333 of a day and a plain decimal passes through. "24:00", a
        /// one-digit minute and text all fall back to the default.
        /// </summary>
        [Theory]
        [InlineData("12:30", 0.5208333)]
        [InlineData("0.25", 0.25)]
        [InlineData("24:00", -1)]
        [InlineData("1:2", -1)]
        [InlineData("abc", -1)]
        public void TimeTextsBecomeDayFractions(string text, double expected)
        {
            // -1 is the fallback value, and the comparison uses six decimal places.
            Assert.Equal(expected, ExcelBase.GetTimeValue(text, -1), 6);
        }

        [Fact]
        public void HeaderAndFooterTextsCarryFontAndColourCodes()
        {
            // Font and style come in quotes, the size as two digits and the colour as six hex
            // digits.
            Assert.Equal("&\"Arial,bold\"&09&KFF0000Seite", ExcelBase.FormatHeaderFooterText("Seite", "Arial", 9, true, false, DVConvert.RGB(255, 0, 0)));
            Assert.Equal("&K03+000Text", ExcelBase.FormatHeaderFooterText("Text", color: -4));
            // Error code 2042 becomes empty text while another number passes through unchanged.
            Assert.Equal(string.Empty, ExcelBase.FilterError("2042"));
            Assert.Equal("17", ExcelBase.FilterError("17"));
        }

        [Fact]
        public void SingleCellKeepsItsValueWhenTransposed()
        {
            Sheet(1).Range["B2"].Value2 = "Wert";

            // A single cell counts as a successful transpose and keeps its value.
            Assert.True(ExcelBase.TransponseRange(Sheet(1).Range["B2"], false));
            Assert.Equal("Wert", Sheet(1).Range["B2"].Value2);
        }

        [Fact]
        public void WorksheetsAreFoundByNameAndCodeName()
        {
            Sheet(2).Name = "Daten";

            // Lookups by tab name ignore case.
            Assert.True(ExcelBase.WorksheetExists(WB, "daten"));
            Assert.False(ExcelBase.WorksheetExists(WB, "Fehlt"));
            Assert.Same(Sheet(2), ExcelBase.GetWorksheetByName(WB, "DATEN"));
            Assert.Same(Sheet(3), ExcelBase.GetWorksheetByCodeName(WB, Sheet(3).CodeName));
            // With false as the second argument, a missing code name gives null.
            Assert.Null(new ExcelWorkbookAdapter(WB).GetWorksheetByCodeName("Fehlt", false));
        }

        [Fact]
        public void SheetAdapterIsFoundByCodeNameAfterTheTabIsRenamed()
        {
            Sheet(2).Name = "Daten";

            // The code name still finds the sheet after the tab name changes.
            Assert.Same(Sheet(2), new ExcelAdapter(App).GetEWS(Sheet(2).CodeName, false, true).WS);
        }

        [Fact]
        public void OpenWorkbooksAreFoundByFileNameOrFullPath()
        {
            string file = System.IO.Path.Combine(Folder, "Plan.xlsx");
            WB.SaveAs(file);

            // With false only the file name counts, compared without regard to case, so a
            // different folder still matches. With true the full path must match.
            Assert.True(ExcelBase.IsWorkbookOpen(App, @"C:\anderswo\plan.XLSX", false));
            Assert.False(ExcelBase.IsWorkbookOpen(App, @"C:\anderswo\plan.xlsx", true));
            Assert.True(ExcelBase.IsWorkbookOpen(App, file, true));
            Assert.True(ExcelBase.IsAddInLoaded(App, file));
        }

        [Fact]
        public void ApplicationWindowIsGivenInPixels()
        {
            App.Left = 72;
            App.Width = 720;
            System.Drawing.Rectangle r = ExcelBase.GetApplicationWindowRectangle(App);
            float dpi = WinTools.GetSystemDPI();

            // Excel positions are in points. Left 72 is one inch, so it becomes dpi pixels, and
            // width 720 is ten inches.
            Assert.Equal((int)Math.Round(dpi), r.X);
            Assert.Equal((int)Math.Round(dpi * 10), r.Width);
        }

        [Fact]
        public void SheetNamesLeaveOutHiddenSheetsOnRequest()
        {
            Sheet(2).Visible = XlSheetVisibility.xlSheetHidden;
            Sheet(3).Visible = XlSheetVisibility.xlSheetVeryHidden;
            var ewa = new ExcelWorkbookAdapter(WB);

            // With the first flag true, both hidden and very hidden sheets are left out.
            Assert.Equal(new[] { "Sheet1" }, ewa.GetAllSheetNames(true, false));
            Assert.Equal(new[] { "Sheet1", "Sheet2", "Sheet3" }, ewa.GetAllSheetNames(false, false));
        }

        [Fact]
        public void SelectedSheetsAreListedAndChosenSheetsPrinted()
        {
            var ewa = new ExcelWorkbookAdapter(WB);
            int printed = 0;
            // Each print raises WorkbookBeforePrint once, so the counter shows how many sheets
            // were printed.
            App.WorkbookBeforePrint += (Workbook wb, ref bool cancel) => printed++;

            Sheet(1).Select();
            // Select(false) adds Sheet3 to the selection without replacing Sheet1.
            Sheet(3).Select(false);
            Assert.Equal(new[] { "Sheet1", "Sheet3" }, ewa.GetAllSelectedWorksheetNames());

            ewa.PrintThisSheets(new List<string> { "Sheet2", "Sheet3" });
            Assert.Equal(2, printed);
            // The expected result for this workbook's doc properties is null.
            Assert.Null(ewa.ReadSheetsToPrintFromCustomDocProperties(new List<string> { "Sheet1" }));
        }

        [Fact]
        public void PasswordIsKeptEncryptedAndEmptyRemovesIt()
        {
            var ewa = new ExcelWorkbookAdapter(WB);

            ewa.Password = "abc123";
            // The password lands in the custom property "dvDocPW" in a form that is not the plain
            // text. A fresh adapter still reads it back as the plain text.
            string stored = ewa.CustomDocProperties.GetProperty("dvDocPW", string.Empty);
            Assert.NotEqual(string.Empty, stored);
            Assert.NotEqual("abc123", stored);
            Assert.Equal("abc123", new ExcelWorkbookAdapter(WB).Password);

            // Setting an empty password deletes the property rather than storing an empty value.
            ewa.Password = string.Empty;
            Assert.False(ewa.CustomDocProperties.ContainsProperty("dvDocPW"));
            Assert.Equal(string.Empty, new ExcelWorkbookAdapter(WB).Password);
        }

        [Fact]
        public void OnlyNamesWithBrokenReferencesAreDeleted()
        {
            WB.Names.Add("Gut", "=Sheet1!$A$1");
            WB.Names.Add("Kaputt", "=#REF!$A$1");
            var ewa = new ExcelWorkbookAdapter(WB);

            // With true, only the name whose reference contains #REF! is removed, and the count of
            // deleted names is returned.
            Assert.Equal(1, ewa.DeleteRangeNames(true));
            Assert.True(ExcelBase.GlobalNameExists(WB, "Gut"));
            // With false, the remaining valid name is deleted too.
            Assert.Equal(1, ewa.DeleteRangeNames(false));
            Assert.Equal(0, WB.Names.Count);
        }

        [Fact]
        public void CommentsInTheRangeAreMovedNextToTheirCell()
        {
            Range inside = Sheet(1).Range["B2"];
            Range outside = Sheet(1).Range["F9"];
            // Both comments start far to the right so that a move is visible.
            inside.AddComment("innen").Shape.Left = 500;
            outside.AddComment("aussen").Shape.Left = 500;

            // Comments inside A1:C3 move 8 points right of and 8 points below their cell's
            // top-left edge and get width 120. The comment at F9 lies outside the range and is
            // left alone.
            new ExcelWorkbookAdapter(WB).ReAdjustAllComments(Sheet(1).Range["A1:C3"], 8f, 8f, 120f, 0f);

            Assert.Equal((float)(inside.Left + inside.Width + 8), inside.Comment.Shape.Left, 3);
            Assert.Equal((float)(inside.Top + 8), inside.Comment.Shape.Top, 3);
            Assert.Equal(120f, inside.Comment.Shape.Width, 3);
            Assert.Equal(500f, outside.Comment.Shape.Left, 3);
        }

        [Fact]
        public void SheetVariablesKeepTextsNumbersAndDates()
        {
            Worksheet ws = Sheet(1);

            ExcelBase.SetSheetVariable(ws, "Formel", "=A1");
            ExcelBase.SetSheetVariable(ws, "Leer", string.Empty);
            ExcelBase.SetSheetVariable(ws, "Datum", new DateTime(2020, 2, 29));
            // A second write under the same name replaces the first.
            ExcelBase.SetSheetVariable(ws, "Datum", new DateTime(2021, 1, 1));

            Assert.Equal("=A1", ExcelBase.GetSheetVariable(ws, "Formel", "x"));
            Assert.Equal(string.Empty, ExcelBase.GetSheetVariable(ws, "Leer", "x"));
            Assert.Equal(new DateTime(2021, 1, 1), ExcelBase.GetSheetVariable(ws, "Datum", DateTime.MinValue));
            // A missing variable returns the given default.
            Assert.Equal(5, ExcelBase.GetSheetVariable(ws, "Fehlt", 5));
        }

        [Fact]
        public void CustomXmlPartsHoldVariablesByName()
        {
            var parts = WB.CustomXMLParts;
            // The foreign part shows that lookups by name ignore parts that are not theirs.
            parts.Add("<fremd/>");

            Assert.Null(CustomXML.GetVCFromCustomXMLPart(parts, "Logo"));
            CustomXML.SaveVCToCustomXMLPart(parts, "Logo", new VariableCollection(false) { ["LeftHeader"] = true, ["Breite"] = 12.5f });
            // The second save replaces the stored collection instead of merging, so "Breite" is
            // gone afterwards.
            CustomXML.SaveVCToCustomXMLPart(parts, "Logo", new VariableCollection(false) { ["LeftHeader"] = false });

            IVariableCollection vc = CustomXML.GetVCFromCustomXMLPart(parts, "Logo");
            Assert.False(vc.GetVariable<bool>("LeftHeader"));
            Assert.False(vc.Contains("Breite"));
            // Two parts remain, the foreign one and a single "Logo" part.
            Assert.Equal(2, parts.Count);
            // Cleanup returns how many matching parts it removed and leaves the foreign part in
            // place.
            Assert.Equal(1, CustomXML.CleanUpCustomXMLParts(parts, "Logo"));
            Assert.Equal(1, parts.Count);
        }

        [Fact]
        public void DataBlocksBecomeObjectsAndBack()
        {
            // The first row holds headers. Beat's age is text and his date is zero.
            Range data = Fill(Sheet(1), new object[,] { { "Name", "Alter", "Geboren" }, { "Anna", 30.0, new DateTime(1994, 5, 1).ToOADate() }, { "Beat", "kein", 0.0 } });
            var ews = new ExcelWorksheetAdapter(Sheet(1));

            // Mappings may name a header, here matched despite the lower-case "name", or give a
            // 1-based column number such as 2 for "Alter".
            List<Person> people = ews.DataBlockToList<Person>(data, new Dictionary<string, object> { ["Name"] = "name", ["Alter"] = 2, ["Geboren"] = "Geboren" });
            Assert.Equal(2, people.Count);
            Assert.Equal("Anna", people[0].Name);
            Assert.Equal(30, people[0].Alter);
            Assert.Equal(new DateTime(1994, 5, 1), people[0].Geboren);
            // Text that cannot be converted to int ends up as 0.
            Assert.Equal(0, people[1].Alter);
            // Column numbers alone: the header row is still no item.
            Assert.Equal(new[] { "Anna", "Beat" }, ews.DataBlockToList<Person>(data, new Dictionary<string, object> { ["Name"] = 1 }).ConvertAll(p => p.Name));

            // The list of names fixes the output column order. An empty name gives a column of
            // nulls.
            object[,] back = DVConvert.ConvertListToDataArray(people, new List<string> { "Alter", "", "Name" });
            Assert.Equal(30, back[0, 0]);
            Assert.Null(back[0, 1]);
            Assert.Equal("Beat", back[1, 2]);
        }

        [Fact]
        public void SingleCellGivesAOneByOneArray()
        {
            Sheet(1).Range["C3"].Value2 = 7.0;

            // A single cell still comes back as a 1×1 array.
            Assert.Equal(new[,] { { 7.0 } }, ExcelBase.ExcelRangeTo2DArray<double>(Sheet(1).Range["C3"]));
        }

        [Fact]
        public void BaseMembersConvertDatesColoursNumbersAndLetters()
        {
            // 2020-01-01 is serial 43831 and noon adds 0.5.
            Assert.Equal(43831.5, DVConvert.ToExcelDate(new DateTime(2020, 1, 1, 12, 0, 0)));
            Assert.Equal(new DateTime(2020, 1, 1), DVConvert.FromExcelDate(43831));
            // Colours come out in blue-green-red order: red 10, green 11 and blue 12 give
            // "0A0B0C".
            Assert.Equal("0A0B0C", DVConvert.OfficeColorToBGRHexColor(DVConvert.RGB(10, 11, 12)));
            Assert.True(DVConvert.IsNumberType(typeof(decimal?)));
            Assert.False(DVConvert.IsNumberValue("12"));
            Assert.Equal(2.5, DVConvert.ToDouble((object)"2.5"));
            Assert.Equal(string.Empty, DVConvert.ToString(DBNull.Value));
            Assert.Equal("Nein", false.ToYesNo());

            Assert.Equal("B", StringTools.IncrementChar("A"));
            Assert.Equal("AA", StringTools.IncrementChar("Z"));
            // Incrementing carries like counting, keeps lower case, and lengthens the text when
            // every letter is at its end.
            Assert.Equal("ba", StringTools.IncrementChar("az"));
            // The number of decimals is chosen from the value's size relative to 1000, between 0
            // and 3.
            Assert.Equal("0.0", StringTools.GetNumberFormatAdaptiv(500, 1000, 0, 3));
            Assert.Equal("0.000", StringTools.GetNumberFormatAdaptiv(0.5, 1000, 0, 3));
            Assert.Equal("0", StringTools.GetNumberFormatAdaptiv(5000, 1000, 0, 3));
            Assert.True("Tabelle12".MatchSearchString("tab*", false));
            // Empty parts between separators are dropped.
            Assert.Equal(new[] { "a", "b" }, "a;;b".StringToStringList(";"));
        }

        [Fact]
        public void LabelRectanglesOverlapSideBySideOrStacked()
        {
            // The arguments are left, top, width and height.
            var a = new DVDoubleRectangle(0, 0, 40, 10);
            var beside = new DVDoubleRectangle(35, 2, 40, 10);
            var below = new DVDoubleRectangle(5, 8, 40, 10);
            var apart = new DVDoubleRectangle(40, 0, 10, 10);

            Assert.True(DVDoubleRectangle.DoOverlap(a, beside));
            // Apart starts exactly where a ends (x 40), and touching edges are not counted as
            // overlap.
            Assert.False(DVDoubleRectangle.DoOverlap(a, apart));
            // a spans x 0–40 and beside spans 35–75, so the overlap is 5. a spans y 0–10 and below
            // spans 8–18, so the vertical overlap is 2.
            Assert.Equal(5, DVDoubleRectangle.GetHorizontalOverlap(a, beside));
            Assert.Equal(2, DVDoubleRectangle.GetVerticalOverlap(a, below));
            Assert.True(DVDoubleRectangle.HorizontalAligned(a, beside));
            Assert.False(DVDoubleRectangle.HorizontalAligned(a, below));
        }

        [Fact]
        public void OverlappingPieLabelsAreMovedApartAlsoRoundTheRing()
        {
            // Two slices stacked, and three where the last label overlaps the first.
            foreach (double[] tops in new[] { new[] { 0.0, 5.0 }, new[] { 0.0, 20.0, 10.0 } })
            {
                Series series = ((SeriesCollection)Sheet(1).ChartObjects().Add(10, 10, 300, 200).Chart.SeriesCollection()).NewSeries();
                series.Values = Sheet(1).Range["A1"].Resize[tops.Length, 1];
                Points points = series.Points();
                for (int i = 0; i < tops.Length; i++)
                    points.Item(i + 1).DataLabel.Top = tops[i];

                // The first call moves labels and reports true. The second call finds nothing to
                // move and reports false.
                Assert.True(ExcelBase.DoLabelMovePieChart(points));
                Assert.False(ExcelBase.DoLabelMovePieChart(points));
            }
        }

        [Fact]
        public void ExternalReferencesAreFoundOncePerFile()
        {
            Worksheet ws = Sheet(1);
            // Two formulas point into the same file through different sheets.
            ws.Range["A1"].Formula = "='C:\\Daten\\[Kosten.xlsx]Jan'!$B$2";
            ws.Range["A2"].Formula = "='C:\\Daten\\[Kosten.xlsx]Feb'!$B$2";
            ws.Range["A3"].Formula = "=SUM(B1:B2)";
            var ews = new ExcelWorksheetAdapter(ws);

            var found = ews.FindExternalReferences(false);
            // The result is keyed by file name, so the file appears once, and it keeps the first
            // cell found.
            Assert.Equal(new[] { "Kosten.xlsx" }, found.Keys);
            Assert.Equal("A1", found["Kosten.xlsx"].Address);
            Assert.True(ews.HasCellFormulaWithExternalReference(ws.Range["A2"]));
            // A formula with only local references is not counted.
            Assert.False(ews.HasCellFormulaWithExternalReference(ws.Range["A3"]));
        }

        [Fact]
        public void WorkbookConstantsAreSetGlobalOrLocal()
        {
            // A sheet adapter stores the constant as a sheet variable, and a workbook adapter
            // stores it as a workbook variable.
            var local = new frmWorkbookConstant(new ExcelWorksheetAdapter(Sheet(1)), "MwSt", "8.1");
            Dialogs.Drive<frmWorkbookConstant>(() => local.ShowDialog(), f => Dialogs.Click(f, "cmdOk"));
            var global = new frmWorkbookConstant(new ExcelWorkbookAdapter(WB), "Firma", "Muster AG");
            Dialogs.Drive<frmWorkbookConstant>(() => global.ShowDialog(), f => Dialogs.Click(f, "cmdOk"));
            // A blank name must not close the dialog with OK.
            var empty = new frmWorkbookConstant(new ExcelWorkbookAdapter(WB), " ", "x");
            Dialogs.Drive<frmWorkbookConstant>(() => empty.ShowDialog(), f => Dialogs.Click(f, "cmdOk"));

            Assert.Equal("8.1", ExcelBase.GetSheetVariable(Sheet(1), "MwSt", string.Empty));
            Assert.Equal("Muster AG", ExcelBase.GetWorkbookVariable(WB, "Firma", string.Empty));
            Assert.NotEqual(System.Windows.Forms.DialogResult.OK, empty.DialogResult);
        }

        [Fact]
        public void SearchAndReplaceChangesWholeCellsOnly()
        {
            Worksheet ws = Sheet(1);
            Fill(ws, new object[,] { { "Bern", "bern" }, { "Bern-Ost", "Zug" } });
            var ews = new ExcelWorksheetAdapter(ws);

            // Only "Bern" as a whole cell is replaced. "bern" and "Bern-Ost" stay. The return
            // value is the number of cells changed.
            Assert.Equal(1, ews.SearchAndReplace(null, "Bern", "BE", true, false));
            // Under these flags "b*" matches "BE", "bern" and "Bern-Ost" without regard to case,
            // giving 3, while "Zug" stays.
            Assert.Equal(3, ews.SearchAndReplace(null, "b*", "X", false, true));
            Assert.Equal("X", ws.Range["A1"].Value2);
            Assert.Equal("X", ws.Range["A2"].Value2);
            Assert.Equal("Zug", ws.Range["B2"].Value2);
            // "**" matches all four cells.
            Assert.Equal(4, ews.SearchAndReplace(null, "**", "Y", false, true));
        }

        [Fact]
        public void RangeNamesAreCreatedFromTheTextsOfTheSelection()
        {
            Worksheet ws = Sheet(1);
            Fill(ws, new object[,] { { "Preis", 10.0 }, { "Menge", 3.0 } });
            ws.Range["A1:A2"].Select();
            var ews = new ExcelWorksheetAdapter(ws);
            var form = new frmCreateRangeNames(ews);

            Dialogs.Drive<frmCreateRangeNames>(() => form.ShowDialog(), f =>
            {
                // Offset 1 makes each name point one column to the right of its label. The prefix
                // is put in front of the label text.
                Dialogs.Find<System.Windows.Forms.NumericUpDown>(f, "numColOffset").Value = 1;
                Dialogs.Find<System.Windows.Forms.TextBox>(f, "txtPrefix").Text = "p";
                Dialogs.Click(f, "cmdOk");
            });

            // Both labels, Preis and Menge, become names, so pMenge refers to B2.
            Assert.Equal(2, form.CreatedCount);
            Assert.Equal("$B$2", ews.GetRangeByName("pMenge").get_Address());
        }

        [Fact]
        public void KeysOfAOneColumnRegionAreReadWithEmptyValues()
        {
            Fill(Sheet(1), new object[,] { { "Schluessel" }, { "Bern" }, { "Zug" } });

            IVariableCollection vc = new ExcelWorksheetAdapter(Sheet(1)).ReadVCFromSheet(Sheet(1).Range["A1"]);
            // The header row is not read as a key, so only Bern and Zug count, each with an empty
            // value.
            Assert.Equal(2, vc.Count);
            Assert.Equal(string.Empty, vc.GetVariable<string>("Zug"));
        }

        [Fact]
        public void ExternalReferencesAreRemovedInAnyCasing()
        {
            Worksheet ws = Sheet(1);
            ws.Range["A1"].Formula = "=[Kosten.xlsx]Jan!$B$2";

            // The book reference in the formula is found even though the search text differs in
            // case, and it is cut out entirely, leaving the sheet reference.
            Assert.Equal(1, new ExcelWorksheetAdapter(ws).RemoveExternReferenceInFormulas("[kosten.xlsx]"));
            Assert.Equal("=Jan!$B$2", ws.Range["A1"].Formula);
        }
    }
}
