/*
 * Displays the two teams of one draw match and reports taps on their player names. The constructor
 * sizes the country-image margins and headshot columns from a global reader-view flag: zero in
 * reader view, and 8 and 24 otherwise. Bindable properties hold the teams, the match, a text
 * colour, a doubles flag, a not-winners flag and a command, all available for binding. Each of the
 * four name-tap handlers reads its ID from Team1 or Team2 and raises PlayerTapped only when that
 * ID is non-empty and does not start with "0".
 */
using SelriTra.Features.Config;
using SelriTra.Features.Scores.Models;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class DrawTeamGrid : Grid
    {
        /// <summary>
        /// Text colour defaults to black. The doubles and not-winners flags default to false, and
        /// the teams and command default to null.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Xamarin.Forms.Color), typeof(DrawTeamGrid), Color.Black);
        public static readonly BindableProperty IsDoublesProperty = BindableProperty.Create(nameof(IsDoubles), typeof(bool), typeof(DrawTeamGrid), false);
        public static readonly BindableProperty NotWinnersMatchProperty = BindableProperty.Create(nameof(NotWinnersMatch), typeof(bool), typeof(DrawTeamGrid), false);
        public static readonly BindableProperty Team1Property = BindableProperty.Create(nameof(Team1), typeof(DrawMatchTeam), typeof(DrawTeamGrid));
        public static readonly BindableProperty Team2Property = BindableProperty.Create(nameof(Team2), typeof(DrawMatchTeam), typeof(DrawTeamGrid));
        public static readonly BindableProperty PlayerSelectedCommandProperty = BindableProperty.Create(nameof(PlayerSelectedCommand), typeof(ICommand), typeof(DrawTeamGrid));

        /// <summary>
        /// Raised only by the four name-tap handlers below. The sender is passed on unchanged, and
        /// the event args carry the tapped player's or partner's ID.
        /// </summary>
        public event EventHandler<PlayerEventArgs> PlayerTapped;

        public static readonly BindableProperty MatchProperty = BindableProperty.Create(nameof(Match), typeof(DrawMatch), typeof(DrawTeamGrid));

        /// <summary>
        /// Write-only. Setting true hides all four name labels. Setting false does nothing, so
        /// labels hidden by an earlier true stay hidden.
        /// </summary>
        public bool IsWinnerCard
        {
            set
            {
                if (value)
                {
                    // The chained assignment gives each of the four labels !value, which is always
                    // false inside this branch.
                    Team1PlayerLabelName.IsVisible = Team2PlayerLabelName.IsVisible = Team1PartnerLabelName.IsVisible = Team2PartnerLabelName.IsVisible = !value;
                }
            }
        }

        public DrawTeamGrid()
        {
            // Must run before the lines below, because it creates the named elements they change.
            InitializeComponent();

            // In reader view, the country images lose their left margin and both headshot columns
            // and frames get zero width, so headshots take no space.
            if (AppConfig.IsReaderView)
            {
                Player1Countryimg.Margin = Player1DoublesCountryimg.Margin = Player2Countryimg.Margin = Player2DoublesCountryimg.Margin = new Thickness(0, 0, 0, 0);
                opponetHeadshotCol.Width = playerheadshotCol.Width = 0;
                PartnerHeadShotFrame.WidthRequest = OppPartnerHeadShotFrame.WidthRequest = 0;
            }
            else
            {
                Player1Countryimg.Margin = Player1DoublesCountryimg.Margin = Player2Countryimg.Margin = Player2DoublesCountryimg.Margin = new Thickness(8, 0, 0, 0);
                opponetHeadshotCol.Width = playerheadshotCol.Width = 24;
                PartnerHeadShotFrame.WidthRequest = OppPartnerHeadShotFrame.WidthRequest = 24;
            }
        }

        private void Team1PlayerName_Tapped(object sender, EventArgs e)
        {
            // A null Team1 makes the ?. chain yield null, so IsNullOrEmpty is true and nothing is
            // raised. An ID such as "0123" is ignored, while "123" is passed on.
            if (!string.IsNullOrEmpty(Team1?.PlayerId) && !Team1.PlayerId.StartsWith("0", StringComparison.CurrentCultureIgnoreCase))
            {
                PlayerTapped?.Invoke(sender, new PlayerEventArgs { PlayerId = Team1.PlayerId });
            }
        }

        private void Team1PartnerName_Tapped(object sender, EventArgs e)
        {
            // Same rule as the player tap, applied to Team1's partner ID.
            if (!string.IsNullOrEmpty(Team1?.PartnerId) && !Team1.PartnerId.StartsWith("0", StringComparison.CurrentCultureIgnoreCase))
            {
                PlayerTapped?.Invoke(sender, new PlayerEventArgs { PlayerId = Team1.PartnerId });
            }
        }

        private void Team2PlayerName_Tapped(object sender, EventArgs e)
        {
            // Same rule, applied to Team2's player ID.
            if (!string.IsNullOrEmpty(Team2?.PlayerId) && !Team2.PlayerId.StartsWith("0", StringComparison.CurrentCultureIgnoreCase))
            {
                PlayerTapped?.Invoke(sender, new PlayerEventArgs { PlayerId = Team2.PlayerId });
            }
        }

        private void Team2PartnerName_Tapped(object sender, EventArgs e)
        {
            // Same rule, applied to Team2's partner ID.
            if (!string.IsNullOrEmpty(Team2?.PartnerId) && !Team2.PartnerId.StartsWith("0", StringComparison.CurrentCultureIgnoreCase))
            {
                PlayerTapped?.Invoke(sender, new PlayerEventArgs { PlayerId = Team2.PartnerId });
            }
        }

        /// <summary>
        /// Plain wrapper over TextColorProperty. Like the other wrappers below, it goes through
        /// GetValue/SetValue, so bindings and change notification work.
        /// </summary>
        public Xamarin.Forms.Color TextColor
        {
            get
            {
                return (Xamarin.Forms.Color)GetValue(TextColorProperty);
            }
            set
            {
                SetValue(TextColorProperty, value);
            }
        }

        public bool IsDoubles
        {
            get
            {
                return (bool)GetValue(IsDoublesProperty);
            }
            set
            {
                SetValue(IsDoublesProperty, value);
            }
        }

        public bool NotWinnersMatch
        {
            get
            {
                return (bool)GetValue(NotWinnersMatchProperty);
            }
            set
            {
                SetValue(NotWinnersMatchProperty, value);
            }
        }

        public DrawMatchTeam Team1
        {
            get
            {
                return (DrawMatchTeam)GetValue(Team1Property);
            }
            set
            {
                SetValue(Team1Property, value);
            }
        }

        public DrawMatchTeam Team2
        {
            get
            {
                return (DrawMatchTeam)GetValue(Team2Property);
            }
            set
            {
                SetValue(Team2Property, value);
            }
        }

        public ICommand PlayerSelectedCommand
        {
            get
            {
                return (ICommand)GetValue(PlayerSelectedCommandProperty);
            }
            set
            {
                SetValue(PlayerSelectedCommandProperty, value);
            }
        }

        /// <summary>
        /// Holds the whole match object. Nothing in this class reads it, and the tap handlers use
        /// only Team1 and Team2.
        /// </summary>
        public DrawMatch Match
        {
            get
            {
                return (DrawMatch)GetValue(MatchProperty);
            }
            set
            {
                SetValue(MatchProperty, value);
            }
        }
    }
}
