/*
 * Builds this control's layout in code: two team grids, each with headshots, country flags, name
 * labels and a seed label, plus two empty grids in column 1. InitializeGrid calls
 * InitializeComponent first and then binds the control's visibility and background colour.
 * InitializeComponent fills Resources before building any child, because the factory methods read
 * styles and converters from it. Partner items show only when this control's IsDoubles is true,
 * through IsVisible bindings or DataTriggers. Name labels send taps to OnPlayer_Tapped, with the
 * bound player object as the command parameter.
 */
using System;
using SelriTra.Controls;
using SelriTra.Convertors;
using SelriTra.Services;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentScoresMatchTeamGrid : Grid
    {
        private void InitializeGrid()
        {
            InitializeComponent();

            // Whether the control is shown is decided by ProfileLocationVisibilityConvertor, which
            // gets the context's CanShowComponent and the parameter "ScoreMatchTeam".
            this.SetBinding(IsVisibleProperty, new Binding("CanShowComponent", Xamarin.Forms.BindingMode.Default, new ProfileLocationVisibilityConvertor(), new[] { "ScoreMatchTeam" }));
            var user = HomeService.MyInfo;
            // A null MyInfo falls to the else branch. The two branches differ only in the order of
            // the light and dark colour keys given to OnThemeColorConvertor, so a "LIGHT" headshot
            // preference reverses which key goes first.
            if(user != null && user.HeadShotPreferenceText == "LIGHT")
            {
                this.SetBinding(BackgroundColorProperty, new Binding("BackgroundColor", Xamarin.Forms.BindingMode.Default, new OnThemeColorConvertor(), new object[] { "LightBackgroundSecondary_Color", "DarkBackgroundSecondary_Color" }));
            }
            else
            {
                this.SetBinding(BackgroundColorProperty, new Binding("BackgroundColor", Xamarin.Forms.BindingMode.Default, new OnThemeColorConvertor(), new object[] { "DarkBackgroundSecondary_Color", "LightBackgroundSecondary_Color" })); ;
            }
        }

        /// <summary>
        /// The order matters here: Resources must be set before CreateHeadshot, CreateFlag and
        /// CreateNameLabel run, because they index Resources by key and a missing key throws. Outer
        /// row spacing is 0 and becomes 6 while IsDoubles is true. Each team's headshot
        /// ColumnDefinition is kept in a field and handed to CreateTeamGrid as its first column, 24
        /// wide.
        /// </summary>
        private void InitializeComponent()
        {
            TournamentScoresMatchTeamGridName = this;

            Resources = CreateResources();
            ColumnSpacing = 0;
            RowSpacing = 0;
            Triggers.Add(CreateDoublesTrigger(typeof(Grid), "True",
                new Setter { Property = RowSpacingProperty, Value = 6d }));

            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            playerheadshotCol = new ColumnDefinition { Width = new GridLength(24) };
            player1Grid = CreateTeamGrid(1, playerheadshotCol);
            Player1Headshot = CreateHeadshot(0, "PlayerTeam1.PlayerId", "Player", new Thickness(0, -2, 0, 0), false);
            Player1DoublesHeadshot = CreateHeadshot(1, "PlayerTeam1.PartnerId", "PlayerPartner", new Thickness(-8, -2, 4, 0), true);
            Player1Countryimg = CreateFlag(0, "PlayerTeam1.PlayerCountryCode", false);
            Player1DoublesCountryimg = CreateFlag(1, "PlayerTeam1.PartnerCountryCode", true);
            Team1PlayerLabelName = CreateNameLabel(0, "PlayerTeam1.PlayerNameShort", "PlayerTeam1.Player", false);
            Team1PartnerLabelName = CreateNameLabel(1, "PlayerTeam1.PartnerNameShort", "PlayerTeam1.Partner", true);
            seedPlayer1 = CreateSeedLabel("PlayerTeam1", Team1PartnerLabelName);
            player1Grid.Children.Add(Player1Headshot);
            player1Grid.Children.Add(Player1DoublesHeadshot);
            player1Grid.Children.Add(Player1Countryimg);
            player1Grid.Children.Add(Player1DoublesCountryimg);
            player1Grid.Children.Add(Team1PlayerLabelName);
            player1Grid.Children.Add(Team1PartnerLabelName);
            player1Grid.Children.Add(seedPlayer1);
            Children.Add(player1Grid);

            opponetHeadshotCol = new ColumnDefinition { Width = new GridLength(24) };
            player2Grid = CreateTeamGrid(2, opponetHeadshotCol);
            Player2Headshot = CreateHeadshot(0, "PlayerTeam2.PlayerId", "Opponent", new Thickness(0, -2, 0, 0), false);
            Player2DoublesHeadshot = CreateHeadshot(1, "PlayerTeam2.PartnerId", "OpponentPartner", new Thickness(-8, -2, 4, 0), true);
            Player2Countryimg = CreateFlag(0, "PlayerTeam2.PlayerCountryCode", false);
            Player2DoublesCountryimg = CreateFlag(1, "PlayerTeam2.PartnerCountryCode", true);
            Team2PlayerLabelName = CreateNameLabel(0, "PlayerTeam2.PlayerNameShort", "PlayerTeam2.Player", false);
            Team2PartnerLabelName = CreateNameLabel(1, "PlayerTeam2.PartnerNameShort", "PlayerTeam2.Partner", true);
            seedPlayer2 = CreateSeedLabel("PlayerTeam2", Team2PartnerLabelName);
            player2Grid.Children.Add(Player2Headshot);
            player2Grid.Children.Add(Player2DoublesHeadshot);
            player2Grid.Children.Add(Player2Countryimg);
            player2Grid.Children.Add(Player2DoublesCountryimg);
            player2Grid.Children.Add(Team2PlayerLabelName);
            player2Grid.Children.Add(Team2PartnerLabelName);
            player2Grid.Children.Add(seedPlayer2);
            Children.Add(player2Grid);

            plyer1 = new Grid { Margin = new Thickness(0) };
            SetRow(plyer1, 1);
            SetColumn(plyer1, 1);
            Children.Add(plyer1);

            plyer2 = new Grid { Margin = new Thickness(0) };
            SetRow(plyer2, 2);
            SetColumn(plyer2, 1);
            Children.Add(plyer2);
        }

        private ResourceDictionary CreateResources()
        {
            // If the application has no "FlagImageStyle" resource, BasedOn is null and this style
            // only sets AspectFit.
            var flagIconStyle = new Style(typeof(CachedImage)) { BasedOn = FindAppResource("FlagImageStyle") as Style };
            flagIconStyle.Setters.Add(new Setter { Property = CachedImage.AspectProperty, Value = Aspect.AspectFit });

            var playerNameStyle = new Style(typeof(Label)) { BasedOn = FindAppResource("BaseLabelStyle") as Style };
            playerNameStyle.Setters.Add(new Setter { Property = VerticalOptionsProperty, Value = LayoutOptions.Center });
            playerNameStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            playerNameStyle.Setters.Add(new Setter { Property = BackgroundColorProperty, Value = Color.Transparent });
            playerNameStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = 1d });
            playerNameStyle.Setters.Add(new Setter { Property = MarginProperty, Value = new Thickness(8, 0, 0, 0) });

            var resources = new ResourceDictionary();
            resources.Add("FlagIconStyle", flagIconStyle);
            resources.Add("PlayerNameStyle", playerNameStyle);
            resources.Add("OrgToHeadshotConvertor", new OrgToHeadshotConvertor());
            resources.Add("HeadshotColorTypeConvertor", new HeadshotColorTypeConvertor());
            resources.Add("HeadshotBorderColorTypeConvertor", new HeadshotBorderColorTypeConvertor());
            return resources;
        }

        /// <summary>
        /// Returns null when there is no running Application or the key is absent. Callers then
        /// either type-check the result or use it as a possibly null BasedOn.
        /// </summary>
        private static object FindAppResource(string key)
        {
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
                return value;
            return null;
        }

        /// <summary>
        /// The binding source is this control, not the binding context. The trigger's setters apply
        /// while IsDoubles matches the given value and are undone when it stops matching.
        /// </summary>
        private DataTrigger CreateDoublesTrigger(Type targetType, string value, params Setter[] setters)
        {
            var trigger = new DataTrigger(targetType)
            {
                Binding = new Binding("IsDoubles", source: this),
                Value = value
            };
            foreach (var setter in setters)
                trigger.Setters.Add(setter);
            return trigger;
        }

        private Grid CreateTeamGrid(int row, ColumnDefinition headshotColumn)
        {
            // Rows are 5 apart, or 2 in doubles so the two stacked player rows sit closer.
            var grid = new Grid { ColumnSpacing = 0, RowSpacing = 5 };
            SetRow(grid, row);
            SetColumn(grid, 0);
            grid.Triggers.Add(CreateDoublesTrigger(typeof(Grid), "True",
                new Setter { Property = RowSpacingProperty, Value = 2d }));

            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Column use: 0 is the shared 24-wide headshot column, 1 holds the partner headshot, 2
            // the flag, 3 the name, and 4 (star) the seed label.
            grid.ColumnDefinitions.Add(headshotColumn);
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            return grid;
        }

        /// <summary>
        /// Each headshot spans both rows. The partner headshot sits in column 1 with a left margin
        /// of -8, so it overlaps the first headshot.
        /// </summary>
        private PlayerHeadshotControl CreateHeadshot(int column, string idPath, string playerRole, Thickness margin, bool doublesOnly)
        {
            var headshot = new PlayerHeadshotControl { Margin = margin };
            SetRow(headshot, 0);
            SetRowSpan(headshot, 2);
            SetColumn(headshot, column);
            if (doublesOnly)
                headshot.SetBinding(IsVisibleProperty, new Binding("IsDoubles", source: this));
            headshot.SetBinding(PlayerHeadshotControl.OrgProperty, new Binding("Org"));

            // The image comes from OrgToHeadshotConvertor, which gets the player id, Org and
            // IsDoubles from the binding context, plus the constant role string (for example
            // "Opponent") bound through source so the convertor can tell the four headshots apart.
            var imageBinding = new MultiBinding { Converter = Resources["OrgToHeadshotConvertor"] as IMultiValueConverter };
            imageBinding.Bindings.Add(new Binding(idPath));
            imageBinding.Bindings.Add(new Binding("Org"));
            imageBinding.Bindings.Add(new Binding("IsDoubles"));
            imageBinding.Bindings.Add(new Binding(".", source: playerRole));
            headshot.SetBinding(PlayerHeadshotControl.ImageSourceProperty, imageBinding);
            return headshot;
        }

        private CachedImage CreateFlag(int row, string countryCodePath, bool doublesOnly)
        {
            var flag = new CachedImage();
            SetRow(flag, row);
            SetColumn(flag, 2);
            if (doublesOnly)
                flag.SetBinding(IsVisibleProperty, new Binding("IsDoubles", source: this));
            flag.SetBinding(CachedImage.SourceProperty, new Binding(countryCodePath));
            flag.Style = Resources["FlagIconStyle"] as Style;

            // In doubles the flag is 16x12 with 2 of vertical margin so two flags fit the stacked
            // rows. In singles it is 24x16.
            flag.Triggers.Add(CreateDoublesTrigger(typeof(CachedImage), "True",
                new Setter { Property = WidthRequestProperty, Value = 16d },
                new Setter { Property = HeightRequestProperty, Value = 12d },
                new Setter { Property = MarginProperty, Value = new Thickness(0, 2) }));
            flag.Triggers.Add(CreateDoublesTrigger(typeof(CachedImage), "False",
                new Setter { Property = WidthRequestProperty, Value = 24d },
                new Setter { Property = HeightRequestProperty, Value = 16d }));

            // Every flag image gets this rounded crop with a grey border.
            flag.Transformations.Add(new RoundedTransformation
            {
                Radius = 70,
                BorderSize = 30,
                BorderHexColor = "#7F7E80",
                CropHeightRatio = 0.75
            });
            return flag;
        }

        private Label CreateNameLabel(int row, string namePath, string playerPath, bool doublesOnly)
        {
            // A single line keeps long names from pushing down the partner row.
            var label = new Label { MaxLines = 1 };
            SetRow(label, row);
            SetColumn(label, 3);
            if (doublesOnly)
                label.SetBinding(IsVisibleProperty, new Binding("IsDoubles", source: this));
            label.SetBinding(Label.TextProperty, new Binding(namePath));
            label.Style = Resources["PlayerNameStyle"] as Style;

            var tap = new TapGestureRecognizer();
            tap.Tapped += OnPlayer_Tapped;
            // The command parameter is the whole player object from playerPath, not the short
            // name, so the tap handler can read it from the recognizer.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(playerPath));
            label.GestureRecognizers.Add(tap);
            return label;
        }

        private Label CreateSeedLabel(string team, Label partnerLabel)
        {
            var label = new Label();
            SetRow(label, 0);
            SetColumn(label, 4);
            SetRowSpan(label, 1);
            // Both app resources are optional. If either is missing, the label keeps its default
            // style or text colour.
            if (FindAppResource("BaseLabelStyle") is Style baseLabelStyle)
                label.Style = baseLabelStyle;
            if (FindAppResource("SecondaryTextColor") is Color secondaryTextColor)
                label.TextColor = secondaryTextColor;
            label.Margin = new Thickness(8, 0, 0, 0);
            label.VerticalTextAlignment = TextAlignment.Center;
            label.VerticalOptions = LayoutOptions.Center;

            // The visible text is the seed followed directly by the entry type, with no separator
            // added here.
            var seedSpan = new Span();
            seedSpan.SetBinding(Span.TextProperty, new Binding(team + ".SeedPlayerTeam"));
            var entrySpan = new Span();
            entrySpan.SetBinding(Span.TextProperty, new Binding(team + ".EntryType"));
            var formattedText = new FormattedString();
            formattedText.Spans.Add(seedSpan);
            formattedText.Spans.Add(entrySpan);
            label.FormattedText = formattedText;

            // This watches the partner name label's IsVisible, which follows IsDoubles. While the
            // partner row shows, the seed label spans both rows and stays centred against the
            // pair.
            var partnerTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsVisible", source: partnerLabel),
                Value = "True"
            };
            partnerTrigger.Setters.Add(new Setter { Property = RowSpanProperty, Value = 2 });
            label.Triggers.Add(partnerTrigger);
            return label;
        }
    }
}
