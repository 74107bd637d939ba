/*
 * Presents one team ranking row as a Xamarin.Forms grid. The constructor sizes the headshot
 * columns once, based on the reader-view setting. Setting Org can collapse the result column. A
 * tap on a cached image runs the bound command with the row's TeamRanking, and a tap on a player
 * opens that player's profile page.
 */
using System;
using System.Windows.Input;
using SelriTra.Features.Config;
using SelriTra.Features.Player;
using SelriTra.Features.Rankings.Models;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class TeamRankingGrid : Grid
    {
        /// <summary>
        /// Starts as null, and the null-conditional call in the tap handler skips running it until
        /// a command is bound.
        /// </summary>
        public static readonly BindableProperty IsPlayingSelectedCommandProperty = BindableProperty.Create(
            propertyName: "IsPlayingSelectedCommand",
            returnType: typeof(ICommand),
            declaringType: typeof(TeamRankingGrid),
            defaultValue: default(ICommand),
            defaultBindingMode: BindingMode.OneWay);

        public ICommand IsPlayingSelectedCommand
        {
            get => (ICommand)GetValue(IsPlayingSelectedCommandProperty);
            set => SetValue(IsPlayingSelectedCommandProperty, value);
        }

        /// <summary>
        /// Two-way binding, with OnOrgPropertyChanged running after each change of value.
        /// </summary>
        public static readonly BindableProperty OrgProperty = BindableProperty.Create(
            propertyName: "Org",
            returnType: typeof(string),
            declaringType: typeof(TeamRankingGrid),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnOrgPropertyChanged);

        public TeamRankingGrid()
        {
            InitializeComponent();

            // Read only here, so a later change to reader view leaves the columns as they were
            // built.
            if (AppConfig.IsReaderView)
            {
                partnerHeadshotCol.Width = playerHeadshotCol.Width = 0;
                Player1DoublesHeadshotimg.WidthRequest = 0;
                Player1Headshotimg.IsVisible =
                Player1DoublesHeadshotimg.IsVisible = false;
            }
            else
            {
                // Each headshot column gets a width of 24, so both images have room.
                partnerHeadshotCol.Width = playerHeadshotCol.Width = 24;
                Player1Headshotimg.IsVisible =
                Player1DoublesHeadshotimg.IsVisible = true;
            }
        }

        private static void OnOrgPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var customControl = (TeamRankingGrid)bindable;
            // The value assigned here is the one already stored.
            customControl.Org = (string)newValue;

            // Only "LORVOTIX" changes the layout, and the change is never undone: a later switch to
            // another org leaves the result column at zero width and last week's points hidden.
            if (customControl.Org == "LORVOTIX")
            {
                customControl.resultCol.Width = 0;
                customControl.LastWeekPointsLbl.IsVisible = false;
            }
        }

        public string Org
        {
            get => (string)GetValue(OrgProperty);
            set => SetValue(OrgProperty, value);
        }

        private void OnIsPlayingSelectedGestureRecognizerTapped(object sender, EventArgs args)
        {
            // Only taps raised by a CachedImage reach the command; other senders are ignored.
            if (!(sender is FFImageLoading.Forms.CachedImage))
                return;

            // The command receives this row's TeamRanking; any other binding context is ignored.
            if (!(BindingContext is TeamRanking teamRank))
                return;

             IsPlayingSelectedCommand?.Execute(teamRank);
        }

        private async void OnPlayer_Tapped(object sender, EventArgs e)
        {
            // The player id comes from the gesture's tap parameter; a missing, empty or whitespace
            // id opens nothing.
            if (((TappedEventArgs)e).Parameter is string playerId &&
                !string.IsNullOrWhiteSpace(playerId))
            {
                // Org values other than exactly "QUATEZO", including null, open the profile under the
                // LORVOTIX association.
                var org = string.Compare(Org, "QUATEZO") == 0 ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
                // Pushes onto the current Shell's navigation stack.
                await Shell.Current.Navigation.PushAsync(new PlayerProfilePage(playerId, org));
            }
        }
    }
}
