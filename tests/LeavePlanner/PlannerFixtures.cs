using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvviMex.OfficeTools.Excel;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Enterprise.Tests.Planner
{
    /// <summary>
    /// The planner tests share the stand-in Excel, the registry and dialogs, so they run one after
    /// the other.
    /// </summary>
    [CollectionDefinition("Planner", DisableParallelization = true)]
    public class PlannerCollection
    {
    }

    /// <summary>
    /// A minimal planner workbook in the stand-in Excel: the calendar sheet (code name
    /// Sheet_Calendar) with the employee header in row 10 (A to F: personnel no., last name, first
    /// name, login, qualifications, admin), two employees and the first calendar day 1.1.2024 in
    /// J9; the admin sheet (code name Sheet_Admin).
    /// </summary>
    public sealed class PlannerWorkbook : IDisposable
    {
        public readonly Microsoft.Office.Interop.Excel.Application App;
        public readonly Workbook WB;
        public readonly Worksheet Calendar;
        public readonly Worksheet Admin;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "planner-tests-" + Guid.NewGuid().ToString("N"));

        public PlannerWorkbook()
        {
            Directory.CreateDirectory(Folder);
            App = new Microsoft.Office.Interop.Excel.Application();
            WB = App.Workbooks.Add();
            Calendar = (Worksheet)WB.Worksheets[1];
            Admin = (Worksheet)WB.Worksheets.Add(After: Calendar);
            Calendar.Activate();
            Calendar._CodeName = "Sheet_Calendar";
            Admin._CodeName = "Sheet_Admin";
            string[] names = { "field_PersNo", "field_Lastname", "field_Firstname", "field_Login", "field_Reserve1", "field_Admin" };
            Calendar.Range["A10"].Resize[3, 6].Value2 = new object[,]
            {
                { "Pers.-Nr.", "Nachname", "Vorname", "Login", "Qualifikation", "Admin" },
                { "1001", "Muster", "Anna", "amuster", "K1, K2", "x" },
                { "1002", "Beispiel", "Beat", "bbeispiel", string.Empty, string.Empty },
            };
            for (int i = 0; i < names.Length; i++)
            {
                Calendar.Names.Add(names[i], Calendar.Cells[10, i + 1]);
            }
            Calendar.Names.Add("field_StartHeader", Calendar.Range["A10"]);
            Calendar.Names.Add("field_StopHeader", Calendar.Range["F10"]);
            Calendar.Names.Add("field_FirstDay", Calendar.Range["J9"]);
            Calendar.Range["J9"].Value2 = new DateTime(2024, 1, 1);
            new ExcelWorkbookAdapter(WB).CustomDocProperties.SetProperty("Prg_SheetVersion", "7.8");
        }

        public void Dispose()
        {
            foreach (Workbook wb in App.Workbooks.Cast<Workbook>().ToList())
            {
                wb.Close(false);
            }
            // the folder stays: mono's file dialog starts in the folder it used last, and spins
            // when that folder is gone
        }
    }

    /// <summary>
    /// Answers the modal windows a job opens (message boxes and the file dialog of the stand-in)
    /// and records the captions and texts of the message boxes.
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 50 };
        public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();

        /// <param name="fileName">file chosen in a file dialog</param>
        public DialogAnswerer(string fileName)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            _timer.Tick += (s, e) =>
            {
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (form == null)
                    return;
                // A window that is not answered in time is cancelled, so a job cannot hang the run.
                if (watch.Elapsed.TotalSeconds > 30)
                {
                    Messages.Add("cancelled: " + form.Text);
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
                if (form.GetType().Name == "MessageBoxForm")
                {
                    var text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    Messages.Add(form.Text + ": " + text?.GetValue(form));
                    form.DialogResult = DialogResult.Yes;
                    return;
                }
                ComboBox fileBox = Controls(form).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.Visible);
                if (fileBox != null && form.AcceptButton is Button open)
                {
                    fileBox.Text = fileName;
                    open.PerformClick();
                }
            };
            _timer.Start();
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c))
                    yield return child;
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
