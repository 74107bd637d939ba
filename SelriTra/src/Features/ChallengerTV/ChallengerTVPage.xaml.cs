/*
 * Loads Challenger TV matches from a service resolved in the constructor, groups them by event and
 * shows one horizontal row of up to ten matches per event. OnApplyTemplate wires the header, and
 * OnAppearing calls LoadData only while no matches are held. LoadData stores a non-empty result in
 * ChallengerTvMatches and posts GenerateCollectionviews to the main thread. That method fills the
 * XAML row with the first group and builds extra rows in code for the others. Taps on a header, a
 * footer button or an item open ChallengerTvDetailPage with the full list and the chosen match,
 * and pull-to-refresh reruns LoadData.
 */
using SelriTra.Features.ChallengerTV.Models;
using SelriTra.Features.Config;
using SelriTra.Features.Localization;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Utils;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.ChallengerTV
{
    public partial class ChallengerTVPage : ContentBasePage
    {
        private readonly IChallengerTvService VideosService;
        /// <summary>
        /// Null until the first non-empty fetch. OnAppearing checks it, and every detail page
        /// receives the whole list.
        /// </summary>
        private List<ChallengerTvMatch> ChallengerTvMatches;
        /// <summary>
        /// Created on the first build only, so that repeated loads don't stack more tap handlers on
        /// ChannelStack1.
        /// </summary>
        private TapGestureRecognizer ChannelStack1TapRecognizer;

        public ChallengerTVPage()
        {
            InitializeComponent();

            VideosService = ServiceLocator.Instance.Resolve<IChallengerTvService>();

            // A non-default PreferredFont gets the taller sizes (260 and 30); otherwise the sizes
            // are 240 and 20.
            if (AppConfig.PreferredFont != default)
            {
                Video.Height = 260;
                VideoTitle.Height = 30;
            }
            else
            {
                Video.Height = 240;
                VideoTitle.Height = 20;
            }
        }


        /// <summary>
        /// GetTemplateChild only finds template parts after the template is applied, so the header
        /// is wired here rather than in the constructor.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadNavigationMenu();
        }

        private void LoadNavigationMenu()
        {
            var navigationControl = GetTemplateChild("BasicNavigationControlTemplateName") as Headers.BasicNavigationControlTemplate;
            navigationControl.FindByName<Button>("CloseBtn").Clicked += Backbtn_Clicked;
            navigationControl.FindByName<Label>("TitleName").Text = "Challenger TV";
            navigationControl.CurrentAssociationType = AssociationType.QUATEZO;
        }

        private async void Backbtn_Clicked(object sender, EventArgs e)
        {
            await OnBackPress();
        }


        /// <summary>
        /// Returning from a detail page keeps the loaded rows without fetching again. A null or
        /// empty list triggers another fetch.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (ChallengerTvMatches == null || !ChallengerTvMatches.Any())
            {
                await LoadData();
            }
        }

        private async Task LoadData()
        {
            try
            {

                // During pull-to-refresh the refresh spinner already shows progress, so the
                // loading state is only set for the first load.
                if (!refreshView.IsRefreshing)
                {
                    stateLayoutManager.CurrentState = LayoutState.Loading;
                }

                ChallengerTvResponse response = await VideosService.GetChallengerTournamentsAsync();

                // Only a non-empty result replaces the stored matches. A null or empty response
                // leaves the previous list and shows the empty message instead.
                if (response?.Data?.ChallengerTvMatches != null && response.Data.ChallengerTvMatches.Any())
                {
                    ChallengerTvMatches = response?.Data?.ChallengerTvMatches;
                    // The rows are built on the main thread in a posted callback. The finally
                    // block below has already reset the state by the time they appear.
                    Device.BeginInvokeOnMainThread(() => GenerateCollectionviews(ChallengerTvMatches));
                    telemetryService.TrackEvent("screenView", "screenName", "ChallengerTV");
                    return;
                }

                ActivityIndicator.Message = AppResources.EmptyMsg;
                ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                ActivityIndicator.ShowMessage = true;
            }
            catch (Exception ex)
            {
                // On failure an error popup is shown and the exception is logged. The finally
                // block still clears the busy flag and the layout state.
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(ex);
            }
            finally
            {
                // IsBusy is the flag RefreshView_Refreshing checks, so clearing it here allows the
                // next refresh.
                ActivityIndicator.IsBusy = false;
                stateLayoutManager.CurrentState = LayoutState.None;
            }
        }

        /// <summary>
        /// Expects a non-empty list, because it indexes element 0 directly. LoadData only calls it
        /// after checking for items.
        /// </summary>
        private void GenerateCollectionviews(List<ChallengerTvMatch> videoChannels)
        {
            // Removes the rows built by a previous load so that a refresh doesn't duplicate them.
            // The XAML row for the first group is reused instead.
            StackLayoutCollection.Children.Clear();

            // LINQ GroupBy keeps the order in which each key first appears. For EventIds A, B, A,
            // C the groups are [A, A], [B], [C]: A fills the XAML row, and B and C get rows built
            // in code.
            var GroupedList = videoChannels.GroupBy(u => u.EventId).Select(grp => grp.ToList()).ToList();

            var eventTitle = videoChannels[0].EventTitle;

            // A blank EventTitle falls back to EventNameSybase; the code-built rows use the same
            // rule.
            ChannelTitleLbl1.Text = string.IsNullOrWhiteSpace(eventTitle) ? videoChannels[0].EventNameSybase : eventTitle;

            VideoCollection1.ItemsSource = GroupedList[0].Take(10);

            // The group's first match tells SeeAllBtn_Clicked which event was chosen.
            TopVideoSeeAllButton.CommandParameter = GroupedList[0][0];

            // The header recognizer is added once and reused, and only its parameter is updated
            // on each load.
            if (ChannelStack1TapRecognizer == null)
            {
                ChannelStack1TapRecognizer = new TapGestureRecognizer();
                ChannelStack1TapRecognizer.Tapped += SeeAllBtn_Clicked;
                ChannelStack1.GestureRecognizers.Add(ChannelStack1TapRecognizer);
            }
            ChannelStack1TapRecognizer.CommandParameter = GroupedList[0][0];

            // Starts at 1 because group 0 is already shown in the XAML views.
            for (int i = 1; i < GroupedList.Count; i++)
            {
                // A failure in one group is logged and that group is skipped, so later groups
                // still render. A failure after the header is added leaves that header without its
                // list.
                try
                {
                    var videoList = GroupedList[i][0];
                    var stackLayout = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal
                    };

                    var titleLabel = new Label
                    {
                        Margin = new Thickness(6, 0, 0, 0),
                        Text = string.IsNullOrWhiteSpace(videoList.EventTitle) ? videoList.EventNameSybase : videoList.EventTitle,
                        Style = Application.Current.Resources["ChannelTitleLabelStyle"] as Style,
                    };

                    var seeAllImg = new Image
                    {
                        Source = (FontImageSource)Application.Current.Resources["ArrowRightIconGrey"],
                        HeightRequest = 15,
                        WidthRequest = 15,
                        VerticalOptions = LayoutOptions.Center
                    };

                    stackLayout.Children.Add(titleLabel);
                    stackLayout.Children.Add(seeAllImg);

                    var seeAllBtnRecognizer = new TapGestureRecognizer();
                    seeAllBtnRecognizer.Tapped += SeeAllBtn_Clicked;
                    seeAllBtnRecognizer.CommandParameter = GroupedList[i][0];
                    stackLayout.GestureRecognizers.Add(seeAllBtnRecognizer);

                    StackLayoutCollection.Children.Add(stackLayout);

                    var seeAllButton = new Button
                    {
                        ImageSource = (FontImageSource)Application.Current.Resources["ArrowRightIconGrey"]
                    };
                    seeAllButton.Clicked += SeeAllBtn_Clicked;
                    // FooterBtnStyle comes from the page's own resources, unlike the styles read
                    // from Application.Current. A missing key yields a null style.
                    seeAllButton.Style = Resources["FooterBtnStyle"] as Style;
                    seeAllButton.CommandParameter = GroupedList[i][0];

                    var collectionView = new CollectionView
                    {
                        ItemsUpdatingScrollMode = ItemsUpdatingScrollMode.KeepLastItemInView,
                        HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                        HeightRequest = 180,
                        ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal),
                        Footer = seeAllButton,
                        ItemTemplate = new DataTemplate(() =>
                        {
                            var grid = new Grid { Padding = new Thickness(8, 0), HeightRequest = 180 };

                            grid.RowDefinitions.Add(new RowDefinition { Height = 106 });
                            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 156 });

                            var image = new FFImageLoading.Forms.CachedImage();
                            image.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "Image");

                            // All four corners are rounded by 3. CropWidthRatio 1.5 crops the
                            // image wider than tall, close to the 156 by 106 cell.
                            var cropTransformation = new CornersTransformation
                            {
                                TopLeftCornerSize = 3,
                                TopRightCornerSize = 3,
                                BottomLeftCornerSize = 3,
                                BottomRightCornerSize = 3,
                                CropWidthRatio = 1.5,
                                CornersTransformType = CornerTransformType.TopLeftRounded | CornerTransformType.TopRightRounded | CornerTransformType.BottomLeftRounded | CornerTransformType.BottomRightRounded
                            };

                            image.Transformations.Add(cropTransformation);

                            grid.Children.Add(image);
                            Grid.SetRow(image, 0);

                            var videoTitleLabel = new Label
                            {
                                Style = Application.Current.Resources["VideoTitleStyle"] as Style,
                                MaxLines = 2
                            };

                            var liveImage = new FFImageLoading.Forms.CachedImage
                            {
                                Style = Resources["LiveImgStyle"] as Style,
                            };

                            grid.Children.Add(liveImage);
                            Grid.SetRow(liveImage, 0);
                            liveImage.SetBinding(Grid.IsVisibleProperty, "IsLive");

                            videoTitleLabel.SetBinding(Label.TextProperty, "MatchTitle");
                            grid.Children.Add(videoTitleLabel);
                            Grid.SetRow(videoTitleLabel, 1);

                            var videoTapRecognizer = new TapGestureRecognizer();
                            videoTapRecognizer.Tapped += OnVideoSelectedTapped;
                            // Binding to "." passes the bound match itself as the tap parameter,
                            // which OnVideoSelectedTapped reads.
                            videoTapRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                            grid.GestureRecognizers.Add(videoTapRecognizer);
                            return grid;
                        }),
                        ItemsSource = GroupedList[i].Take(10),
                    };

                    StackLayoutCollection.Children.Add(collectionView);
                }
                catch (Exception ex)
                {
                    telemetryService.TrackException(ex);
                }
            }
            // The first row is only made visible after all rows are built.
            ChannelStack1.IsVisible = VideoCollection1.IsVisible = true;
        }

        /// <summary>
        /// Buttons carry the match in their CommandParameter, while tap recognizers deliver it in
        /// TappedEventArgs.Parameter, so both are checked.
        /// </summary>
        private async void SeeAllBtn_Clicked(object sender, EventArgs e)
        {
            ChallengerTvMatch? ytube = null;

            if ((sender as Button)?.CommandParameter is ChallengerTvMatch cparam)
            {
                ytube = cparam;
            }
            else if ((e as TappedEventArgs)?.Parameter is ChallengerTvMatch param)
            {
                ytube = param;
            }

            // Navigation happens even if neither source held a match, in which case ytube is null.
            await NavigateToAsync(new ChallengerTvDetailPage(ChallengerTvMatches, ytube, VideoBy.Channel));
        }

        private async void OnVideoSelectedTapped(object sender, EventArgs e)
        {
            // Item taps navigate only when the parameter is a match.
            if ((e as TappedEventArgs)?.Parameter is ChallengerTvMatch ytube)
            {
                await NavigateToAsync(new ChallengerTvDetailPage(ChallengerTvMatches, ytube, VideoBy.Channel));
            }
        }

        private async void OnNavigateBackTapped(object sender, EventArgs e)
        {
            await OnBackPress();
        }


        private async void RefreshView_Refreshing(object sender, EventArgs e)
        {
            // Ignores a pull while a load is still marked busy.
            if (ActivityIndicator.IsBusy)
                return;
            CloseErrorPopup();
            ActivityIndicator.ShowMessage = false;
            // Setting IsRefreshing before LoadData makes it skip the Loading state. It is cleared
            // again once the load, including its error handling, finishes.
            refreshView.IsRefreshing = true;
            await LoadData();
            refreshView.IsRefreshing = false;
        }
    }
}
