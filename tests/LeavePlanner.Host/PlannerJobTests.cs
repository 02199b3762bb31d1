using System.IO;
using Xunit;

namespace Enterprise.Tests.LeavePlannerHost
{
    /// <summary>
    /// The jobs that need no planner: start, template, logging.
    /// </summary>
    public class HostJobTests : HostTestBase
    {
        public HostJobTests(HostFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void StartCopiesTheDefaultSettingsAndHidesThePlannerTab()
        {
            string ribbon = Run("ribbon")[0];

            Assert.True(File.Exists(Path.Combine(Fixture.ConfigFolder, "EvviMex", "LeavePlanner", "Settings.xml")));
            Assert.Contains("tabDevelop: grpDebug", ribbon);
            Assert.DoesNotContain("tabDVLeavePlanner", ribbon);
            Assert.DoesNotContain("cmdCreateNewTemplate", ribbon);
        }

        [Fact]
        public void CreateTemplateBuildsACalendarFromTheBaseWorkbook()
        {
            string file = Path.Combine(Fixture.ConfigFolder, "Vorlage_A12.xltx");
            DebugMode(true);
            Run("click cmdCreateNewTemplate", "type cboCountLegend 12", "press cmdOk", "file " + file);
            DebugMode(false);

            string text = File.ReadAllText(file);
            Assert.Contains("<prop n=\"dvTemplateType\" type=\"4\" t=\"String\" v=\"LeavePlanner\" />", text);
            Assert.Contains("codeName=\"Sheet_Admin\"", text);
            Assert.Contains("v=\"Absenzkalender " + (System.DateTime.Today.Year + 1) + "\"", text);
        }

        [Fact]
        public void LoggingOnWritesTheLogFileAndOffStopsIt()
        {
            string log = Path.Combine(Fixture.ConfigFolder, "EvviMex", "LeavePlanner", "Log.log");
            Run("click cmdLoggingOn", "click cmdLoggingOff");

            Assert.Contains("Action: cmdLoggingOff", File.ReadAllText(log));
        }
    }

    /// <summary>
    /// The jobs on a new planner, each from a click as the example gives it.
    /// </summary>
    public class PlannerJobTests : PlannerTestBase
    {
        public PlannerJobTests(HostFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void NewPlannerFromTheTemplateShowsThePlannerTabWithoutAValidLicence()
        {
            Assert.StartsWith("LeavePlanner_Calendar_A12", Planner.Name);
            Assert.StartsWith("frmLZ3", StartAnswers[0]);
            Assert.Contains("die Lizenz erlaubt -1", StartAnswers[2]);
            Assert.Contains("tabDVLeavePlanner: grpAllgemein", Run("ribbon")[0]);
        }

        [Fact]
        public void AddUserIsRefusedWithoutALicence()
        {
            Assert.Contains("gültige Lizenz", Message("select Kalender!A11", "click cmdAddUser"));
        }

        [Fact]
        public void AbsenceIsMarkedOnlyOnEmployeeDaysAndClearingNeedsALicence()
        {
            LoginAsAdmin();

            Assert.Contains("ausserhalb der Kalendertage der Mitarbeiter", Message("select Kalender!P11:Q11", "click cmdAction1"));
            Assert.Contains("gültige Lizenz", Message("click cmdActionClear"));
        }
    }
}
