/*
 * Drives the app host through scripted taps and typing, and checks the calendar's search, its
 * tournament stars and the tournament profiles in the text the host prints. Each test splits the
 * output into one screen per command, so a screen's index is the number of commands before it. The
 * first test passes the same data folder to two runs, so stars set in the first run still show in
 * the second.
 */
using System.Linq;
using Xunit;

namespace SelriTra.Tests
{
    public class CalendarTests
    {
        // The screen printed after each command, in order (index 0: start-up; the last: quit).
        static string[] Screens(string output) => output.Split("\n> ");

        [Fact]
        public void CalendarSearchesFromThreeLettersKeepsStarsUpToTenAndFollowsTheirChanges()
        {
            var data = HostRun.NewDataFolder();
            // Seven heart taps, a switch to the Challenger list and four more hearts make eleven
            // star taps. With six commands before them, the last star tap gives screens[18], which
            // is screens[^3] once Hilltop Challenger and quit follow.
            var stars = string.Concat(Enumerable.Repeat("\ntap HeartIconDark", 7)) + "\ntap Challenger" + string.Concat(Enumerable.Repeat("\ntap HeartIconDark", 4));
            var screens = Screens(HostRun.Run("tap I Agree\ntap Done\ntap Calendar\ntype Ha\ntype Har\ntype" + stars + "\ntap Hilltop Challenger", data));
            Assert.Contains("Coastline Open", screens[3]);
            // Two letters do not filter yet, so Spring Masters is still listed; the third letter
            // in screens[5] narrows the list.
            Assert.Contains("Spring Masters", screens[4]);
            Assert.Contains("Harbour City Open", screens[5]);
            Assert.DoesNotContain("Spring Masters", screens[5]);
            Assert.Contains("9103:newsandhighlights", screens[^4]);
            Assert.Contains("== FavouriteTournamnetsSummaryPage", screens[^3]);
            Assert.Contains("Hilltop | [favoriteButton: HeartIconDark]", screens[^2]);
            Assert.Contains("Green Valley | [favoriteButton: HeartSelectIconDark]", screens[^2]);

            // The second run skips I Agree and Done and reuses the folder, so Coastline's star in
            // again[1] comes from the first run.
            var again = Screens(HostRun.Run("tap Calendar\ntap CalendarSearchIcon\ntype Capital\ntap favoriteButton\nback\n" +
                "tap LORVOTIXTourStackedDark\ntype qqq\ntap Riverside Classic\nback\ntap CalendarSearchIcon\ntype qqq\ntap Riverside Classic", data));
            Assert.Contains("Coastline | [favoriteButton: HeartSelectIconDark]", again[1]);
            Assert.Contains("Capital City | [favoriteButton: HeartIconDark]", again[5]);
            // again[8] and again[12] are the profiles opened after typing qqq, once from the
            // LORVOTIX list and once after search is reopened.
            foreach (var profile in new[] { again[8], again[12] })
            {
                Assert.Contains("screenName=LORVOTIX/TournamentProfile/Riverside/1001", profile);
                Assert.DoesNotContain("[ad]", profile);
            }
        }

        [Fact]
        public void ProfileShowsItsSectionsAndLinksAndTheAlertBellSavesTheChannel()
        {
            var screens = Screens(HostRun.Run("tap I Agree\ntap Done\ntap Calendar\ntap Harbour City Open\ntap FavoriteImageName\ntap CloseBtn\n" +
                "tap NotificationImageName\ntap News and Highlights\ntap GET NOTIFICATIONS\ntap Overview\ntap Seeds\ntap Seeds\ntap Points & Prize Money\n" +
                "tap Points & Prize Money\ntap Overview\ntap Tickets\ntap Website\ntap Moreau v Ruiz\nback\nback\ntap Challenger\ntap Valley Challenger\ntap Popescu vs Keller\n" +
                "back\nback\ntap LORVOTIXTourStackedDark\ntap LORVOTIX Challenger\ntap Meadow Springs 125\ntap Results"));
            // screens[5] follows the heart tap on the profile, which saves the tournament's news
            // channel for alerts.
            Assert.Contains("set; channels: 580:newsandhighlights", screens[5]);
            // Close while the message shows closes the message first.
            Assert.Contains("== TournamentProfilePage", screens[6]);
            Assert.DoesNotContain("SnackBar", screens[6]);
            // Tapping News and Highlights in the alert sheet and then GET NOTIFICATIONS drops the
            // channel that the star had set.
            Assert.Contains("unsubscribed 580:newsandhighlights", screens[9]);
            Assert.Contains("- 1 | M. Bellini | 1/0 | F (2025)", screens[11]);
            Assert.Contains("- W | 250 | $110,000", screens[13]);
            Assert.Contains("[browser] https://harbourcityopen.example/tickets", screens[16]);
            Assert.Contains("[browser] https://harbourcityopen.example\n", screens[17]);
            Assert.Contains("[video: Highlights: Moreau v Ruiz", screens[18]);
            Assert.Contains("== ChallengerTvDetailPage", screens[23]);
            Assert.Contains("[video: Popescu vs Keller - Final", screens[23]);
            // Meadow Springs 125 has no sponsor logo and starts today: its overview loads, and Results opens its scores.
            Assert.DoesNotContain("Something went wrong", screens[28]);
            Assert.Contains("== CurrentTournamentScoresPage", screens[29]);
            Assert.Contains("Meadow Springs", screens[29]);
        }
    }
}
