/*
 * Lays out a tournament row from its binding context: name, dates and city are bound by path, so
 * any context with EventDisplayName, TournamentDisplayDate and Location.EventCity fills them. The
 * favourite button is driven in code by UpdateFavoriteButton, which runs when the binding context,
 * AssociationType or IsVisibileFavButton changes and after each click. A click toggles IsFavorite
 * only on a TournamentCalendar context and then raises the event; for any other context it does
 * nothing.
 */
using System;
using SelriTra.Models;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// A tournament card for lists, bound to a tournament (TournamentCalendar or LiveEvent): its
    /// name, dates and city, and for calendar tournaments a favourite button that flips IsFavorite
    /// and raises FavoriteSelectedTapped with the button as sender.
    /// </summary>
    public class EventCard : ContentView
    {
        /// <summary>
        /// Default QUATEZO; switching to LORVOTIX swaps the hearts to the resources with the
        /// LORVOTIX suffix.
        /// </summary>
        public static readonly BindableProperty AssociationTypeProperty = BindableProperty.Create(nameof(AssociationType), typeof(AssociationType), typeof(EventCard), AssociationType.QUATEZO, propertyChanged: (b, o, n) => ((EventCard)b).UpdateFavoriteButton());
        public static readonly BindableProperty IsVisibileFavButtonProperty = BindableProperty.Create(nameof(IsVisibileFavButton), typeof(bool), typeof(EventCard), true, propertyChanged: (b, o, n) => ((EventCard)b).UpdateFavoriteButton());
        public static readonly BindableProperty IsNotificationIconVisibleProperty = BindableProperty.Create(nameof(IsNotificationIconVisible), typeof(bool), typeof(EventCard), false);
        public static readonly BindableProperty EnableDrawProperty = BindableProperty.Create(nameof(EnableDraw), typeof(bool), typeof(EventCard), false);
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create(nameof(SeparatorColor), typeof(Color), typeof(EventCard), Color.Transparent);

        public event EventHandler FavoriteSelectedTapped;

        /// <summary>
        /// Kept as a field, unlike the labels, because UpdateFavoriteButton changes its source and
        /// visibility after construction.
        /// </summary>
        readonly ImageButton favoriteButton = new ImageButton { BackgroundColor = Color.Transparent, WidthRequest = 25, VerticalOptions = LayoutOptions.Center };

        public EventCard()
        {
            var nameLabel = new Label { FontAttributes = FontAttributes.Bold };
            nameLabel.SetBinding(Label.TextProperty, "EventDisplayName");
            var datesLabel = new Label();
            datesLabel.SetBinding(Label.TextProperty, "TournamentDisplayDate");
            var placeLabel = new Label();
            placeLabel.SetBinding(Label.TextProperty, "Location.EventCity");
            favoriteButton.Clicked += OnFavoriteClicked;
            var separator = new BoxView { HeightRequest = 1 };
            // Bound to this control rather than to the tournament, so the separator colour comes
            // from SeparatorColor alone.
            separator.SetBinding(BoxView.ColorProperty, new Binding(nameof(SeparatorColor), source: this));

            // The first column takes the remaining width for the text stack, the Auto column is as
            // wide as the button.
            var grid = new Grid { Padding = new Thickness(16, 8), ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition { Width = GridLength.Auto } } };
            grid.Children.Add(new StackLayout { Spacing = 2, Children = { nameLabel, datesLabel, placeLabel } }, 0, 0);
            grid.Children.Add(favoriteButton, 1, 0);
            // Columns 0 to 2 and rows 1 to 2: a one-row strip under the content spanning both
            // columns.
            grid.Children.Add(separator, 0, 2, 1, 2);
            Content = grid;
        }

        public AssociationType AssociationType
        {
            get => (AssociationType)GetValue(AssociationTypeProperty);
            set => SetValue(AssociationTypeProperty, value);
        }

        public bool IsVisibileFavButton
        {
            get => (bool)GetValue(IsVisibileFavButtonProperty);
            set => SetValue(IsVisibileFavButtonProperty, value);
        }

        public bool IsNotificationIconVisible
        {
            get => (bool)GetValue(IsNotificationIconVisibleProperty);
            set => SetValue(IsNotificationIconVisibleProperty, value);
        }

        public bool EnableDraw
        {
            get => (bool)GetValue(EnableDrawProperty);
            set => SetValue(EnableDrawProperty, value);
        }

        public Color SeparatorColor
        {
            get => (Color)GetValue(SeparatorColorProperty);
            set => SetValue(SeparatorColorProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A new context may or may not be a TournamentCalendar and may differ in IsFavorite,
            // so the button is recomputed.
            UpdateFavoriteButton();
        }

        void OnFavoriteClicked(object sender, EventArgs e)
        {
            if (BindingContext is TournamentCalendar tournament)
            {
                // Flipped on the model first so UpdateFavoriteButton picks the new icon and
                // handlers already see the changed value.
                tournament.IsFavorite = !tournament.IsFavorite;
                UpdateFavoriteButton();
                // The sender passed on is the ImageButton that was clicked, not this card.
                FavoriteSelectedTapped?.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Only calendar tournaments can be favourites; the heart is filled for a favourite, in the
        /// association's own icon set.
        /// </summary>
        void UpdateFavoriteButton()
        {
            var tournament = BindingContext as TournamentCalendar;
            // Shown only when the flag is on and the context is a calendar tournament.
            favoriteButton.IsVisible = IsVisibileFavButton && tournament != null;
            if (tournament == null)
                return;
            // Example: a favourite under LORVOTIX gives HeartSelectIconDarkLORVOTIX; a
            // non-favourite under QUATEZO gives HeartIconDark.
            var key = (tournament.IsFavorite ? "HeartSelectIconDark" : "HeartIconDark") + (AssociationType == AssociationType.LORVOTIX ? "LORVOTIX" : "");
            // A missing key or a resource that is not an ImageSource leaves the button with no
            // image instead of throwing.
            favoriteButton.Source = Application.Current.Resources.TryGetValue(key, out var icon) ? icon as ImageSource : null;
        }
    }
}
