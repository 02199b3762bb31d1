using System;
using System.IO;
using EvviMex.OfficeTools.Excel;
using Microsoft.Office.Interop.Excel;

namespace OfficeTools.Excel.Example
{
    /// <summary>
    /// Plays the Excel add-in's part on a workbook of the Excel stand-in: writes cells, names
    /// ranges, keeps variables in the sheet and in the workbook, saves two sheets as one PDF and
    /// creates a new workbook from the saved file as template.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // The first argument picks the output folder; without it, a fixed subfolder of the
            // temp path is used.
            string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "OfficeTools.Excel.Example");
            // CreateDirectory leaves a folder that already exists as it is, so repeated runs reuse
            // it.
            Directory.CreateDirectory(folder);

            var app = new Application();
            Workbook wb = app.Workbooks.Add();
            // Worksheets is indexed from 1, so this wraps the first sheet of the new workbook.
            var prices = new ExcelWorksheetAdapter((Worksheet)wb.Worksheets[1]);
            prices.WS.Name = "Preise";
            Worksheet notes = (Worksheet)wb.Worksheets.Add(After: prices.WS);
            notes.Name = "Notizen";

            // Three rows by two columns: headings in row 1, item names in column A and prices in
            // B2:B3, the range named next.
            ExcelBase.CopyValues(new object[,] { { "Artikel", "Preis" }, { "Tisch", 250.0 }, { "Stuhl", 80.0 } }, prices.WS.Range["A1"]);
            prices.CreateRangeName(prices.WS.Range["B2:B3"], "Preisliste", false);
            prices.CreateRangeName(prices.WS.Range["A1"], "Titel", true);
            Console.WriteLine("B2                  -> " + prices.GetCellValue<double>("B2"));
            Console.WriteLine("Preisliste          -> " + prices.GetRangeByName("Preisliste").get_Address());
            Console.WriteLine("local names         -> " + string.Join(", ", prices.GetAllLocalRangeNames(true)));
            Console.WriteLine("global names        -> " + string.Join(", ", prices.GetAllGlobalRangeNames("*", false)));
            // Asks for a free name based on Preisliste, which exists by now, with an underscore as
            // separator.
            Console.WriteLine("next free name      -> " + prices.GetNextFreeRangeName("Preisliste", "_"));

            prices.SetSheetVariable("Waehrung", "CHF");
            var ewa = new ExcelWorkbookAdapter(wb);
            ewa.SetWorkbookVariable("Stichtag", new DateTime(2024, 12, 31));
            ewa.Variables.SetVariable("Kunde", "Muster AG");
            Console.WriteLine("sheet variable      -> " + prices.GetSheetVariable("Waehrung", ""));
            Console.WriteLine("workbook variable   -> " + ExcelBase.GetWorkbookVariable(wb, "Stichtag", DateTime.MinValue).ToString("yyyy-MM-dd"));
            Console.WriteLine("document property   -> " + ewa.CustomDocProperties.GetProperty("Kunde", ""));

            notes.Range["A1"].Value2 = "Lieferung ab Lager";
            string pdf = Path.Combine(folder, "Preise.pdf");
            Console.WriteLine("sheets as one PDF   -> " + ewa.SaveThisSheetsAsPDF(pdf, ewa.GetAllSheetNames(true, false), false) + " " + pdf);

            string template = Path.Combine(folder, "Preise.xltx");
            wb.SaveAs(template);
            new ExcelAdapter(app).CreateFavoritDocument(template);
            // Reads whatever workbook is active after CreateFavoritDocument; in the saved file, A1
            // of the first sheet held Artikel.
            Console.WriteLine("new from template   -> " + app.ActiveWorkbook.Name + ", A1 = " + ((Worksheet)app.ActiveWorkbook.Worksheets[1]).Range["A1"].Value2);
        }
    }
}
