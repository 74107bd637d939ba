using System;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace SelriTra.Tests
{
    public class LinksAndPushTests
    {
        const string Link = "link http://www.tennis-app.example/";

        [Fact]
        public void LinksAndPushesOpenTheirPagesFromTheHealthPageOrATabAndSleepStopsScorePolling()
        {
            // An optional update records no check, so each resume goes back through the health page.
            var data = HostRun.NewDataFolder();
            var first = HostRun.Run($@"tap Continue
tap I Agree
tap Done
sleep
resume
{Link}Head2Head//101002//101001
back
{Link}videoArticle//ctv//9100
back
tap Calendar
push {{""Target"":""tournamentcurrentschedule"",""TournamentInfo"":{{""MatchYear"":2026,""TournamentId"":""9100"",""EventType"":""Challenger""}}}}
back
{Link}Foo//1", data, "0.9.5");
            // The screen after a command: from its line to the next command.
            string After(string command)
            {
                var at = first.IndexOf("> " + command);
                var next = first.IndexOf("\n> ", at + 1);
                return first.Substring(at, (next < 0 ? first.Length : next) - at);
            }
            Assert.Contains("== AppHealthPage", After("resume"));
            Assert.Matches(@"== Head2HeadPage(.|\n)*MARCO\s+BELLINI(.|\n)*DANIEL\s+OKAFOR", After(Link + "Head2Head"));
            Assert.Contains("[video: Popescu vs Keller - Final ", After(Link + "videoArticle"));
            Assert.Contains("screenName=QUATEZO/Scores/Valley Challenger/9100/Schedule", After("push"));
            Assert.Contains("*Calendar*", After(Link + "Foo"));
            Assert.Contains("== JointCalendarPage", After(Link + "Foo"));

            var start = DateTime.Now.TimeOfDay - TimeSpan.FromSeconds(1);
            HostRun.Run($"{Link}Match//2//9100\nwait 17\nsleep\nwait 35\nresume\nwait 3", data);
            var polls = new HttpClient().GetStringAsync(HostRun.Server.Value + "/requests").Result.Split('\n')
                .Where(l => l.Contains("/livematches?eventid=9100")).Select(l => TimeSpan.Parse(l.Substring(0, 8))).Where(t => t >= start).ToList();
            // Polled every 15 s while shown; the one long gap is the sleep, and a poll follows the resume.
            Assert.Contains(polls.Skip(1).Zip(polls, (later, earlier) => (later - earlier).TotalSeconds), gap => gap >= 30);
        }
    }
}
