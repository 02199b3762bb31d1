using System.Threading;
using Xunit;

namespace Enterprise.Tests.LeavePlannerHost
{
    /// <summary>
    /// The language menu: English and German texts on the ribbon and in the messages.
    /// </summary>
    public class LanguageJobTests : PlannerTestBase
    {
        public LanguageJobTests(HostFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void EnglishAndGermanTexts()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Run("click cmdEnglish");
                Assert.Equal("Language", Control("mnuLanguage").Label);
                Assert.Contains("Today lies outside the calendar.", Message("click cmdGotoToday"));

                Run("click cmdGerman");
                Assert.Equal("Sprache", Control("mnuLanguage").Label);
                Assert.Contains("Der heutige Tag liegt ausserhalb des Kalenders.", Message("click cmdGotoToday"));
            }
            finally
            {
                // Back to the automatic language of the start, taken from the process's culture.
                Thread.CurrentThread.CurrentUICulture = culture;
                Run("click cmdLanguageAuto");
            }
        }
    }
}
