using System.IO;
using Enterprise.Tests.DorraTra;
using Xunit;

namespace Enterprise.Tests.LeavePlannerHost
{
    /// <summary>
    /// The IXTEREN jobs on a planner made from an IXTEREN template; the SAP export goes by SFTP
    /// to a local sshd.
    /// </summary>
    public class IxterenJobTests : HostTestBase, IClassFixture<SshdFixture>
    {
        private readonly SshdFixture _sshd;

        public IxterenJobTests(HostFixture fixture, SshdFixture sshd) : base(fixture)
        {
            _sshd = sshd;
        }

        [Fact]
        public void SapExportIsUploadedToTheSftpServer()
        {
            string template = Path.Combine(Fixture.ConfigFolder, "Ixteren_A12.xltx");
            DebugMode(true);
            Run("click cmdCreateNewTemplate", "type cboCountLegend 12", "type chkIXTEREN true", "press cmdOk", "file " + template);
            Run("open " + template, "press btnCancel", "press OK");
            Run("click cmdAddTestEmployees", "type numCountUser 2", "type chkStartOnFirstDay true", "press cmdOk", "press OK");
            DebugMode(false);
            string ribbon = Run("ribbon")[0];
            Run("click grpIXTEREN__btn", "type txtBereich B1", "type txtHost " + _sshd.Host, "type txtPort " + _sshd.Port, "type txtUser " + SshdFixture.User,
                "type txtPassword " + SshdFixture.Password, "type txtPath " + _sshd.Remote, "type chkSendCSVFile true", "press cmdOk");
            var answers = Run("click cmdSAPExportDialog", "type txtStartDate 2027-01-04", "type txtEndDate 2027-01-31", "press cmdOk");
            Run("close");

            Assert.Contains("grpIXTEREN", ribbon);
            Assert.True(Directory.GetFiles(_sshd.Remote, "Planung_B1_*.csv").Length == 1, string.Join(" / ", answers));
        }
    }
}
