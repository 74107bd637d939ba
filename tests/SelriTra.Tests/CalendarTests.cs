using System.Linq;
using Xunit;

namespace SelriTra.Tests
{
    public class CalendarTests
    {
        // The screen printed after each command, in order (index 0: start-up; the last: quit).
        static string[] Screens(string output) => output.Split("\n> ");

        [Fact]
        public void CalendarSearchesFromThreeLettersAndKeepsStarsUpToTenAcrossRestarts()
        {
            var data = HostRun.NewDataFolder();
            var stars = string.Concat(Enumerable.Repeat("\ntap HeartIconDark", 7)) + "\ntap Challenger" + string.Concat(Enumerable.Repeat("\ntap HeartIconDark", 4));
            var screens = Screens(HostRun.Run("tap I Agree\ntap Done\ntap Calendar\ntype Ha\ntype Har\ntype" + stars, data));
            Assert.Contains("Coastline Open", screens[3]);
            Assert.Contains("Spring Masters", screens[4]);
            Assert.Contains("Harbour City Open", screens[5]);
            Assert.DoesNotContain("Spring Masters", screens[5]);
            Assert.Contains("9103:newsandhighlights", screens[^3]);
            Assert.Contains("== FavouriteTournamnetsSummaryPage", screens[^2]);

            var again = HostRun.Run("tap Calendar", data);
            Assert.Contains("Coastline | [favoriteButton: HeartSelectIconDark]", again);
        }

        [Fact]
        public void ProfileShowsItsSectionsAndTheAlertBellSavesTheChannel()
        {
            var screens = Screens(HostRun.Run("tap I Agree\ntap Done\ntap Calendar\ntap Harbour City Open\ntap FavoriteImageName\n" +
                "tap NotificationImageName\ntap News and Highlights\ntap GET NOTIFICATIONS\ntap Overview\ntap Seeds\ntap Seeds\ntap Points & Prize Money"));
            Assert.Contains("set; channels: 580:newsandhighlights", screens[5]);
            Assert.Contains("unsubscribed 580:newsandhighlights", screens[8]);
            Assert.Contains("- 1 | M. Bellini | 1/0 | F (2025)", screens[10]);
            Assert.Contains("- W | 250 | $110,000", screens[12]);
        }
    }
}
