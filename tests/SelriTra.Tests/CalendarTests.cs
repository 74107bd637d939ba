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
            // Eleven heart taps in all: seven, then a switch to Challenger, then four more.
            var stars = string.Concat(Enumerable.Repeat("\ntap HeartIconDark", 7)) + "\ntap Challenger" + string.Concat(Enumerable.Repeat("\ntap HeartIconDark", 4));
            var screens = Screens(HostRun.Run("tap I Agree\ntap Done\ntap Calendar\ntype Ha\ntype Har\ntype" + stars + "\ntap Hilltop Challenger", data));
            // screens[3] follows tap Calendar, [4] typing Ha and [5] typing Har.
            Assert.Contains("Coastline Open", screens[3]);
            Assert.Contains("Spring Masters", screens[4]);
            Assert.Contains("Harbour City Open", screens[5]);
            Assert.DoesNotContain("Spring Masters", screens[5]);
            // Counted from the end: [^1] follows quit, [^2] tap Hilltop Challenger, and [^3] and
            // [^4] the last two heart taps.
            Assert.Contains("9103:newsandhighlights", screens[^4]);
            Assert.Contains("== FavouriteTournamnetsSummaryPage", screens[^3]);
            Assert.Contains("Hilltop | [favoriteButton: HeartIconDark]", screens[^2]);
            Assert.Contains("Green Valley | [favoriteButton: HeartSelectIconDark]", screens[^2]);

            // Same data folder, so the stars and consent of the first run are still saved and no I
            // Agree is needed.
            var again = Screens(HostRun.Run("tap Calendar\ntap CalendarSearchIcon\ntype Capital\ntap favoriteButton\nback\n" +
                "tap LORVOTIXTourStackedDark\ntype qqq\ntap Riverside Classic\nback\ntap CalendarSearchIcon\ntype qqq\ntap Riverside Classic", data));
            // again[1] follows tap Calendar, and [5] the back after starring from the Capital
            // search.
            Assert.Contains("Coastline | [favoriteButton: HeartSelectIconDark]", again[1]);
            Assert.Contains("Capital City | [favoriteButton: HeartIconDark]", again[5]);
            // again[8] and [12] are Riverside Classic opened after typing qqq: first from the tour
            // list, then from the search.
            foreach (var profile in new[] { again[8], again[12] })
            {
                Assert.Contains("screenName=LORVOTIX/TournamentProfile/Riverside/1001", profile);
                Assert.DoesNotContain("[ad]", profile);
            }
        }

        [Fact]
        public void ProfileShowsItsSectionsAndLinksAndTheAlertBellSavesTheChannel()
        {
            var screens = Screens(HostRun.Run("tap I Agree\ntap Done\ntap Calendar\ntap Harbour City Open\ntap FavoriteImageName\n" +
                "tap NotificationImageName\ntap News and Highlights\ntap GET NOTIFICATIONS\ntap Overview\ntap Seeds\ntap Seeds\ntap Points & Prize Money\n" +
                "tap Points & Prize Money\ntap Overview\ntap Tickets\ntap Website\ntap Moreau v Ruiz\nback\nback\ntap Challenger\ntap Valley Challenger\ntap Popescu vs Keller"));
            // screens[5] follows tap FavoriteImageName and [8] tap GET NOTIFICATIONS.
            Assert.Contains("set; channels: 580:newsandhighlights", screens[5]);
            Assert.Contains("unsubscribed 580:newsandhighlights", screens[8]);
            // screens[10] is the first Seeds tap and [12] the first Points & Prize Money tap.
            Assert.Contains("- 1 | M. Bellini | 1/0 | F (2025)", screens[10]);
            Assert.Contains("- W | 250 | $110,000", screens[12]);
            Assert.Contains("[browser] https://harbourcityopen.example/tickets", screens[15]);
            // The newline after the address means only the bare site matches, not the /tickets
            // link.
            Assert.Contains("[browser] https://harbourcityopen.example\n", screens[16]);
            Assert.Contains("[video: Highlights: Moreau v Ruiz", screens[17]);
            // screens[22] follows tap Popescu vs Keller.
            Assert.Contains("== ChallengerTvDetailPage", screens[22]);
            Assert.Contains("[video: Popescu vs Keller - Final", screens[22]);
        }
    }
}
