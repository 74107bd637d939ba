/*
 * Builds the tournament scores page entirely in code. It registers a header control template and
 * the placeholder templates as page resources, then lays out a two-row root grid with the content
 * area above and an ad banner below. The content area stacks a fade strip, an activity indicator,
 * a state layout and a grid that holds every tab in the same cell, and it wires each tab's events
 * to handlers on the page. The state layout shows placeholder cards for the bound custom state.
 * The banner's visibility and its ad unit id both follow the ad view's AssociationType, through a
 * converter and through data triggers built by CreateAdUnitTrigger.
 */
using static SelriTra.Constants;
using SelriTra.Controls;
using SelriTra.Convertors;
using SelriTra.Features.JaltaNixScores;
using SelriTra.Features.JaltaNixScores.Templates;
using SelriTra.Features.Head2Head;
using SelriTra.Features.Scores.Templates;
using SelriTra.Headers;
using SelriTra.Models;
using SelriTra.Pages;
using SelriTra.Services;
using Plugin.Multilingual;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Scores
{
    using Shell = Xamarin.Forms.Shell;
    public partial class CurrentTournamentScoresPage : ContentBasePage
    {
        // The views InitializeComponent creates (the page has no .xaml to generate them).
        private CurrentTournamentScoresPage CurrentTournamentScoresPageName;
        private ActivityStatusGrid ActivityIndicator;
        private TournamentScoresLiveTemplate LiveTab;
        private JaltaNixScoreLiveTemplate JaltaNixLiveTab;
        private TournamentScoresCompletedTemplate CompleteTab;
        private JaltaNixResultTemplate ResultTab;
        private TournamentScoresScheduleTemplate ScheduleTab;
        private TournamentScoresDrawsTemplate DrawsTab;
        private JaltaNixScoresDrawTemplate JaltaNixDrawsTab;
        private JaltaNixGroupStandingsTemplate JaltaNixGroupStandingTab;
        private GroupStandingsTemplate FinalsGroupStandingTab;
        private JaltaNixScoresScheduleTemplate QuatezoScheduleTab;
        private Grid AdGrid;
        private QUATEZOAdMobView QUATEZOAdMobViewName;

        /// <summary>
        /// Builds the page in code. QUATEZOAdMobViewName must exist before the AdGrid binding and the
        /// ad triggers, which read the field as their source when they are created. The state
        /// layout and every tab share content row 3. Only DrawsTab starts visible. Both swipe
        /// directions go to one handler.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            var adMobVisibilityConvertor = new AdMobVisibilityConvertor();

            CurrentTournamentScoresPageName = this;
            ActivityIndicator = new ActivityStatusGrid();
            LiveTab = new TournamentScoresLiveTemplate();
            JaltaNixLiveTab = new JaltaNixScoreLiveTemplate();
            CompleteTab = new TournamentScoresCompletedTemplate();
            ResultTab = new JaltaNixResultTemplate();
            ScheduleTab = new TournamentScoresScheduleTemplate();
            DrawsTab = new TournamentScoresDrawsTemplate();
            JaltaNixDrawsTab = new JaltaNixScoresDrawTemplate();
            JaltaNixGroupStandingTab = new JaltaNixGroupStandingsTemplate();
            FinalsGroupStandingTab = new GroupStandingsTemplate();
            QuatezoScheduleTab = new JaltaNixScoresScheduleTemplate();
            AdGrid = new Grid();
            QUATEZOAdMobViewName = new QUATEZOAdMobView();

            Resources = resources;

            var tournamentHeaderControl = new ControlTemplate();
            ((IDataTemplate)tournamentHeaderControl).LoadTemplate = ((IDataTemplate)CreateTournamentHeaderTemplate()).LoadTemplate;
            resources.Add("TournamentHeaderControl", tournamentHeaderControl);
            resources.Add("InverseBoolConverter", new InverseBoolConverter());
            resources.Add("AdMobVisibilityConvertor", adMobVisibilityConvertor);

            var emptyMatchCardTemplate = new DataTemplate();
            ((IDataTemplate)emptyMatchCardTemplate).LoadTemplate = ((IDataTemplate)CreateEmptyMatchesTemplate()).LoadTemplate;
            resources.Add("EmptyMatchCardTemplateName", emptyMatchCardTemplate);

            var emptyTieResultTemplate = new DataTemplate();
            ((IDataTemplate)emptyTieResultTemplate).LoadTemplate = ((IDataTemplate)CreateEmptyTieResultsTemplate()).LoadTemplate;
            resources.Add("EmptyTieResultTemplateName", emptyTieResultTemplate);

            var emptyGroupStandingTemplate = new DataTemplate();
            ((IDataTemplate)emptyGroupStandingTemplate).LoadTemplate = ((IDataTemplate)CreateEmptyGroupStandingsTemplate()).LoadTemplate;
            resources.Add("EmptyGroupStandingTemplateName", emptyGroupStandingTemplate);

            var emptyDrawsTemplate = new DataTemplate();
            ((IDataTemplate)emptyDrawsTemplate).LoadTemplate = ((IDataTemplate)CreateEmptyDrawsTemplate()).LoadTemplate;
            resources.Add("EmptyDrawsTemplateName", emptyDrawsTemplate);

            var emptyTeamDrawsTemplate = new DataTemplate();
            ((IDataTemplate)emptyTeamDrawsTemplate).LoadTemplate = ((IDataTemplate)CreateEmptyTeamDrawsTemplate()).LoadTemplate;
            resources.Add("EmptyTeamDrawsTemplateName", emptyTeamDrawsTemplate);

            Shell.SetNavBarHasShadow(this, false);
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Padding = new Thickness(0);
            ControlTemplate = tournamentHeaderControl;
            AutomationId = "Scores.Tournament";

            var rootGrid = new Grid { RowSpacing = 0 };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var contentGrid = new Grid { Margin = new Thickness(0), RowSpacing = 0 };
            Grid.SetRow(contentGrid, 0);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var headerFadeGrid = new Grid
            {
                HeightRequest = 5,
                Margin = new Thickness(-40, 0),
                Background = new RadialGradientBrush
                {
                    GradientStops =
                    {
                        new GradientStop { Color = (Color)Application.Current.Resources["PrimaryGrayFadeColor"], Offset = 0.1f },
                        new GradientStop { Color = (Color)Application.Current.Resources["SecondaryGrayFadeColor"], Offset = 1f }
                    }
                }
            };
            Grid.SetColumn(headerFadeGrid, 0);
            Grid.SetRow(headerFadeGrid, 1);
            contentGrid.Children.Add(headerFadeGrid);

            Grid.SetRow(ActivityIndicator, 2);
            ActivityIndicator.Margin = new Thickness(0);
            contentGrid.Children.Add(ActivityIndicator);

            var stateLayout = new StackLayout { IsClippedToBounds = true, Margin = new Thickness(0, 30, 0, 0) };
            Grid.SetRow(stateLayout, 3);
            stateLayout.SetBinding(Xamarin.CommunityToolkit.UI.Views.StateLayout.CurrentStateProperty, "CurrentState");
            stateLayout.SetValue(Xamarin.CommunityToolkit.UI.Views.StateLayout.AnimateStateChangesProperty, false);
            stateLayout.SetBinding(Xamarin.CommunityToolkit.UI.Views.StateLayout.CurrentCustomStateKeyProperty, "CustomState");
            var stateViews = Xamarin.CommunityToolkit.UI.Views.StateLayout.GetStateViews(stateLayout);
            stateViews.Add(new StateView { StateKey = LayoutState.Custom, CustomStateKey = "MatchCard", RepeatCount = 2, Template = emptyMatchCardTemplate });
            stateViews.Add(new StateView { StateKey = LayoutState.Custom, CustomStateKey = "GroupStanding", RepeatCount = 4, Template = emptyGroupStandingTemplate });
            stateViews.Add(new StateView { StateKey = LayoutState.Custom, CustomStateKey = "TeamDraw", Template = emptyTeamDrawsTemplate });
            stateViews.Add(new StateView { StateKey = LayoutState.Custom, CustomStateKey = "Result", RepeatCount = 4, Template = emptyTieResultTemplate });
            stateViews.Add(new StateView { StateKey = LayoutState.Custom, CustomStateKey = "Draw", Template = emptyDrawsTemplate });
            contentGrid.Children.Add(stateLayout);

            var tabsGrid = new Grid();
            Grid.SetRow(tabsGrid, 3);
            var swipeRight = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            swipeRight.Swiped += SwipeGestureRecognizer_Swiped;
            tabsGrid.GestureRecognizers.Add(swipeRight);
            var swipeLeft = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
            swipeLeft.Swiped += SwipeGestureRecognizer_Swiped;
            tabsGrid.GestureRecognizers.Add(swipeLeft);

            Grid.SetRow(LiveTab, 0);
            LiveTab.IsVisible = false;
            LiveTab.Refreshing += ListView_Refreshing;
            LiveTab.MatchStatsTapped += OnMatchTapped;
            LiveTab.H2HTapped += OnHead2HeadTapped;
            LiveTab.WatchTapped += OnWatchTapped;
            LiveTab.LiveTvSponsorTapped += (s, e) => OnLiveTVSponsorTapped();
            LiveTab.ItemAppeared += ListView_ItemAppeared;
            LiveTab.PlayerTapped += OnPlayer_Tapped;
            tabsGrid.Children.Add(LiveTab);

            Grid.SetRow(JaltaNixLiveTab, 0);
            JaltaNixLiveTab.IsVisible = false;
            JaltaNixLiveTab.Refreshing += RefreshView_Refreshing;
            JaltaNixLiveTab.TieSummaryTapped += OnTieSummaryTapped;
            JaltaNixLiveTab.MatchStatsTapped += OnMatchTapped;
            JaltaNixLiveTab.H2HTapped += OnHead2HeadTapped;
            JaltaNixLiveTab.WatchTapped += OnWatchTapped;
            JaltaNixLiveTab.PlayerTapped += OnPlayer_Tapped;
            tabsGrid.Children.Add(JaltaNixLiveTab);

            Grid.SetRow(CompleteTab, 0);
            CompleteTab.Refreshing += ListView_Refreshing;
            CompleteTab.IsVisible = false;
            CompleteTab.OnStatsTapped += OnMatchTapped;
            CompleteTab.OnH2HTapped += OnHead2HeadTapped;
            CompleteTab.WatchTapped += OnWatchTapped;
            CompleteTab.CompletedScoresDateTapped += CompleteTab_CompletedScoresDateTapped;
            CompleteTab.ItemAppeared += ListView_ItemAppeared;
            CompleteTab.PlayerTapped += OnPlayer_Tapped;
            tabsGrid.Children.Add(CompleteTab);

            Grid.SetRow(ResultTab, 0);
            ResultTab.IsVisible = false;
            ResultTab.Refreshing += ListView_Refreshing;
            ResultTab.ItemAppeared += ListView_ItemAppeared;
            ResultTab.MatchStatsTapped += OnMatchTapped;
            ResultTab.H2HTapped += OnHead2HeadTapped;
            ResultTab.WatchTapped += OnWatchTapped;
            ResultTab.PlayerTapped += OnPlayer_Tapped;
            ResultTab.TieSummaryTapped += OnTieSummaryTapped;
            ResultTab.JaltaNixResultFilterTapped += ResultTab_JaltaNixResultFilterTapped;
            tabsGrid.Children.Add(ResultTab);

            Grid.SetRow(ScheduleTab, 0);
            ScheduleTab.IsVisible = false;
            ScheduleTab.Refreshing += ListView_Refreshing;
            ScheduleTab.MatchStatsTapped += OnMatchTapped;
            ScheduleTab.H2HTapped += OnHead2HeadTapped;
            ScheduleTab.PlayerTapped += ScheduleTab_PlayerTapped;
            ScheduleTab.MatchScheduleDateTapped += ScheduleTab_MatchScheduleDateTapped;
            ScheduleTab.ItemAppeared += ListView_ItemAppeared;
            tabsGrid.Children.Add(ScheduleTab);

            Grid.SetRow(DrawsTab, 0);
            DrawsTab.IsVisible = true;
            DrawsTab.Refreshing += ListView_Refreshing;
            DrawsTab.DrawItemTapped += DrawsTab_DrawItemTapped;
            tabsGrid.Children.Add(DrawsTab);

            Grid.SetRow(JaltaNixDrawsTab, 0);
            JaltaNixDrawsTab.IsVisible = false;
            JaltaNixDrawsTab.Refreshing += RefreshView_Refreshing;
            JaltaNixDrawsTab.TeamDrawItemTapped += TeamDrawsTab_DrawItemTapped;
            tabsGrid.Children.Add(JaltaNixDrawsTab);

            Grid.SetRow(JaltaNixGroupStandingTab, 0);
            JaltaNixGroupStandingTab.IsVisible = false;
            JaltaNixGroupStandingTab.Refreshing += RefreshView_Refreshing;
            JaltaNixGroupStandingTab.HereTapped += JaltaNixGroupStandingTab_HereTapped;
            JaltaNixGroupStandingTab.FilterControlSelectedTapped += OnGroupStandingFilterTapped;
            tabsGrid.Children.Add(JaltaNixGroupStandingTab);

            Grid.SetRow(FinalsGroupStandingTab, 0);
            FinalsGroupStandingTab.IsVisible = false;
            FinalsGroupStandingTab.Refreshing += RefreshView_Refreshing;
            FinalsGroupStandingTab.HereTapped += FinalsGroupStandingTab_HereTapped;
            FinalsGroupStandingTab.FilterControlSelectedTapped += OnGroupStandingFilterTapped;
            tabsGrid.Children.Add(FinalsGroupStandingTab);

            Grid.SetRow(QuatezoScheduleTab, 0);
            QuatezoScheduleTab.IsVisible = false;
            QuatezoScheduleTab.Refreshing += RefreshView_Refreshing;
            QuatezoScheduleTab.TieSummaryTapped += OnTieSummaryTapped;
            QuatezoScheduleTab.JaltaNixScheduleDateTapped += ScheduleTab_MatchScheduleDateTapped;
            QuatezoScheduleTab.ScheduleMatchTapped += OnMatchTapped;
            QuatezoScheduleTab.H2HTapped += OnHead2HeadTapped;
            QuatezoScheduleTab.PlayerTapped += ScheduleTab_PlayerTapped;
            tabsGrid.Children.Add(QuatezoScheduleTab);

            contentGrid.Children.Add(tabsGrid);
            rootGrid.Children.Add(contentGrid);

            Grid.SetRow(AdGrid, 1);
            AdGrid.Style = (Style)Application.Current.Resources["AdGrid"];
            AdGrid.SetBinding(IsVisibleProperty, new Binding("AssociationType", converter: adMobVisibilityConvertor, source: QUATEZOAdMobViewName));
            AdGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8) });
            AdGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            AdGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8) });
            AdGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            AdGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            AdGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var adFadeGrid = new Grid
            {
                Background = new LinearGradientBrush
                {
                    EndPoint = new Point(0, 1),
                    GradientStops =
                    {
                        new GradientStop { Color = (Color)Application.Current.Resources["PrimaryGrayFadeColor"], Offset = 0.1f },
                        new GradientStop { Color = (Color)Application.Current.Resources["SecondaryGrayFadeColor"], Offset = 1f }
                    }
                }
            };
            Grid.SetRow(adFadeGrid, 0);
            Grid.SetColumn(adFadeGrid, 0);
            Grid.SetColumnSpan(adFadeGrid, 3);
            AdGrid.Children.Add(adFadeGrid);

            Grid.SetRow(QUATEZOAdMobViewName, 1);
            Grid.SetColumn(QUATEZOAdMobViewName, 1);
            QUATEZOAdMobViewName.SetBinding(IsVisibleProperty, new Binding("IsVisible", source: AdGrid));
            QUATEZOAdMobViewName.Style = (Style)Application.Current.Resources["StandardBannerStyle"];
            QUATEZOAdMobViewName.Triggers.Add(CreateAdUnitTrigger("QUATEZO", "ANDROID_AD_UNIT_ID_PLACEHOLDER_1", "IOS_AD_UNIT_ID_PLACEHOLDER_1"));
            QUATEZOAdMobViewName.Triggers.Add(CreateAdUnitTrigger("LORVOTIX", "ANDROID_AD_UNIT_ID_PLACEHOLDER_2", "IOS_AD_UNIT_ID_PLACEHOLDER_2"));
            QUATEZOAdMobViewName.Triggers.Add(CreateAdUnitTrigger("UC", "ANDROID_AD_UNIT_ID_PLACEHOLDER_3", "IOS_AD_UNIT_ID_PLACEHOLDER_3"));
            AdGrid.Children.Add(QUATEZOAdMobViewName);

            rootGrid.Children.Add(AdGrid);
            Content = rootGrid;
        }

        /// <summary>
        /// Returns a trigger that sets the ad view's AdUnitId when its AssociationType equals
        /// associationType. For example, "UC" selects the third pair of ids.
        /// </summary>
        private DataTrigger CreateAdUnitTrigger(string associationType, string androidAdUnitId, string iosAdUnitId)
        {
            return new DataTrigger(typeof(QUATEZOAdMobView))
            {
                Binding = new Binding("AssociationType", source: QUATEZOAdMobViewName),
                Value = associationType,
                Setters =
                {
                    new Setter
                    {
                        // The OnPlatform value resolves to the id listed for the platform the app
                        // is running on.
                        Property = QUATEZOAdMobView.AdUnitIdProperty,
                        Value = new OnPlatform<string>
                        {
                            Platforms =
                            {
                                new On { Platform = new[] { Device.Android }, Value = androidAdUnitId },
                                new On { Platform = new[] { Device.iOS }, Value = iosAdUnitId }
                            }
                        }
                    }
                }
            };
        }
    }
}
