/*
 * Drives the app through two scripted sessions that share one data folder. The first accepts the
 * terms, opens a tour, sends feedback, and picks dark appearance with the largest font. The second
 * checks that those choices persisted, then switches to Spanish and back. The feedback is also
 * checked against the server's stored list.
 */
using System.Net.Http;
using Xunit;

namespace SelriTra.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void DrawerChangesTourFeedbackThemeFontAndLanguage()
        {
            var data = HostRun.NewDataFolder();
            var first = HostRun.Run(@"tap I Agree
tap Done
look This Week
look Harbour City Open
tap CloseBtn
tap LORVOTIXTourStackedDark
tap ✕
tap Calendar
tap CloseBtn
tap Feedback
tap Name
type Ann Lee
tap Message
type Live scores please
tap Submit
tap Email
type ann@example.com
tap Submit
back
tap CloseBtn
tap Display
tap Appearance
tap Dark
tap Font
tap Largest", data);
            // This is the font before Largest is chosen; the second run expects 22 here.
            Assert.Contains("[look] This Week: font 16", first);
            Assert.Contains("[look] Harbour City Open: font 14, text default, background #FFFFFFFF", first);
            Assert.Contains("LORVOTIX Challenger", first);
            // The first Submit has no email, so this prompt must appear before the second Submit
            // succeeds.
            Assert.Contains("Please enter your email address.", first);
            Assert.Contains("Thank you for your feedback.", first);
            var stored = new HttpClient().GetStringAsync(HostRun.Server.Value + "/feedback/list").Result;
            Assert.Contains("\"name\":\"Ann Lee\",\"language\":\"en\"", stored);
            Assert.Contains("\"Platform\":\"Android\"", stored);

            // Because the same data folder is reused, no terms or preferences pages show, and the
            // script starts in the shell.
            var second = HostRun.Run(@"look This Week
look Harbour City Open
tap CloseBtn
tap System Default
tap Spanish
tap OK
tap CloseBtn
tap Español
tap Inglés
tap Aceptar", data);
            Assert.Contains("[look] This Week: font 22", second);
            Assert.Contains("[look] Harbour City Open: font 14, text default, background #FF051223", second);
            Assert.Contains("tabs: *Resultados* | Calendario", second);
            // Only the text after the last Aceptar is searched, so the earlier Spanish tabs cannot
            // satisfy this check.
            Assert.Contains("tabs: *Scores* | Calendar", second.Substring(second.LastIndexOf("> tap Aceptar")));
        }
    }
}
