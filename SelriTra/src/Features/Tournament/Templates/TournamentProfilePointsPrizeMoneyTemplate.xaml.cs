/*
 * Displays a list of RoundPointPrize rows under a header and re-raises the list's refresh and
 * swipe events as this view's own Refreshing and ListSwiped events.
 */
using System;
using System.Collections.Generic;
using SelriTra.Behavior;
using SelriTra.Controls;
using SelriTra.Features.Localization;
using SelriTra.Features.Tournament.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;
namespace SelriTra.Features.Tournament.Templates
{
    public partial class TournamentProfilePointsPrizeMoneyTemplate : ContentView
    {
        public event EventHandler Refreshing;

        public TournamentProfilePointsPrizeMoneyTemplate()
        {
            InitializeComponent();
            // The header starts hidden; this must follow InitializeComponent, which creates
            // PointPrizeListHeader.
            HasPointPrizeList = false;
        }

        public bool HasPointPrizeList
        {
            // No backing field: the flag is the header's visibility itself.
            get { return PointPrizeListHeader.IsVisible; }
            set { PointPrizeListHeader.IsVisible = value; }
        }

        public List<RoundPointPrize> PointPrizeList
        {
            // The getter casts, so ItemsSource must be a List<RoundPointPrize> or null.
            get { return (List<RoundPointPrize>)TournamentProfilePontsAndPrizeMoney.ItemsSource; }
            set { TournamentProfilePontsAndPrizeMoney.ItemsSource = value; }
        }

        public ListView RefreshViewName
        {
            get { return TournamentProfilePontsAndPrizeMoney; }
        }

        private void TournamentProfilePontsAndPrizeMoney_Refreshing(object sender, EventArgs e)
        {
            // The original sender is passed on, so subscribers receive the list, not this view.
            Refreshing?.Invoke(sender, e);
        }

        public event EventHandler<SwipedEventArgs> ListSwiped;

        void SwipeGestureRecognizer_Swiped (object sender, SwipedEventArgs e)
        {
            // Copying to a local keeps an unsubscribe between check and call from causing a null
            // invocation.
            EventHandler<SwipedEventArgs> eventHandler = this.ListSwiped;
            if (eventHandler != null) {
                eventHandler (sender, e);
            }
        }
    }
}
