/*
 * Code-behind for a score-grid control whose bindable properties switch which name labels are
 * shown and how the two teams' names are coloured. IsDoubles shows the team-name labels in place
 * of the player and opponent labels. MatchComplete and the two winner flags share one callback,
 * which recolours the team and player labels from the application resources "Grey70" and "Grey10".
 * Tapping a player opens that player's profile page when the tap carries a non-blank id.
 */
using System;
using SelriTra.Features.Player;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Controls;

public partial class TournamentScoresMatchTeamGridHorizontalScroll
{
    /// <summary>
    /// Defaults to white and has no change callback, so setting it does not recolour the labels.
    /// </summary>
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor),
            typeof(Color),
            typeof(TournamentScoresMatchTeamGridHorizontalScroll),
            Color.White);




    /// <summary>
    /// Bindable-property callbacks only run when the value changes, so leaving IsDoubles at its
    /// default of false never calls ShowMatchType; the labels then keep the visibility they were
    /// given at construction.
    /// </summary>
    public static readonly BindableProperty IsDoublesProperty =
                BindableProperty.Create(nameof(IsDoubles),
                    typeof(bool),
                    typeof(TournamentScoresMatchTeamGridHorizontalScroll),
                    default(bool),
                    propertyChanged: ShowMatchType);



    /// <summary>
    /// All three match-state properties share one callback that reads every current value, so
    /// changing any one of them recomputes both teams' colours. Their defaults of true do not fire
    /// it.
    /// </summary>
    public static readonly BindableProperty MatchCompleteProperty =
                BindableProperty.Create(nameof(MatchComplete),
                    typeof(bool),
                    typeof(TournamentScoresMatchTeamGridHorizontalScroll),
                    true,
                    propertyChanged: IsCompletedWinner);



    public static readonly BindableProperty IsTeam1WinnerProperty =
                BindableProperty.Create(nameof(IsTeam1Winner),
                    typeof(bool),
                    typeof(TournamentScoresMatchTeamGridHorizontalScroll),
                    true,
                    propertyChanged: IsCompletedWinner);



    public static readonly BindableProperty IsTeam2WinnerProperty =
                BindableProperty.Create(nameof(IsTeam2Winner),
                    typeof(bool),
                    typeof(TournamentScoresMatchTeamGridHorizontalScroll),
                    true,
                    propertyChanged: IsCompletedWinner);

    public Xamarin.Forms.Color TextColor
    {
        get => (Xamarin.Forms.Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    public bool IsDoubles
    {
        get => (bool)GetValue(IsDoublesProperty);
        set => SetValue(IsDoublesProperty, value);
    }

    public bool MatchComplete
    {
        get => (bool)GetValue(MatchCompleteProperty);
        set => SetValue(MatchCompleteProperty, value);
    }

    public bool IsTeam1Winner
    {
        get => (bool)GetValue(IsTeam1WinnerProperty);
        set => SetValue(IsTeam1WinnerProperty, value);
    }

    public bool IsTeam2Winner
    {
        get => (bool)GetValue(IsTeam2WinnerProperty);
        set => SetValue(IsTeam2WinnerProperty, value);
    }
    /// <summary>
    /// Resets to the singles layout first, so each call sets all four labels from IsDoubles alone
    /// and does not depend on the earlier state.
    /// </summary>
    static void ShowMatchType(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is TournamentScoresMatchTeamGridHorizontalScroll control)
        {
            control.Team1LabelName.IsVisible = false;
            control.Team2LabelName.IsVisible = false;
            control.PlayerLabelName.IsVisible = true;
            control.OpponentLabelName.IsVisible = true;


            if (control.IsDoubles)
            {
                control.Team1LabelName.IsVisible = true;
                control.Team2LabelName.IsVisible = true;
                control.PlayerLabelName.IsVisible = false;
                control.OpponentLabelName.IsVisible = false;
            }
        }
    }
    /// <summary>
    /// Both teams start at "Grey70", which is kept while MatchComplete is false or neither winner
    /// flag is set.
    /// </summary>
    static void IsCompletedWinner(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is TournamentScoresMatchTeamGridHorizontalScroll control)
        {
            var Team1Color = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Grey70"];
            var Team2Color = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Grey70"];

            if (control.MatchComplete && control.IsTeam1Winner)
            {
                Team1Color = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Grey70"];
                Team2Color = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Grey10"];
            }

            // Checked after the Team 1 branch, so when both winner flags are true this branch
            // wins: Team 1 gets "Grey10" and Team 2 gets "Grey70".
            if (control.MatchComplete && control.IsTeam2Winner)
            {
                Team1Color = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Grey10"];
                Team2Color = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Grey70"];
            }
            // Each team's colour goes to both its team-name label and its player-name label, so
            // singles and doubles layouts match.
            control.Team1LabelName.TextColor = Team1Color;
            control.Team2LabelName.TextColor = Team2Color;
            control.Team1PlayerLabelName.TextColor = Team1Color;
            control.Team2PlayerLabelName.TextColor = Team2Color;

        }
    }


    public TournamentScoresMatchTeamGridHorizontalScroll()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The player id is the tap gesture's command parameter.
    /// </summary>
    async void OnPlayer_Tapped(object sender, EventArgs e)
    {

        {
            var playerId = (e as TappedEventArgs).Parameter as string;

            // A missing, non-string or whitespace-only parameter becomes null or blank here, so
            // the tap does nothing and no page is pushed.
            if (!string.IsNullOrWhiteSpace(playerId))
            {
                await Shell.Current.Navigation.PushAsync(new PlayerProfilePage(playerId, AssociationType.QUATEZO));
            }
        };
    }
}
