/*
 * Shows a head-to-head comparison of two players or two doubles pairs, with a Stats tab and a
 * Matches Played (event breakdown) tab. The constructors set the association, the sponsor strip
 * and the header styling, and resolve the services. The pairing comes from navigation parameters
 * or, when none are passed, from the top singles rankings on first appearance. OnAppearing, tab
 * taps, pull-to-refresh and player swaps all go through OnTabItemChanged, which loads the selected
 * tab and caches the result in fields. The jumpFromPlayerSerach flag bypasses those caches during
 * a swap and stops OnAppearing from reloading after returning from a page this one opened.
 * OnBackPress clears the caches and unhooks the template events.
 */
using Xamarin.CommunityToolkit.UI.Views;
using SelriTra.Convertors;
using SelriTra.Features.ZALTAVANImages;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Features.Head2Head.Services;
using SelriTra.Features.Localization;
using SelriTra.Features.MatchDetails;
using SelriTra.Features.MatchDetails.Models;
using SelriTra.Features.More;
using SelriTra.Features.Player;
using SelriTra.Features.Player.Models;
using SelriTra.Features.Rankings.Models;
using SelriTra.Features.Rankings.Services;
using SelriTra.Features.Scores.Models;
using SelriTra.Features.Scores.Services;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Templates;
using SelriTra.Utils;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using SelriTra.Headers;
using System.Linq;
using SelriTra.Features.Tournament.Models;
using SelriTra.Features.Tournament;
using SelriTra.Features.Scores;
using SelriTra.Features.StateLayout.Template;

namespace SelriTra.Features.Head2Head
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Head2HeadPage : ContentBasePage
    {
        /// <summary>
        /// Image lookups for hero pictures, used only by LoadHeroImages.
        /// </summary>
        private readonly IImageServices ImageServices;
        readonly IHead2HeadService _head2HeadService;
        private readonly IRankingsService _rankingsService;
        /// <summary>
        /// Slot of the selected tab: 0 loads stats and 1 loads the event breakdown; any other value
        /// loads nothing.
        /// </summary>
        private int _currentTab;
        /// <summary>
        /// Set before navigating away and while a player swap reloads; while true, OnAppearing
        /// skips reloading and both loaders ignore their caches.
        /// </summary>
        private bool jumpFromPlayerSerach;
        private MatchType _typeOfMatch = MatchType.Singles;
        /// <summary>
        /// Readonly, so only the constructors assign it; the chained constructor sets false and the
        /// nav-param constructor may then set true.
        /// </summary>
        private readonly bool hasNavParameter = true;
        /// <summary>
        /// Cached stats response; null makes LoadHead2HeadStats fetch again.
        /// </summary>
        private Head2HeadStatsResponse _head2headstatsData;
        private AssociationType _associationType;
        /// <summary>
        /// Ids joined with slashes for telemetry, e.g. PlayerId "A" and OpponentId "B" give "A/B",
        /// so tab 0 tracks "QUATEZO/H2H/A/B/Stats" for that association.
        /// </summary>
        private string playerTelemetryValue;
        /// <summary>
        /// Shared by LoadHeroImages and LoadHead2HeadStats; for LORVOTIX singles a holder already
        /// marked IsHeadshotGladiator is kept instead of rebuilt.
        /// </summary>
        MatchPlayerImages matchPlayerImages = null;
        /// <summary>
        /// Ids of the pairing; the ranking loaders create it when none was passed, and player swaps
        /// change its ids in place.
        /// </summary>
        private Head2HeadNavParams _navParams;
        /// <summary>
        /// Cached breakdown response; cleared on a player swap so the new pairing is fetched.
        /// </summary>
        private H2HEventBreakdownResponse _h2hEventBreakdownData;

        /// <summary>
        /// LoadNavigationMenu replaces this with the header found inside the applied control
        /// template.
        /// </summary>
        public ZaltaVanPageHeaderTemplate HeaderTemplate { get; private set; }
        public StackLayout StateStackLayout { get; private set; }
        /// <summary>
        /// Sets up everything that does not depend on a pairing, then marks the page as having no
        /// navigation parameters so OnAppearing picks players from the rankings.
        /// </summary>
        public Head2HeadPage(AssociationType AssociationType)
        {
            InitializeComponent();
            AdMobViewControl.AssociationType = _associationType = AssociationType;
            // Any association other than QUATEZO gets the LORVOTIX header styling.
            HeaderTemplate.CurrentAssociationType = _associationType.Equals(AssociationType.QUATEZO) ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
            // Sponsor content is read per association; an empty image URL collapses the sponsor
            // row to height 0, otherwise it gets 20.
            if (_associationType.Equals(AssociationType.LORVOTIX))
            {
                SponsorImg.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.Head2HeadSponsor.SponsorImage;
                Sponsorgrid.HeightRequest = string.IsNullOrEmpty(App.JointAppSettingsContent.LORVOTIX.Sponsors.Head2HeadSponsor.SponsorImage) ? 0 : 20;
            }
            else
            {
                SponsorImg.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.Head2HeadSponsor.SponsorImage;
                Sponsorgrid.HeightRequest = string.IsNullOrEmpty(App.JointAppSettingsContent.QUATEZO.Sponsors.Head2HeadSponsor.SponsorImage) ? 0 : 20;
            }
            HeaderTemplate.SetColors(_associationType);
            // Services come from the ServiceLocator rather than from constructor arguments.
            _head2HeadService = ServiceLocator.Instance.Resolve<IHead2HeadService>();
            _rankingsService = ServiceLocator.Instance.Resolve<IRankingsService>();
            ImageServices = ServiceLocator.Instance.Resolve<IImageServices>();
            // Each subscription here is removed in OnBackPress; a new handler added here needs a
            // matching removal there.
            HeaderTemplate.PlayerSelectedTapped += OnPlayerSelectedTapped;
            HeaderTemplate.OpponentPlayerSelectedTapped += OnOpponentPlayerSelectedTapped;
            HeaderTemplate.PlayerPartnerSelectedTapped += OnPlayerPartnerSelectedTapped;
            HeaderTemplate.OpponentPlayerPartnerSelectedTapped += OnOpponentPlayerPartnerSelectedTapped;
            EventBreakDownTemplate.H2HEventSelectTapped += OnH2HEventSelectTapped;
            EventBreakDownTemplate.WinnerPlayerTapped += OnWinnerPlayerTapped;
            hasNavParameter = false;
            TabBarControl.ItemsSource = QUATEZOMenuGenerator.Head2HeadTabs();
        }

        /// <summary>
        /// Chains to the association constructor first, so all of its setup runs before the
        /// parameters are read.
        /// </summary>
        public Head2HeadPage(Head2HeadNavParams head2HeadNavParams) : this(head2HeadNavParams.AssociationType)
        {
            AdMobViewControl.AssociationType = _associationType = head2HeadNavParams.AssociationType;
            if (head2HeadNavParams == null)
            {
                hasNavParameter = false;
                return;
            }
            _navParams = head2HeadNavParams;
            // Doubles is chosen only by a non-empty PartnerId; ids P, Q, O, R give the telemetry
            // value "P/Q/O/R".
            if (string.IsNullOrEmpty(_navParams.PartnerId))
            {
                _typeOfMatch = MatchType.Singles;
                playerTelemetryValue = $"{_navParams.PlayerId}/{_navParams.OpponentId}";
            }
            else
            {
                _typeOfMatch = MatchType.Doubles;
                playerTelemetryValue = $"{_navParams.PlayerId}/{_navParams.PartnerId}/{_navParams.OpponentId}/{_navParams.OpponentPartnerId}";
            }
            hasNavParameter = true; // We already have the navigation parameters passed so no need to use LoadHighestRankingPlayers method;
        }

        /// <summary>
        /// Template children exist only once the control template is applied, so the header wiring
        /// happens here and not in the constructor.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadNavigationMenu();

        }

        private void LoadNavigationMenu()
        {
            try
            {
                // These names must match x:Name values inside the ZaltaVanPageHeaderTemplate
                // control template in the XAML. If a lookup fails, the empty catch leaves the
                // header without its search and back handlers.
                var _templateRootLayout = GetTemplateChild("controlTemplateGrid") as Grid;
                HeaderTemplate = _templateRootLayout.FindByName<ZaltaVanPageHeaderTemplate>("MatchDetailsPageHeaderTemplateName");
                StateStackLayout = _templateRootLayout.FindByName<StackLayout>("SkeletonViewName");
                StateStackLayout.BindingContext = stateLayoutManager;
                StateStackLayout.Children.ToList();

                // The header's CloseBtn acts as the back button and routes to OnBackPress.
                Button _backbtn = HeaderTemplate.FindByName<Button>("CloseBtn");

                HeaderTemplate.IsHead2Head = true;
                // Search taps open the player-picker popup for the left or right side.
                HeaderTemplate.PlayerSearchTapped += OnPlayerSearchTapped;
                HeaderTemplate.OpponentPlayerSearchTapped += OnOpponentPlayerSearchTapped;
                _backbtn.Clicked += Backbtn_Clicked;
                Label _titleName = HeaderTemplate.FindByName<Label>("TitleName");
                _titleName.Text = AppResources.Head2Head;
            }
            catch (Exception)
            {

            }
        }
        private void Backbtn_Clicked(object sender, EventArgs e)
        {
            OnBackPress();
        }
        /// <summary>
        /// Async void page event. While it awaits, the skeleton shows the Loading state, and it is
        /// reset to None at the end on both paths.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            stateLayoutManager.CurrentState = LayoutState.Loading;
            // The flag is set when returning from a player profile, an event, a match or a search
            // pick. In that case the data is kept and no reload happens, but the loading state is
            // still cleared below.
            if (!jumpFromPlayerSerach)
            {
                // First visit with no pairing: the top two ranked singles players become player
                // and opponent.
                if (!hasNavParameter && _navParams == null) // If no navigation parameter do first time user action
                {
                    // QUATEZO uses the plain ranking loader; any other association also tries to
                    // fetch hero images.
                    if (_associationType.Equals(AssociationType.QUATEZO))
                    {
                        await LoadHighestRankingPlayers();
                    }
                    else
                    {
                        await LoadLORVOTIXHighestRankingPlayers();
                    }
                }
                // Loads whichever tab is selected, which is tab 0 on first appearance.
                await OnTabItemChanged();
                TabBarControl.IsVisible = true;
            }
            // Runs even when the reload was skipped, so a page returned to from a profile or match
            // is never left in the loading state.
            stateLayoutManager.CurrentState = LayoutState.None;
            StateStackLayout.IsVisible = false;
            AdStack.IsVisible = true;
        }

        /// <summary>
        /// Drops cached data and the pairing so that a reused instance fetches again, and removes
        /// the handlers the constructor added before the base back navigation.
        /// </summary>
        public override Task OnBackPress()
        {
            _h2hEventBreakdownData = null;
            _head2headstatsData = null;
            TabBarControl.ItemsSource = null;
            _navParams = null;
            HeaderTemplate.PlayerSelectedTapped -= OnPlayerSelectedTapped;
            HeaderTemplate.OpponentPlayerSelectedTapped -= OnOpponentPlayerSelectedTapped;
            HeaderTemplate.PlayerPartnerSelectedTapped -= OnPlayerPartnerSelectedTapped;
            HeaderTemplate.OpponentPlayerPartnerSelectedTapped -= OnOpponentPlayerPartnerSelectedTapped;
            EventBreakDownTemplate.H2HEventSelectTapped -= OnH2HEventSelectTapped;
            EventBreakDownTemplate.WinnerPlayerTapped -= OnWinnerPlayerTapped;
            return base.OnBackPress();
        }
        /// <summary>
        /// The tapped item's Slot becomes the current tab, e.g. Slot 1 shows Matches Played.
        /// </summary>
        private async void OnTabItemTapped(object sender, PageTabEventArgs e)
        {
            _currentTab = e.SmartTabItem.Slot;
            await OnTabItemChanged();
        }


        /// <summary>
        /// Hides both tab views, shows the busy indicator, loads the selected tab, then always
        /// resets busy and state in finally. Public, and awaited by OnAppearing, OnRefreshing and
        /// both player-swap handlers.
        /// </summary>
        public async Task OnTabItemChanged()
        {
            HideAllTabs();
            try
            {
                // Pull-to-refresh already shows its own spinner, so the activity indicator is
                // turned on only outside a refresh.
                if (!RefreshView.IsRefreshing)
                {
                    ActivityIndicator.IsVisible = ActivityIndicator.IsBusy = true;
                }
                switch (_currentTab)
                {
                    case 0:
                        await LoadHead2HeadStats();
                        StatsTemplate.IsVisible = true;

                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/H2H/{playerTelemetryValue}/Stats");
                        break;
                    case 1:
                        // Puts the state layout in the MatchPlayed custom state while the
                        // breakdown loads; finally returns it to None.
                        stateLayoutManager.CurrentState = LayoutState.Custom;
                        stateLayoutManager.CustomState = Enum.GetName(typeof(StateLayout.CustomStateKey), StateLayout.CustomStateKey.MatchPlayed);
                        await LoadHead2HeadEventBreakdown();
                        telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/H2H/{playerTelemetryValue}/Breakdown");
                        break;
                }

            }
            catch (Exception ex)
            {
                // Only logged here; the loaders show their own error popup for failures they
                // catch.
                telemetryService.TrackException(ex);
            }
            finally
            {
                // Clears IsBusy but not IsVisible, which the breakdown loader sets for itself.
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CustomState = string.Empty;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }
        /// <summary>
        /// Also hides the indicator message so an empty or error message from one tab does not
        /// appear on the other.
        /// </summary>
        private void HideAllTabs()
        {
            StatsTemplate.IsVisible = false;
            EventBreakDownTemplate.IsVisible = false;
            ActivityIndicator.ShowMessage = false;
        }
        /// <summary>
        /// Forces singles and asks the rankings service with arguments 1 and 2; the first two
        /// returned players become player and opponent. An empty or null list shows the empty
        /// message and leaves _navParams unchanged. Failures show the error popup and are logged.
        /// </summary>
        private async Task LoadHighestRankingPlayers()
        {
            try
            {
                _typeOfMatch = MatchType.Singles;
                var rankingFull = await _rankingsService.GetRankingsAsync(1, 2, RankingTrack.Singles, _associationType);
                if (rankingFull?.Data?.Rankings?.Players != null && rankingFull.Data.Rankings.Players.Any())
                {
                    var rankingResult = rankingFull.Data.Rankings.Players;
                    _navParams = new Head2HeadNavParams()
                    {
                        PlayerId = rankingResult[0].PlayerId,
                        OpponentId = rankingResult[1].PlayerId,
                    };
                    // Telemetry value uses the singles form, player then opponent.
                    playerTelemetryValue = $"{_navParams.PlayerId}/{_navParams.OpponentId}";
                }
                else
                {
                    ActivityIndicator.Message = AppResources.EmptyMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
            }
            catch (Exception exec)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(exec);
            }
        }
        /// <summary>
        /// Same ranking selection as LoadHighestRankingPlayers, but it does not set the telemetry
        /// value, and it then tries to load hero images for the two picked players.
        /// </summary>
        private async Task LoadLORVOTIXHighestRankingPlayers()
        {
            try
            {
                _typeOfMatch = MatchType.Singles;
                var rankingFull = await _rankingsService.GetRankingsAsync(1, 2, RankingTrack.Singles, _associationType);
                if (rankingFull?.Data?.Rankings?.Players != null && rankingFull.Data.Rankings.Players.Any())
                {
                    var rankingResult = rankingFull.Data.Rankings.Players;
                    _navParams = new Head2HeadNavParams()
                    {
                        PlayerId = rankingResult[0].PlayerId,
                        OpponentId = rankingResult[1].PlayerId,
                    };
                    // A fresh holder gives LoadHeroImages a non-null object to fill.
                    matchPlayerImages = new MatchPlayerImages();
                    await LoadHeroImages();
                }
                else
                {
                    ActivityIndicator.Message = AppResources.EmptyMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
            }
            catch (Exception exec)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(exec);
            }
        }

        /// <summary>
        /// Singles only: fetches hero image URLs for both players. If either URL contains
        /// "placeholder.png", the holder is left as it was. Otherwise both URLs are stored and
        /// IsHeadshotGladiator is set, which makes LoadHead2HeadStats keep these images for
        /// LORVOTIX singles. Doubles does nothing, and errors are only logged.
        /// </summary>
        private async Task LoadHeroImages()
        {
            try
            {
                if (_typeOfMatch == MatchType.Singles)
                {
                    var playerUrl = await ImageServices.LoadHeroImages(_navParams.PlayerId);
                    var opponenetUrl = await ImageServices.LoadHeroImages(_navParams.OpponentId);
                    if ((playerUrl.Contains("placeholder.png") ||
                        opponenetUrl.Contains("placeholder.png")))
                    {
                        return;
                    }
                    matchPlayerImages.PlayerImageUrl = playerUrl;
                    matchPlayerImages.OpponentImageUrl = opponenetUrl;
                    matchPlayerImages.IsHeadshotGladiator = true;
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Fetches stats only when nothing is cached, a refresh is running or a swap is in
        /// progress; otherwise the cached view stays as last drawn. A valid response fills the
        /// header and stats views and builds the player images.
        /// </summary>
        private async Task LoadHead2HeadStats()
        {
            try
            {
                if (_head2headstatsData == null || RefreshView.IsRefreshing || jumpFromPlayerSerach)
                {
                    ActivityIndicator.ShowMessage = false;
                    var head2HeadStatsData = await _head2HeadService.GetHead2HeadDataAsync(_typeOfMatch, _navParams.PlayerId, _navParams.PartnerId, _navParams.OpponentId, _navParams.OpponentPartnerId, _associationType);
                    // For LORVOTIX the image holder comes from the response and may be null;
                    // LoadHeroImages logs any exception that follows from that.
                    if (_associationType.Equals(AssociationType.LORVOTIX))
                    {
                        // For LORVOTIX the image holder comes from the response and may be null.
                        // Any exception from that in LoadHeroImages is caught and logged there.
                        matchPlayerImages = head2HeadStatsData?.Content?.MatchDetailsPlayerImages;
                        await LoadHeroImages();
                    }
                    // Exactly two entries with a non-null first one count as data; one or three
                    // entries show the empty message, and the cache stays as it was so the next
                    // call fetches again.
                    if (head2HeadStatsData?.PlayerStats != null && head2HeadStatsData.PlayerStats.Count == 2 && head2HeadStatsData.PlayerStats[0] != null)
                    {
                        HeaderTemplate.IsVisible = true;
                        _head2headstatsData = head2HeadStatsData;

                        if (_typeOfMatch == MatchType.Doubles)
                        {
                            StatsTemplate.IsSinglesMatch = false;
                            var playerStats = _head2headstatsData.PlayerStats[0];
                            var opponentStats = _head2headstatsData.PlayerStats[1];
                            // A null opponent returns early, before HasHead2Head is set, leaving
                            // the header and stats views untouched.
                            if (playerStats == null || opponentStats == null) return;
                            HeaderTemplate.SetHead2HeadPlayerStatsData(playerStats);
                            StatsTemplate.SetHead2HeadPlayerStatsData(playerStats, _associationType);
                            HeaderTemplate.SetHead2HeadOpponentStatsData(opponentStats);
                            StatsTemplate.SetHead2HeadOpponentStatsData(opponentStats, _associationType);
                            // Headshot URLs are built by formatting the association's configured
                            // template with each id, and the header gets a setter per association.
                            if (_associationType.Equals(AssociationType.QUATEZO))
                            {
                                matchPlayerImages = new MatchPlayerImages
                                {
                                    PlayerImageUrl = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, playerStats.PlayerId),
                                    PartnerImageUrl = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, playerStats.PartnerId),
                                    OpponentImageUrl = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, opponentStats.PlayerId),
                                    OpponentPartnerImageUrl = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, opponentStats.PartnerId),
                                    IsHeadshotGladiator = false
                                };
                                HeaderTemplate.SetMatchPlayerImages(matchPlayerImages, _typeOfMatch);
                            }
                            else
                            {
                                matchPlayerImages = new MatchPlayerImages
                                {
                                    PlayerImageUrl = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, playerStats.PlayerId),
                                    PartnerImageUrl = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, playerStats.PartnerId),
                                    OpponentImageUrl = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, opponentStats.PlayerId),
                                    OpponentPartnerImageUrl = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, opponentStats.PartnerId),
                                    IsHeadshotGladiator = false
                                };
                                HeaderTemplate.SetLORVOTIXMatchPlayerImages(matchPlayerImages, _typeOfMatch);
                            }

                        }
                        else
                        {
                            StatsTemplate.IsSinglesMatch = true;
                            var playerStats = _head2headstatsData.PlayerStats[0];
                            var opponentStats = _head2headstatsData.PlayerStats[1];
                            if (playerStats == null || opponentStats == null) return;
                            HeaderTemplate.SetHead2HeadPlayerStatsData(playerStats);
                            StatsTemplate.SetHead2HeadPlayerStatsData(playerStats, _associationType);
                            HeaderTemplate.SetHead2HeadOpponentStatsData(opponentStats);
                            StatsTemplate.SetHead2HeadOpponentStatsData(opponentStats, _associationType);
                            if (_associationType.Equals(AssociationType.QUATEZO))
                            {
                                matchPlayerImages = new MatchPlayerImages
                                {
                                    PlayerImageUrl = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, playerStats?.PlayerId),
                                    OpponentImageUrl = string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, opponentStats?.PlayerId),
                                    IsHeadshotGladiator = false
                                };

                                HeaderTemplate.SetMatchPlayerImages(matchPlayerImages, _typeOfMatch);
                            }
                            else
                            {
                                // Keeps hero images found by LoadHeroImages when
                                // IsHeadshotGladiator is true; otherwise it builds headshot URLs
                                // from the configured template.
                                matchPlayerImages = matchPlayerImages?.IsHeadshotGladiator == true ? matchPlayerImages : new MatchPlayerImages
                                {
                                    PlayerImageUrl = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, playerStats?.PlayerId),
                                    OpponentImageUrl = string.Format(App.CurrentSettings.LORVOTIXHeadshotImgUrl, opponentStats?.PlayerId),
                                    IsHeadshotGladiator = false
                                };

                                HeaderTemplate.SetLORVOTIXMatchPlayerImages(matchPlayerImages, _typeOfMatch);
                            }
                        }

                        // Set only after both sides and the images were applied.
                        StatsTemplate.HasHead2Head = true;
                    }
                    else
                    {
                        ActivityIndicator.Message = AppResources.EmptyMsg;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                    }
                }
            }

            catch (Exception ex)
            {
                // Any failure during fetch or binding shows the error popup and is logged.
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Async void pull-to-refresh handler. It closes a leftover error popup, sets IsRefreshing
        /// so both loaders bypass their caches and the spinner is skipped, loads a pairing from the
        /// rankings if none exists, reloads the current tab, and then ends the refresh.
        /// </summary>
        private async void OnRefreshing(object sender, EventArgs e)
        {
            CloseErrorPopup();
            RefreshView.IsRefreshing = true;
            if (_navParams == null)
            {
                await LoadHighestRankingPlayers();
            }
            await OnTabItemChanged();
            RefreshView.IsRefreshing = false;
        }

        /// <summary>
        /// Subscribes before pushing the picker so the selection message is handled. The current
        /// opponent's id is passed as OpponentID together with HasBlockPlayerSelected.
        /// </summary>
        private async void OnPlayerSearchTapped(object sender, EventArgs e)
        {
            SubScribeMsgCenter(true);

            var player = new PlayerSearchNP()
            {
                ShowSelectPlayerBtn = true,
                Player = true,
                HasBlockPlayerSelected = true,
                AssociationType = _associationType,
                ShowHeader = false,
                OpponentID = _navParams.OpponentId
            };
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new FavouritePage(player), true);
        }

        /// <summary>
        /// Mirror of OnPlayerSearchTapped for the right side; it passes the current player's id as
        /// OpponentID.
        /// </summary>
        private async void OnOpponentPlayerSearchTapped(object sender, EventArgs e)
        {
            SubScribeMsgCenter(false);

            var player = new PlayerSearchNP()
            {
                ShowSelectPlayerBtn = true,
                Player = false,
                HasBlockPlayerSelected = true,
                ShowHeader = false,
                AssociationType = _associationType,
                OpponentID = _navParams.PlayerId
            };
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new FavouritePage(player), true);
        }

        /// <summary>
        /// true listens for "PlayerInfo" and false for "OpponentInfo". Each handler unsubscribes
        /// itself on its first message, so one subscription serves one pick.
        /// </summary>
        private void SubScribeMsgCenter(bool hasPlayer)
        {
            if (hasPlayer)
            {
                MessagingCenter.Subscribe<PlayerInfo>(this, "PlayerInfo", (player) => OnPlayerSelectedCommandAsync(player));
            }
            else
            {
                MessagingCenter.Subscribe<PlayerInfo>(this, "OpponentInfo", (player) => OnOpponentPlayerSelectedCommandAsync(player));
            }
        }
        /// <summary>
        /// Replaces the left player and reloads. The flag is raised for the whole reload so both
        /// loaders refetch, and it is cleared afterwards. A null player or a missing pairing only
        /// unsubscribes.
        /// </summary>
        private async void OnPlayerSelectedCommandAsync(PlayerInfo player)
        {
            MessagingCenter.Unsubscribe<PlayerInfo>(this, "PlayerInfo");
            if (_navParams != null && player != null)
            {
                jumpFromPlayerSerach = true;
                _navParams.PlayerId = player.PlayerId;
                // The previous pairing's breakdown is dropped, so Matches Played loads the new one.
                _h2hEventBreakdownData = null;
                // Closes the picker popup if one is still open before the reload.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
                // On tab 1, OnTabItemChanged loads only the breakdown, so stats are fetched here
                // to refresh the header for the new player.
                if (_currentTab == 1)
                {
                    await LoadHead2HeadStats();
                }
                await OnTabItemChanged();
                jumpFromPlayerSerach = false;
            }
        }

        /// <summary>
        /// Mirror of OnPlayerSelectedCommandAsync for the opponent side.
        /// </summary>
        private async void OnOpponentPlayerSelectedCommandAsync(PlayerInfo player)
        {
            MessagingCenter.Unsubscribe<PlayerInfo>(this, "OpponentInfo");
            if (_navParams != null && player != null)
            {
                jumpFromPlayerSerach = true;
                _navParams.OpponentId = player.PlayerId;
                // Drops the old pairing's breakdown so Matches Played loads the new one.
                _h2hEventBreakdownData = null;
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
                if (_currentTab == 1)
                {
                    await LoadHead2HeadStats();
                }
                await OnTabItemChanged();
                jumpFromPlayerSerach = false;
            }
        }
        /// <summary>
        /// When the page was opened from a player profile, the tapped id goes back to that page
        /// through the "PlayerId" message and this page pops instead of stacking another profile.
        /// Otherwise the flag is set so returning here skips the reload, and a profile is pushed.
        /// </summary>
        private async void NavigateToPlayerProfile(string playerId)
        {
            if (_navParams.FromPlayerProfile)
            {
                MessagingCenter.Send(playerId, "PlayerId");
                await Navigation.PopAsync(false);
            }
            else
            {
                jumpFromPlayerSerach = true;
                await NavigateToAsync(new PlayerProfilePage(playerId, _associationType));
            }

        }
        /// <summary>
        /// All four header taps (player, opponent and both partners) go through
        /// NavigateToPlayerProfile.
        /// </summary>
        private void OnPlayerSelectedTapped(object sender, string playerId)
        {
            NavigateToPlayerProfile(playerId);
        }
        private void OnOpponentPlayerSelectedTapped(object sender, string opponentId)
        {
            NavigateToPlayerProfile(opponentId);
        }

        private void OnPlayerPartnerSelectedTapped(object sender, string playerPartnerId)
        {
            NavigateToPlayerProfile(playerPartnerId);
        }

        private void OnOpponentPlayerPartnerSelectedTapped(object sender, string opponentPartnerId)
        {
            NavigateToPlayerProfile(opponentPartnerId);
        }

        /// <summary>
        /// Fetches only when nothing is cached, a refresh is running or a swap is in progress.
        /// OtherTournaments are appended to Tournaments so the list shows both. Only a non-empty
        /// merged list is cached; otherwise MatchNotPlayed is shown and the template data is
        /// cleared.
        /// </summary>
        private async Task LoadHead2HeadEventBreakdown()
        {
            try
            {
                if (_h2hEventBreakdownData == null || RefreshView.IsRefreshing || jumpFromPlayerSerach)
                {
                    ActivityIndicator.ShowMessage = false;
                    var h2hEventBreakdownData = await _head2HeadService.GetHead2HeadEventBreakdownDataAsync(_typeOfMatch, _navParams.PlayerId,
                                                                                                                    _navParams.PartnerId, _navParams.OpponentId,
                                                                                                                    _navParams.OpponentPartnerId, _associationType);

                    if (h2hEventBreakdownData?.Data != null)
                    {
                        if (h2hEventBreakdownData.Data.OtherTournaments != null && h2hEventBreakdownData.Data.OtherTournaments.Any())
                        {
                            // Appends to the response's own Tournaments list, which therefore has
                            // to be non-null here; any exception goes to the catch.
                            h2hEventBreakdownData.Data.Tournaments.AddRange(h2hEventBreakdownData.Data.OtherTournaments);
                        }
                        if (h2hEventBreakdownData.Data.Tournaments != null && h2hEventBreakdownData.Data.Tournaments.Any())
                        {
                            _h2hEventBreakdownData = h2hEventBreakdownData;
                            EventBreakDownTemplate.EventBreakdownData = h2hEventBreakdownData.Data.Tournaments;
                            EventBreakDownTemplate.HasEventBreakdown = true;
                            EventBreakDownTemplate.IsVisible = true;
                            ActivityIndicator.IsVisible = false;
                        }
                        else
                        {
                            ActivityIndicator.IsVisible = true;
                            EventBreakDownTemplate.HasEventBreakdown = false;
                            EventBreakDownTemplate.EventBreakdownData = null;
                            ActivityIndicator.Message = AppResources.MatchNotPlayed;
                            ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                            ActivityIndicator.ShowMessage = true;
                            EventBreakDownTemplate.IsVisible = false;
                        }
                    }
                    else
                    {
                        ActivityIndicator.IsVisible = true;
                        EventBreakDownTemplate.HasEventBreakdown = false;
                        EventBreakDownTemplate.EventBreakdownData = null;
                        ActivityIndicator.Message = AppResources.MatchNotPlayed;
                        ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                        ActivityIndicator.ShowMessage = true;
                        EventBreakDownTemplate.IsVisible = false;
                    }
                }
                // Runs after every branch, including a cache hit with no fetch; on the empty path
                // HasEventBreakdown is false and the message stays on.
                EventBreakDownTemplate.IsVisible = true;
            }
            catch (Exception ex)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
                // Hides the indicator so only the error popup remains.
                ActivityIndicator.IsVisible = false;
            }
        }

        /// <summary>
        /// The sender is the tapped row's FlexLayout, whose BindingContext is the tournament. The
        /// flag is set so returning from the tournament profile skips the reload.
        /// </summary>
        private async void OnH2HEventSelectTapped(object sender, EventArgs e)
        {
            var eventDetail = (sender as FlexLayout).BindingContext as Scores.Models.Tournament;
            if (eventDetail != null)
            {
                var tournamentProfileNP = new TournamentProfileNP
                {
                    EventYear = CurrentEventYear,
                    EventId = eventDetail.EventId,
                    EventDisplayName = eventDetail.EventDisplayName,
                    AssociationType = _associationType
                };
                jumpFromPlayerSerach = true;
                await NavigateToAsync(new TournamentProfilePage(tournamentProfileNP));
            }
        }
        /// <summary>
        /// Uses the event's first match. A match id equal to the pairing's MatchId, ignoring case
        /// (e.g. "ms001" and "MS001"), pops back. A current-year event opens match details with
        /// both teams. Older events open the association's stats URL in the browser.
        /// </summary>
        private async void OnWinnerPlayerTapped(object sender, EventArgs e)
        {
            var eventDetail = (sender as StackLayout).BindingContext as Scores.Models.Tournament;
            if (eventDetail != null)
            {
                var match = eventDetail.Matches.FirstOrDefault();
                // String.Compare with ignoreCase true returns 0 for equal ids in any letter case.
                if (String.Compare(match.MatchId, _navParams.MatchId, true) == 0)
                {
                    await Navigation.PopAsync(false);
                }
                else if (eventDetail.EventYear == App.CurrentSettings.CurrentEventYear)
                {
                    MatchDetailNavParams matchDetailNavParams = new MatchDetailNavParams
                    {
                        EventYear = eventDetail.EventYear.ToString(),
                        EventId = eventDetail.EventId,
                        MatchId = match.MatchId,
                        PlayerId = match.PlayerTeam1.PlayerId,
                        PartnerId = match.PlayerTeam1.PartnerId,
                        OpponentId = match.PlayerTeam2.PlayerId,
                        OpponentPartnerId = match.PlayerTeam2.PartnerId,
                        HasMatchCompleted = true,
                        FromHead2Head = true,
                        AssociationType = _associationType,
                        EventType = eventDetail.EventType,
                        EventCity = eventDetail.EventCity
                    };
                    // Set so that OnAppearing skips reloading when the user comes back from match
                    // details.
                    jumpFromPlayerSerach = true;
                    await NavigateToAsync(new MatchDetailsPage(matchDetailNavParams));
                }
                else
                {
                    // Point to Stats webview
                    string url = _associationType == AssociationType.QUATEZO ?
                        string.Format(App.JointAppSettingsContent.QUATEZO.AppUrls.MatchStatsUrl, eventDetail.EventYear, eventDetail.EventId, match.MatchId).ToLower() :
                        string.Format(App.JointAppSettingsContent.LORVOTIX.AppUrls.MatchStatsUrl, eventDetail.EventYear, eventDetail.EventId.Trim(), match.MatchId).ToLower();
                    // The URL is the association's MatchStatsUrl formatted with event year, event
                    // id and match id, then lowercased; the LORVOTIX branch trims the event id
                    // first.
                    await Browser.OpenAsync(url);
                }
            }
        }
    }
}
