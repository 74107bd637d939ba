/*
 * Lays out one live-ranking entry as a Xamarin.Forms grid and adapts its columns to app settings
 * and to the bound Org value. The constructor sizes the headshot columns once, from the
 * reader-view setting. The rank and movement column widths are set again on every binding context
 * change, from the preferred font. Taps on the playing indicator image pass the bound
 * PlayerLiveRanking to a bindable command. Taps on a player open that player's profile page.
 */
using SelriTra.Convertors;
using SelriTra.Features.Player;
using SelriTra.Features.Rankings.Models;
using SelriTra.Models.Enums;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using SelriTra.Features.Config;

namespace SelriTra.Controls
{
    public partial class TeamLiveRankingGrid : Grid
    {
        public static readonly BindableProperty IsPlayingSelectedCommandProperty =
            BindableProperty.Create(nameof(IsPlayingSelectedCommand), typeof(ICommand), typeof(TeamLiveRankingGrid),
                propertyChanged: null);

        public static readonly BindableProperty OrgProperty =
            BindableProperty.Create(nameof(Org), typeof(string), typeof(TeamLiveRankingGrid),
                defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnOrgPropertyChanged);

        public TeamLiveRankingGrid()
        {
            InitializeComponent();

            // In reader view both headshot columns collapse to zero and both images are hidden;
            // the early return skips the 24-unit widths set below.
            if (AppConfig.IsReaderView)
            {
                partnerHeadshotCol.Width = playerHeadshotCol.Width = new GridLength(0);
                Player1DoublesHeadshotimg.WidthRequest = 0;
                Player1Headshotimg.IsVisible = Player1DoublesHeadshotimg.IsVisible = false;
                return;
            }

            partnerHeadshotCol.Width = playerHeadshotCol.Width = new GridLength(24);
            Player1Headshotimg.IsVisible = Player1DoublesHeadshotimg.IsVisible = true;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Any non-default font widens the rank column to 35 and the movement column to 45
            // units. The default font keeps both at 25.
            if (AppConfig.PreferredFont != PreferredFont.Default)
            {
                rankcolumn.Width = 35;
                movementcolumn.Width = 45;
            }
            else
            {
                rankcolumn.Width = 25;
                movementcolumn.Width = 25;
            }
        }

        private static void OnOrgPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            TeamLiveRankingGrid tlrg = (TeamLiveRankingGrid)bindable;
            tlrg.Org = (string)newValue;
            // Only a LORVOTIX value collapses the result column and hides the point change; nothing
            // restores them if Org later changes to another value.
            if (tlrg.Org == "LORVOTIX")
            {
                tlrg.resultCol.Width = new GridLength(0);
                tlrg.LastWeekPointsLbl.IsVisible = false;
            }
        }

        public string Org
        {
            get => (string)GetValue(OrgProperty);
            set => SetValue(OrgProperty, value);
        }

        public ICommand IsPlayingSelectedCommand
        {
            get => (ICommand)GetValue(IsPlayingSelectedCommandProperty);
            set => SetValue(IsPlayingSelectedCommandProperty, value);
        }

        void OnIsPlayingSelectedGestureRecognizerTapped(object sender, EventArgs args)
        {
            // The command fires only when the sender is a CachedImage and the binding context is a
            // PlayerLiveRanking; any other tap does nothing.
            if (sender is FFImageLoading.Forms.CachedImage image)
            {
                if (BindingContext is PlayerLiveRanking playerLiveRanking)
                {
                    IsPlayingSelectedCommand?.Execute(playerLiveRanking);
                }
            }
        }

        async void OnPlayer_Tapped(object sender, EventArgs e)
        {
            // The id comes from the tap gesture's CommandParameter. A null, empty or
            // whitespace-only id causes no navigation.
            string playerid = (e as TappedEventArgs).Parameter as string;

            if (!string.IsNullOrWhiteSpace(playerid))
            {
                // Any Org other than exactly "QUATEZO" (including null or a different case) opens the
                // profile as LORVOTIX.
                AssociationType assocType = string.Compare(Org, "QUATEZO") == 0 ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
                // The profile page is pushed onto the current Shell's navigation stack, so the
                // user can go back to this list.
                await Shell.Current.Navigation.PushAsync(new PlayerProfilePage(playerid, assocType));
            }
        }
    }
}
