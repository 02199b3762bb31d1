using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Enterprise.Tests.Excel
{
    /// <summary>
    /// The Excel stand-in keeps one current application, and dialogs and the registry are shared
    /// state, so these tests run one after the other.
    /// </summary>
    [CollectionDefinition("Excel", DisableParallelization = true)]
    public class ExcelCollection
    {
    }

    /// <summary>
    /// A new stand-in Excel with one workbook of three sheets (Sheet1 active) and a scratch folder.
    /// </summary>
    public abstract class ExcelTestBase : IDisposable
    {
        protected readonly Microsoft.Office.Interop.Excel.Application App;
        protected readonly Workbook WB;
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "excel-tests-" + Guid.NewGuid().ToString("N"));

        protected ExcelTestBase()
        {
            Directory.CreateDirectory(Folder);
            App = new Microsoft.Office.Interop.Excel.Application();
            WB = App.Workbooks.Add();
            while (WB.Worksheets.Count < 3)
                WB.Worksheets.Add(After: WB.Worksheets[WB.Worksheets.Count]);
            Sheet(1).Activate();
        }

        protected Worksheet Sheet(int index)
        {
            return (Worksheet)WB.Worksheets[index];
        }

        /// <summary>
        /// Writes rows (first row = header) from A1 down.
        /// </summary>
        protected static Range Fill(Worksheet ws, object[,] values)
        {
            Range r = ws.Range["A1"].Resize[values.GetLength(0), values.GetLength(1)];
            r.Value2 = values;
            return r;
        }

        public void Dispose()
        {
            foreach (Workbook wb in App.Workbooks)
                wb.Close(false);
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// Drives a modal dialog: once a visible form of type T is there, act gets it and should close
    /// it (PerformClick on a button); a form still open afterwards is closed.
    /// </summary>
    internal static class Dialogs
    {
        public static void Drive<T>(Action show, Action<T> act) where T : Form
        {
            Exception failure = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    T form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    timer.Stop();
                    try
                    {
                        act(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    if (form.Visible)
                        form.Close();
                };
                timer.Start();
                show();
            }
            if (failure != null)
                throw new Exception("driving " + typeof(T).Name + " failed", failure);
        }

        public static TControl Find<TControl>(Control form, string name) where TControl : Control
        {
            return (TControl)form.Controls.Find(name, true).Single();
        }

        public static void Click(Control form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }
    }
}
