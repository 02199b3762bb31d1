using System;
using System.IO;
using Enterprise.Tests.DorraTra;
using Xunit;

namespace Enterprise.Tests.LeavePlannerHost
{
    /// <summary>
    /// The IXTEREN jobs on a planner made from an IXTEREN template (with two test employees);
    /// the SAP export goes by SFTP to a local sshd.
    /// </summary>
    public class IxterenJobTests : HostTestBase, IClassFixture<SshdFixture>, IDisposable
    {
        private readonly SshdFixture _sshd;
        private readonly string _planner;

        public IxterenJobTests(HostFixture fixture, SshdFixture sshd) : base(fixture)
        {
            _sshd = sshd;
            _planner = Path.Combine(Fixture.ConfigFolder, "Ixteren-" + Guid.NewGuid().ToString("N") + ".xltx");
            DebugMode(true);
            Run("click cmdCreateNewTemplate", "type cboCountLegend 12", "type chkIXTEREN true", "press cmdOk", "file " + _planner);
            Run("open " + _planner, "press btnCancel", "press OK");
            Run("click cmdAddTestEmployees", "type numCountUser 2", "type chkStartOnFirstDay true", "press cmdOk", "press OK");
            DebugMode(false);
        }

        public void Dispose()
        {
            Run("close");
        }

        [Fact]
        public void SapExportIsUploadedToTheSftpServer()
        {
            string ribbon = Run("ribbon")[0];
            Run("click grpIXTEREN__btn", "type txtBereich B1", "type txtHost " + _sshd.Host, "type txtPort " + _sshd.Port, "type txtUser " + SshdFixture.User,
                "type txtPassword " + SshdFixture.Password, "type txtPath " + _sshd.Remote, "type chkSendCSVFile true", "press cmdOk");
            Run("click cmdSAPExportDialog", "type txtStartDate 2027-01-04", "type txtEndDate 2027-01-31", "press cmdOk");

            Assert.Contains("grpIXTEREN", ribbon);
            Assert.Single(Directory.GetFiles(_sshd.Remote, "Planung_B1_*.csv"));
        }

        [Fact]
        public void WeekPdfBesideThePlanner()
        {
            Run("click cmdPDFWeek1", "press No");

            Assert.True(File.Exists(Path.ChangeExtension(_planner, null) + " Kalender.pdf"));
        }
    }
}
