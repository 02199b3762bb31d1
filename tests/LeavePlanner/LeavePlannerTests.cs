/*
 * Checks the planner logic directly on the add-in's classes without the ribbon. It covers holiday
 * dates by region and period, the export period, default legend actions and their round trip
 * through a workbook, the first calendar date without a version property, the import's version
 * check and clean-up, and the CSV export. PlannerWorkbook supplies a workbook with a calendar and
 * employees and is disposed after each test. The import tests save a second workbook into its
 * folder for the import to open. The collection attribute keeps these tests from running in
 * parallel with others in the same collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using EvviMex;
using EvviMex.Base.Tools;
using EvviMex.OfficeTools.Excel;
using LeavePlanner;
using LeavePlanner.IXTEREN;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Enterprise.Tests.Planner
{
    /// <summary>
    /// The rules the ribbon jobs of the planner rest on, without a host.
    /// </summary>
    [Collection("Planner")]
    public class LeavePlannerTests
    {
        [Fact]
        public void HolidaysOfAPeriodFollowTheRegionAndTheWindow()
        {
            // A period from 1.4.2024: fixed days before the start move into 2025, moveable feasts
            // after the window's end (Good Friday 2025 on 18.4.) are left out.
            var holidays = new SpecialHolidays(new DateTime(2024, 4, 1), "CH").Items.ToDictionary(i => i.Name, i => i.Date);
            Assert.Equal(new DateTime(2025, 1, 1), holidays["chk1Januar"]);
            Assert.Equal(new DateTime(2024, 4, 1), holidays["chkOstermontag"]);
            Assert.Equal(new DateTime(2024, 5, 9), holidays["chkAuffahrt"]);
            Assert.Equal(new DateTime(2024, 11, 1), holidays["chkAllerheiligen"]);
            Assert.False(holidays.ContainsKey("chkKarfreitag"));
            // From 15.6.2024 Corpus Christi 2025 (19.6.) lies after the window's end.
            Assert.DoesNotContain(new SpecialHolidays(new DateTime(2024, 6, 15), "CH").Items, i => i.Name == "chkFronleichnam");

            // Regions without All Saints' Day or Labour Day on 1 May
            var gb = new SpecialHolidays(new DateTime(2024, 1, 1), "GB");
            Assert.DoesNotContain(gb.Items, i => i.Name == "chkAllerheiligen");
            Assert.Equal(new DateTime(2024, 5, 6), gb.Items.Single(i => i.Name == "chk1Mai").Date);
            // GetStatus is false for a holiday the region does not have.
            Assert.False(gb.GetStatus("chkAllerheiligen"));
            // In the US, the labour day falls on a Monday in September instead of in May.
            Assert.Equal(new DateTime(2024, 9, 2), DateTools.GetTagDerArbeit(2024, "US"));
            // A region without All Saints' Day gets the earliest DateTime, day one of year one, as
            // its answer.
            Assert.Equal(new DateTime(1, 1, 1), DateTools.GetAllerheiligenDate(2024, "NZ", out string name));

            // The SAP export period: from today for the given days, within the calendar.
            Assert.True(DateTools.FindExportDate(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31), new DateTime(2024, 12, 20), 30, true, out DateTime? from, out DateTime? to));
            Assert.Equal(new DateTime(2024, 12, 20), from);
            Assert.Equal(new DateTime(2024, 12, 31), to);
            // With today after the calendar end, no period is found and false comes back.
            Assert.False(DateTools.FindExportDate(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31), new DateTime(2025, 1, 5), 30, true, out from, out to));
        }

        [Fact]
        public void DefaultLegendActionsAreStoredAndReadBack()
        {
            var helper = new LegendHelper();
            // Asks for 24 actions for the German culture. Their icon numbers must run from 1 to 24
            // in order.
            List<LPAction> actions = helper.GetDefaultActions(24, "de-DE");
            Assert.Equal(24, actions.Count);
            Assert.Equal(Enumerable.Range(1, 24), actions.Select(a => a.IconNr));
            Assert.Equal("Urlaub", actions[0].Name);
            Assert.Equal("UR", actions[0].Initial);
            Assert.Equal("KR", actions[6].Initial);
            // The 13th action is empty, every background colour differs, and the 16th has the
            // given text colour.
            Assert.True(actions[12].IsEmpty());
            Assert.Equal(24, actions.Select(a => a.BGColor).Distinct().Count());
            Assert.Equal(0xFFFFFF, actions[15].FGColor);

            using (var planner = new PlannerWorkbook())
            {
                var ewa = new ExcelWorkbookAdapter(planner.WB);
                actions[1].Name = "Ferien provisorisch";
                actions[1].BGColor = 0x123456;
                // Two changed values are saved into the workbook and read back. The first action's
                // description must survive unchanged.
                helper.SaveActions(ewa, actions);
                List<LPAction> read = helper.ReadActions(ewa, 0);
                Assert.Equal(24, read.Count);
                Assert.Equal("Ferien provisorisch", read[1].Name);
                Assert.Equal(0x123456, read[1].BGColor);
                Assert.Equal(actions[0].Description, read[0].Description);
            }
        }

        [Fact]
        public void PlannerWithoutSheetVersionPropertyIsWorkedOn()
        {
            using (var planner = new PlannerWorkbook())
            {
                planner.WB.CustomDocumentProperties["Prg_SheetVersion"].Delete();

                // With the property removed, MainHelper must still find the first calendar day.
                Assert.Equal(new DateTime(2024, 1, 1), new MainHelper(planner.WB).GetFirstCalendarDate());
            }
        }

        /// <summary>
        /// Versions below 6 and above 8 give 0, while 6.5 and "7.8" come out as 6 and 7. The older
        /// property holds a number, the newer one a string.
        /// </summary>
        [Theory]
        [InlineData("PRG_Version", 5.5, 0)]
        [InlineData("PRG_Version", 6.5, 6)]
        [InlineData("Prg_SheetVersion", "7.8", 7)]
        [InlineData("Prg_SheetVersion", "9.0", 0)]
        public void ImportTakesOnlyCalendarsOfVersion6To8(string property, object version, int importedVersion)
        {
            using (var planner = new PlannerWorkbook())
            {
                // The source: a calendar with two cells per day, which this one-cell calendar
                // refuses after the version check, so no data is copied.
                Workbook source = planner.App.Workbooks.Add();
                ((Worksheet)source.Worksheets[1])._CodeName = "Sheet_Calendar";
                var sourceProps = new ExcelWorkbookAdapter(source).CustomDocProperties;
                sourceProps.SetProperty(property, version);
                // The two-cells flag makes every accepted version stop right after the check, so
                // no case changes the planner.
                sourceProps.SetProperty("PRG_CellsPerDay", 2);
                string file = Path.Combine(planner.Folder, "Quelle.xlsx");
                source.SaveAs(file);
                source.Close(false);
                planner.WB.Activate();

                // The file dialog opens in the folder last imported from.
                DVRegistry.WriteValue(LPConst.RegMainPath, LPConst.RegKey_DefaultImportPath, planner.Folder);
                var import = new ImportHelper(new MainHelper(planner.WB));
                using (var answerer = new DialogAnswerer(file))
                {
                    import.ImportDataMain();
                }
                // sourceVersion is a private field read by reflection, so renaming it breaks this
                // test.
                int sourceVersion = (int)typeof(ImportHelper).GetField("sourceVersion", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(import);
                Assert.Equal(importedVersion, sourceVersion);
                // B11 must keep the planner's own value in every case.
                Assert.Equal("Muster", planner.Calendar.Range["B11"].Value2);
            }
        }

        [Fact]
        public void ImportOfAVersion7FileWithoutCalendarSheetClosesItAndTurnsEventsBackOn()
        {
            using (var planner = new PlannerWorkbook())
            {
                Workbook source = planner.App.Workbooks.Add();
                // The source has an accepted version but no sheet with the calendar code name.
                new ExcelWorkbookAdapter(source).CustomDocProperties.SetProperty("Prg_SheetVersion", "7.8");
                string file = Path.Combine(planner.Folder, "OhneKalender.xlsx");
                source.SaveAs(file);
                source.Close(false);
                planner.WB.Activate();

                DVRegistry.WriteValue(LPConst.RegMainPath, LPConst.RegKey_DefaultImportPath, planner.Folder);
                using (var answerer = new DialogAnswerer(file))
                {
                    new ImportHelper(new MainHelper(planner.WB)).ImportDataMain();
                    // The closing message must not appear for this source.
                    Assert.DoesNotContain(answerer.Messages, m => m.Contains("Der Import ist abgeschlossen."));
                }
                // After the stopped import, events must be on again and the source closed, leaving
                // only the planner open.
                Assert.True(planner.App.EnableEvents);
                Assert.Equal(1, planner.App.Workbooks.Count);
            }
        }

        [Fact]
        public void SAPExportWritesOneLinePerEmployeeAndDayAndTheQualifications()
        {
            using (var planner = new PlannerWorkbook())
            {
                // The first day here is in column J. J and K of row 11 mark the first employee's
                // first two days, and L12 marks the second employee's third day.
                planner.Calendar.Range["J11"].Value2 = "F";
                planner.Calendar.Range["K11"].Value2 = "F";
                planner.Calendar.Range["L12"].Value2 = "K";
                var ixteren = new IXTERENHelper(new MainHelper(planner.WB))
                {
                    SAPBereich = "Pflege/Nord",
                    SAPExportDelimiter = ";",
                    SAPExportWithHeader = true,
                    SAPExportPath = planner.Folder
                };

                string day = DateTime.Today.ToString("yyyyMMdd");
                // Three days for two employees give a header plus 2 × 3 = 6 rows, 7 in all,
                // grouped by employee. The third data row is the first employee's third day with
                // no code, and the sixth is the second employee's third day with K.
                string csv = ixteren.CreateSAPCSVFile(null, new DateTime(2024, 1, 1), new DateTime(2024, 1, 3));
                // The file name takes the area without its slash, plus today's date as yyyyMMdd.
                Assert.Equal(Path.Combine(planner.Folder, "Planung_PflegeNord_" + day + ".csv"), csv);
                // The file is read with code page 1252.
                string[] lines = File.ReadAllLines(csv, Encoding.GetEncoding(1252));
                Assert.Equal("PersonalNr;DatumVon;DatumBis;Nachname;Vorname;Absencode", lines[0]);
                Assert.Equal(7, lines.Length);
                Assert.Equal("1001;2024-01-01;2024-01-01;Muster;Anna;F", lines[1]);
                Assert.Equal("1001;2024-01-03;2024-01-03;Muster;Anna;", lines[3]);
                Assert.Equal("1002;2024-01-03;2024-01-03;Beispiel;Beat;K", lines[6]);

                string ap = ixteren.CreateSAPAPFile(null);
                Assert.Equal(Path.Combine(planner.Folder, "AP_PflegeNord_" + day + ".csv"), ap);
                // The qualifications file has one row per qualification: two for 1001 and none for
                // 1002.
                Assert.Equal(new[] { "Bereich;PersonalNr;Qualifikationen", "PflegeNord;1001;K1", "PflegeNord;1001;K2" }, File.ReadAllLines(ap));
            }
        }
    }
}
