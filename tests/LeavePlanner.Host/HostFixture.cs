using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvviMex;
using LeavePlanner.Example;
using Xunit;

namespace Enterprise.Tests.LeavePlannerHost
{
    /// <summary>
    /// One Excel host for all tests, loaded as the example loads the add-in (its globals can be
    /// set once a process). The settings go to a fresh folder, and the calendar information is
    /// switched off as its "don't show again" box does, so every planner starts alike.
    /// </summary>
    public class HostFixture : IDisposable
    {
        private static readonly string[] Variables = { "APPDATA", "appdata", "username", "Username" };
        private readonly string[] _saved = Array.ConvertAll(Variables, Environment.GetEnvironmentVariable);

        public HostFixture()
        {
            ConfigFolder = Path.Combine(Path.GetTempPath(), "LeavePlannerHostTests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("APPDATA", ConfigFolder);
            DVRegistry.WriteValue(@"HKCU\Software\EvviMex\LeavePlanner", "Regkey_DontShowNewInfo", true);
            Host = new ExcelHost();
        }

        public ExcelHost Host { get; }

        /// <summary>
        /// The user's application data folder of this run.
        /// </summary>
        public string ConfigFolder { get; }

        /// <summary>
        /// The process's environment as before, for the tests that follow.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < Variables.Length; i++)
            {
                Environment.SetEnvironmentVariable(Variables[i], _saved[i]);
            }
        }
    }

    [CollectionDefinition("LeavePlannerHost")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }

    /// <summary>
    /// Base of the tests: runs command lines in the host, as a user gives them.
    /// </summary>
    [Collection("LeavePlannerHost")]
    public abstract class HostTestBase
    {
        protected HostTestBase(HostFixture fixture)
        {
            Fixture = fixture;
        }

        protected HostFixture Fixture { get; }

        protected ExcelHost Host => Fixture.Host;

        /// <summary>
        /// The year of the planners the templates make: the next one.
        /// </summary>
        protected static int Year => DateTime.Today.Year + 1;

        /// <summary>
        /// Runs the lines; a dialog they leave open (seen open at two checks 5 s apart) is closed
        /// and fails the test, so a test never waits for a user.
        /// </summary>
        protected List<string> Run(params string[] lines)
        {
            Form seen = null;
            string left = null;
            List<string> answers;
            using (var guard = new Timer { Interval = 5000 })
            {
                guard.Tick += (sender, e) =>
                {
                    Form open = Application.OpenForms.Cast<Form>().LastOrDefault(f => !f.InvokeRequired && f.Modal && f.Visible);
                    if (open != null && open == seen)
                    {
                        left = open.GetType().Name + " \"" + open.Text + "\"";
                        open.Close();
                    }
                    seen = open;
                };
                guard.Start();
                answers = Host.Run(lines);
            }
            Assert.True(left == null, "left open: " + left);
            return answers;
        }

        /// <summary>
        /// Runs the lines and returns what the message box they end with says, then closes it.
        /// </summary>
        protected string Message(params string[] lines)
        {
            var all = new List<string>(lines) { "dialog", "press OK" };
            return Run(all.ToArray()).Find(a => a.StartsWith("MessageBoxForm")) ?? "no message";
        }

        /// <summary>
        /// Runs the lines with a stand-in xdg-open first on the PATH and returns the path it was
        /// given, as the desktop would get it.
        /// </summary>
        protected string Opened(params string[] lines)
        {
            string bin = Path.Combine(Fixture.ConfigFolder, "bin-" + Guid.NewGuid().ToString("N"));
            string opened = Path.Combine(bin, "opened");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Run(lines);
                for (int i = 0; i < 50 && !File.Exists(opened); i++)
                    System.Threading.Thread.Sleep(100);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            return File.Exists(opened) ? File.ReadAllText(opened).Trim() : "nothing opened";
        }

        /// <summary>
        /// A ribbon control by its name.
        /// </summary>
        protected Microsoft.Office.Tools.Ribbon.RibbonControlImpl Control(string name)
        {
            return Host.Ribbon.Tabs.Cast<Microsoft.Office.Tools.Ribbon.RibbonComponentImpl>().SelectMany(Walk).OfType<Microsoft.Office.Tools.Ribbon.RibbonControlImpl>().First(c => c.Name == name);
        }

        private static IEnumerable<Microsoft.Office.Tools.Ribbon.RibbonComponentImpl> Walk(Microsoft.Office.Tools.Ribbon.RibbonComponentImpl component)
        {
            var children = component is Microsoft.Office.Tools.Ribbon.RibbonTabImpl tab ? tab.Groups.Cast<Microsoft.Office.Tools.Ribbon.RibbonComponentImpl>() : component.Items.Cast<Microsoft.Office.Tools.Ribbon.RibbonComponentImpl>();
            return new[] { component }.Concat(children.SelectMany(Walk));
        }

        /// <summary>
        /// Turns the developer tools on or off through the about dialog's debug box.
        /// </summary>
        protected void DebugMode(bool on)
        {
            Run("click grpDebug__btn", "type chkDebugMode " + on.ToString().ToLowerInvariant(), "press cmdOk");
        }
    }

    /// <summary>
    /// Base of the tests on a planner: each test gets a new planner from the A12 template,
    /// answering the licence dialog (no key) and the licence warning, and closes it afterwards.
    /// </summary>
    public abstract class PlannerTestBase : HostTestBase, IDisposable
    {
        protected PlannerTestBase(HostFixture fixture) : base(fixture)
        {
            StartAnswers = Run("click cmdCreateNewPlanner_A12", "dialog", "press btnCancel", "dialog", "press OK");
            Planner = Host.App.ActiveWorkbook;
        }

        protected Microsoft.Office.Interop.Excel.Workbook Planner { get; }

        protected Microsoft.Office.Interop.Excel.Worksheet Calendar => (Microsoft.Office.Interop.Excel.Worksheet)Planner.Worksheets["Kalender"];

        protected Microsoft.Office.Interop.Excel.Worksheet Admin => (Microsoft.Office.Interop.Excel.Worksheet)Planner.Worksheets["Admin_ns"];

        protected List<string> StartAnswers { get; }

        protected void LoginAsAdmin()
        {
            Run("click cmdLoginAsAdmin", "type txt0 <default-admin-password>", "press cmdOk");
        }

        public void Dispose()
        {
            Run("close " + Planner.Name);
        }
    }
}
