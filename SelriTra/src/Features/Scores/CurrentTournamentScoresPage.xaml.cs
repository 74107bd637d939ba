/*
 * Shows scores for one tournament, picked from a sorted set of score banners, under a row of
 * secondary tabs whose set depends on the tournament's event type. On first appearance
 * LoadScoreBanners picks the tournament, fills the header and tab bar, and chooses the first tab
 * unless a jump was requested. OnTabItemChanged then hides the tab views, loads the data for the
 * chosen tab or jump category, and shows the matching view. While the page is visible it listens
 * for pushed live-score messages and applies those meant for the shown event. Disappearing clears
 * the service's live event and stops listening.
 */
using SelriTra.Controls;
using SelriTra.Extensions;
using SelriTra.Features.JaltaNixScores.Templates;
using SelriTra.Features.ChallengerTV;
using SelriTra.Features.ChallengerTV.Models;
using SelriTra.Features.Localization;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Templates;
using SelriTra.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Scores
{
    using Shell = Xamarin.Forms.Shell;
    public partial class CurrentTournamentScoresPage : ContentBasePage
    {
        /// <summary>
        /// Supplies banners and live scores, and holds the LiveEvent that this page sets while live
        /// matches exist and clears on disappearing.
        /// </summary>
        private readonly IScoresService _scoringService;
        private readonly IChallengerTvService _videosService;

        /// <summary>
        /// The tab lists below are built once in the constructor; LoadScoreBanners hands one of
        /// them to the tab bar according to the event type.
        /// </summary>
        private List<SmartTabItem> _finalCupTabs;
        private List<SmartTabItem> _jaltaNixTabs;
        private List<SmartTabItem> _nonJaltaNixTabs;
        private List<SmartTabItem> _nonQuatezoEventTabs;

        private List<SmartTabItem> _nonFinalDavisCupTabs;
        /// <summary>
        /// A jump is pending while this is true. OnAppearing clears it after selecting the matching
        /// tab, and LoadScoreBanners leaves _secondaryCurrentTab null while it is set.
        /// </summary>
        private bool IsjumpToEnable;
        private int JumpToTab;
        private bool AllowTournamentProfileNavigation = true;
        /// <summary>
        /// Stays null until banners load without a pending jump or the user taps a tab. While it is
        /// null, OnTabItemChanged falls back to _scoreCategoryType; once set, its Slot becomes the
        /// category.
        /// </summary>
        private SmartTabItem _secondaryCurrentTab;
        private TournamentType _typeOfTournament;
        private int _eventId;
        private string _eventType;
        /// <summary>
        /// Banners sorted by TournamentSortOrder, with each Index equal to its position in that
        /// order.
        /// </summary>
        private List<TournamentHeaderInfo> HeaderCollection;
        /// <summary>
        /// Filled only from a non-empty response, so a load that finds no videos is tried again the
        /// next time the Completed category is shown.
        /// </summary>
        private List<ChallengerTvMatch> ChallengerTvMatches;
        /// <summary>
        /// The tournament shown in the header. It stays null if no banners load, and every loader
        /// checks it or reads it with ?. before use.
        /// </summary>
        private TournamentHeaderInfo CurrentTournamentHeaderInfo;
        private bool isRefreshing;
        private TournamentHeaderControl HeaderControl;
        private PageTabBarViewTemplate TabMenu;
        private ScoreCategoryType _scoreCategoryType;
        private string SponsorImg;
        /// <summary>
        /// The latest live response from LoadLiveScoreById. It is null when the header is missing,
        /// the call returns nothing, or the load throws.
        /// </summary>
        public LiveJointMatchResponse AvailableLiveScore;
        private string _scoresLogoUrl;
        private List<ScoresScheduleDay> ScoresScheduleRepository;
        private TournamentScoresScheduleData AvailableScheduleData;
        private string drawEventType;

        /// <summary>
        /// Resolves both services and builds every tab set before any navigation parameters are
        /// applied.
        /// </summary>
        public CurrentTournamentScoresPage()
        {
            InitializeComponent();
            _scoringService = ServiceLocator.Instance.Resolve<IScoresService>();
            _videosService = ServiceLocator.Instance.Resolve<IChallengerTvService>();
            _nonJaltaNixTabs = QUATEZOMenuGenerator.ScoresSecondaryTabs();
            _jaltaNixTabs = QUATEZOMenuGenerator.JaltaNixScoresSecondaryTabs();
            _nonQuatezoEventTabs = QUATEZOMenuGenerator.NonQUATEZOScoresSecondaryTabs();
            _finalCupTabs = QUATEZOMenuGenerator.FinalsScoresSecondaryTabs();
            _nonFinalDavisCupTabs = QUATEZOMenuGenerator.DaviscupNonFinalSecondaryTabs();
        }

        /// <summary>
        /// EventId must be a decimal integer string, because int.Parse throws otherwise. A JumpTab
        /// of -1 or less means no jump. Any other value is cast to a ScoreCategoryType and later
        /// matched against tab Keys by name.
        /// </summary>
        public CurrentTournamentScoresPage(ScoreNP navparams, bool allowTournamentProfileNavigation = true)
            : this()
        {
            AllowTournamentProfileNavigation = allowTournamentProfileNavigation;
            _eventId = int.Parse(navparams.EventId);
            _eventType = navparams.EventType;
            _typeOfTournament = navparams.TournamentType;
            if (navparams.JumpTab > -1)
            {
                _scoreCategoryType = (ScoreCategoryType)navparams.JumpTab;
                IsjumpToEnable = true;
                JumpToTab = navparams.JumpTab;
            }
        }

        /// <summary>
        /// The header and tab bar come from the page's control template, so they exist only after
        /// this runs. Next/previous icons stay hidden until LoadScoreBanners finds more than one
        /// banner.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            HeaderControl = GetTemplateChild("TournamentHeaderName") as TournamentHeaderControl;
            HeaderControl.HasNextAndPrevIcon = false;
            TabMenu = HeaderControl.FindByName<PageTabBarViewTemplate>("TabbarControl");
            TabMenu.ItemTapped += OnPageTabItemTapped;
        }

        /// <summary>
        /// Drops the page's references to the tab lists and the ad view before navigating back.
        /// </summary>
        private async void BackBtn_Clicked(object sender, EventArgs e)
        {
            _jaltaNixTabs = null;
            _finalCupTabs = null;
            _nonJaltaNixTabs = null;
            _nonQuatezoEventTabs = null;
            QUATEZOAdMobViewName = null;
            await OnBackPress();
        }

        /// <summary>
        /// Resetting HasItemAppeared makes OnTabItemChanged show the busy indicator, because it
        /// sets IsBusy to the negation of LiveTab.HasItemAppeared. The tapped tab's Slot then
        /// drives the load, with isJump false.
        /// </summary>
        private async void OnPageTabItemTapped(object sender, PageTabEventArgs e)
        {
            ScheduleTab.HasItemAppeared = LiveTab.HasItemAppeared = CompleteTab.HasItemAppeared = ResultTab.HasItemAppeared = false;
            _secondaryCurrentTab = e.SmartTabItem;
            await OnTabItemChanged(false);
        }

        /// <summary>
        /// On first appearance the banners must load before the tab data, because OnTabItemChanged
        /// reads the header info and chosen tab that LoadScoreBanners sets.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (_secondaryCurrentTab == null)
            {
                await LoadScoreBanners();
                await OnTabItemChanged(true);
            }
            else if (_secondaryCurrentTab.Slot == 0)
            {
                if (AvailableLiveScore?.Data != null && AvailableLiveScore.Data.Matches.Any())
                {                   
                        _scoringService.LiveEvent = new EventForLiveScore
                        {
                            EventYear = App.CurrentSettings.CurrentEventYear,
                            EventId = CurrentTournamentHeaderInfo.EventId                            
                        };
                  }
            }
            // Subscribing on each appearance pairs with the unsubscribe in OnDisappearing, so one
            // subscription is active while the page is visible.
            MessagingCenter.Subscribe<LiveScoreUpdateMessage>(this, "LiveScores", (message) =>
            {
                UpdateMatchScores(message);
            });
            if (IsjumpToEnable)
            {
                // The jump is matched case-insensitively, comparing the category's enum name with
                // each tab's Key. When no tab matches, the flag is still cleared, so the jump is
                // dropped.
                var jumpTo = TabMenu.ItemsSource?.FirstOrDefault(k => string.Compare(k.Key, _scoreCategoryType.ToString(), true) == 0);
                if (jumpTo != null)
                {
                    TabMenu.SelectedItemIndex = jumpTo.Slot;
                }
                IsjumpToEnable = false;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing the live event and unsubscribing happen on a background task, so the page
            // returns from OnDisappearing without waiting for them.
            Task.Run(() => {
                _scoringService.LiveEvent = null;
                MessagingCenter.Unsubscribe<LiveScoreUpdateMessage>(this, "LiveScores");
            });
        }

        /// <summary>
        /// Requests videos for the tournament in the current event year, and keeps the list only
        /// when it has at least one match.
        /// </summary>
        private async Task LoadChallengerTvMatches(string eventId)
        {
            var videoResponse = await _videosService.GetVideosByAsync(VideoBy.Tournament, eventId, App.CurrentSettings.CurrentEventYear);
            if (videoResponse?.Data?.ChallengerTvMatches != null && videoResponse.Data.ChallengerTvMatches.Any())
            {
                ChallengerTvMatches = videoResponse.Data.ChallengerTvMatches;
            }
        }

        /// <summary>
        /// Every loader starts from this state and then makes exactly one view visible. This also
        /// hides any message and the download icon left by the previous tab.
        /// </summary>
        private void HideAllTabsAndMessages()
        {
            LiveTab.IsVisible = false;
            JaltaNixLiveTab.IsVisible = false;
            CompleteTab.IsVisible = false;
            ResultTab.IsVisible = false;
            ScheduleTab.IsVisible = false;
            QuatezoScheduleTab.IsVisible = false;
            DrawsTab.IsVisible = false;
            JaltaNixDrawsTab.IsVisible = false;
            JaltaNixGroupStandingTab.IsVisible = false;
            FinalsGroupStandingTab.IsVisible = false;
            ActivityIndicator.ShowMessage = false;
            HeaderControl.ShowDownloadIcon = false;
        }

        /// <summary>
        /// Loads and shows one tab. isRefresh and isJump are passed only to LoadTabData. Any
        /// exception turns off the busy indicator, opens the error popup and is reported to
        /// telemetry.
        /// </summary>
        private async Task OnTabItemChanged(bool isJump, bool isRefresh = false)
        {
            try
            {
                HideAllTabsAndMessages();
                ActivityIndicator.IsBusy = !LiveTab.HasItemAppeared;
                _scoreCategoryType = _secondaryCurrentTab == null ? _scoreCategoryType : (ScoreCategoryType)_secondaryCurrentTab.Slot;
                drawEventType = CurrentTournamentHeaderInfo?.EventType;
                // A chosen tab loads by its Key, which fits every tab set; the category switch
                // below serves a pending jump, before a tab is chosen.
                if (_secondaryCurrentTab != null)
                {
                    await LoadTabData(isRefresh, isJump);
                }
                else if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0)
                {
                    switch (_scoreCategoryType)
                    {
                        case ScoreCategoryType.Live:
                            await LoadLiveScoreById();
                            JaltaNixLiveTab.IsVisible = true;
                            break;
                        case ScoreCategoryType.Completed:
                            await LoadCompletedScores();
                            CompleteTab.IsVisible = true;
                            if (ChallengerTvMatches == null)
                            {
                                await LoadChallengerTvMatches(CurrentTournamentHeaderInfo.EventId.ToString());
                            }
                            break;
                        case ScoreCategoryType.RESULTS:
                            await LoadCompletedScores();
                            ResultTab.IsVisible = true;
                            break;
                        case ScoreCategoryType.Draws:
                            await LoadScoresDraws();                           
                            JaltaNixDrawsTab.IsVisible = true;
                            break;
                        case ScoreCategoryType.GROUPSTANDINGS:                            
                            await LoadTeamGroupStandings();
                            JaltaNixGroupStandingTab.IsVisible = true;
                            break;
                        case ScoreCategoryType.FINALSGROUPSTANDINGS:
                            await LoadGroupStandings();
                            FinalsGroupStandingTab.IsVisible = true;
                            // Only FinalsGroupStandingTab stays visible for this category.
                            JaltaNixGroupStandingTab.IsVisible = false;
                            break;
                        case ScoreCategoryType.ATPCUPSCHEDULE:
                            await LoadMatchSchedules(string.Empty);
                            QuatezoScheduleTab.IsVisible = true;
                            break;
                    }
                }
                else
                {
                    switch (_scoreCategoryType)
                    {
                        case ScoreCategoryType.Live:
                            await LoadLiveScoreById();
                            LiveTab.IsVisible = true;
                            break;
                        case ScoreCategoryType.Completed:
                            await LoadCompletedScores();
                            CompleteTab.IsVisible = true;
                            if (ChallengerTvMatches == null)
                            {
                                await LoadChallengerTvMatches(CurrentTournamentHeaderInfo.EventId.ToString());
                            }
                            break;
                        case ScoreCategoryType.RESULTS:
                            await LoadCompletedScores();
                            ResultTab.IsVisible = true;
                            break;
                        case ScoreCategoryType.Schedule:
                            await LoadMatchSchedules(string.Empty);
                            ScheduleTab.IsVisible = true;
                            break;
                        case ScoreCategoryType.Draws:
                            await LoadScoresDraws();
                            DrawsTab.IsVisible = true;
                            break;
                        case ScoreCategoryType.GROUPSTANDINGS:
                            await LoadTeamGroupStandings();
                            JaltaNixGroupStandingTab.IsVisible = true;
                            break;
                        case ScoreCategoryType.FINALSGROUPSTANDINGS:
                            await LoadGroupStandings();
                            FinalsGroupStandingTab.IsVisible = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ActivityIndicator.IsBusy = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                Device.BeginInvokeOnMainThread(() => {
                    string userID = default;
                    App.CurrentSettings?.CurrentUser?.TryGetValue("userId", out userID); 
                });
            }
        }

        /// <summary>
        /// Fetches banners for the tournament type, picks the current tournament and its tab set,
        /// then sets the ad association and sponsor image from its Org. Errors are handled as in
        /// OnTabItemChanged. When no banners come back, the header and tab bar are left unchanged.
        /// </summary>
        public async Task LoadScoreBanners()
        {
            try
            {
                var scoresBanners = await _scoringService.GetScoresBanners((TournamentType)_typeOfTournament);

                if (scoresBanners != null && scoresBanners.ScoresBanners != null && scoresBanners.ScoresBanners.Any())
                {
                    scoresBanners.ScoresBanners.ForEach(events =>
                    {
                        // A banner whose sponsor title contains "LORVOTIX Finals" is given event type
                        // "LORVOTIX", whatever type it had before.
                        if (!string.IsNullOrEmpty(events.eventSponsorTitle) && events.eventSponsorTitle.Contains("LORVOTIX Finals", StringComparison.CurrentCultureIgnoreCase))
                        {
                            events.EventType = "LORVOTIX";
                        }
                    });
                    // Index follows sorted position. Sort orders 5, 1 and 3, for example, get
                    // Index 2, 0 and 1.
                    HeaderCollection = scoresBanners.ScoresBanners.OrderBy(k => k.TournamentSortOrder).ToList();
                    for (int i = 0; i < HeaderCollection.Count; i++)
                    {
                        HeaderCollection[i].Index = i;
                    }
                    if (HeaderCollection.Count > 1)
                    {
                        HeaderControl.HasNextAndPrevIcon = true;
                    }
                    // The banner for the requested event is used, or the first banner when no
                    // banner has that id. DCR events show "Multiple Cities" in place of a single
                    // city.
                    var currentTournament = HeaderCollection.FirstOrDefault(k => k.EventId == _eventId) ?? HeaderCollection.FirstOrDefault();
                    currentTournament.Location.EventCity = string.Compare(currentTournament?.EventType, "DCR")==0 ? "Multiple Cities" : currentTournament.Location.EventCity;
                    CurrentTournamentHeaderInfo = currentTournament;

                    HeaderControl.HeaderInfo = CurrentTournamentHeaderInfo;
                    HeaderControl.IsVisible = true;
                    TabMenu.HasNotScrollWithMoreTabs = false;
                    HeaderControl.IsMixedEvent = false;
                    // These event-type checks are case-sensitive, so only the exact codes select
                    // the special tab sets and non-scrolling tab bar. Any other type gets the
                    // default tabs.
                    if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC") == 0)
                    {
                        TabMenu.HasNotScrollWithMoreTabs = true;
                        TabMenu.ItemsSource = _jaltaNixTabs;
                    }
                    else if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "DCR") == 0)
                    {
                        TabMenu.HasNotScrollWithMoreTabs = true;
                        // A DCR event uses the JaltaNix tabs only when its sponsor title is
                        // exactly "Davis Cup Finals"; otherwise it uses the non-final Davis Cup
                        // tabs.
                        if(string.Compare( currentTournament.EventSponsorTitle, "Davis Cup Finals") == 0)
                        {
                            TabMenu.ItemsSource = _jaltaNixTabs;
                        }
                        else
                        {
                            TabMenu.ItemsSource = _nonFinalDavisCupTabs;
                        }
                       
                    }
                    else if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "XXI") == 0)
                    {
                        TabMenu.HasNotScrollWithMoreTabs = true;
                        TabMenu.ItemsSource = _finalCupTabs;
                    }
                    else if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "WC") == 0)
                    {
                        TabMenu.HasNotScrollWithMoreTabs = true;
                        TabMenu.ItemsSource = _finalCupTabs;
                    }
                    else if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC") == 0)
                    {
                        HeaderControl.IsMixedEvent = true;
                        TabMenu.HasNotScrollWithMoreTabs = true;
                        TabMenu.ItemsSource = _jaltaNixTabs;
                    }
                    else
                    {
                        TabMenu.ItemsSource = _nonJaltaNixTabs;
                    }
                    // With no jump pending, the first tab becomes current, so the following
                    // OnTabItemChanged loads through LoadTabData. With a jump pending, it uses the
                    // category switch.
                    if (!IsjumpToEnable)
                    {
                        _secondaryCurrentTab = TabMenu.ItemsSource?.FirstOrDefault();
                    }
                }
                if (CurrentTournamentHeaderInfo != null)
                {
                    // UC events set only the ad view's event type. Otherwise an Org of LORVOTIX or
                    // QUATEZO sets the ad association and the sponsor image from that
                    // organisation's settings, and any other Org changes neither.
                    if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC") == 0)
                    {
                        if(QUATEZOAdMobViewName != null)
                        {
                            QUATEZOAdMobViewName.EventType = "UC";
                        }                      
                    }
                    else
                    {
                        if (CurrentTournamentHeaderInfo.Org.Equals("LORVOTIX"))
                        {
                            if (QUATEZOAdMobViewName != null)
                            {
                                QUATEZOAdMobViewName.AssociationType = AssociationType.LORVOTIX;
                            }                           
                            SponsorImg = App.JointAppSettingsContent.LORVOTIX.Sponsors.ScoreSponsor.SponsorImage;
                        }
                        else if (CurrentTournamentHeaderInfo.Org.Equals("QUATEZO"))
                        {
                            if (QUATEZOAdMobViewName != null)
                            {
                                QUATEZOAdMobViewName.AssociationType = AssociationType.QUATEZO;
                            }                           
                           SponsorImg = App.JointAppSettingsContent.QUATEZO.Sponsors.ScoreSponsor.SponsorImage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ActivityIndicator.IsBusy = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Handles messages published under "LiveScores" while the page is visible.
        /// </summary>
        private void UpdateMatchScores(LiveScoreUpdateMessage scores)
        {
            if (scores?.LiveScores != null)
            {
                var eventId = scores.LiveScores.Data.EventId;
                // A pushed update is applied only when it is for the tournament in the header and
                // the live tab (slot 0) is selected, or was jumped to before any tab was tapped.
                // Updates for other events are ignored.
                if (CurrentTournamentHeaderInfo?.EventId == eventId && (_secondaryCurrentTab?.Slot ?? (int)_scoreCategoryType) == 0)
                {
                    // The update is posted to the main thread because MessagingCenter runs the
                    // callback on whichever thread sent the message.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                                    LoadLiveScores(scores.LiveScores);
                    });
                }
            }
        }

        /// <summary>
        /// AvailableLiveScore is cleared first, so any early return or exception leaves it null.
        /// OnAppearing then skips re-registering the live event.
        /// </summary>
        private async Task LoadLiveScoreById()
        {
            try
            {
                AvailableLiveScore = null;
            if(CurrentTournamentHeaderInfo == null)
            {
                return;
            }
                var scores = await _scoringService.GetMatchLiveScoresByIdAsync(CurrentTournamentHeaderInfo.EventId, App.CurrentSettings.CurrentEventYear);
                if (scores == null)
                {
                    return;
                }
                AvailableLiveScore = scores;
                // Builds the white scores logo URL from the base image URL and the logo path in
                // the response content.
                _scoresLogoUrl = $"{App.CurrentSettings.BaseImageUrl}/{scores?.Content?.ScoresDetails?.ScoresLogoWhiteUrl}";

                // The service's live event is set only while the event has live matches, and
                // cleared otherwise.
                if (scores.Data != null && scores.Data.Matches != null && scores.Data.Matches.Any())
                {
                    var EventForLiveScore = new EventForLiveScore
                    {
                        EventYear = App.CurrentSettings.CurrentEventYear,
                        EventId = CurrentTournamentHeaderInfo.EventId,
                        EventType = _typeOfTournament,
                    };
                    _scoringService.LiveEvent = EventForLiveScore;
                }
                else
                {
                    _scoringService.LiveEvent = null;
                }
                
                LoadLiveScores(scores);
            }
            catch (Exception ex)
            {
                ActivityIndicator.IsBusy = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Fills the live view from a response, both after a fetch and for pushed updates. Team
        /// events group their matches by tie; other events list matches by court.
        /// </summary>
        private void LoadLiveScores(LiveJointMatchResponse scores)
        {
            if (string.Compare(CurrentTournamentHeaderInfo?.EventType, "ATPC", true) == 0 || string.Compare(CurrentTournamentHeaderInfo?.EventType, "UC", true) == 0)
            {
                if (scores.Data?.Matches != null && scores.Data.Matches.Any())
                {
                    // Matches are grouped by their pair of team country codes. Three matches
                    // between one pair of teams and two between another give two groups, of three
                    // and two.
                    var groups = scores.Data.Matches.GroupBy(k => new { CType = k?.TeamTieResults?.TeamCountryCode, COType = k?.TeamTieResults?.OpponentTeamCountryCode });                    
                    // Each match's Org is copied to both teams and to every player and partner,
                    // and each tie is flagged as a first item.
                    scores.Data.Matches.ForEach(it =>
                    {
                        it.TeamTieResults.IsFirstItem = true;
                        it.PlayerTeam2.Org = it.PlayerTeam1.Org = it.Org;
                        it.PlayerTeam2.Player.Org = it.PlayerTeam2.Partner.Org = it.PlayerTeam1.Partner.Org = it.PlayerTeam1.Player.Org = it.Org;
                    });
                    var matchScores = new List<GroupedList<TeamTieResults, JointLiveMatch>>();
                    foreach (var it in groups)
                    {
                        it.FirstOrDefault().TeamTieResults.IsFirstItem = true;
                        // Each group's header is the TeamTieResults of its first match.
                        var gpData = new GroupedList<TeamTieResults, JointLiveMatch>(it.FirstOrDefault().TeamTieResults, it);
                        matchScores.Add(gpData);
                    }
                    JaltaNixLiveTab.JaltaNixLiveScores = matchScores;
                    ActivityIndicator.IsBusy = false;
                }               
                else
                {                    
                    // With no live matches, an information message replaces the list and the busy
                    // indicator is turned off.
                    ActivityIndicator.Message = AppResources.LiveScoresVisibiltyAlert;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                    JaltaNixLiveTab.HasLiveMatchData = false;
                    ActivityIndicator.IsBusy = false;                   
                }
            }
            else
            {
                if (scores.Data?.Matches != null && scores.Data.Matches.Any())
                {
                    // Matches are sorted by CourtId and given alternating card colours. The first
                    // card (counter 1, odd) takes SecondaryListColor, the second takes
                    // PrimaryListColor, and so on. A null entry still advances the counter, so
                    // colours follow list position.
                    var counter = 1;
                    var LiveTournamentScores = scores.Data?.Matches.OrderBy(id => id.CourtId).ToList();
                    foreach (var liveMatch in LiveTournamentScores)
                    {
                        if (liveMatch != null)
                        {
                            liveMatch.CardBackgroundColor = (counter % 2 == 0) ? (Color)Application.Current.Resources["PrimaryListColor"]: (Color)Application.Current.Resources["SecondaryListColor"];
                        }
                        counter++;
                    }                 
                    LiveTab.LiveTournamentScores = LiveTournamentScores;
                }
                else
                {
                    LiveTab.LiveTournamentScores = null;
                }
                // The check reads the list that was just assigned, so an empty or null result
                // shows the no-live-scores message and returns early with the busy indicator
                // turned off.
                if (LiveTab.LiveTournamentScores != null && LiveTab.LiveTournamentScores.Any())
                {
                    LiveTab.HasLiveMatchData = true;
                    ActivityIndicator.ShowMessage = false;
                }
                else
                {                  
                    ActivityIndicator.Message = AppResources.LiveScoresVisibiltyAlert;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                    LiveTab.HasLiveMatchData = false;
                    ActivityIndicator.IsBusy = false;
                    return;
                }

                ActivityIndicator.IsBusy = false;
            }
        }
    }
}
