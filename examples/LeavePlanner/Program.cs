using System;
using System.Threading;

namespace LeavePlanner.Example
{
    /// <summary>
    /// Starts Excel's part with the add-in loaded, then reads commands from standard input, one a
    /// line, and writes each answer to standard output:
    /// open FILE | select SHEET!A1:B2 | set SHEET!A1 VALUE | click CONTROL | show SHEET!A1:B2 |
    /// ribbon | workbooks | save [FILE] | print | close [WORKBOOK] | dialog | type CONTROL VALUE |
    /// press CONTROL | file PATH | quit (type GRID[ROW,COLUMN] VALUE fills a grid cell). While a job
    /// shows a dialog, dialog, type, press and file act on it.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            ExcelHost host = new ExcelHost();
            host.Answered += Console.WriteLine;
            Console.WriteLine("LeavePlanner loaded");
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    host.Enqueue(line);
                }
                host.Enqueue("quit");
            });
            reader.IsBackground = true;
            reader.Start();
            while (!host.Quitted)
            {
                host.RunQueued();
                Thread.Sleep(20);
            }
        }
    }
}
