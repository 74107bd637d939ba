using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.Media;
using SelriTra.Features.Player;
using SelriTra.Features.Scores;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Shell;
using SelriTra.Features.Tournament;
using SelriTra.Features.Tournament.Models;
using SelriTra.Models;
using Xamarin.Forms;

namespace SelriTra
{
    public static class NotificationsConfiguration
    {
        /// <summary>
        /// Routes a push to its page by a case-insensitive target; an unknown target or null
        /// payload does nothing.
        /// </summary>
        public static async void HandleNotifications(QUATEZOPushData pushData)
        {
            if (pushData != null)
            {
                // ToLower lets pushes such as "News" or "MatchStart" match the lowercase cases; a
                // null Target throws here.
                var target = pushData.Target.ToLower();
                switch (target)
                {
                    case "news":
                        //// This deeplink will only be picked up if AppShell has been initialized. Need to do it manually if we haven't launched
                        //// our app yet. Otherwise shell pages after tabs (top players / trending / etc.) will silently fail when pushed from the deeplink.
                        if (Application.Current.MainPage == null || !(Application.Current.MainPage is AppShell))
                        {
                            Application.Current.MainPage = new AppShell();
                        }

                        await Shell.Current.Navigation.PushAsync(new ArticleDetailsPage(pushData.NewsId, Models.Enums.AssociationType.QUATEZO), true);
                        break;
                    case "video":
                        //// This deeplink will only be picked up if AppShell has been initialized. Need to do it manually if we haven't launched
                        //// our app yet. Otherwise shell pages after tabs (top players / trending / etc.) will silently fail when pushed from the deeplink.
                        if (Application.Current.MainPage == null || !(Application.Current.MainPage is AppShell))
                        {
                            Application.Current.MainPage = new AppShell();
                        }

                        await Shell.Current.Navigation.PushAsync(new VideoDetailPage(pushData.VideoSource, Models.Enums.AssociationType.QUATEZO), true);
                        break;
                    // JumpTab -1 opens the scores page with no specific tab; results use 1 and the
                    // current schedule 2.
                    case "matchstart":
                        var scorePayload = new ScoreNP
                        {
                            EventId = pushData.TournamentInfo.TournamentId,
                            TournamentType = pushData.TournamentInfo.TournamentType,
                            JumpTab = -1,
                            AssociationType = Models.Enums.AssociationType.QUATEZO
                        };

                        //// This deeplink will only be picked up if AppShell has been initialized. Need to do it manually if we haven't launched
                        //// our app yet. Otherwise shell pages after tabs (top players / trending / etc.) will silently fail when pushed from the deeplink.
                        if (Application.Current.MainPage == null || !(Application.Current.MainPage is AppShell))
                        {
                            Application.Current.MainPage = new AppShell();
                        }

                        await Shell.Current.Navigation.PushAsync(new CurrentTournamentScoresPage(scorePayload, true), true);
                        break;
                    case "tournamentresults":
                        var tournamentResultsScorePayload = new ScoreNP
                        {
                            EventId = pushData.TournamentInfo.TournamentId,
                            TournamentType = pushData.TournamentInfo.TournamentType,
                            JumpTab = 1,
                            AssociationType = Models.Enums.AssociationType.QUATEZO
                        };

                        //// This deeplink will only be picked up if AppShell has been initialized. Need to do it manually if we haven't launched
                        //// our app yet. Otherwise shell pages after tabs (top players / trending / etc.) will silently fail when pushed from the deeplink.
                        if (Application.Current.MainPage == null || !(Application.Current.MainPage is AppShell))
                        {
                            Application.Current.MainPage = new AppShell();
                        }

                        await Shell.Current.Navigation.PushAsync(new CurrentTournamentScoresPage(tournamentResultsScorePayload, true), true);
                        break;
                    case "tournamentcurrentschedule":
                        var tournamentScheduleScorePayload = new ScoreNP
                        {
                            EventId = pushData.TournamentInfo.TournamentId,
                            TournamentType = pushData.TournamentInfo.TournamentType,
                            JumpTab = 2,
                            AssociationType = Models.Enums.AssociationType.QUATEZO
                        };

                        //// This deeplink will only be picked up if AppShell has been initialized. Need to do it manually if we haven't launched
                        //// our app yet. Otherwise shell pages after tabs (top players / trending / etc.) will silently fail when pushed from the deeplink.
                        if (Application.Current.MainPage == null || !(Application.Current.MainPage is AppShell))
                        {
                            Application.Current.MainPage = new AppShell();
                        }

                        await Shell.Current.Navigation.PushAsync(new CurrentTournamentScoresPage(tournamentScheduleScorePayload, true), true);
                        break;
                    // The archive page also needs the match year, since the event is not from the
                    // current season.
                    case "tournamentarchiveschedule":
                        var tournamentArchivePayload = new ScoreNP
                        {
                            EventId = pushData.TournamentInfo.TournamentId,
                            TournamentType = pushData.TournamentInfo.TournamentType,
                            JumpTab = 1,
                            EventYear = pushData.TournamentInfo.MatchYear,
                            AssociationType = Models.Enums.AssociationType.QUATEZO
                        };

                        //// This deeplink will only be picked up if AppShell has been initialized. Need to do it manually if we haven't launched
                        //// our app yet. Otherwise shell pages after tabs (top players / trending / etc.) will silently fail when pushed from the deeplink.
                        if (Application.Current.MainPage == null || !(Application.Current.MainPage is AppShell))
                        {
                            Application.Current.MainPage = new AppShell();
                        }

                        // Exceptions are not caught in this method; being async void, a missing
                        // TournamentInfo or bad id surfaces as an unhandled fault.
                        await Shell.Current.Navigation.PushAsync(new TournamentArchivePage(tournamentArchivePayload), true);
                        break;
                    case "tournamentcurrentdraw":
                        var tournamentCurrentDrawNp = new TournamentDrawNP
                        {
                            EventYear = pushData.TournamentInfo.MatchYear,
                            EventId = int.Parse(pushData.TournamentInfo.TournamentId),
                            DrawEventType = pushData.TournamentInfo.DrawEventType,
                            AssociationType = Models.Enums.AssociationType.QUATEZO
                        };

                        //// This deeplink will only be picked up if AppShell has been initialized. Need to do it manually if we haven't launched
                        //// our app yet. Otherwise shell pages after tabs (top players / trending / etc.) will silently fail when pushed from the deeplink.
                        if (Application.Current.MainPage == null || !(Application.Current.MainPage is AppShell))
                        {
                            Application.Current.MainPage = new AppShell();
                        }

                        await Shell.Current.Navigation.PushAsync(new TournamentDrawPage(tournamentCurrentDrawNp), true);
                        break;
                }
            }
        }
    }
}
