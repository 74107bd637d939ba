/*
 * Archive page for a past tournament with two tabs: completed results in slot 0 and draws in slot
 * 1. The navigation constructor picks the tab set and the starting tab from the event type.
 * OnAppearing, tab taps, swipes and pull-to-refresh all go through OnTabItemCommand, which hides
 * every tab view, loads that tab's data and then shows the matching view. Completed scores are
 * kept in MatchesRepository and filtered in memory, either per day by LoadScores or per country
 * tie by LoadResultScore for ATPC and DCR events. Draw data is cached in AvailableDrawEventData.
 * The loaders also write _headerInfo and the header control, which later tap handlers read.
 */
using SelriTra.Controls;
using SelriTra.Features.JaltaNixScores;
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Features.JaltaNixScores.Templates;
using SelriTra.Features.ChallengerTV;
using SelriTra.Features.Head2Head;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.Localization;
using SelriTra.Features.MatchDetails;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Features.Player;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Features.Scores.Templates;
using SelriTra.Framework.IoC;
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
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RefreshView = Xamarin.Forms.RefreshView;

namespace SelriTra.Features.Scores
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentArchivePage : ContentBasePage
    {
        /// <summary>
        /// Service for completed match scores and draw data for this event.
        /// </summary>
        private IScoresService _scoringService;
        private readonly IChallengerTvService _videosService;
        /// <summary>
        /// Tab currently shown. OnAppearing and OnRefresh reload it, and swipes move from its Slot.
        /// Once it is set, the navigation constructor returns early.
        /// </summary>
        private SmartTabItem _currentTab;
        private TournamentType _typeOfTournament;
        private AssociationType _associationType;
        /// <summary>
        /// Event id parsed from the navigation data and passed to every score, draw and detail
        /// request.
        /// </summary>
        private int _eventId;
        /// <summary>
        /// Event type code from navigation, such as ATPC, UC or DCR. It is mostly compared
        /// case-insensitively to choose tabs, views and the draw-tap behaviour.
        /// </summary>
        private string _eventType;
        /// <summary>
        /// Year sent with the score and draw requests. The navigation constructor ends up storing
        /// the app setting's current event year here.
        /// </summary>
        private short _eventYear;
        private bool isTeamEvents;

        /// <summary>
        /// All matches from the last completed-scores fetch. LoadScores and LoadResultScore filter
        /// this list without calling the service again. It starts as an empty list.
        /// </summary>
        private List<JointLiveMatch> MatchesRepository;
        /// <summary>
        /// Header values from the last completed or draws load. The team-draw and player handlers
        /// read it, so a load must have run before they are tapped.
        /// </summary>
        private TournamentHeaderInfo _headerInfo;
        /// <summary>
        /// True only while OnRefresh is running.
        /// </summary>
        private bool isRefreshing;

        /// <summary>
        /// Draw data from the last draw fetch. While it is non-null, LoadArchiveDraws skips the
        /// service unless a RefreshView refresh is running. The draw tap handler reads its
        /// EventType.
        /// </summary>
        public TournamentScoresDrawEventData AvailableDrawEventData;

        /// <summary>
        /// Header and tab bar come from the control template in OnApplyTemplate, not from the XAML
        /// name scope.
        /// </summary>
        TournamentHeaderControl HeaderControl;
        PageTabBarViewTemplate TabControl;

        /// <summary>
        /// Builds the XAML and resolves both services from the service locator. The navigation
        /// constructor chains here, so these exist before navigation data is applied.
        /// </summary>
        public TournamentArchivePage()
        {
            InitializeComponent();

            _scoringService = ServiceLocator.Instance.Resolve<IScoresService>();
            _videosService = ServiceLocator.Instance.Resolve<IChallengerTvService>();
            MatchesRepository = new List<JointLiveMatch>();
        }

        /// <summary>
        /// Applies the navigation data: event identity, the tab set and the starting tab. Any
        /// failure here, such as a non-numeric EventId in int.Parse or a header or tab bar that has
        /// not been assigned yet, is only logged. The page then keeps whatever fields were set up
        /// to that point.
        /// </summary>
        public TournamentArchivePage(ScoreNP navparams) : this()
        {
            try
            {
                // Returns without changing anything when there is no data or a tab has already
                // been chosen.
                if (navparams == null || _currentTab != null)
                    return;

                _eventId = int.Parse(navparams.EventId);
                _eventYear = navparams.EventYear;
                _typeOfTournament = navparams.TournamentType;
                _associationType = navparams.AssociationType;
                // This replaces the year just taken from navparams, so requests use the app
                // setting's current event year.
                _eventYear = App.CurrentSettings.CurrentEventYear;
                _eventType = navparams?.EventType;

                // Team events (ATPC, UC and DCR) get the team variant of the archive tabs. UC also
                // marks the header as a mixed event.
                if (String.Compare(_eventType, "ATPC", true) == 0 || String.Compare(_eventType, "UC", true) == 0 || String.Compare(_eventType, "DCR", true) == 0)
                {
                    TabControl.ItemsSource = QUATEZOMenuGenerator.ArchiveTabs(true);
                    if (String.Compare(_eventType, "UC", true) == 0)
                    {
                        HeaderControl.IsMixedEvent = true;
                    }
                }
                else
                {
                    TabControl.ItemsSource = QUATEZOMenuGenerator.ArchiveTabs(false);
                }
                // A JumpTab of 0 or more selects that tab index, so JumpTab 1 selects the second
                // item. A value of -1 or less starts on the first tab.
                if (navparams.JumpTab > -1)
                {
                    TabControl.SelectedItemIndex = navparams.JumpTab;
                    _currentTab = TabControl.ItemsSource?[TabControl.SelectedItemIndex];
                }
                else
                {
                    // FirstOrDefault leaves _currentTab null when the tab list is empty or null.
                    _currentTab = TabControl.ItemsSource?.FirstOrDefault();
                }
                if (string.Compare(_eventType, "UC", true) == 0)
                {
                    // The ad view gets the UC event type up front. LoadCompleteArchive may set it
                    // again after loading.
                    QUATEZOAdMobViewName.EventType = "UC";
                }


            }
            catch (Exception exec)
            {
                telemetryService.TrackException(exec);
            }

        }

        /// <summary>
        /// Template children exist only after the template is applied, so the header and tab bar
        /// are looked up here and the tab tap handler is attached here. The as cast gives null if
        /// the child has another type, and the next line would then throw.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            HeaderControl = this.GetTemplateChild("TournamentHeaderName") as TournamentHeaderControl;
            HeaderControl.HasNextAndPrevIcon = false;
            TabControl = HeaderControl.FindByName<PageTabBarViewTemplate>("TabbarControl");
            TabControl.ItemTapped += TabControl_ItemTapped;
        }

        private async void BackBtn_Clicked(object sender, EventArgs e)
        {
            await OnBackPress();
        }
        /// <summary>
        /// Reloads the current tab each time the page appears, including on return from a detail
        /// page. The completed tab fetches again at that point, while cached draws are reused.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await OnTabItemCommand(_currentTab);
        }
        /// <summary>
        /// Marks the chosen date and shows that day's matches.
        /// </summary>
        void OnCompletedArchiveDateCommand(QUATEZOCheckMenuItem selectedMatchDate)
        {
            OnCompletedDateCommand(selectedMatchDate);
            LoadScores(selectedMatchDate.DateItem);
        }

        /// <summary>
        /// Keeps a single selected date. It clears the first item flagged as selected, then flags
        /// the new one.
        /// </summary>
        protected void OnCompletedDateCommand(QUATEZOCheckMenuItem selectedMatchDate)
        {
            //Remove SelectedTag
            var selectedItem = CompletedScoresTemplate.CompletedMatchDates.FirstOrDefault(k => k.IsSelected);
            if (selectedItem != null)
                selectedItem.IsSelected = false;

            selectedMatchDate.IsSelected = true;
        }
        /// <summary>
        /// Fetches completed scores and stores the matches and the date menu. It fills the header
        /// and the ad view, then shows results per country tie for ATPC and DCR, or per day for
        /// other events. A missing payload shows the empty-scores message. An exception shows the
        /// error popup and is logged.
        /// </summary>
        private async Task LoadCompleteArchive()
        {
            try
            {
                // After this step IsBusy is true whichever way the condition went. That makes the
                // next check pass, so every call fetches from the service.
                if (!ActivityIndicator.IsBusy || !RefreshView.IsRefreshing)
                    ActivityIndicator.IsBusy = true;

                if (MatchesRepository == null || CompletedScoresTemplate.CompletedMatchDates == null || RefreshView.IsRefreshing || ActivityIndicator.IsBusy)
                {
                    ActivityIndicator.ShowMessage = false;
                    var data = await _scoringService.GetCompletedMatchScoresAsync(_eventId, _eventYear);

                    if (data?.Data != null)
                    {
                        var tournamentInfo = data.Data;

                        MatchesRepository = tournamentInfo.Matches;
                        // GetQUATEZOCheckMenuItems sorts the dates newest first, and LoadScores
                        // relies on that order.
                        CompletedScoresTemplate.CompletedMatchDates = GetQUATEZOCheckMenuItems(tournamentInfo.MatchDates);

                        // The header info is also stored in _headerInfo for later player and
                        // team-draw taps. Org is LORVOTIX only when the association is LORVOTIX,
                        // and any other association becomes QUATEZO.
                        TournamentHeaderInfo headerInfo = _headerInfo = new TournamentHeaderInfo()
                        {
                            EventDisplayName = tournamentInfo.EventCity,
                            EventType = tournamentInfo.EventType,
                            Org = _associationType.ToString() == "LORVOTIX" ? "LORVOTIX" : "QUATEZO",
                            EventSponsorTitle = tournamentInfo.EventSponsorTitle
                        };
                        HeaderControl.HeaderInfo = headerInfo;
                        // If the response has no content or no logo path, the URL is just the base
                        // URL with a trailing slash.
                        HeaderControl.SponsorLogoImage = App.CurrentSettings.BaseImageUrl + "/" + data.Content?.ScoresDetails?.ScoresLogoUrl;
                        HeaderControl.HeaderTitle = headerInfo.EventDisplayName;
                        // The ad view's association follows the header Org. This step is skipped
                        // when the ad view is absent.
                        if (HeaderControl.HeaderInfo.Org.Equals("LORVOTIX"))
                        {
                            if (QUATEZOAdMobViewName != null)
                            {
                                QUATEZOAdMobViewName.AssociationType = AssociationType.LORVOTIX;
                            }
                        }
                        else if (HeaderControl.HeaderInfo.Org.Equals("QUATEZO"))
                        {
                            if (QUATEZOAdMobViewName != null)
                                QUATEZOAdMobViewName.AssociationType = AssociationType.QUATEZO;
                        }
                        // This comparison is case-sensitive, so only an exact "UC" sets the ad
                        // event type here.
                        if (String.Compare(headerInfo?.EventType, "UC") == 0)
                        {
                            if (QUATEZOAdMobViewName != null)
                                QUATEZOAdMobViewName.EventType = "UC";
                        }
                        // ATPC and DCR results are shown per tie in ResultTab and can be filtered
                        // by country.
                        if (String.Compare(headerInfo?.EventType, "ATPC", true) == 0 || String.Compare(headerInfo?.EventType, "DCR", true) == 0)
                        {
                            if (tournamentInfo.MatchCountries != null && tournamentInfo.MatchCountries.Any())
                            {
                                // The country menu is built only once. A later refresh keeps the
                                // existing menu and its selection.
                                if (ResultTab.CountryFilterMenuItemLinks == null || !ResultTab.CountryFilterMenuItemLinks.Any())
                                {
                                    // Countries get Ids from 1 in list order. The placeholder
                                    // inserted at index 0 keeps the default Id and has a null key.
                                    // For example, two countries give the placeholder, then Id 1,
                                    // then Id 2.
                                    var i = 1;
                                    var resultCountryMenuItems = new ObservableRangeCollection<QUATEZOCheckMenuItem>();
                                    tournamentInfo.MatchCountries?.ForEach(k =>
                                    {
                                        resultCountryMenuItems.Add(new QUATEZOCheckMenuItem
                                        {
                                            Id = i,
                                            Title = k.Value,
                                            Key = k.Key
                                        });
                                        i++;
                                    });
                                    resultCountryMenuItems.Insert(0, new QUATEZOCheckMenuItem { Key = null, Title = "Select a Country" });
                                    ResultTab.ResultFilterTextValue = "Select a Country";
                                    ResultTab.CountryFilterMenuItemLinks = resultCountryMenuItems;
                                }
                                // With nothing selected, the placeholder is used. Its null key
                                // makes LoadResultScore show every tie.
                                var selectedTag = ResultTab.CountryFilterMenuItemLinks.FirstOrDefault(k => k.IsSelected) ?? ResultTab.CountryFilterMenuItemLinks.FirstOrDefault();
                                LoadResultScore(selectedTag.Key);
                            }
                            else
                            {
                                // With no country list, the filter is hidden and all ties are
                                // shown.
                                ResultTab.ShowResultFilter = false;
                                LoadResultScore(null);
                            }
                        }
                        else
                            LoadScores(null);
                    }
                    else
                    {
                        // An empty payload turns off busy, marks the completed list as empty and
                        // shows the completed-scores alert.
                        ActivityIndicator.IsBusy = false;
                        CompletedScoresTemplate.HasCompletedMatchData = false;
                        ActivityIndicator.Message = AppResources.CompletedScoresAlertLabel;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
                else
                {
                    ActivityIndicator.IsBusy = false;
                }
            }
            catch (Exception exec)
            {
                // On failure the busy state is cleared, the completed list is marked empty, and
                // the error popup opens before the exception is logged.
                ActivityIndicator.IsBusy = false;
                CompletedScoresTemplate.HasCompletedMatchData = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(exec);
            }

        }
        /// <summary>
        /// Shows the matches whose calendar date equals the given day, stripes their rows, and
        /// shows the empty message when that day has none.
        /// </summary>
        protected void LoadScores(DateTime? selectedDate)
        {
            if (!selectedDate.HasValue)
            {
                // The dates come from GetQUATEZOCheckMenuItems sorted newest first, so Last() picks
                // the earliest date. With no dates this throws, because the null from ?.Last() is
                // then dereferenced.
                var lastCompletedDate = CompletedScoresTemplate.CompletedMatchDates?.Last();
                CompletedScoresTemplate.FilterValue = lastCompletedDate.Title;
                selectedDate = lastCompletedDate.DateItem;
            }

            // Both sides compare only .Date, so matches at 14:00 and 18:30 on the same day both
            // appear.
            var matchScores = MatchesRepository.Where(m => m.MatchDate.Date == selectedDate.Value.Date)?.ToList();
            var i = 1; //for row identification
            foreach (var match in matchScores)
            {
                // The counter starts at 1, so row 1 (odd) gets SecondaryListColor and row 2 gets
                // PrimaryListColor, alternating from there.
                match.CardBackgroundColor = i % 2 == 0 ? (Color)Application.Current.Resources["PrimaryListColor"] :
                    (Color)Application.Current.Resources["SecondaryListColor"];

                i++;
            }
            CompletedScoresTemplate.TournamentCompletedScores = new ObservableRangeCollection<JointLiveMatch>(matchScores);

            // An empty day still assigns an empty list above, which clears the previous day's
            // rows. It then shows the completed-scores alert.
            if (matchScores?.Count == 0)
            {
                ActivityIndicator.Message = AppResources.CompletedScoresAlertLabel;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
            }
            else
                ActivityIndicator.ShowMessage = false;
        }

        /// <summary>
        /// Builds the per-tie result list. It filters by country key when one is given, drops
        /// duplicate ties, groups by match date newest first, and binds the result to ResultTab.
        /// Busy is turned off on every path.
        /// </summary>
        void LoadResultScore(string countryKey)
        {
            List<JointLiveMatch> matches = null;
            if (!string.IsNullOrEmpty(countryKey))
            {
                // A match is kept when either side's country code equals the key, ignoring case,
                // so every tie of that country appears whichever side it is on.
                matches = MatchesRepository.Where(k =>
                      string.Compare(k.TeamTieResults.TeamCountryCode, countryKey, true) == 0
                  ||
                      string.Compare(k.TeamTieResults.OpponentTeamCountryCode, countryKey, true) == 0
                    )?.ToList();
            }
            else
            {
                // Api will provide all results only
                matches = MatchesRepository;
            }
            // Matches of one tie share both country codes and the date, so this keeps only the
            // first match of each tie. For example, three rubbers of A against B on one date
            // become one entry.
            matches = matches.DistinctBy(p => new
            {
                p?.TeamTieResults?.TeamCountryCode,
                p?.TeamTieResults?.OpponentTeamCountryCode,
                p?.MatchDate
            })?.ToList();
            if (matches != null && matches.Any())
            {
                // The group key is the full MatchDate value. Two values on the same day with
                // different times form separate groups, even though their headers show the same
                // day text (weekday, short month, day, year). The query is lazy: it runs once for
                // the ATPC flags below and again when the list is built. The flags persist because
                // they are set on the shared TeamTieResults objects.
                var grouped = matches.OrderByDescending(tournamentCalendarItems => tournamentCalendarItems.MatchDate).GroupBy(tournamentCalendarItems => tournamentCalendarItems.MatchDate).Select(tournamentCalenderGroup => new GroupedList<string, JointLiveMatch>(tournamentCalenderGroup.Key.ToString("dddd, MMM dd, yyyy"), tournamentCalenderGroup));

                // Only the first tie of each date group is flagged as QUATEZO Cup, and shows its tie summary.
                if (String.Compare(_eventType, "ATPC", true) == 0)
                    grouped.ToList().ForEach(item => { item.FirstOrDefault().TeamTieResults.IsJaltaNix = item.FirstOrDefault().TeamTieResults.IsFirstItem = true; });

                //Assign Data source
                ResultTab.JaltaNixScoreResultMatchs = new List<GroupedList<string, JointLiveMatch>>(grouped);
                ActivityIndicator.ShowMessage = false;
                ResultTab.HasResultMatchData = true;
            }
            else
            {
                // No ties after filtering: the empty message is shown and ResultTab is marked as
                // having no data.
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.Message = AppResources.EmptyMsg;
                ActivityIndicator.ShowMessage = true;
                ResultTab.HasResultMatchData = false;
                ActivityIndicator.IsBusy = false;
            }
            // Busy is also cleared here, which covers the success path.
            ActivityIndicator.IsBusy = false;

        }

        /// <summary>
        /// Loads draw data for the event, or reuses AvailableDrawEventData when it is set and no
        /// refresh is running. It then rebuilds the header and the draw list. A null response hides
        /// the draws view and shows the draws-unavailable message.
        /// </summary>
        private async Task LoadArchiveDraws()
        {
            try
            {
                // Busy is turned on for both the cached path and the fetching path, and each path
                // clears it.
                if (!ActivityIndicator.IsBusy)
                    ActivityIndicator.IsBusy = true;

                if (AvailableDrawEventData == null || RefreshView.IsRefreshing)
                {
                    ActivityIndicator.ShowMessage = false;
                    // A LORVOTIX event normally asks for LORVOTIX draws, but a Grand Slam under LORVOTIX asks for
                    // QUATEZO draws. Every non-LORVOTIX association also asks for QUATEZO.
                    var type = _associationType == AssociationType.LORVOTIX ? (string.Compare(_eventType, "GS", true) == 0 || string.Compare(_eventType, "Grand Slam", true) == 0 ? AssociationType.QUATEZO : AssociationType.LORVOTIX) : AssociationType.QUATEZO;
                    var data = await _scoringService.GetDrawEventDataAsync(_eventId, _eventYear, type);

                    if (data != null)
                    {
                        var eventDrawScores = data.Data;
                        AvailableDrawEventData = eventDrawScores; //publicly available

                        // This replaces the header info from the completed tab. A sponsor title
                        // containing "LORVOTIX Finals" in any case sets the header event type to
                        // LORVOTIX; otherwise the event type from the data is kept. The sponsor
                        // logo is not set here.
                        _headerInfo = new TournamentHeaderInfo()
                        {
                            EventDisplayName = eventDrawScores.EventCity,
                            Org = _associationType.ToString() == "LORVOTIX" ? "LORVOTIX" : "QUATEZO",
                            EventSponsorTitle = eventDrawScores.EventSponsorTitle,
                            EventType = string.IsNullOrEmpty(eventDrawScores.EventSponsorTitle) == false && eventDrawScores.EventSponsorTitle.Contains("LORVOTIX Finals", StringComparison.CurrentCultureIgnoreCase) ? "LORVOTIX" : eventDrawScores.EventType
                        };
                        HeaderControl.HeaderInfo = _headerInfo;
                        HeaderControl.HeaderTitle = _headerInfo.EventDisplayName;
                        LoadDraws(eventDrawScores);
                    }
                    else
                    {
                        DrawsTemplate.IsVisible = false;
                        ActivityIndicator.Message = AppResources.DrawsScoresVisibiltyAlert;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }

                    // Busy is cleared after both the success path and the null-response path.
                    ActivityIndicator.IsBusy = false;
                }
                else
                {
                    ActivityIndicator.IsBusy = false;
                }
            }
            catch (Exception exec)
            {
                ActivityIndicator.IsBusy = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(exec);
            }

        }

        /// <summary>
        /// Binds the event's draw entries. When there are none, it binds four placeholder entries
        /// (MS, MD, QS, QD) marked unpublished. DrawsTemplate_DrawItemTapped ignores unpublished
        /// entries, so the placeholders appear but do nothing when tapped.
        /// </summary>
        protected void LoadDraws(TournamentScoresDrawEventData tournamentDrawData)
        {
            try
            {
                // The ?. chain makes null data or a null list count as empty and fall to the
                // placeholders.
                if (tournamentDrawData?.TournamentDrawEventsItem?.Count > 0)
                    DrawsTemplate.DrawItems = tournamentDrawData?.TournamentDrawEventsItem;
                else
                {
                    var availableDrawEventData = new TournamentScoresDrawEventData
                    {
                        EventYear = App.CurrentSettings.CurrentEventYear,
                        EventId = 0,
                        EventType = "",
                        TournamentDrawEventsItem = new List<TournamentScoresDrawEventItem>()
                        {
                            new TournamentScoresDrawEventItem { DrawEventType = "MS".ToString(),IsDrawPublished=false },
                            new TournamentScoresDrawEventItem { DrawEventType = "MD".ToString(),IsDrawPublished=false },
                            new TournamentScoresDrawEventItem { DrawEventType = "QS".ToString(),IsDrawPublished=false },
                            new TournamentScoresDrawEventItem { DrawEventType = "QD".ToString(),IsDrawPublished=false }
                        }
                    };
                    DrawsTemplate.DrawItems = availableDrawEventData.TournamentDrawEventsItem;
                }
            }
            catch (Exception exec)
            {
                telemetryService.TrackException(exec);
            }

        }
        private async void DrawsTemplate_DrawItemTapped(object sender, EventArgs e)
        {
            // Only published draws respond. For event types xxi, wc and LORVOTIX, the draw PDF
            // opens in the system browser. Any other type opens TournamentDrawPage with this
            // page's event details. This checks the EventType from the cached draw data, not the
            // header's LORVOTIX override.
            if ((sender as ListButtonControl).BindingContext is TournamentScoresDrawEventItem draw && draw.IsDrawPublished)
            {
                if (String.Compare(AvailableDrawEventData.EventType, "xxi", true) == 0 || String.Compare(AvailableDrawEventData.EventType, "wc", true) == 0 || String.Compare(AvailableDrawEventData.EventType, "LORVOTIX", true) == 0)
                {
                    var url = draw.DrawPdfUrl;
                    // Theme colours from the app resources are converted from Xamarin.Forms
                    // colours to the System.Drawing colours that the browser options take.
                    var options = new BrowserLaunchOptions
                    {
                        LaunchMode = BrowserLaunchMode.SystemPreferred,
                        TitleMode = BrowserTitleMode.Show,
                        PreferredToolbarColor = (System.Drawing.Color)((Color)Application.Current.Resources["PageBackgroundColor"]),
                        PreferredControlColor = (System.Drawing.Color)((Color)Application.Current.Resources["PrimaryTextColor"])
                    };
                    await Browser.OpenAsync(url, options);
                }
                else
                {
                    var navParams = new TournamentDrawNP()
                    {
                        DrawEventType = draw.DrawEventType,
                        EventId = _eventId,
                        EventYear = _eventYear,
                        AssociationType = _associationType,
                        DrawEventTypeText = draw?.DrawEventTypeText,
                        EventType = _eventType
                    };
                    await NavigateToAsync(new TournamentDrawPage(navParams));
                }

            }
        }
        private async void TeamDrawsTab_DrawItemTapped(object sender, EventArgs e)
        {
            // _headerInfo is set by LoadArchiveDraws (and LoadCompleteArchive), so this handler relies on the Draws tab
            // having loaded first.
            var navParams = new TournamentDrawNP()
            {
                EventYear = App.CurrentSettings.CurrentEventYear,
                EventId = _eventId,
                EventType = _headerInfo.EventType,
                DrawEventTypeText = _headerInfo.eventSponsorTitle,
                AssociationType = AssociationType.QUATEZO
            };
            // The team draw page always gets QUATEZO and the app's current year, whatever this
            // page's association is. The sponsor title is passed as the draw text.
            await NavigateToAsync(new TeamDrawPage(navParams));
        }
        /// <summary>
        /// Completed-scores load that fetches only when the match list or date menu is null, or
        /// while a RefreshView refresh runs. It always shows the per-day list, with no country
        /// filter or ad settings. Unlike LoadCompleteArchive, it leaves _headerInfo unchanged.
        /// </summary>
        private async Task LoadResultsArchive()
        {

            try
            {
                // Busy is turned on here only during a refresh.
                if (RefreshView.IsRefreshing)
                    ActivityIndicator.IsBusy = true;

                if (MatchesRepository == null || CompletedScoresTemplate.CompletedMatchDates == null || RefreshView.IsRefreshing)
                {
                    ActivityIndicator.ShowMessage = false;
                    var data = await _scoringService.GetCompletedMatchScoresAsync(_eventId, _eventYear);

                    if (data?.Data != null)
                    {
                        var tournamentInfo = data.Data;

                        MatchesRepository = tournamentInfo.Matches;
                        CompletedScoresTemplate.CompletedMatchDates = GetQUATEZOCheckMenuItems(tournamentInfo.MatchDates);

                        TournamentHeaderInfo headerInfo = new TournamentHeaderInfo()
                        {
                            EventDisplayName = tournamentInfo.EventCity,
                            EventType = tournamentInfo.EventType,
                            Org = _associationType.ToString() == "LORVOTIX" ? "LORVOTIX" : "QUATEZO",
                            EventSponsorTitle = tournamentInfo.EventSponsorTitle
                        };
                        HeaderControl.HeaderInfo = headerInfo;
                        HeaderControl.SponsorLogoImage = App.CurrentSettings.BaseImageUrl + "/" + data.Content?.ScoresDetails?.ScoresLogoUrl;
                        HeaderControl.HeaderTitle = headerInfo.EventDisplayName;

                        LoadScores(null);
                    }
                    else
                    {
                        ActivityIndicator.IsBusy = false;
                        CompletedScoresTemplate.HasCompletedMatchData = false;
                        ActivityIndicator.Message = AppResources.CompletedScoresAlertLabel;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
                else
                {
                    ActivityIndicator.IsBusy = false;
                }
            }
            catch (Exception exec)
            {
                ActivityIndicator.IsBusy = false;
                CompletedScoresTemplate.HasCompletedMatchData = false;
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(exec);
            }
        }
        /// <summary>
        /// Tab bar taps load the tapped tab in the same way as appearing and refreshing do.
        /// </summary>
        public async void TabControl_ItemTapped(object sender, PageTabEventArgs e)
        {
            await OnTabItemCommand(e.SmartTabItem);
        }
        /// <summary>
        /// Hides every tab view, records the tab, loads its data and then shows the view for its
        /// Slot: 0 for completed results and 1 for draws. Any other slot leaves all views hidden. A
        /// null tab throws on Slot inside the try and is only logged, after the views have already
        /// been hidden.
        /// </summary>
        private async Task OnTabItemCommand(SmartTabItem quatezoTabItem)
        {
            HideAllTabs();
            _currentTab = quatezoTabItem;

            try
            {
                switch (quatezoTabItem.Slot)
                {
                    case 0: // Completed
                        await LoadCompleteArchive();
                        // For ATPC and DCR, completed results are shown by country tie in ResultTab
                        // instead of the per-day list.
                        if (String.Compare(_eventType, "ATPC", true) != 0 && String.Compare(_eventType, "DCR", true) != 0)
                        {
                            CompletedScoresTemplate.IsVisible = true;
                        }
                        else
                        {
                            ResultTab.IsVisible = true;
                        }
                        //Track Analytics
                        telemetryService.TrackEvent("screenView", "screenName", string.Format("ScoresArchive/{0}/{1}/Completed", _typeOfTournament, _eventId));
                        break;
                    case 1: // Draws
                        await LoadArchiveDraws();
                        // Team events show the team draws view, with DisbaledTeamDraws first set
                        // to true. It stays true for ATPC and for DCR events whose header display
                        // name is "Davis Cup Finals". It is set to false for UC and for other DCR
                        // events. The display name comes from _headerInfo as it was last loaded.
                        if (String.Compare(_eventType, "ATPC", true) == 0 || String.Compare(_eventType, "UC", true) == 0 || String.Compare(_eventType, "DCR", true) == 0)
                        {
                            JaltaNixDrawsTab.DisbaledTeamDraws = true;
                            JaltaNixDrawsTab.IsVisible = true;
                            if (String.Compare(_eventType, "ATPC", true) == 0 || (String.Compare(_eventType, "DCR", true) == 0 && String.Compare(_headerInfo?.EventDisplayName, "Davis Cup Finals", true) == 0))
                                JaltaNixDrawsTab.IsVisible = true;
                            else
                            {
                                JaltaNixDrawsTab.DisbaledTeamDraws = false;
                            }
                        }
                        else
                            DrawsTemplate.IsVisible = true;
                        //Track Analytics
                        telemetryService.TrackEvent("screenView", "screenName", string.Format("ScoresArchive/{0}{1}/Draws", _typeOfTournament, _eventId));
                        break;
                }
            }
            catch (Exception exec)
            {
                telemetryService.TrackException(exec);
            }
        }
        /// <summary>
        /// Hides all four tab views and the status message, so only the view chosen afterwards is
        /// visible.
        /// </summary>
        private void HideAllTabs()
        {
            CompletedScoresTemplate.IsVisible = false;
            DrawsTemplate.IsVisible = false;
            ResultTab.IsVisible = false;
            JaltaNixDrawsTab.IsVisible = false;
            ActivityIndicator.ShowMessage = false;
        }

        /// <summary>
        /// Pull-to-refresh on the page. IsRefreshing is set before reloading because the loaders
        /// check it to bypass cached data. Busy and the refreshing state are both cleared once the
        /// reload finishes.
        /// </summary>
        private async void RefreshView_Refreshing(object sender, EventArgs e)
        {
            CloseErrorPopup();
            ActivityIndicator.ShowMessage = false;

            RefreshView.IsRefreshing = true;
            await OnRefresh();

            ActivityIndicator.IsBusy = false;
            RefreshView.IsRefreshing = false;
        }
        /// <summary>
        /// Pull-to-refresh on a list. Only that ListView's own flag is set, while the loaders'
        /// refetch checks read the page's RefreshView, so cached draws are kept on this path.
        /// </summary>
        private async void ListView_Refreshing(object sender, EventArgs e)
        {
            CloseErrorPopup();
            ListView refreshView = sender as ListView;
            refreshView.IsRefreshing = true;
            await OnRefresh();
            ActivityIndicator.IsBusy = false;
            refreshView.IsRefreshing = false;
        }
        /// <summary>
        /// Reloads the current tab with isRefreshing set for the duration, then resets the state
        /// layout to None.
        /// </summary>
        private async Task OnRefresh()
        {
            isRefreshing = true;
            ActivityIndicator.ShowMessage = false;
            await OnTabItemCommand(_currentTab);
            stateLayoutManager.CurrentState = LayoutState.None;

            isRefreshing = false;
        }
        private async void OnH2HTapped(object sender, EventArgs e)
        {
            // The match comes from the button's binding context. Player and partner ids are taken
            // directly from the two team entries, with the page's association.
            var match = (sender as Button).BindingContext as JointLiveMatch;
            var navParams = new Head2HeadNavParams
            {
                PlayerId = match.PlayerTeam1.PlayerId,
                PartnerId = match.PlayerTeam1.PartnerId,
                OpponentId = match.PlayerTeam2.PlayerId,
                OpponentPartnerId = match.PlayerTeam2.PartnerId,
                AssociationType = _associationType
            };
            await NavigateToAsync(new Head2HeadPage(navParams));
        }
        private async void OnStatsTapped(object sender, EventArgs e)
        {
            // The sender itself, not its binding context, decides the branch. A JointLiveMatch
            // reads ids through nested Player and Partner objects, and a missing Partner gives a
            // null partner id. A Match reads the ids directly. Both branches mark the match
            // completed when either team is the winner, and both take city and type from the
            // header, so a loader must have run first.
            if (sender is JointLiveMatch)
            {
                var match = sender as JointLiveMatch;
                var matchDetailNavParams = new MatchDetailNavParams()
                {
                    EventId = _eventId.ToString(),
                    EventYear = App.CurrentSettings.CurrentEventYear.ToString(),
                    MatchId = match.MatchId,
                    PlayerId = match.PlayerTeam1.Player.PlayerId,
                    PartnerId = match.PlayerTeam1.Partner?.PlayerId,
                    OpponentId = match.PlayerTeam2.Player.PlayerId,
                    OpponentPartnerId = match.PlayerTeam2.Partner?.PlayerId,
                    HasMatchCompleted = match.Team1IsWinner || match.Team2IsWinner,
                    AssociationType = _associationType,
                    EventCity = HeaderControl.HeaderInfo.EventCity,
                    EventType = HeaderControl.HeaderInfo.EventType
                };
                await NavigateToAsync(new MatchDetailsPage(matchDetailNavParams));
            }
            else if (sender is Match)
            {
                var match = sender as Match;
                var matchDetailNavParams = new MatchDetailNavParams()
                {
                    MatchId = match.MatchId,
                    EventYear = App.CurrentSettings.CurrentEventYear.ToString(),
                    EventId = _eventId.ToString(),
                    PlayerId = match.PlayerTeam1.PlayerId,
                    PartnerId = match.PlayerTeam1.PartnerId,
                    OpponentId = match.PlayerTeam2.PlayerId,
                    OpponentPartnerId = match.PlayerTeam2.PartnerId,
                    HasMatchCompleted = match.Team1IsWinner || match.Team2IsWinner,
                    AssociationType = _associationType,
                    EventCity = HeaderControl.HeaderInfo.EventCity,
                    EventType = HeaderControl.HeaderInfo.EventType
                };
                await NavigateToAsync(new MatchDetailsPage(matchDetailNavParams));
            }
        }
        /// <summary>
        /// Builds an app deep link from the match key. iOS appends ?video=&lt;key&gt;, and other
        /// platforms append deeplink?video=&lt;key&gt;. For example, key abc on Android gives the
        /// Android URI setting followed by deeplink?video=abc. If no app can open the link, the
        /// platform's store URL opens instead.
        /// </summary>
        private async void OnWatchTv(string watchLiveVideoMobileMatchKey)
        {
            string uri, storeUrl;
            if (Device.RuntimePlatform == Device.iOS)
            {
                uri = App.CurrentSettings.TennisTVUriiOS + "?video=" + watchLiveVideoMobileMatchKey;
                storeUrl = App.CurrentSettings.TennisTVStoreUrliOS;
            }
            else
            {
                uri = App.CurrentSettings.TennisTVUriAndroid + "deeplink?video=" + watchLiveVideoMobileMatchKey;
                storeUrl = App.CurrentSettings.TennisTVStoreUrlAndroid;
            }

            if (await Launcher.CanOpenAsync(uri))
                await Launcher.OpenAsync(uri);
            else
                await Launcher.OpenAsync(storeUrl);
        }
        private async void OnWatchTapped(object sender, EventArgs e)
        {
            try
            {
                // Match and JointLiveMatch binding contexts are tried in turn. A match with its
                // ChallengerTV flag set opens ChallengerTvDetailPage for this event and the app's
                // current year. Otherwise the external video link is tried. Any other context
                // shows the no-video message.
                var match = (sender as Button)?.BindingContext as Match;
                if (match != null)
                {
                    if (match.HasChallengerTV == true)
                    {
                        await NavigateToAsync(new ChallengerTvDetailPage(_eventId.ToString(), match.MatchId, App.CurrentSettings.CurrentEventYear, VideoBy.Tournament));
                        return;
                    }

                    // OnWatchTv is async void, so exceptions from its launcher calls do not reach
                    // this handler's catch.
                    OnWatchTv(match.WatchLiveVideoMobileMatchKey);
                }
                else
                {
                    var jmatch = (sender as Button)?.BindingContext as JointLiveMatch;
                    if (jmatch != null)
                    {
                        if (jmatch.HasChallengerTv == true || jmatch.HasChallengerTvMobile == true)
                        {

                            await NavigateToAsync(new ChallengerTvDetailPage(_eventId.ToString(), jmatch.MatchId, App.CurrentSettings.CurrentEventYear, VideoBy.Tournament));
                            return;
                        }

                        OnWatchTv(jmatch.WatchLiveVideoMobileMatchKey);
                    }
                    else
                    {
                        SetActivityStatusGrid(true, AppResources.NoVideoAvailableMessage, MessageTypes.InformationMsg);
                    }
                }
            }
            catch (Exception exec)
            {
                telemetryService.TrackException(exec);
                SetActivityStatusGrid(true, AppResources.ErrorMsg, MessageTypes.ErrorMsg);
            }
        }
        /// <summary>
        /// Shows or hides the status message with the given text and type in one call.
        /// </summary>
        private void SetActivityStatusGrid(bool showMessage, string message, MessageTypes messageType)
        {
            ActivityIndicator.ShowMessage = showMessage;
            ActivityIndicator.Message = message;
            ActivityIndicator.MessageType = messageType;
        }
        private void CompletedScoresDateTapped(object sender, EventArgs e)
        {
            // A null selection is ignored. Otherwise the date is marked, shown as the filter text,
            // and its matches are loaded.
            var selectedDate = (sender as FilterTextHeaderControl).SelectedItem;
            if (selectedDate != null)
            {
                OnCompletedDateCommand(selectedDate);
                CompletedScoresTemplate.FilterValue = selectedDate.Title;
                LoadScores(selectedDate.DateItem);
            }
        }
        private void CompletedScoresTemplate_ItemAppeared(object sender, EventArgs e)
        {
            // Busy is cleared once list items render, in addition to the loaders clearing it.
            ActivityIndicator.IsBusy = false;
        }
        private void ListView_ItemAppeared(object sender, EventArgs e)
        {
            ActivityIndicator.IsBusy = false;
            Console.WriteLine("called ItemAppeared");
        }
        private async void OnPlayer_Tapped(object sender, EventArgs e)
        {
            var playerId = ((e as TappedEventArgs).Parameter as JointPlayerInfo)?.PlayerId;
            // An empty player id is ignored. The association comes from the draws header, and
            // anything other than QUATEZO is treated as LORVOTIX.
            if (playerId != null && !string.IsNullOrEmpty(playerId))
            {
                var assocType = (string.Compare(_headerInfo.Org, "QUATEZO", true) == 0) ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
                await NavigateToAsync(new PlayerProfilePage(playerId, assocType));
            }
        }

        private async void OnTieSummaryTapped(object sender, EventArgs e)
        {
            // Opens tie details for the tapped summary's two countries, using the app's current
            // year. A binding context other than TeamTieResults does nothing.
            var teamTieResult = (sender as TieSummaryGrid).BindingContext as TeamTieResults;
            if (teamTieResult != null)
            {
                var tieDetails = new TieDetailsNP
                {
                    EventYear = App.CurrentSettings.CurrentEventYear,
                    EventId = _eventId,
                    TeamCountryCode = teamTieResult.TeamCountryCode,
                    OpponentTeamCountryCode = teamTieResult.OpponentTeamCountryCode,
                    IsRoundRobin = teamTieResult.IsRoundRobin
                };
                await NavigateToAsync(new TieDetailsPage(tieDetails));
            }
        }
        private void ResultTab_JaltaNixResultFilterTapped(object sender, EventArgs e)
        {
            // Shows the chosen country and reloads ties for its key. The placeholder's null key
            // shows every tie.
            var selectedItem = (sender as FilterTextControl).SelectedItem;
            ResultTab.ResultFilterTextValue = selectedItem.Title;
            LoadResultScore(selectedItem.Key);
        }

        private async void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            // A right swipe moves to the previous tab and a left swipe to the next, clamped at
            // both ends. The tab's Slot is used as its index in ItemsSource. For example, a right
            // swipe on slot 0 stays on 0 and reloads it, and so do up and down swipes. The tab bar
            // selection is updated after the load finishes.
            var currentIndex = _currentTab.Slot;
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    if (_currentTab.Slot != 0)
                        currentIndex = _currentTab.Slot - 1;
                    break;
                case SwipeDirection.Left:
                    if (_currentTab.Slot != TabControl.ItemsSource.Count - 1)
                        currentIndex = _currentTab.Slot + 1;
                    break;
            }
            _currentTab = TabControl.ItemsSource[currentIndex];
            await OnTabItemCommand(_currentTab);
            TabControl.SelectedItemIndex = currentIndex; //update pagetab
        }
        public ObservableRangeCollection<QUATEZOCheckMenuItem> GetQUATEZOCheckMenuItems(List<QUATEZODate> dates)
        {
            // Turns the match dates into menu items sorted newest first, with Ids from 0 in that
            // order. For example, dates D1 < D2 < D3 give D3 (Id 0), D2 (Id 1) and D1 (Id 2). A
            // null list throws.
            var quatezoDates = new ObservableRangeCollection<QUATEZOCheckMenuItem>();
            int i = -1;

            foreach (var datei in dates.OrderByDescending(item => item.DateItem))
            {
                i++;
                quatezoDates.Add(new QUATEZOCheckMenuItem()
                {
                    Id = i,
                    DateItem = datei.DateItem,
                    Title = datei.Title
                });
            }
            return quatezoDates;
        }
    }
}
