/*
 * Reads commands from standard input on a background thread and hands each line to the window
 * thread with BeginInvoke. The reader then blocks on Idle until the Application.Idle handler sees
 * that the window thread has nothing left to do. A command that opens a dialog stays inside the
 * dialog's modal loop, and that loop raises Idle too, so the reader can send the lines that answer
 * the dialog. The fields _running, _returned and Answered are shared between Post, the Idle
 * handler and Dialog. "start" always comes first, and "quit" comes last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace OutlookTextExpress.Example
{
    /// <summary>
    /// Starts Outlook with the add-in and runs the commands of standard input, one a line, on the
    /// window thread. A command that opens a dialog leaves it waiting; the next lines answer it
    /// (press, set, file), as the user at the screen would.
    /// </summary>
    public static class Program
    {
        private const string Usage =
            "new | type <text> | select <text> | click <ribbon id> | dblclick <block> | show | close | quit\n" +
            "in a dialog: press <button> | set <field> <value> | file <path>";

        private static readonly OutlookHost Host = new OutlookHost();
        /// <summary>
        /// Each Set releases exactly one WaitOne, so each posted command is matched with one idle
        /// signal.
        /// </summary>
        private static readonly AutoResetEvent Idle = new AutoResetEvent(false);
        private static bool _running;
        private static bool _returned;
        private static readonly List<Form> Answered = new List<Form>();

        [STAThread]
        public static void Main()
        {
            Control ui = new Control();
            // Creates the handle on the main thread so that BeginInvoke from the reader thread
            // runs the commands on the window thread.
            ui.CreateControl();
            System.Windows.Forms.Application.Idle += (sender, e) =>
            {
                // A dialog the command has closed still runs its loop until ShowDialog returns; the
                // next line waits for that.
                if (_running && !(_returned && Answered.Any(f => f.Modal && !System.Windows.Forms.Application.OpenForms.Cast<Form>().Contains(f))))
                {
                    _running = false;
                    Idle.Set();
                }
            };
            Thread reader = new Thread(() =>
            {
                // Posted before any input, so Host.Start runs before the first command.
                Post(ui, "start");
                string line;
                // Both the end of input (null) and "quit" end the loop, so quit is posted exactly
                // once either way.
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    if (line.Trim().Length > 0 && !line.StartsWith("#"))
                        Post(ui, line.TrimStart());
                }
                Post(ui, "quit");
            }) { IsBackground = true };
            reader.Start();
            System.Windows.Forms.Application.Run();
        }

        /// <summary>
        /// Runs the command on the window thread and waits until that thread is idle again: the
        /// command is done, or waits in a dialog.
        /// </summary>
        private static void Post(Control ui, string line)
        {
            // The flags are set inside the action because the Idle handler reads them on the
            // window thread. If Run opens a dialog, Idle fires while _returned is still false, so
            // WaitOne returns and the next line answers the dialog.
            ui.BeginInvoke(new Action(() =>
            {
                _running = true;
                _returned = false;
                Run(line);
                _returned = true;
            }));
            Idle.WaitOne();
        }

        private static void Run(string line)
        {
            // A count of 2 keeps the rest whole: "type hello world" gives "type" and "hello
            // world".
            string[] parts = line.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1] : string.Empty;
            try
            {
                switch (parts[0])
                {
                    case "start":
                        Console.WriteLine("Outlook started with the add-in; commands:\n" + Usage);
                        Host.Start();
                        break;
                    case "new":
                        Host.NewMail();
                        Console.WriteLine("new mail; task panes: " + string.Join(", ", Host.TaskPanes(Host.Mail.GetInspector).Select(p => p.Title + (p.Visible ? "" : " (hidden)"))));
                        break;
                    case "type":
                        Host.Type(arg);
                        break;
                    case "select":
                        Host.Select(arg);
                        break;
                    case "click":
                        if (!Host.Click(arg))
                            Console.WriteLine(arg + " is hidden or disabled");
                        break;
                    case "dblclick":
                        Host.DoubleClickBlock(arg);
                        break;
                    case "show":
                        Console.WriteLine(Host.Show());
                        break;
                    case "close":
                        Host.CloseMail();
                        break;
                    case "press":
                        OutlookHost.Press(Dialog(), arg);
                        break;
                    case "set":
                        string[] field = arg.Split(new[] { ' ' }, 2);
                        // "set Name John Smith" gives the field "Name" and the value "John Smith";
                        // a missing value becomes empty.
                        OutlookHost.Set(Dialog(), field[0], field.Length > 1 ? field[1] : string.Empty);
                        break;
                    case "file":
                        OutlookHost.ChooseFile(Dialog(), arg);
                        break;
                    case "quit":
                        Host.Quit();
                        // Ends Application.Run, so Main returns.
                        System.Windows.Forms.Application.ExitThread();
                        break;
                    default:
                        Console.WriteLine(Usage);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is printed and swallowed, so the reader goes on with the next
                // line.
                Console.WriteLine(line + ": " + ex.Message);
            }
        }

        private static Form Dialog()
        {
            // A missing dialog throws here, and the catch in Run prints the error.
            Form dialog = OutlookHost.Dialog() ?? throw new InvalidOperationException("no dialog is open");
            Console.WriteLine("[" + dialog.Text + "]");
            // Recorded so that the Idle handler can wait until ShowDialog of this dialog has
            // returned after it closes.
            Answered.Add(dialog);
            return dialog;
        }
    }
}
