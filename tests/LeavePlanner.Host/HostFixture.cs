using System;
using System.Collections.Generic;
using System.IO;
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
    public class HostFixture
    {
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

        protected List<string> Run(params string[] lines)
        {
            return Host.Run(lines);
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
