/*
 * Fills a view with a player's activity list and passes its gestures on to a host. The data setter
 * picks a sponsor image by association and theme, and colours the external button. It then walks
 * activities, tournaments and matches to stripe tournament cards, set match separator colours and
 * record the association name. Last, it binds the activity list to the stack layout. The tap,
 * refresh and swipe handlers only re-raise public events with the original sender and arguments,
 * so the subscribing page decides what happens.
 */
using System;
using SelriTra.Controls;
using SelriTra.Convertors;
using SelriTra.Features.Player.Models;
using SelriTra.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Player.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerProfileActivityTemplate : ContentView
    {
        internal void SetPlayerProfileActivityData(PlayerProfileActivity activityData, AssociationType _associationType)
        {
            string sponsorImageSource = string.Empty;
            // Any association other than QUATEZO falls through to the LORVOTIX sponsor settings.
            if (_associationType == AssociationType.QUATEZO)
            {
                sponsorImageSource = App.HasDarkTheme ? App.JointAppSettingsContent.QUATEZO.Sponsors.PlayerSponsors.PlayerActivityDarkMode : App.JointAppSettingsContent.QUATEZO.Sponsors.PlayerSponsors.PlayerActivityLightMode;
            }
            else
            {
                sponsorImageSource = App.HasDarkTheme ? App.JointAppSettingsContent.LORVOTIX.Sponsors.PlayerSponsors.PlayerActivityDarkMode : App.JointAppSettingsContent.LORVOTIX.Sponsors.PlayerSponsors.PlayerActivityLightMode;
            }


            
            ExternalBtn.SetColor(_associationType);
            if (!string.IsNullOrEmpty(sponsorImageSource))
            {
                sponsorImage.Source = sponsorImageSource;
            }
            else
            {
                // With no sponsor image configured, the image gets no source and is held to a
                // fixed height of 16.
                sponsorImage.HeightRequest = 16;
            }

            mainGrid.IsVisible = true;

            // The index counts tournaments across all activities and starts at 1. The first
            // tournament gets the primary list colour, the second the secondary, the third the
            // primary again, and striping continues across activity boundaries.
            int index = 1;
            activityData.ActivityList.ForEach(item =>
            {
                item.Tournaments.ForEach(tournament =>
                {
                    tournament.Matches.ForEach(match =>
                    {
                        // Colours and Org are assigned inside the match loop, so a tournament with
                        // no matches gets neither, though it still advances the index.
                        if (index % 2 == 0)
                        {
                            tournament.CardBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["SecondaryListColor"];
                            match.SeparatorColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimarySeparatorColor"];
                        }
                        else
                        {
                            tournament.CardBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryListColor"];
                            match.SeparatorColor = (Color)Xamarin.Forms.Application.Current.Resources["SecondarySeparatorColor"];
                        }

                        tournament.Org = _associationType.ToString();
                    });
                    index++;
                });
            });

            // The path "." binds the items source to the binding context itself, which the next
            // line sets to the activity list.
            mainStackLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("."));
            mainStackLayout.BindingContext = activityData.ActivityList;
        }

        public PlayerProfileActivityTemplate()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Subscribers receive the tapped element as sender, passed through unchanged.
        /// </summary>
        public event EventHandler ActivityFilterTapped;
        public event EventHandler ActivityExternalLinkTapped;
        public event EventHandler TournamentCityTapped;
        public event EventHandler OpponentPlayerTapped;

        public event EventHandler Refreshing;

        public String ActivityFilterTextValue { get; set; }

        void ActivityFilter_Tapped(object sender, System.EventArgs e)
        {
            ActivityFilterTapped?.Invoke(sender, e);
        }

        void RightImageButton_Tapped(object sender, System.EventArgs e)
        {
            ActivityExternalLinkTapped?.Invoke(sender, e);
        }

        void OnTournamentCityTapped(object sender, EventArgs e)
        {
            TournamentCityTapped?.Invoke(sender, e);
        }

        void OnOpponentPlayerTapped(object sender, EventArgs e)
        {
            OpponentPlayerTapped?.Invoke(sender, e);
        }

        protected void RefreshView_Refreshing(object sender, System.EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }

        public event EventHandler<SwipedEventArgs> ListSwiped;

        /// <summary>
        /// The swipe direction reaches ListSwiped subscribers inside SwipedEventArgs.
        /// </summary>
        void SwipeGestureRecognizer_Swiped(System.Object sender, SwipedEventArgs e)
        {
            ListSwiped?.Invoke(sender, e);
        }
    }
}
