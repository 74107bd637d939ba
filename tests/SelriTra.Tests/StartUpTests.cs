/*
 * Runs scripted sessions to check start-up routing: the first run asks for terms and preferences,
 * later runs go to the shell, and the installed version decides whether the health page forces or
 * offers an update.
 */
using Xunit;

namespace SelriTra.Tests
{
    public class StartUpTests
    {
        [Fact]
        public void FirstRunAsksForTermsAndPreferencesThenTheShellLaterRunsGoStraightThere()
        {
            var data = HostRun.NewDataFolder();
            var first = HostRun.Run("tap I Agree\ntap Done", data);
            Assert.Contains("== TermsAndConditionPage", first);
            Assert.Contains("== AppPreferencePage", first);
            Assert.Contains("tabs: *Scores*", first);
            Assert.Contains("Harbour City Open", first);

            // This reuses the folder from the first run, so the accepted terms and preferences
            // carry over.
            var second = HostRun.Run("show", data);
            Assert.DoesNotContain("TermsAndConditionPage", second);
            Assert.Contains("== LiveEventsPage", second);
        }

        [Fact]
        public void VersionCheckForcesOrOffersTheUpdateByTheInstalledVersion()
        {
            // No data folder is given, so only appVersion sets the route: 0.8.0 shows Update
            // alone, while 0.9.5 also offers Continue, which leads on to the terms.
            var forced = HostRun.Run("show", appVersion: "0.8.0");
            Assert.Contains("== AppHealthPage", forced);
            Assert.Contains("[Update]", forced);
            Assert.DoesNotContain("[Continue]", forced);

            var optional = HostRun.Run("tap Continue", appVersion: "0.9.5");
            Assert.Contains("[Continue]", optional);
            Assert.Contains("== TermsAndConditionPage", optional);
        }
    }
}
