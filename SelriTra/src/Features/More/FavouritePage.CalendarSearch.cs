/*
 * A popup page of favourites that loads tournament calendars, marks their favourite state and
 * builds player cards. Calendars for the current event year come from the tournament service,
 * either passed in ready-made or fetched for one or both tournament types and then merged. Each
 * list then goes through the favourite service for the current AssociationType, gets its separator
 * colour, and the active search text is applied again. On close, changed favourites are pushed to
 * the notification service before the page is left.
 */
namespace SelriTra.Features.More;

using System;
using FFImageLoading.Forms;
using SelriTra.Controls;
using Rg.Plugins.Popup.Pages;
using SelriTra.Features.Localization;
using System.Drawing;
using SelriTra.Services;
using Xamarin.Forms;
using Xamarin.Essentials;
using Device = Xamarin.Forms.Device;
using Command = Xamarin.Forms.Command;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.UI.Views.Options;
using SelriTra.Features.Tournament;
using SelriTra.Features.Tournament.Models;
using SelriTra.Features.Player;
using SelriTra.Features.Home;
using SelriTra.Features.Shell;
using SelriTra.Utils;
using Xamarin.CommunityToolkit.Helpers;
using SelriTra.Models;
using SelriTra.Models.Enums;

public partial class FavouritePage : PopupPage
{
    /// <summary>
    /// This defaults to QUATEZO and is two-way, so a change made on the page flows back to the
    /// bound source.
    /// </summary>
    public static readonly BindableProperty AssociationTypeProperty = BindableProperty.Create(nameof(AssociationType), typeof(AssociationType), typeof(JointCalendarPage), AssociationType.QUATEZO, BindingMode.TwoWay);

    private async void OnCloseRequest()
    {
        // Subscriptions are only sent when favourites changed, so an unchanged page closes without
        // a notification call.
        if (_favouriteService.IsFavouritesModified())
        {
            await _notificationService.SetSubscriptions(_favouriteService.GetSubscribedChannels());
        }

        // On Android the page is left through its back-button handling. Elsewhere a new AppShell
        // replaces MainPage, which drops the current navigation stack.
        if (Device.RuntimePlatform == "Android")
        {
            OnBackButtonPressed();
        }
        else
        {
            Application.Current.MainPage = new AppShell();
        }
    }

    public async Task LoadBothTournamentTypeCalendar()
    {
        try
        {
            var year = App.CurrentSettings.CurrentEventYear;

            // The two requests run one after the other, with Tour first, so Tour entries come
            // before Challenger entries in the merged list.
            var quatezoCalendar = await _tournamentProfileService.GetTournamentsCalendars(year, TournamentType.Tour);
            var challengerCalendar = await _tournamentProfileService.GetTournamentsCalendars(year, TournamentType.Challenger);

            // A null response, null data or an empty list all count as no result and leave the
            // collection untouched.
            if (quatezoCalendar?.Data?.Tournaments?.Any() ?? false)
            {
                TournamentsCalendarCollection = quatezoCalendar.Data.Tournaments;
                TournamentsCalendarCollection.ForEach(item => item.SeparatorColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["PrimaryBorderColor"]);
            }

            if (challengerCalendar?.Data?.Tournaments?.Any() ?? false)
            {
                // Challenger entries are appended when Tour entries already exist. Otherwise they
                // become the whole list.
                if (TournamentsCalendarCollection != null && TournamentsCalendarCollection.Count > 0)
                {
                    TournamentsCalendarCollection.AddRange(challengerCalendar.Data.Tournaments);
                }
                else
                {
                    TournamentsCalendarCollection = challengerCalendar.Data.Tournaments;
                    TournamentsCalendarCollection.ForEach(item => item.SeparatorColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["PrimaryBorderColor"]);
                }
            }

            // The collection is never cleared at the start, so a list left from an earlier load
            // keeps the message hidden even when both requests return nothing.
            if (TournamentsCalendarCollection == null)
            {
                ActivityIndicatorGrid.Message = AppResources.ErrorMsg;
                ActivityIndicatorGrid.MessageType = MessageTypes.InformationMsg;
                ActivityIndicatorGrid.ShowMessage = true;
            }
            else
            {
                ActivityIndicatorGrid.ShowMessage = false;
            }

            quatezoCalendar = null;
        }
        catch (Exception ex)
        {
            // On failure the error popup is shown before the exception is logged, and the
            // collection keeps whatever was assigned before the throw.
            await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
            _telemetryService.TrackException(ex);
        }
    }

    /// <summary>
    /// As an async void method, nothing outside can catch its exceptions, so every failure is
    /// caught here and only logged.
    /// </summary>
    private async void OnSearchLoadedCommand(CalendarSearchNP calendarSearchParams)
    {
        try
        {
            // Tournaments passed in by the caller skip the network entirely and are only marked
            // and filtered.
            if (calendarSearchParams.Tournaments != null && calendarSearchParams.Tournaments.Any())
            {
                TournamentsCalendarCollection = _favouriteService.InitFavTournaments(calendarSearchParams.Tournaments, AssociationType);
                TournamentsCalendarCollection.ForEach(item => item.SeparatorColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["PrimaryBorderColor"]);
                OnSearchCommand(SearchText);
            }
            else
            {
                // The block flag is stored only when tournaments have to be fetched.
                _hasBlockTPSelected = calendarSearchParams.HasBlockTPSelected;
                if (calendarSearchParams.BothTournaments)
                    await LoadBothTournamentTypeCalendar();
                else
                    await LoadTournaments(calendarSearchParams.TournamentType);

                // The favourite service's result replaces the collection, so separator colours are
                // set again on the returned items.
                TournamentsCalendarCollection = _favouriteService.InitFavTournaments(TournamentsCalendarCollection, AssociationType);
                TournamentsCalendarCollection.ForEach(item => item.SeparatorColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["PrimaryBorderColor"]);
                // Search is applied again only once the list view has an ItemsSource.
                if (TournamentCollectionView.ItemsSource != null)
                {
                    OnSearchCommand(SearchText);
                }
            }

            // This runs in both branches, after the collection is final.
            LoadTopTourments();
        }
        catch (Exception e)
        {
            _telemetryService.TrackException(e);
        }
    }

    /// <summary>
    /// Each cell gets its own card, event handlers and tap recognizer. The card's AssociationType
    /// is bound to the FavouritePageName element, so cards follow the page's type.
    /// </summary>
    private DataTemplate CreatePlayerCardTemplate()
    {
        return new DataTemplate(() =>
        {
            var playerCard = new QUATEZOPlayerCardFrame();
            // Cards show the favourite button and hide the notification icon.
            playerCard.SetValue(QUATEZOPlayerCardFrame.IsVisibileFavButtonProperty, true);
            playerCard.IsNotificationIconVisible = false;
            playerCard.SelectPlayerTapped += OnPlayerSelectedTapped;
            playerCard.FavSelectedTapped += QUATEZOPlayerCardFrame_FavSelectedTapped;
            playerCard.SetBinding(QUATEZOPlayerCardFrame.AssociationTypeProperty, new Binding(nameof(AssociationType), source: FavouritePageName));
            playerCard.FrameLoaded += OnFrameLoaded;

            var playerTapGesture = new TapGestureRecognizer();
            playerTapGesture.Tapped += OnPlayerTapped;
            playerCard.GestureRecognizers.Add(playerTapGesture);

            return new ViewCell { View = playerCard };
        });
    }
}
