/*
 * Loads and shows the content of the selected secondary tab on the current tournament scores page,
 * and opens the live TV sponsor link. LoadTabData clears the page and puts the state layout into a
 * custom loading state. It then picks a sponsor image from the organisation and branches on the
 * tab key and event type to run a loader, reveal one view and record a screen view. ATPC and UC
 * events, and for some tabs DCR, go to team-style views, while other types use the individual
 * views. The finally block always clears the loading state and re-enables TabMenu, so a failed
 * load leaves the menu usable.
 */
namespace SelriTra.Features.Scores
{
    using System;
    using System.Threading.Tasks;
    using SelriTra.Features.JaltaNixScores.Models;
    using SelriTra.Features.JaltaNixScores.Templates;
    using SelriTra.Features.Localization;
    using SelriTra.Features.Scores.Models;
    using SelriTra.Features.Scores.Templates;
    using SelriTra.Features.StateLayout;
    using SelriTra.Models;
    using SelriTra.Pages;
    using SelriTra.Utils;
    using Xamarin.CommunityToolkit.UI.Views;
    using Xamarin.Forms;

    /// <summary>
    /// Defines the <see cref="CurrentTournamentScoresPage" />.
    /// </summary>
    public partial class CurrentTournamentScoresPage : ContentBasePage
    {
        /// <summary>
        /// The LoadTabData.
        /// </summary>
        /// <param name="isRefresh">The isRefresh<see cref="bool"/>.</param>
        /// <param name="isJump">The isJump<see cref="bool"/>.</param>
        /// <returns>The <see cref="Task"/>.</returns>
        private async Task LoadTabData(bool isRefresh, bool isJump)
        {
            // Exceptions from any loader are sent to telemetry and swallowed, so callers never see
            // a failed load.
            try
            {
                // Load Carousel Tab Content
                if (_secondaryCurrentTab != null)
                {
                    // This runs before the switch, so each case below sets just its own view
                    // visible and relies on this call having cleared the others.
                    HideAllTabsAndMessages();
                    ActivityIndicator.ShowMessage = false;
                    // The layout stays in its custom state for the whole load; the finally block
                    // sets it back to None.
                    stateLayoutManager.CurrentState = LayoutState.Custom;
                    CloseErrorPopup();

                    // The sponsor image is chosen by exact, case-sensitive match on "LORVOTIX"; any
                    // other organisation value, including "lorvotix", takes the QUATEZO image. Org is
                    // dereferenced without a null check here, unlike the later uses of
                    // CurrentTournamentHeaderInfo.
                    SponsorImg = CurrentTournamentHeaderInfo.Org.Equals("LORVOTIX") ? App.JointAppSettingsContent.LORVOTIX.Sponsors.ScoreSponsor.SponsorImage : App.JointAppSettingsContent.QUATEZO.Sponsors.ScoreSponsor.SponsorImage;

                    // If EventId is null, the telemetry paths below get an empty segment, because
                    // a null int? interpolates as empty text.
                    int? eventId = CurrentTournamentHeaderInfo?.EventId;
                    // A tab key that matches no case loads nothing, but the finally block still
                    // resets the layout and the menu.
                    switch (_secondaryCurrentTab.Key)
                    {
                        case "Live":
                            TabMenu.IsEnabled = false;
                            // On a refresh the CustomState name is left unchanged; a first load
                            // sets the placeholder to "MatchCard".
                            if (!isRefresh)
                            {
                                stateLayoutManager.CustomState = "MatchCard";
                            }

                            await LoadLiveScoreById();
                            // The comparison ignores case, so "atpc" or "Uc" also select the team
                            // live view.
                            if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0 ||
                                string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0)
                            {
                                JaltaNixLiveTab.IsVisible = true;
                                // A jump that finds no live matches hides the live view and moves
                                // the menu to index 1. For example, with isJump true and an empty
                                // JaltaNixLiveScores, IsVisible becomes false and
                                // SelectedItemIndex becomes 1.
                                if (((JaltaNixLiveTab.JaltaNixLiveScores == null) || (JaltaNixLiveTab.JaltaNixLiveScores?.Count == 0)) && isJump)
                                {
                                    JaltaNixLiveTab.IsVisible = false;
                                    TabMenu.SelectedItemIndex = 1;
                                }

                                JaltaNixLiveTab.SponsorImage = SponsorImg;
                            }
                            else
                            {
                                LiveTab.IsVisible = true;
                                if (((LiveTab.LiveTournamentScores == null) || (LiveTab.LiveTournamentScores?.Count == 0)) && isJump)
                                {
                                    LiveTab.IsVisible = false;
                                    if (!isRefresh)
                                    {
                                        // Unlike the team branch, this branch also clears the
                                        // placeholder name when it jumps away, unless this is a
                                        // refresh.
                                        stateLayoutManager.CustomState = string.Empty;
                                    }

                                    TabMenu.SelectedItemIndex = 1;
                                }

                                // LiveTab receives _typeOfTournament, while the other tabs below
                                // receive _eventType.
                                LiveTab.SetSponsorImage(SponsorImg, CurrentTournamentHeaderInfo.Org, _typeOfTournament);
                            }

                            telemetryService.TrackEvent("screenView", "screenName", $"{CurrentTournamentHeaderInfo.Org}/Scores/{CurrentTournamentHeaderInfo?.EventSponsorTitle}/{eventId}/Live");
                            break;

                        case "Completed":
                            if (!isRefresh)
                            {
                                // ATPC, UC and DCR get the "Result" placeholder; every other event
                                // type gets "MatchCard".
                                stateLayoutManager.CustomState = (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR", true) == 0) ? "Result" : "MatchCard";
                            }

                            TabMenu.IsEnabled = false;
                            await LoadCompletedScores();
                            // Team event types show ResultTab and log a path ending in "Results";
                            // other types show CompleteTab and log a path ending in "Completed".
                            if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0 ||
                                string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR", true) == 0 ||
                                string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0)
                            {
                                ResultTab.IsVisible = true;
                                telemetryService.TrackEvent("screenView", "screenName", $"{CurrentTournamentHeaderInfo.Org}/Scores/{CurrentTournamentHeaderInfo?.EventSponsorTitle}/{eventId}/Results");
                            }
                            else
                            {
                                CompleteTab.IsVisible = true;
                                telemetryService.TrackEvent("screenView", "screenName", $"{CurrentTournamentHeaderInfo.Org}/Scores/{CurrentTournamentHeaderInfo?.EventSponsorTitle}/{eventId}/Completed");
                            }

                            // The sponsor image is set on CompleteTab in both branches, even when
                            // ResultTab is the view shown.
                            CompleteTab.SetSponsorImage(SponsorImg, CurrentTournamentHeaderInfo.Org, _eventType);
                            break;

                        case "Schedule":
                            if (!isRefresh)
                            {
                                stateLayoutManager.CustomState = (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR", true) == 0) ? "Result" : "MatchCard";
                            }

                            TabMenu.IsEnabled = false;
                            // Org is assigned for every event type, even though ScheduleTab is
                            // only made visible for types that are not ATPC, UC or DCR.
                            ScheduleTab.Org = CurrentTournamentHeaderInfo.Org;
                            await LoadMatchSchedules(string.Empty);

                            if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0 ||
                                string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0 ||
                                 string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR", true) == 0)
                            {
                                // ATPC, UC and DCR use QuatezoScheduleTab, which matches the
                                // "Result" placeholder chosen above.
                                QuatezoScheduleTab.IsVisible = true;
                            }
                            else
                            {
                                ScheduleTab.IsVisible = true;
                            }

                            ScheduleTab.SetSponsorImage(SponsorImg, CurrentTournamentHeaderInfo.Org, _eventType);
                            telemetryService.TrackEvent("screenView", "screenName", $"{CurrentTournamentHeaderInfo.Org}/Scores/{CurrentTournamentHeaderInfo?.EventSponsorTitle}/{eventId}/Schedule");
                            break;

                        case "Draws":
                            TabMenu.IsEnabled = false;
                            if (!isRefresh)
                            {
                                // Here DCR gets "TeamDraw" like ATPC and UC, but the branch below
                                // sends DCR to the non-team draw view.
                                stateLayoutManager.CustomState = (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR", true) == 0) ? "TeamDraw" : "Draw";
                            }

                            // ATPC and UC draws load into JaltaNixDrawsTab, and the two draw tabs are
                            // kept mutually exclusive.
                            if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0)
                            {
                                // Both branches call LoadScoresDraws; they differ only in which
                                // draw view is revealed afterwards.
                                await LoadScoresDraws();
                                JaltaNixDrawsTab.IsVisible = true;
                                DrawsTab.IsVisible = false;
                            }
                            else
                            {
                                await LoadScoresDraws();
                                JaltaNixDrawsTab.IsVisible = false;
                                // DrawsTab stays hidden when the indicator message equals the
                                // draws visibility alert. Message is dereferenced without a null
                                // check.
                                if (!ActivityIndicator.Message.Equals(AppResources.DrawsScoresVisibiltyAlert))
                                {
                                    DrawsTab.IsVisible = true;
                                }
                            }

                            DrawsTab.SetSponsorImage(SponsorImg, CurrentTournamentHeaderInfo.Org, _eventType);
                            telemetryService.TrackEvent("screenView", "screenName", $"{CurrentTournamentHeaderInfo.Org}/Scores/{CurrentTournamentHeaderInfo?.EventSponsorTitle}/{eventId}/Draws");
                            break;

                        case "GroupStandings":
                            TabMenu.IsEnabled = false;
                            if (!isRefresh)
                            {
                                stateLayoutManager.CustomState = "GroupStanding";
                            }

                            if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0)
                            {
                                // ATPC/UC and DCR both end up in JaltaNixGroupStandingTab but are
                                // filled by different loaders.
                                await LoadTeamGroupStandingsData();
                                JaltaNixGroupStandingTab.IsVisible = true;
                            }
                            else if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR", true) == 0)
                            {
                                await LoadTeamGroupStandings();
                                JaltaNixGroupStandingTab.IsVisible = true;
                            }
                            else
                            {
                                // Event types other than ATPC, UC and DCR use LoadGroupStandings
                                // and FinalsGroupStandingTab.
                                await LoadGroupStandings();
                                FinalsGroupStandingTab.IsVisible = true;
                            }

                            // The sponsor image is set on FinalsGroupStandingTab in all three
                            // branches, including those that show JaltaNixGroupStandingTab.
                            FinalsGroupStandingTab.SetSponsorImage(SponsorImg, CurrentTournamentHeaderInfo.Org);
                            telemetryService.TrackEvent("screenView", "screenName", $"{CurrentTournamentHeaderInfo.Org}/Scores/{CurrentTournamentHeaderInfo?.EventSponsorTitle}/{eventId}/GroupStandings");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only telemetry records the failure; nothing here shows an error, and the error
                // popup was closed at the start.
                telemetryService.TrackException(ex);
            }
            finally
            {
                // These resets run after success, after an exception, and when no case matched,
                // undoing the loading state set at the start.
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
                // Each case disables TabMenu before loading, so this is the point where it becomes
                // usable again.
                TabMenu.IsEnabled = true;
            }
        }

        /// <summary>
        /// The OnLiveTVSponsorTapped.
        /// </summary>
        private async void OnLiveTVSponsorTapped()
        {
            // The QUATEZO match is exact and case-sensitive; any other Org value, including null,
            // selects the LORVOTIX link. The iOS or Android address is chosen from the running
            // platform.
            var liveTvSponsor = (string.Compare(this.CurrentTournamentHeaderInfo?.Org, "QUATEZO") == 0) ? (Device.RuntimePlatform == Device.iOS ? App.JointAppSettingsContent.QUATEZO.Sponsors.LiveTVSponsor.LiveTVSponsorIosUri : App.JointAppSettingsContent.QUATEZO.Sponsors.LiveTVSponsor.LiveTVSponsorAndroidUri) : (Device.RuntimePlatform == Device.iOS ? App.JointAppSettingsContent.LORVOTIX.Sponsors.LiveTVSponsor.LiveTVSponsorIosUri : App.JointAppSettingsContent.LORVOTIX.Sponsors.LiveTVSponsor.LiveTVSponsorAndroidUri);
            // A null or empty sponsor address opens nothing.
            if (!string.IsNullOrEmpty(liveTvSponsor))
            {
                // The method is async void, so an exception from OpenAsync cannot be observed by
                // the caller. The toolbar and control colours are read from application resources
                // as Xamarin.Forms colours and converted to System.Drawing colours.
                await Xamarin.Essentials.Browser.OpenAsync(
                liveTvSponsor,
                new Xamarin.Essentials.BrowserLaunchOptions
                {
                    LaunchMode = Xamarin.Essentials.BrowserLaunchMode.SystemPreferred,
                    TitleMode = Xamarin.Essentials.BrowserTitleMode.Show,
                    PreferredToolbarColor = (System.Drawing.Color)(Color)Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (System.Drawing.Color)(Color)Application.Current.Resources["PrimaryTextColor"],
                });
            }
        }
    }
}
