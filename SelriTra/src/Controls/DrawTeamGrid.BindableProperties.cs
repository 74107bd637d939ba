/*
 * Registers the grid's bindable properties in a static constructor, so each is created once for
 * the type before any DrawTeamGrid instance binds to it.
 */
using SelriTra.Features.Scores.Models;
using Xamarin.Forms;
using System.Windows.Input;

namespace SelriTra.Controls
{
    public partial class DrawTeamGrid : Grid
    {
        static DrawTeamGrid()
        {
            // Text defaults to white, and both flags default to false until a binding supplies a
            // value.
            TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color),
                typeof(DrawTeamGrid), Color.White);

            IsDoublesProperty = BindableProperty.Create(nameof(IsDoubles), typeof(bool),
                typeof(DrawTeamGrid), false);

            NotWinnersMatchProperty = BindableProperty.Create(nameof(NotWinnersMatch), typeof(bool),
                typeof(DrawTeamGrid), false);

            // No default is given for the teams, command and match, so each starts as null until
            // bound.
            Team1Property = BindableProperty.Create(nameof(Team1), typeof(DrawMatchTeam), typeof(DrawTeamGrid));
            Team2Property = BindableProperty.Create(nameof(Team2), typeof(DrawMatchTeam), typeof(DrawTeamGrid));
            PlayerSelectedCommandProperty = BindableProperty.Create(nameof(PlayerSelectedCommand), typeof(ICommand), typeof(DrawTeamGrid));
            MatchProperty = BindableProperty.Create(nameof(Match), typeof(DrawMatch), typeof(DrawTeamGrid));
        }
    }
}
