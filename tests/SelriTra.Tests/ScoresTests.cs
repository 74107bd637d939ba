using System;
using System.Globalization;
using Xunit;

namespace SelriTra.Tests
{
    public class ScoresTests
    {
        // The screen the host printed after a command (up to the next command).
        static string After(string output, string command)
        {
            var start = output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal);
            var end = output.IndexOf("\n> ", start + 1, StringComparison.Ordinal);
            return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
        }

        [Fact]
        public void WeekEventsOpenOnTheirLiveScoresCompletedNarrowsByDateAndAnEventWithoutLiveMatchesSaysSo()
        {
            // The server's data is dated around today: completed matches yesterday and the day before.
            string Day(int back) => DateTime.Today.AddDays(-back).ToString("ddd, MMM d", new CultureInfo("en"));
            var output = HostRun.Run("tap I Agree\ntap Done\ntap ZaltaVan Challenger\ntap ZaltaVan Tour\ntap Harbour City Open\ntap WATCH\ntap Schedule\ntap DownloadBtn\n"
                + $"tap Completed\ntap {Day(1)}\ntap {Day(2)}\nback\ntap Riverside Classic\ntap Live\nback\ntap ZaltaVan Challenger\ntap Valley Challenger\ntap WATCH");

            Assert.Contains("Valley Challenger", After(output, "tap ZaltaVan Challenger"));
            var tour = After(output, "tap ZaltaVan Tour");
            Assert.Contains("Nations Team Cup", tour);
            Assert.Contains("Riverside Classic", tour);
            Assert.DoesNotContain("Valley Challenger", tour);
            Assert.Contains("M. Bellini | 1 | K. Arai | 6 | 3 | 30", After(output, "tap Harbour City Open"));
            // A televised event's live match goes to the TV app, here its store page; a Challenger match to its Challenger TV video.
            Assert.Contains("> tap WATCH\n[launcher] https://play.google.com/store/", output);
            Assert.Contains("[video: Popescu vs Keller - Final ", After(output, "tap WATCH"));
            Assert.Contains("[browser] " + HostRun.Server.Value + "/-/media/schedule/580-2026.pdf", After(output, "tap DownloadBtn"));
            Assert.Contains("P. Ruiz", After(output, "tap Completed"));
            var earlier = After(output, "tap " + Day(2));
            Assert.Contains("S. Whitfield", earlier);
            Assert.DoesNotContain("P. Ruiz", earlier);
            Assert.Contains("Live scores will appear here once matches begin.", After(output, "tap Live"));
        }
    }
}
