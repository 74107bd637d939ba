using Xunit;

namespace SelriTra.Tests
{
    public class MatchDetailsTests
    {
        // What the screen showed after one command: from its "> command" line to the next command.
        static string After(string run, string command)
        {
            var start = run.IndexOf("> " + command + "\n");
            var end = run.IndexOf("\n> ", start + 1);
            return end < 0 ? run.Substring(start) : run.Substring(start, end - start);
        }

        [Fact]
        public void CompletedMatchShowsItsStatsAndHead2HeadShowsTheRecordOfEachPairPicked()
        {
            var run = HostRun.Run("tap I Agree\ntap Done\ntap Harbour City Open\ntap Completed\ntap STATS\nback\nback\n" +
                "tap More\ntap Head2Head\ntap Search #2\ntap Lucas Moreau\ntap Search #2\ntap Erik Lindqvist\ntap Matches Played\n" +
                "tap Search #2\ntap Sam Whitfield\ntap Bio\ntap Search #2\ntap Kenji Arai\ntap Matches Played #1\ntap Spring Masters\nback\ntap M. Bellini\nback\npull");

            // Lindqvist v Okafor, this year's quarter-final: its sets' tabs and Lindqvist's 12 aces.
            var stats = After(run, "tap STATS");
            Assert.Contains("== MatchDetailsPage", stats);
            Assert.Contains("  Set 3\n", stats);
            Assert.Contains("  12\n", stats);

            // The top two of the rankings: Bellini beat Okafor in their one match.
            Assert.Contains("BELLINI\n  1\n  100%", After(run, "tap Head2Head"));
            Assert.Contains("OKAFOR\n  0\n  0%", After(run, "tap Head2Head"));
            // Another opponent: Moreau won their one match.
            Assert.Contains("BELLINI\n  0\n  0%", After(run, "tap Lucas Moreau"));
            Assert.Contains("MOREAU\n  1\n  100%", After(run, "tap Lucas Moreau"));
            // Bellini and Lindqvist never met.
            Assert.Contains("These players have not played each other yet.", After(run, "tap Matches Played"));
            // Whitfield picked on Matches Played, then Arai on Bio: Matches Played lists Bellini v Arai.
            Assert.Contains("Spring Masters\n  Outdoor Clay\n  SF\n  M. Bellini", After(run, "tap Matches Played #1"));
            Assert.DoesNotContain("Harbour City Open", After(run, "tap Matches Played #1"));
            // Back from that event and from its match, the pair picked stays: a refresh lists Bellini v Arai again.
            Assert.Contains("KENJI\n  ARAI", After(run, "pull"));
            Assert.Contains("SF\n  M. Bellini\n  6-1 6-3", After(run, "pull"));
            Assert.DoesNotContain("[crash]", run);
        }
    }
}
