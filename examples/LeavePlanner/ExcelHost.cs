using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace LeavePlanner.Example
{
    /// <summary>
    /// Excel's part for the add-in: the stand-in Application, the add-in loaded as Office loads it
    /// (start-up, ribbons, Load), and what a user does with mouse and keyboard, one command a line.
    /// Lines queued while a job shows a dialog run inside the dialog's message loop, so they can
    /// fill the dialog in and close it.
    /// </summary>
    public class ExcelHost : IServiceProvider, IHostItemProvider
    {
        private readonly ConcurrentQueue<string> _lines = new ConcurrentQueue<string>();

        public ExcelHost()
        {
            // Windows gives every process APPDATA (the add-in keeps its settings and log there) and
            // USERNAME, and finds them in any letter case.
            string appData = Environment.GetEnvironmentVariable("APPDATA");
            if (string.IsNullOrEmpty(appData))
            {
                appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                Environment.SetEnvironmentVariable("APPDATA", appData);
            }
            Environment.SetEnvironmentVariable("appdata", appData);
            Environment.SetEnvironmentVariable("username", Environment.UserName);
            Environment.SetEnvironmentVariable("Username", Environment.UserName);
            App = new Excel.Application();
            AddIn = new ThisAddIn(new FactoryImpl(), this);
            Ribbon = ((RibbonManager)AddIn.RunStartup()).Ribbons.OfType<RibbonBase>().Single();
        }

        public Excel.Application App { get; }

        public ThisAddIn AddIn { get; }

        public RibbonBase Ribbon { get; }

        /// <summary>
        /// True once quit has run.
        /// </summary>
        public bool Quitted { get; private set; }

        /// <summary>
        /// Raised with each command's answer when the command is done.
        /// </summary>
        public event Action<string> Answered;

        object IServiceProvider.GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) ? this : null;
        }

        object IHostItemProvider.GetHostObject(Type primaryType, string primaryCookie)
        {
            return App;
        }

        public void Enqueue(string line)
        {
            _lines.Enqueue(line);
        }

        /// <summary>
        /// Runs the queued lines one after the other.
        /// </summary>
        public void RunQueued()
        {
            while (!Quitted && _lines.TryDequeue(out string line))
            {
                Run(line);
            }
        }

        /// <summary>
        /// Runs the lines as a user gives them and returns the answers in the order they came.
        /// </summary>
        public List<string> Run(params string[] lines)
        {
            var answers = new List<string>();
            Action<string> collect = answers.Add;
            Answered += collect;
            foreach (string line in lines)
            {
                Enqueue(line);
            }
            RunQueued();
            Answered -= collect;
            return answers;
        }

        /// <summary>
        /// Runs one line; while it runs, a timer hands queued lines to a dialog it opens (not to
        /// one that was open before, whose job may be busy).
        /// </summary>
        private void Run(string line)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
            {
                return;
            }
            var before = new HashSet<Form>(Dialogs());
            using (Timer pump = new Timer { Interval = 50 })
            {
                pump.Tick += (sender, e) => Pump(pump, before);
                pump.Start();
                Answered?.Invoke(Execute(line));
            }
        }

        private void Pump(Timer pump, HashSet<Form> before)
        {
            Form dialog = Dialogs().LastOrDefault(f => !before.Contains(f));
            if (dialog == null || _lines.IsEmpty)
            {
                return;
            }
            pump.Stop();
            while (!Quitted && IsOpen(dialog) && _lines.TryDequeue(out string line))
            {
                Run(line);
            }
            pump.Start();
        }

        private static bool IsOpen(Form dialog)
        {
            return !dialog.IsDisposed && dialog.Visible && dialog.DialogResult == DialogResult.None;
        }

        /// <summary>
        /// The open modal forms of this thread still waiting for an answer, the one on top last.
        /// </summary>
        private static IEnumerable<Form> Dialogs()
        {
            return Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && f.Modal && IsOpen(f)).ToList();
        }

        private static Form TopDialog()
        {
            return Dialogs().LastOrDefault();
        }

        /// <summary>
        /// Does what a command line says and returns the answer.
        /// </summary>
        public string Execute(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            try
            {
                switch (parts[0].ToLowerInvariant())
                {
                    case "open":
                        return "opened " + App.Workbooks.Open(arg).Name;
                    case "select":
                        Excel.Range selection = GetRange(arg);
                        selection.Select();
                        return "selected " + Address((Excel.Range)App.Selection);
                    case "set":
                        string[] cell = arg.Split(new[] { ' ' }, 2);
                        Excel.Range target = GetRange(cell[0]);
                        target.Value2 = ParseValue(cell.Length > 1 ? cell[1] : string.Empty);
                        return "set " + Address(target);
                    case "click":
                        return Click(arg);
                    case "show":
                        return Show(GetRange(arg));
                    case "ribbon":
                        return string.Join(Environment.NewLine, Ribbon.Tabs.Cast<RibbonComponentImpl>().Concat(new[] { (RibbonComponentImpl)Ribbon.OfficeMenu }).Where(t => t.Visible)
                            .Select(t => (t.Name ?? "OfficeMenu") + ": " + string.Join(" ", Walk(t, true).Skip(1).Where(c => c.visible).Select(c => c.component.Name))));
                    case "workbooks":
                        return string.Join(Environment.NewLine, App.Workbooks.Cast<Excel.Workbook>().Select(wb => (wb == App.ActiveWorkbook ? "* " : "  ") + wb.Name + ": "
                            + string.Join(", ", wb.Worksheets.Cast<Excel.Worksheet>().Where(ws => ws.Visible == Excel.XlSheetVisibility.xlSheetVisible).Select(ws => ws.Name))));
                    case "save":
                        if (arg.Length == 0)
                        {
                            App.ActiveWorkbook.Save();
                        }
                        else
                        {
                            App.ActiveWorkbook.SaveAs(arg);
                        }
                        return "saved " + App.ActiveWorkbook.FullName;
                    case "print":
                        return (App.ActiveWorkbook.PrintOut() ? "printed " : "print cancelled ") + App.ActiveWorkbook.Name;
                    case "close":
                        Excel.Workbook book = arg.Length == 0 ? App.ActiveWorkbook : App.Workbooks[arg];
                        string name = book.Name;
                        book.Close(false);
                        return "closed " + name;
                    case "dialog":
                        return DescribeDialog();
                    case "type":
                        string[] entry = arg.Split(new[] { ' ' }, 2);
                        string value = entry.Length > 1 ? entry[1] : string.Empty;
                        int bracket = entry[0].IndexOf('[');
                        if (bracket > 0)
                        {
                            // A grid's cell: name[row,column], both counted from 0.
                            int[] at = entry[0].Substring(bracket + 1).TrimEnd(']').Split(',').Select(int.Parse).ToArray();
                            ((DataGridView)FindControl(entry[0].Substring(0, bracket))).Rows[at[0]].Cells[at[1]].Value = value;
                            return "typed " + entry[0];
                        }
                        return Fill(FindControl(entry[0]), value);
                    case "press":
                        Control button = FindControl(arg);
                        ((IButtonControl)button).PerformClick();
                        return "pressed " + arg;
                    case "file":
                        return ChooseFile(arg);
                    case "quit":
                        foreach (Excel.Workbook wb in App.Workbooks)
                        {
                            wb.Close(false);
                        }
                        AddIn.RunShutdown();
                        Quitted = true;
                        return "bye";
                    default:
                        return "unknown command: " + parts[0];
                }
            }
            catch (Exception ex)
            {
                return "error: " + ex.Message;
            }
        }

        /// <summary>
        /// "Sheet!A1:B2", "'My sheet'!A1" or "A1" (on the active sheet) in the active workbook.
        /// </summary>
        private Excel.Range GetRange(string reference)
        {
            int bang = reference.LastIndexOf('!');
            Excel.Worksheet ws = bang < 0 ? (Excel.Worksheet)App.ActiveSheet : (Excel.Worksheet)App.ActiveWorkbook.Worksheets[reference.Substring(0, bang).Trim('\'')];
            return ws.get_Range(reference.Substring(bang + 1));
        }

        private static string Address(Excel.Range range)
        {
            return range.Worksheet.Name + "!" + range.get_Address(false, false);
        }

        private static object ParseValue(string text)
        {
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
            {
                return number;
            }
            return text;
        }

        /// <summary>
        /// The range's cells, a row a line: address, shown text and (when filled) the fill colour as #RRGGBB.
        /// </summary>
        private static string Show(Excel.Range range)
        {
            var sb = new StringBuilder();
            foreach (Excel.Range row in range.Rows)
            {
                sb.AppendLine(string.Join(" | ", row.Cells.Cast<Excel.Range>().Select(c =>
                {
                    string text = c.get_Address(false, false) + "=" + c.Text;
                    if ((int)c.Interior.Pattern != (int)Excel.XlPattern.xlPatternNone)
                    {
                        int bgr = Convert.ToInt32(c.Interior.Color);
                        text += " #" + (bgr & 0xFF).ToString("X2") + ((bgr >> 8) & 0xFF).ToString("X2") + ((bgr >> 16) & 0xFF).ToString("X2");
                    }
                    return text;
                })));
            }
            return sb.ToString().TrimEnd();
        }

        /// <summary>
        /// A component and everything in it, each with whether it shows (it and all around it visible).
        /// </summary>
        private static IEnumerable<(RibbonComponentImpl component, bool visible)> Walk(RibbonComponentImpl component, bool visible)
        {
            visible &= component.Visible;
            yield return (component, visible);
            IEnumerable<object> children = component is RibbonTabImpl tab ? tab.Groups.Cast<object>() : component.Items.Cast<object>();
            foreach (RibbonComponentImpl child in children.OfType<RibbonComponentImpl>())
            {
                foreach (var item in Walk(child, visible))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Clicks a visible, enabled control by its name; "name__btn" is a split button's body or a
        /// group's dialog launcher.
        /// </summary>
        private string Click(string name)
        {
            string baseName = name.EndsWith("__btn") ? name.Substring(0, name.Length - 5) : name;
            var found = Ribbon.Tabs.Cast<RibbonComponentImpl>().Concat(new[] { (RibbonComponentImpl)Ribbon.OfficeMenu })
                .SelectMany(t => Walk(t, true)).FirstOrDefault(c => c.component.Name == baseName);
            if (found.component == null)
            {
                return "error: no control " + name;
            }
            if (!found.visible || (found.component is RibbonControlImpl control && !control.Enabled))
            {
                return "error: " + name + " is not visible or not enabled";
            }
            if (found.component is RibbonGroupImpl group)
            {
                group.PerformDialogLauncherClick();
            }
            else
            {
                ((RibbonControlImpl)found.component).PerformClick();
            }
            return "clicked " + name;
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child))
                {
                    yield return inner;
                }
            }
        }

        /// <summary>
        /// A control of the dialog on top, by its name or (buttons) its text.
        /// </summary>
        private static Control FindControl(string name)
        {
            Form dialog = TopDialog() ?? throw new InvalidOperationException("no dialog is open");
            return AllControls(dialog).FirstOrDefault(c => c.Name == name)
                ?? AllControls(dialog).FirstOrDefault(c => c is IButtonControl && c.Text.Replace("&", string.Empty) == name)
                ?? throw new InvalidOperationException("the dialog has no control " + name);
        }

        /// <summary>
        /// Types the file name into the open or save dialog on top and confirms it.
        /// </summary>
        private static string ChooseFile(string file)
        {
            Form dialog = TopDialog() ?? throw new InvalidOperationException("no dialog is open");
            AllControls(dialog).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
            (dialog.AcceptButton ?? AllControls(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open")).PerformClick();
            return "chose " + file;
        }

        /// <summary>
        /// The dialog on top: its caption, message and the controls a user fills in or presses.
        /// </summary>
        private static string DescribeDialog()
        {
            Form dialog = TopDialog();
            if (dialog == null)
            {
                return "no dialog";
            }
            var sb = new StringBuilder(dialog.GetType().Name + " \"" + dialog.Text + "\"");
            // A message box draws its text itself.
            object message = dialog.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(dialog);
            if (message != null)
            {
                sb.Append(Environment.NewLine + "  " + message);
            }
            foreach (Control c in AllControls(dialog).Where(c => c.Visible && (c is IButtonControl || c is TextBoxBase || c is ListControl || c is CheckBox || c is RadioButton || c is DateTimePicker || c is UpDownBase || c is DataGridView)))
            {
                string value = c is CheckBox check ? check.Checked.ToString() : c is RadioButton radio ? radio.Checked.ToString() : c is DateTimePicker date ? date.Value.ToString("yyyy-MM-dd")
                    : c is CheckedListBox checkedList ? string.Join(", ", checkedList.Items.Cast<object>().Select((i, n) => checkedList.GetItemText(i) + "=" + checkedList.GetItemChecked(n)))
                    : c is DataGridView grid ? string.Join(" / ", grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(";", r.Cells.Cast<DataGridViewCell>().Select(x => x.Value)))) : c.Text;
                sb.Append(Environment.NewLine + "  " + (string.IsNullOrEmpty(c.Name) ? "(" + c.Text.Replace("&", string.Empty) + ")" : c.Name) + " " + c.GetType().Name + " = " + value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Fills a control in as a user does: text, a list entry, a check mark (of a list's entry:
        /// entry=true), a date (yyyy-MM-dd) or a number.
        /// </summary>
        private static string Fill(Control control, string value)
        {
            switch (control)
            {
                case CheckBox check:
                    check.Checked = bool.Parse(value);
                    break;
                case RadioButton radio:
                    radio.Checked = bool.Parse(value);
                    break;
                case DateTimePicker date:
                    date.Value = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    break;
                case NumericUpDown number:
                    number.Value = decimal.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case ComboBox combo when combo.DropDownStyle == ComboBoxStyle.DropDownList:
                    combo.SelectedIndex = combo.Items.Cast<object>().Select(i => combo.GetItemText(i)).ToList().IndexOf(value);
                    break;
                case CheckedListBox checkedList:
                    // "entry=true" checks an entry, "entry=false" clears it.
                    string[] item = value.Split('=');
                    checkedList.SetItemChecked(checkedList.Items.Cast<object>().Select(i => checkedList.GetItemText(i)).ToList().IndexOf(item[0]), bool.Parse(item[1]));
                    break;
                case ListBox list:
                    list.SelectedIndex = list.Items.Cast<object>().Select(i => list.GetItemText(i)).ToList().IndexOf(value);
                    break;
                default:
                    control.Text = value;
                    break;
            }
            return "typed " + control.Name;
        }
    }
}
