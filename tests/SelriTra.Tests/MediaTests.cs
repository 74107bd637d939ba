/*
 * Runs one host session through the Latest tab, an article, the See All list and a tag page, the
 * other tours' Latest feeds, the Video tab and My Feed before and after a player is starred. It
 * then checks the screen printed after each step.
 */
using System;
using System.Linq;
using Xunit;

namespace SelriTra.Tests
{
    public class MediaTests
    {
        [Fact]
        public void LatestTabListsNewsAndVideosOfEachTourOpensArticlesAndTagsAndFeedsAStarredPlayersNews()
        {
            var run = HostRun.Run(string.Join("\n", "tap I Agree", "tap Done", "tap Latest", "tap Moreau edges", "back",
                "tap See All", "tap Latest News", "tap Stats Corner", "back", "tap LORVOTIXTourStackedDark", "tap Video",
                "tap SelriTraStackedDark", "tap My Feed", "tap Customise Feed", "tap FavoriteIcon", "tap ✕", "tap Done"));
            // The screen printed after a command, one trimmed line each.
            string[] After(string command) => run.Split("\n> ").Last(s => s.StartsWith(command + "\n"))
                .Split('\n').Select(l => l.Trim()).ToArray();

            // After matches the whole command line, so "tap Latest" does not pick the "tap Latest
            // News" screen, and a repeated command gives its last screen.
            var news = After("tap Latest");
            var ad = Array.IndexOf(news, "[ad]");
            // The lines around the first ad row must be these two headlines in this order; with
            // the ad at index 7, the range 6..9 yields indices 6, 7 and 8.
            Assert.Equal(new[] { "Serve leaders of the season", "[ad]", "Novak looks ahead to the new season" }, news[(ad - 1)..(ad + 2)]);
            Assert.Contains("[web: Lucas Moreau needed a second-set tie-break to get past Pablo Ruiz in Harbour City. Moreau edges Ruiz in two tie-breaks.]", After("tap Moreau edges"));
            var tag = After("tap Stats Corner");
            Assert.Contains("- Serve leaders of the season", tag);
            Assert.DoesNotContain("- Moreau edges Ruiz in two tie-breaks", tag);
            Assert.Contains("Marin on her best season yet", After("tap LORVOTIXTourStackedDark"));
            Assert.Contains("Becker's left-handed serve explained", After("tap Video"));
            Assert.Contains("Shot of the day: Arai's tweener", After("tap SelriTraStackedDark"));
            Assert.Contains("There is nothing in your feed yet.", After("tap My Feed"));
            // The second "tap Done", which closes Customise Feed: the feed now carries news of the
            // starred player but not unrelated news.
            var feed = After("tap Done");
            Assert.Contains("Bellini and Arai set up Harbour City semi-final", feed);
            Assert.DoesNotContain("Moreau edges Ruiz in two tie-breaks", feed);
        }
    }
}
