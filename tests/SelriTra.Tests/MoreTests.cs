/*
 * Runs one long host session through the More menu of the default tour, covering newsletters,
 * favourite players and tournaments with their alert settings, partners and Challenger TV. It then
 * opens the same menu after switching to the LORVOTIX tour. Each screen is looked up by the
 * command line that led to it, and when a command repeats, the last screen is kept. Lines the host
 * prints outside a screen, such as browser and notification lines, are searched in the whole
 * output.
 */
using System.Linq;
using Xunit;

namespace SelriTra.Tests
{
    public class MoreTests
    {
        [Fact]
        public void MoreListsEachAssociationsLinksFavouritesPartnersAndChallengerTvPlaylists()
        {
            var output = HostRun.Run(string.Join("\n", "tap I Agree", "tap Done", "tap More", "tap Newsletters",
                "tap Favourite Tour", "type mar", "tap FavoriteIcon", "type ma", "tap FavoriteIcon #3",
                "tap NotificationIcon", "tap Match Start", "tap GET NOTIFICATIONS",
                "tap NotificationIcon", "tap News and Highlights", "tap Match Start", "tap GET NOTIFICATIONS",
                "tap Favourite Tournaments", "type harb", "tap favoriteButton", "type ha", "tap favoriteButton #2",
                "back", "back", "tap Partners", "tap aerolane.png", "back",
                "tap Challenger TV", "tap Keller vs Duarte", "back", "back", "tap LORVOTIXTourStackedDark", "tap Newsletters"));
            // What the screen showed after each command, by the command.
            var after = output.Split("\n> ").Skip(1).ToLookup(s => s.Split('\n')[0], s => s).ToDictionary(g => g.Key, g => g.Last());

            Assert.Contains("- Challenger TV", after["tap More"]);
            // The first Newsletters tap is checked in the whole output, since the lookup's "tap
            // Newsletters" entry is the later one made on the LORVOTIX tour.
            Assert.Contains("[browser] https://www.quatezo.example/newsletter", output);
            Assert.Contains("Daniel Okafor", after["tap Favourite Tour"]);
            Assert.Contains("- Marco Bellini", after["type mar"]);
            Assert.DoesNotContain("Daniel Okafor", after["type mar"]);
            // Bellini starred from the results, Okafor from Popular: the popup's favourites list shows both.
            Assert.Matches("Your Favourites\n  Marco Bellini\n(.*\n)*  Daniel Okafor\n(.*\n)*  Popular", after["tap FavoriteIcon #3"]);
            // Bellini's alerts saved from his card reach the notification service, and all off unsubscribes him.
            Assert.Contains("[notifications] set; channels: 101001:matchstart,", output);
            // Both notification lines are searched in the whole output, because "tap GET
            // NOTIFICATIONS" occurs twice and the lookup keeps only the second screen.
            Assert.Contains("[notifications] unsubscribed 101001:newsandhighlights,101001:matchstart;", output);
            // The same for tournaments: Harbour City Open from the results, Winter Nations Cup from Popular.
            Assert.Matches("Your Favourites\n  Harbour City Open\n(.*\n)*  Winter Nations Cup\n(.*\n)*  Popular", after["tap favoriteButton #2"]);
            Assert.Contains("- PLATINUM PARTNERS | [swiftwatch.png] | [aerolane.png]", after["tap Partners"]);
            // The browser line is printed as part of the screen after tapping the logo, so the
            // lookup finds it there.
            Assert.Contains("[browser] https://aerolane.example", after["tap aerolane.png"]);
            Assert.Contains("- Keller vs Duarte - Semi-Finals", after["tap Challenger TV"]);
            Assert.Contains("/videos/ctv/2026/9100/MS003/playlist.m3u8]", after["tap Keller vs Duarte"]);
            Assert.Contains("- LORVOTIXTennis.com", after["tap LORVOTIXTourStackedDark"]);
            // On LORVOTIX the menu lists the tour's own site and has no Challenger TV row.
            Assert.DoesNotContain("- Challenger TV", after["tap LORVOTIXTourStackedDark"]);
            // This is the last "tap Newsletters", made on the LORVOTIX tour, so it opens that
            // tour's newsletter page.
            Assert.Contains("[browser] https://www.lorvotix.example/newsletter", after["tap Newsletters"]);
        }
    }
}
