/*
 * Runs the draws, archive and team-tie screens through the host and checks their rows and the
 * player links they open. The later runs reuse the first run's data folder. Each later run cuts
 * its output at command echoes so that one screen is checked alone.
 */
using System;
using System.Globalization;
using Xunit;

namespace SelriTra.Tests
{
    public class DrawsTests
    {
        [Fact]
        public void DrawMovesBetweenRoundsArchiveDateAndCountryFiltersNarrowResultsTieShowsItsMatches()
        {
            var data = HostRun.NewDataFolder();
            var draw = HostRun.Run("tap I Agree\ntap Done\ntap Harbour City Open\ntap Draws\ntap Singles Main Draw\ntap QF\ntap 6\ntap S. Whitfield", data);
            Assert.Contains("== TournamentDrawPage", draw);
            Assert.Contains("Quarter-Finals", draw);
            Assert.Contains("- Marco Bellini | 6 | 6 | Sam Whitfield | 3 | 4 |", draw);
            Assert.Contains("screenName=QUATEZO/MatchDetails/580/MS0042026", draw);
            // A player's name on the match's score card opens that player's profile.
            Assert.Contains("screenName=QUATEZO/PlayerProfile/Sam Whitfield/101008/Overview", draw);

            // The server moves the data's dates by the days since 13 December 2026; the final was played on 19 April.
            string Day(int april) => new DateTime(2026, 4, april).AddDays((DateTime.Today - new DateTime(2026, 12, 13)).Days).ToString("ddd, MMM d", new CultureInfo("en"));
            // If today were 15 December 2026, the offset would be 2 days, and Day(19) would give
            // "Tue, Apr 21", the tab label the script taps.
            var archive = HostRun.Run($"tap Calendar\ntap Spring Masters\ntap Results\ntap {Day(18)}\ntap {Day(19)}\ntap D. Okafor", data);
            // The slice runs from the last echo of the final day's tap to the echo of the player
            // tap, so Semi-Finals from the day before cannot satisfy the check.
            var lastDay = archive.Substring(archive.LastIndexOf("> tap " + Day(19)), archive.LastIndexOf("> tap D. Okafor") - archive.LastIndexOf("> tap " + Day(19)));
            Assert.Contains("== TournamentArchivePage", archive);
            Assert.Contains("- Final | Centre Court |", lastDay);
            Assert.DoesNotContain("Semi-Finals", lastDay);
            Assert.Contains("screenName=QUATEZO/PlayerProfile/Daniel Okafor/101002/Overview", archive);

            var tie = HostRun.Run("tap Calendar\ntap Winter Nations Cup\ntap Results\ntap Select a Country\ntap Italy\ntap Spain\ntap M. Bellini", data);
            // Only the screen shown with Italy selected is checked, before Spain is tapped.
            var italy = tie.Substring(tie.LastIndexOf("> tap Italy"), tie.LastIndexOf("> tap Spain") - tie.LastIndexOf("> tap Italy"));
            Assert.Contains("Spain | 1 | 0 | Italy", italy);
            Assert.DoesNotContain("Great Britain", italy);
            Assert.Contains("== TieDetailsPage", tie);
            Assert.Contains("- Centre Court | P. Ruiz | M. Bellini | 6 | 7 | 4 | 5 |", tie);
            Assert.Contains("screenName=QUATEZO/PlayerProfile/Marco Bellini/101001/Overview", tie);
        }
    }
}
