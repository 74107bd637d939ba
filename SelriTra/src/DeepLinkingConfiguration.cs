/*
 * Turns an incoming deep-link URL into in-app navigation. It strips a fixed platform-specific
 * prefix, splits the rest into segments on "//", and makes sure the main page is an AppShell. It
 * then switches on the first segment to push a page or change tab, passing later segments as ids.
 * HandleDeepLink is a fire-and-forget wrapper around OnDeeplinkReceived. Any exception, such as a
 * missing segment or an unparsable year, is caught and dropped, so a malformed link simply leads
 * nowhere.
 */
using SelriTra.Models.Enums;
using SelriTra.Features.Head2Head;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.Media;
using SelriTra.Features.Player;
using SelriTra.Features.Scores;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Shell;
using SelriTra.Features.Tournament;
using SelriTra.Features.Tournament.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using SelriTra.Features.ChallengerTV;
using QUATEZO.Models.Configs;

namespace SelriTra
{
    public static class DeepLinkingConfiguration
    {
        /// <summary>
        /// Being async void, callers cannot await or observe completion; all failures are already
        /// absorbed inside OnDeeplinkReceived.
        /// </summary>
        public static async void HandleDeepLink(string deeplinkUrl)
        {
            await OnDeeplinkReceived(deeplinkUrl);
        }

        public static async Task OnDeeplinkReceived(string deeplinkUrl)
        {
            try
            {
                string deeplinkPath = string.Empty;

                // Only the exact prefix for the running platform is removed; if the URL carries
                // the other form, the prefix stays in the first segment and no case below matches.
                if (Device.RuntimePlatform == "iOS")
                {
                    deeplinkPath = deeplinkUrl.Replace("www.tennis-app.example://", "");
                }
                else
                {
                    deeplinkPath = deeplinkUrl.Replace("http://www.tennis-app.example/", "");
                }

                //// put all cases together and compare
                string[] deepLinkPathArray = deeplinkPath.Split(new string[] { "//" }, StringSplitOptions.None);

                // Shell.Current and the "//main/..." routes used below depend on an AppShell being
                // the main page, so one is created when the current page is missing or of another
                // type.
                if (Application.Current.MainPage == null || !(Application.Current.MainPage is AppShell))
                {
                    Application.Current.MainPage = new AppShell();
                }

                //// Validate /videoArticle is working as videoArticle Also
                if (deepLinkPathArray[0].Contains("/"))
                {
                    deepLinkPathArray[0] = deepLinkPathArray[0].Replace("/", string.Empty);
                }
            
                // Matching is case-sensitive against the listed spellings only; any other first
                // segment falls through with no navigation.
                switch (deepLinkPathArray[0])
                {
                    // Video links read the video id from segment 2; segment 1 is not used.
                    case "VideoArticle":
                    case "videoArticle":
                    case "videoarticle":
                        //// Go to the Media Page (challenger Tv)
                        await Shell.Current.Navigation.PushAsync(new ChallengerTvDetailPage(deepLinkPathArray[2], string.Empty, AppStaticConfiguration.CurrentSettings.CurrentEventYear, VideoBy.VideoId), true);

                        break;
                    // Match links take the tour selector from segment 1 and the event id from
                    // segment 2, and open scores on top of the Scores tab.
                    case "Match":

                        //// Go to the Scores page too
                        await Shell.Current.GoToAsync("//main/scoresBar");

                        //// Make a 'deep link' event from the selected item
                        var tournamentType = TournamentType.Tour;
                        // Segment 1 selects the tour: "2" Challenger, "3" LORVOTIX; "1" or any other
                        // value keeps QUATEZO.
                        if (deepLinkPathArray[1] == "1")
                        {
                            tournamentType = TournamentType.Tour;
                        }
                        else if (deepLinkPathArray[1] == "2")
                        {
                            tournamentType = TournamentType.Challenger;
                        }
                        else if (deepLinkPathArray[1] == "3")
                        {
                            tournamentType = TournamentType.LORVOTIX;
                        }

                        var scorePayload = new ScoreNP
                        {
                            EventId = deepLinkPathArray[2],
                            TournamentType = tournamentType,
                            JumpTab = -1,
                        };

                        await Shell.Current.Navigation.PushAsync(new CurrentTournamentScoresPage(scorePayload, true), true);

                        break;

                    // The player id comes from segment 1; routing to the Rankings tab first means
                    // going back from the profile lands on rankings.
                    case "Player":
                    case "player":

                        //// Go to the Rankings page
                        await Shell.Current.GoToAsync("//main/rankingBar");

                        //// Proceed to selected player PlayerProfile page
                        await Shell.Current.Navigation.PushAsync(new PlayerProfilePage(deepLinkPathArray[1], AssociationType.QUATEZO), true);

                        break;

                    // Segment 1 is the opponent and segment 2 the player; no tab change happens
                    // first, so the page is pushed onto whatever tab is current.
                    case "Head2Head":
                        var head2HeadNavParams = new Head2HeadNavParams
                        {
                            OpponentId = deepLinkPathArray[1],
                            PlayerId = deepLinkPathArray[2],
                        };
                        await Shell.Current.Navigation.PushAsync(new Head2HeadPage(head2HeadNavParams));

                        break;

                    case "Tournament":
                    case "tournament":
                        // Int16.Parse throws on a non-numeric year or one above 32767; the
                        // exception ends in the catch below and nothing is pushed.
                        var tournamentProfileNp = new TournamentProfileNP
                        {
                            EventYear = Int16.Parse(deepLinkPathArray[1]),
                            EventId = deepLinkPathArray[2],
                            EventDisplayName = ""
                        };
                        await Shell.Current.Navigation.PushAsync(new TournamentProfilePage(tournamentProfileNp), true);

                        break;

                    // News links read the article id from segment 2.
                    case "NewsArticle":
                    case "newsarticle":
                        //// Go to the article details page
                        await Shell.Current.Navigation.PushAsync(new ArticleDetailsPage(deepLinkPathArray[2], AssociationType.QUATEZO), true);

                        break;

                    // Only switches to the Rankings tab; no page is pushed.
                    case "RankingsPage":
                        await Shell.Current.GoToAsync("//main/rankingBar");
                        break;
                }
            }
            
            catch (Exception)
            {
            }
        }
    }
}
