/*
 * Builds two team rows in code, binding headshots, flags and names, with IsDoubles toggling the
 * partner parts.
 */
using SelriTra.Convertors;
using SelriTra.ViewModels;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    public partial class ScheduleScoresMatchTeamGrid : Grid
    {
        /// <summary>
        /// Registers named elements last, once every child has been built and assigned.
        /// </summary>
        private void InitializeComponent()
        {
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("ScheduleScoresMatchTeamGridName", this);
            if (StyleId == null)
                StyleId = "ScheduleScoresMatchTeamGridName";

            void Register(string name, object element)
            {
                nameScope.RegisterName(name, element);
                if (element is Element namedElement && namedElement.StyleId == null)
                    namedElement.StyleId = name;
            }

            object ApplicationResource(string key) => Application.Current.Resources[key];

            Binding DoublesBinding() => new Binding("IsDoubles", source: this);

            // Resources
            var flagIconStyle = new Style(typeof(CachedImage))
            {
                BasedOn = (Style)ApplicationResource("FlagImageStyle")
            };
            flagIconStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(8, 0, 0, 0) });
            flagIconStyle.Setters.Add(new Setter { Property = CachedImage.AspectProperty, Value = Aspect.AspectFit });

            var playerNameStyle = new Style(typeof(Label))
            {
                BasedOn = (Style)ApplicationResource("BaseLabelStyle")
            };
            playerNameStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            playerNameStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            playerNameStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            playerNameStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = 1d });
            playerNameStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(8, 0, 0, 0) });

            var playerIconStyle = new Style(typeof(CachedImage));
            playerIconStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 20d });
            playerIconStyle.Setters.Add(new Setter { Property = CachedImage.AspectProperty, Value = Aspect.AspectFit });
            playerIconStyle.Setters.Add(new Setter { Property = CachedImage.LoadingPlaceholderProperty, Value = ApplicationResource("DefaultQUATEZOPlayerHeadShot") });
            playerIconStyle.Setters.Add(new Setter { Property = CachedImage.ErrorPlaceholderProperty, Value = ApplicationResource("DefaultQUATEZOPlayerHeadShot") });

            var nullToBoolConverter = new NullToBoolConverter();
            var orgToHeadshotConvertor = new OrgToHeadshotConvertor();

            Resources = new ResourceDictionary
            {
                { "FlagIconStyle", flagIconStyle },
                { "PlayerNameStyle", playerNameStyle },
                { "PlayerIconStyle", playerIconStyle },
                { "NullToBoolConverter", nullToBoolConverter },
                { "OrgToHeadshotConvertor", orgToHeadshotConvertor },
                { "HeadshotColorTypeConvertor", new HeadshotColorTypeConvertor() },
                { "HeadshotBorderColorTypeConvertor", new HeadshotBorderColorTypeConvertor() }
            };

            ColumnSpacing = 0;
            RowSpacing = 0;

            var doublesSpacingTrigger = new DataTrigger(typeof(Grid)) { Binding = DoublesBinding(), Value = "True" };
            doublesSpacingTrigger.Setters.Add(new Setter { Property = RowSpacingProperty, Value = 6d });
            Triggers.Add(doublesSpacingTrigger);

            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // Builders for the repeated parts of each team row
            Grid CreateTeamGrid(int row, ColumnDefinition headshotColumn)
            {
                var teamGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
                Grid.SetRow(teamGrid, row);
                teamGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                teamGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                headshotColumn.Width = new GridLength(24);
                teamGrid.ColumnDefinitions.Add(headshotColumn);
                teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                return teamGrid;
            }

            DataTrigger HideWhenTbd(Type targetType, string playerIdPath)
            {
                var trigger = new DataTrigger(targetType) { Binding = new Binding(playerIdPath), Value = "TBD" };
                trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
                return trigger;
            }

            PlayerHeadshotControl CreateHeadshot(string playerIdPath, string playerType)
            {
                var headshot = new PlayerHeadshotControl();
                headshot.SetBinding(PlayerHeadshotControl.OrgProperty, new Binding("Tour"));
                var imageBinding = new MultiBinding { Converter = orgToHeadshotConvertor };
                imageBinding.Bindings.Add(new Binding(playerIdPath));
                imageBinding.Bindings.Add(new Binding("Tour"));
                imageBinding.Bindings.Add(DoublesBinding());
                imageBinding.Bindings.Add(new Binding(".", source: playerType));
                headshot.SetBinding(PlayerHeadshotControl.ImageSourceProperty, imageBinding);
                headshot.Triggers.Add(HideWhenTbd(typeof(PlayerHeadshotControl), playerIdPath));
                return headshot;
            }

            void PlaceMainHeadshot(PlayerHeadshotControl headshot)
            {
                Grid.SetRow(headshot, 0);
                Grid.SetRowSpan(headshot, 2);
                Grid.SetColumn(headshot, 0);
                headshot.Margin = new Thickness(0, -2, 0, 0);
            }

            StackLayout CreatePartnerHeadshotLayout(PlayerHeadshotControl partnerHeadshot, string partnerIdPath)
            {
                var layout = new StackLayout { VerticalOptions = LayoutOptions.Center };
                Grid.SetRow(layout, 0);
                Grid.SetRowSpan(layout, 2);
                Grid.SetColumn(layout, 1);
                layout.Triggers.Add(HideWhenTbd(typeof(StackLayout), partnerIdPath));
                partnerHeadshot.Margin = new Thickness(-8, -2, 4, 0);
                partnerHeadshot.WidthRequest = 24;
                partnerHeadshot.SetBinding(VisualElement.IsVisibleProperty, DoublesBinding());
                layout.Children.Add(partnerHeadshot);
                return layout;
            }

            CachedImage CreateFlag(int row, string countryCodePath)
            {
                var flag = new CachedImage();
                Grid.SetRow(flag, row);
                Grid.SetColumn(flag, 2);
                flag.SetBinding(CachedImage.SourceProperty, new Binding(countryCodePath));
                flag.Style = flagIconStyle;

                var doublesTrigger = new DataTrigger(typeof(CachedImage)) { Binding = DoublesBinding(), Value = "True" };
                doublesTrigger.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 16d });
                doublesTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 12d });
                doublesTrigger.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 2) });
                flag.Triggers.Add(doublesTrigger);

                var singlesTrigger = new DataTrigger(typeof(CachedImage)) { Binding = DoublesBinding(), Value = "False" };
                singlesTrigger.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 24d });
                singlesTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 16d });
                flag.Triggers.Add(singlesTrigger);

                flag.Transformations.Add(new RoundedTransformation
                {
                    Radius = 70,
                    BorderSize = 30,
                    BorderHexColor = "#7F7E80",
                    CropHeightRatio = 0.75
                });
                return flag;
            }

            Label CreateNameLabel(int row)
            {
                var label = new Label { MaxLines = 1 };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, 3);
                return label;
            }

            void AddPlayerTap(Label label, string commandParameterPath)
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += OnPlayer_Tapped;
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(commandParameterPath));
                label.GestureRecognizers.Add(tap);
            }

            Label CreateSeedLabel(string seedPath, string entryTypePath)
            {
                var label = new Label();
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 4);
                Grid.SetRowSpan(label, 2);
                label.Style = (Style)ApplicationResource("BaseLabelStyle");
                label.LineHeight = 1.2;
                label.Margin = new Thickness(8, 0, 0, 0);
                label.MaxLines = 1;
                label.VerticalTextAlignment = TextAlignment.Center;
                label.VerticalOptions = LayoutOptions.Center;

                var formattedText = new FormattedString();
                var seedSpan = new Span();
                seedSpan.SetBinding(Span.TextProperty, new Binding(seedPath));
                formattedText.Spans.Add(seedSpan);
                formattedText.Spans.Add(new Span { Text = " " });
                var entryTypeSpan = new Span();
                entryTypeSpan.SetBinding(Span.TextProperty, new Binding(entryTypePath));
                formattedText.Spans.Add(entryTypeSpan);
                label.FormattedText = formattedText;

                var singlesTrigger = new DataTrigger(typeof(Label)) { Binding = DoublesBinding(), Value = "false" };
                singlesTrigger.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(8, -6, 0, 0) });
                label.Triggers.Add(singlesTrigger);
                return label;
            }

            // Team 1
            playerheadshotCol = new ColumnDefinition();
            var team1Grid = CreateTeamGrid(0, playerheadshotCol);

            Player1Headshotimg = CreateHeadshot("Player.PlayerId", "Player");
            PlaceMainHeadshot(Player1Headshotimg);
            team1Grid.Children.Add(Player1Headshotimg);

            Player1DoublesHeadshotimg = CreateHeadshot("Partner.PlayerId", "PlayerPartner");
            team1Grid.Children.Add(CreatePartnerHeadshotLayout(Player1DoublesHeadshotimg, "Partner.PlayerId"));

            Player1Countryimg = CreateFlag(0, "Player.PlayerCountryCode");
            team1Grid.Children.Add(Player1Countryimg);

            Player1DoublesCountryimg = CreateFlag(1, "Partner.PlayerCountryCode");
            Player1DoublesCountryimg.SetBinding(VisualElement.IsVisibleProperty, DoublesBinding());
            team1Grid.Children.Add(Player1DoublesCountryimg);

            Team1PlayerLabelName = CreateNameLabel(0);
            Team1PlayerLabelName.SetBinding(VisualElement.IsVisibleProperty, new Binding("Player.PlayerNameShort", converter: nullToBoolConverter));
            Team1PlayerLabelName.SetBinding(Label.TextProperty, new Binding("Player.PlayerNameShort"));
            Team1PlayerLabelName.Style = playerNameStyle;
            AddPlayerTap(Team1PlayerLabelName, "Player");
            team1Grid.Children.Add(Team1PlayerLabelName);

            var team1PlaceholderLabel = CreateNameLabel(0);
            team1PlaceholderLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("PlaceholderTextOne", converter: nullToBoolConverter));
            team1PlaceholderLabel.SetBinding(Label.TextProperty, new Binding("PlaceholderTextOne"));
            team1PlaceholderLabel.Style = playerNameStyle;
            team1Grid.Children.Add(team1PlaceholderLabel);

            Team1PartnerLabelName = CreateNameLabel(1);
            Team1PartnerLabelName.SetBinding(VisualElement.IsVisibleProperty, DoublesBinding());
            Team1PartnerLabelName.SetBinding(Label.TextProperty, new Binding("Partner.PlayerNameShort"));
            Team1PartnerLabelName.Style = playerNameStyle;
            AddPlayerTap(Team1PartnerLabelName, "Partner");
            team1Grid.Children.Add(Team1PartnerLabelName);

            team1Grid.Children.Add(CreateSeedLabel("SeedTeam1", "EntryTypeTeam1"));
            Children.Add(team1Grid);

            // Team 2
            opponetHeadshotCol = new ColumnDefinition();
            var team2Grid = CreateTeamGrid(1, opponetHeadshotCol);

            Player2Headshotimg = CreateHeadshot("Opponent.PlayerId", "Player");
            PlaceMainHeadshot(Player2Headshotimg);
            team2Grid.Children.Add(Player2Headshotimg);

            Player2DoublesHeadshotimg = CreateHeadshot("OpponentPartner.PlayerId", "PlayerPartner");
            team2Grid.Children.Add(CreatePartnerHeadshotLayout(Player2DoublesHeadshotimg, "OpponentPartner.PlayerId"));

            Player2Countryimg = CreateFlag(0, "Opponent.PlayerCountryCode");
            team2Grid.Children.Add(Player2Countryimg);

            Player2DoublesCountryimg = CreateFlag(1, "OpponentPartner.PlayerCountryCode");
            Player2DoublesCountryimg.SetBinding(VisualElement.IsVisibleProperty, DoublesBinding());
            team2Grid.Children.Add(Player2DoublesCountryimg);

            Team2PlayerLabelName = CreateNameLabel(0);
            Team2PlayerLabelName.SetBinding(VisualElement.IsVisibleProperty, new Binding("Opponent.PlayerNameShort", converter: nullToBoolConverter));
            Team2PlayerLabelName.SetBinding(Label.TextProperty, new Binding("Opponent.PlayerNameShort"));
            Team2PlayerLabelName.Style = playerNameStyle;
            AddPlayerTap(Team2PlayerLabelName, "Opponent");
            team2Grid.Children.Add(Team2PlayerLabelName);

            var team2PlaceholderLabel = CreateNameLabel(0);
            team2PlaceholderLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("PlaceholderTextTwo", converter: nullToBoolConverter));
            team2PlaceholderLabel.SetBinding(Label.TextProperty, new Binding("PlaceholderTextTwo"));
            team2PlaceholderLabel.Style = playerNameStyle;
            AddPlayerTap(team2PlaceholderLabel, "Opponent");
            team2Grid.Children.Add(team2PlaceholderLabel);

            Team2PartnerLabelName = CreateNameLabel(1);
            Team2PartnerLabelName.SetBinding(VisualElement.IsVisibleProperty, DoublesBinding());
            Team2PartnerLabelName.SetBinding(Label.TextProperty, new Binding("OpponentPartner.PlayerNameShort"));
            Team2PartnerLabelName.Style = playerNameStyle;
            AddPlayerTap(Team2PartnerLabelName, "OpponentPartner");
            team2Grid.Children.Add(Team2PartnerLabelName);

            team2Grid.Children.Add(CreateSeedLabel("SeedTeam2", "EntryTypeTeam2"));
            Children.Add(team2Grid);

            // Named elements
            ScheduleScoresMatchTeamGridName = this;
            Register("playerheadshotCol", playerheadshotCol);
            Register("Player1Headshotimg", Player1Headshotimg);
            Register("Player1DoublesHeadshotimg", Player1DoublesHeadshotimg);
            Register("Player1Countryimg", Player1Countryimg);
            Register("Player1DoublesCountryimg", Player1DoublesCountryimg);
            Register("Team1PlayerLabelName", Team1PlayerLabelName);
            Register("Team1PartnerLabelName", Team1PartnerLabelName);
            Register("opponetHeadshotCol", opponetHeadshotCol);
            Register("Player2Headshotimg", Player2Headshotimg);
            Register("Player2DoublesHeadshotimg", Player2DoublesHeadshotimg);
            Register("Player2Countryimg", Player2Countryimg);
            Register("Player2DoublesCountryimg", Player2DoublesCountryimg);
            Register("Team2PlayerLabelName", Team2PlayerLabelName);
            Register("Team2PartnerLabelName", Team2PartnerLabelName);
        }
    }
}
