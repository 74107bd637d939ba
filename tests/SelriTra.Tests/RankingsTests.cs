using Xunit;

namespace SelriTra.Tests
{
    public class RankingsTests
    {
        [Fact]
        public void RankingsListPlayersInOrderAndAStarredPlayerStaysStarredAfterARestart()
        {
            var data = HostRun.NewDataFolder();
            var first = HostRun.Run("tap I Agree\ntap Done\ntap Rankings\ntap Singles Live\ntap D. Okafor\ntap FavoriteImageName\ntap CloseBtn"
                + "\ntap Overview\ntap Bio\ntap Bio\ntap Overview\ntap E. Lindqvist\ntap Overview\ntap Bio", data);
            Assert.Matches(@"- 1 \| M\. Bellini .*\n\s*- 2 \| \+1 \| D\. Okafor", first);
            Assert.Contains("- 1 | M. Bellini | Harbour City Open - SF vs K. Arai |", first);
            Assert.Contains("- 4 | T. Novak | Harbour City Open - Lost to K. Arai in QF |", first);
            Assert.Contains("== PlayerProfilePage", first);
            Assert.Contains("[notifications] set; channels: 101002:newsandhighlights", first);
            // Close while the message shows closes the message first.
            var close = first.Substring(first.IndexOf("> tap CloseBtn"));
            Assert.DoesNotContain("SnackBar", close.Substring(0, close.IndexOf("> tap Overview")));
            // The opponent's name on the profile's last match opens the opponent's profile.
            Assert.Contains("screenName=QUATEZO/PlayerProfile/Erik Lindqvist/101007/Overview", first);
            // The Bio seen for the first player is not shown again for the second.
            Assert.Contains("[web: Personal Erik Lindqvist was born", first.Substring(first.LastIndexOf("> tap Bio")));

            var second = HostRun.Run("tap Rankings\ntap D. Okafor\nlink http://www.tennis-app.example/Player//999999", data);
            Assert.Contains("[NotificationImageName]", second);
            Assert.Contains("No data available.", second);

            // LORVOTIX shows no ads, so its list has no empty ad rows.
            var lorvotix = HostRun.Run("tap Rankings\ntap LORVOTIXTourStackedDark", data);
            Assert.Contains("- 10 | L. Weber |", lorvotix);
            Assert.DoesNotContain("- | . | -", lorvotix);
        }
    }
}
