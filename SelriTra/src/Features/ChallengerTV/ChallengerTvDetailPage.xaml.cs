/*
 * Shows a list of ChallengerTV matches and plays the selected one in an embedded player. The list
 * comes either from the caller or from LoadData, which asks the service for videos using
 * VideoType, SourceId and EventYear. The selected match is held in _challengerTvMatch. LoadData,
 * OnVideoSelected and FilterItemSelectedEvent each set it and then call
 * OnVideoItemSelectedCommand, which fetches the playback URL. The title label, close button and ad
 * association come from the control template, which is wired up when the template is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SelriTra.Controls;
using SelriTra.Features.ChallengerTV.Models;
using SelriTra.Features.Player.Service;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Templates;
using SelriTra.Utils;

using Xamarin.Forms;
using SelriTra.Headers;
using SelriTra.Features.Localization;

namespace SelriTra.Features.ChallengerTV
{
    using Shell = Xamarin.Forms.Shell;
    public partial class ChallengerTvDetailPage : ContentBasePage
    {
        private readonly IChallengerTvService challengerTvService;
        private readonly IPlayerService _playerService;
        private readonly FilterHeaderControl NavFilterControl;
        /// <summary>
        /// Id of the filter item whose videos were last requested; selecting the same id again
        /// skips the reload.
        /// </summary>
        private int _currentMenuItem;
        /// <summary>
        /// VideoType, SourceId and EventYear are the query passed to GetVideosByAsync, and MatchId
        /// picks which returned match starts selected.
        /// </summary>
        private VideoBy VideoType;
        private string SourceId;
        private string MatchId;
        private short EventYear;
        /// <summary>
        /// Found in the control template by LoadNavigationMenu rather than declared in the page
        /// XAML.
        /// </summary>
        private Label TitleLabel;
        private BasicNavigationControlTemplate controlTemplate;

        public ChallengerTvDetailPage()
        {
            InitializeComponent();
            Shell.SetTabBarIsVisible(this, false);
            challengerTvService = ServiceLocator.Instance.Resolve<IChallengerTvService>();
            _playerService = ServiceLocator.Instance.Resolve<IPlayerService>();
        }
        /// <summary>
        /// Only stores the query; nothing loads here, because OnAppearing sees a null ItemsSource
        /// and runs LoadData.
        /// </summary>
        public ChallengerTvDetailPage(string eventId, string matchId,short eventYear, VideoBy videoBy) : this()
        {
            VideoType = videoBy;
            SourceId = eventId;
            MatchId = matchId;
            EventYear = eventYear;
        }

        /// <summary>
        /// The given list is shown as is, without a service call. When a match is given, the page
        /// takes that match's event and year as a tournament query, so a later reload stays on the
        /// same event.
        /// </summary>
        public ChallengerTvDetailPage(List<ChallengerTvMatch> ChallengerTvMatches, ChallengerTvMatch challengerTvMatch, VideoBy videoBy = VideoBy.Channel) : this()
        {
            VideosArticlesList.ItemsSource = ChallengerTvMatches;
            this._challengerTvMatch = challengerTvMatch;
            if (this._challengerTvMatch != null)
            {
                VideoType = VideoBy.Tournament;
                SourceId = challengerTvMatch.EventId;
                EventYear = challengerTvMatch.EventYear;
                SetPageTitle();
            }
        }

        /// <summary>
        /// Prefers EventTitle and falls back to EventNameSybase when it is blank. Tournament pages
        /// add a space and the localized Video word, so a blank EventTitle gives "EventNameSybase
        /// Video"; other types show the bare name.
        /// </summary>
        private void SetPageTitle()
        {
            if (this._challengerTvMatch == null)
                return;

            if (VideoType == VideoBy.Tournament)
                TitleLabel.Text = string.IsNullOrWhiteSpace(_challengerTvMatch.EventTitle) ? _challengerTvMatch.EventNameSybase + " " + AppResources.Video :
                _challengerTvMatch.EventTitle + " " + AppResources.Video;
            else
                TitleLabel.Text = string.IsNullOrWhiteSpace(_challengerTvMatch.EventTitle) ? _challengerTvMatch.EventNameSybase : _challengerTvMatch.EventTitle;
        }

        public ChallengerTvResponse VideoContent { get; }

        public string ChannelName { get; }
        /// <summary>
        /// Template parts only exist after this base call, so the navigation wiring has to happen
        /// here and not in the constructor.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadNavigationMenu();
        }

        private void LoadNavigationMenu()
        {
            controlTemplate = GetTemplateChild("BasicNavigationControlTemplateName") as BasicNavigationControlTemplate;
            (controlTemplate.FindByName("CloseBtn") as Button).Clicked += Backbtn_Clicked;
            TitleLabel = controlTemplate.FindByName("TitleName") as Label;
            // The page's XAML is loaded at run time, which sets the x:Name fields only after the
            // template is applied here, so the ad view is looked up by its name.
            this.FindByName<QUATEZOAdMobView>("QUATEZOAdMobViewControl").AssociationType = controlTemplate.CurrentAssociationType = AssociationType.QUATEZO;
        }

        /// <summary>
        /// Clears the flag before dropping the reference so the bound list item no longer shows as
        /// selected.
        /// </summary>
        private async void Backbtn_Clicked(object sender, EventArgs e)
        {
            if (_challengerTvMatch != null)
                _challengerTvMatch.IsSelected = false;
            _challengerTvMatch = null;
            VideoCollection = null;
            await OnBackPress();
        }

        /// <summary>
        /// A null ItemsSource means the event constructor was used and nothing is loaded yet.
        /// Otherwise a list was passed in, and the match is played only when the player has no
        /// source, so coming back to a playing page does not restart it.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (VideosArticlesList.ItemsSource == null)
                await LoadData();
            else if (VideoPlayer.Source == null && _challengerTvMatch != null)
            {
                _challengerTvMatch.IsSelected = true;
                await OnVideoItemSelectedCommand();
            }
        }

        public List<ChallengerTvMatch> VideoCollection { get; set; }
        public ChallengerTvMatch _challengerTvMatch { get; set; }

        /// <summary>
        /// The ad and the loading state are switched back in finally, so they are restored on
        /// success, on an empty result and on an exception alike.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                AdStack.IsVisible = false;
                stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.Loading;
                var VideoData = await challengerTvService.GetVideosByAsync(VideoType, SourceId, EventYear);
                if (VideoData?.Data?.ChallengerTvMatches != null && VideoData.Data.ChallengerTvMatches.Any())
                {
                    VideoCollection = VideoData.Data.ChallengerTvMatches;
                    VideoPortraitFrame.IsVisible = true;
                    VideoPlayer.IsVisible = false;
                    // Looks for the requested MatchId first; when it is absent from the new list,
                    // the first match is used. The Any check above guarantees that this is not
                    // null.
                    _challengerTvMatch = VideoCollection.FirstOrDefault(k => k.MatchId == MatchId);
                    _challengerTvMatch = _challengerTvMatch ?? VideoCollection.FirstOrDefault();
                    _challengerTvMatch.IsSelected = true;
                    SetPageTitle();
                    stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.None;
                    // ItemsSource is assigned after the selection flag is set, so the list first
                    // renders with the chosen match marked.
                    VideosArticlesList.ItemsSource = VideoCollection;
                    await OnVideoItemSelectedCommand();
                    ActivityIndicator.ShowMessage = false;
                    VideosArticlesList.IsVisible = VideoPlayer.IsVisible = MatchTitleLbl.IsVisible = true;
                }
                else
                {
                    // A null response or an empty match list hides the list and the player and
                    // shows an informational empty message instead.
                    VideosArticlesList.IsVisible = VideoPortraitFrame.IsVisible = VideoPlayer.IsVisible = MatchTitleLbl.IsVisible = false;
                    ActivityIndicator.Message = AppResources.EmptyMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
            }
            catch (Exception ex)
            {
                // Shows the user an error popup first, then records the exception.
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                ActivityIndicator.IsBusy = false;
                AdStack.IsVisible = true;
                stateLayoutManager.CurrentState = Xamarin.CommunityToolkit.UI.Views.LayoutState.None;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Shows the match thumbnail first and swaps to the player only once a non-empty
        /// authenticated playback URL comes back. A missing URL or a failed call leaves the
        /// thumbnail in place.
        /// </summary>
        private async Task OnVideoItemSelectedCommand()
        {
            ActivityIndicator.ShowMessage = false;
            // With no match selected, the player is emptied and a no-video error message is shown
            // in its place.
            if (_challengerTvMatch == null)
            {
                VideoPortraitFrame.IsVisible = true;
                VideoPlayer.IsVisible = false;
                VideoPlayer.Source = null;
                ActivityIndicator.Message = AppResources.NoVideoMsg;
                ActivityIndicator.MessageType = MessageTypes.ErrorMsg;
                ActivityIndicator.ShowMessage = true;
                VideoPortraitFrame.Source = null;
                return;
            }

            VideoPlayer.PageTitle = "ChallengerTV";
            VideoPlayer.VideoTitle = _challengerTvMatch.Title;
            MatchTitleLbl.Text = _challengerTvMatch.MatchTitle;
            LiveImg.IsVisible = _challengerTvMatch.IsLive;
            // The live badge column is 40 wide only while the badge is visible and 0 otherwise,
            // which gives the title that space.
            LiveImgColumn.Width= LiveImg.IsVisible?40:0;
            VideoPortraitFrame.Source = _challengerTvMatch.Image;
            VideoPortraitFrame.IsVisible = true;
            VideoPlayer.IsVisible = false;
            // Brings the video body back from any upward shift applied by
            // VideosArticlesList_Scrolled.
            await VideoBody.TranslateTo(0, 0);
            try
            {
                VideoResponse response = await challengerTvService.GetVideoDataAsync(_challengerTvMatch.EventId, _challengerTvMatch.MatchId, _challengerTvMatch.EventYear);

                // Telemetry is sent only when a video actually starts playing.
                if (response?.Data != null && !string.IsNullOrEmpty(response.Data.AuthenticatedMobileAppPlaybackUrl))
                {
                    VideoPlayer.IsVisible = true;
                    VideoPortraitFrame.IsVisible = false;
                    VideoPlayer.Source = response.Data.AuthenticatedMobileAppPlaybackUrl;
                    telemetryService.TrackEvent("appClick", "selectedItem", $"ChallengerTV/{_challengerTvMatch?.MatchTitle}");
                }
                else
                {
                    VideoPortraitFrame.IsVisible = true;
                    VideoPlayer.IsVisible = false;
                    VideoPlayer.Source = null;
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        /// <summary>
        /// Works only when ItemsSource is a List of matches. All flags are cleared first so exactly
        /// one item stays marked as selected.
        /// </summary>
        private async Task OnVideoSelected(ChallengerTvMatch videoArticle)
        {
            try
            {
                var v = ((VideosArticlesList.ItemsSource as List<ChallengerTvMatch>));
                if (v != null)
                {
                    foreach (var item in v)
                    {
                        item.IsSelected = false;
                    }
                    videoArticle.IsSelected = true;
                    _challengerTvMatch = videoArticle;
                    await OnVideoItemSelectedCommand();
                }
            }
            catch (Exception ex)
            {
                telemetryService.TrackException(ex);
            }
        }

        private async void OnVideoSelected_Tapped(object sender, EventArgs e)
        {
            if ((sender as VideoArticleTemplate).BindingContext is ChallengerTvMatch videoArticle)
                await OnVideoSelected(videoArticle);
        }

        /// <summary>
        /// Collapses the title area while scrolling down and restores it while scrolling up.
        /// TranslationY is rounded to an int, so only a resting position of 0 counts as expanded.
        /// </summary>
        private void VideosArticlesList_Scrolled(object sender, Xamarin.Forms.ItemsViewScrolledEventArgs e)
        {
            int value = Convert.ToInt32(VideoBody.TranslationY);
            if (value == 0 && e.VerticalDelta > 15)
            {
                // Uses the label height when it is over 30 and 40 otherwise; a 25-high label
                // therefore moves the body to -40.
                var tempTitleHeight = MatchTitleLbl.Height > 30 ? MatchTitleLbl.Height : 40;
                var yDelta = -1 * (tempTitleHeight);
                VideoBody.TranslateTo(0, yDelta, 150);
                Task.WhenAll(new[] { VideoBody.TranslateTo(0, yDelta, 150, Easing.CubicIn) });
            }
            else if (value != 0 && e.VerticalDelta < 0 && Math.Abs(e.VerticalDelta) > 10)
            {
                Task.WhenAll(new[] { VideoBody.TranslateTo(0, 0, 150, Easing.CubicOut) });
            }
        }

        /// <summary>
        /// Search runs only for 3 or more characters, and shorter or empty input clears the
        /// suggestions. A search that finds nobody leaves the previous suggestions in place. The
        /// busy indicator is reset in finally whatever the outcome.
        /// </summary>
        private async void NavFilterControl_OnSearchTap(object sender, string searchPlayer)
        {
            var navFilterControl = sender as FilterHeaderControl;
            try
            {
                navFilterControl.ShowIndicator = true;
                if (!string.IsNullOrEmpty(searchPlayer) && searchPlayer.Length >= 3)
                {
                    // Searches within the association type set on the template by
                    // LoadNavigationMenu, and falls back to LORVOTIX for any other value.
                    var playersList = await this._playerService.SearchPlayers(searchPlayer, controlTemplate.CurrentAssociationType == AssociationType.QUATEZO ? AssociationType.QUATEZO : AssociationType.LORVOTIX);
                    if (playersList != null && playersList.Count > 0)
                    {
                        playersList
                            .LastOrDefault((Func<PlayerInfo, bool>)(item => item.IsLastItem = true));
                        navFilterControl.PlayersItemSource = playersList;
                    }
                }
                else if (string.IsNullOrEmpty(searchPlayer) || (searchPlayer?.Length < 3))
                    navFilterControl.PlayersItemSource = null;
            }
            catch (Exception ex)
            {
                this.telemetryService.TrackException(ex);
            }
            finally
            {
                navFilterControl.ShowIndicator = false;
            }

        }

        /// <summary>
        /// FilterValue is updated before the duplicate check, so reselecting the current item still
        /// refreshes the shown text without a reload.
        /// </summary>
        private async void FilterItemSelectedEvent(object sender, EventArgs e)
        {
            var filterControl = sender as FilterHeaderControl;
            filterControl.FilterValue = filterControl.SelectedItem.Title;
            if (_currentMenuItem == filterControl.SelectedItem.Id)
                return;
            _currentMenuItem = filterControl.SelectedItem.Id;
            // The filter item's Id becomes the event id, and its Icon text is parsed as the event
            // year.
            SourceId = filterControl.SelectedItem.Id.ToString();
            EventYear = short.Parse(filterControl.SelectedItem.Icon);
            VideoType = VideoBy.Tournament;
            // Clearing the selection lets LoadData choose the match again from the new list: the
            // one matching MatchId if present, else the first.
            _challengerTvMatch = null;
            await LoadData();
            // Scrolls the list back to its top after the new data is loaded.
            VideosArticlesList.ScrollTo(0, -1, ScrollToPosition.Start, true);
        }
    }
}
