/*
 * Lets the user pick a filter from a popup. A tap on the value label or the arrow image, which
 * share one recognizer, runs OnFilterTapped. That builds a popup through the overridable
 * CreateFilterPopup, subscribes to its selection event and pushes it onto the popup stack. When an
 * option is picked, the handler removes the popup if it is still shown, stores the item, copies
 * its Title into FilterValue, which updates the label, and raises the event. Style and colour
 * properties are pushed straight onto the inner views.
 */
using System;
using System.Linq;
using SelriTra.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// Shows the current FilterValue; a tap lists ItemsSource in the filter popup, and the item
    /// picked there becomes SelectedItem and FilterValue before FilterControlSelectedTapped is
    /// raised with this control as sender.
    /// </summary>
    public class FilterTextControl : ContentView
    {
        /// <summary>
        /// Writes straight to the label; a null value leaves the label blank.
        /// </summary>
        public static readonly BindableProperty FilterValueProperty = BindableProperty.Create(nameof(FilterValue), typeof(string), typeof(FilterTextControl), null, propertyChanged: (b, o, n) => ((FilterTextControl)b).valueLabel.Text = (string)n);
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(ObservableRangeCollection<QUATEZOCheckMenuItem>), typeof(FilterTextControl), null);
        public static readonly BindableProperty FilterHeaderTitleProperty = BindableProperty.Create(nameof(FilterHeaderTitle), typeof(string), typeof(FilterTextControl), null);
        public static readonly BindableProperty MenuTextStyleProperty = BindableProperty.Create(nameof(MenuTextStyle), typeof(Style), typeof(FilterTextControl), null, propertyChanged: (b, o, n) => ((FilterTextControl)b).valueLabel.Style = (Style)n);
        public static readonly BindableProperty MenuLaunchStyleProperty = BindableProperty.Create(nameof(MenuLaunchStyle), typeof(Style), typeof(FilterTextControl), null, propertyChanged: (b, o, n) => ((FilterTextControl)b).launchImage.Style = (Style)n);
        /// <summary>
        /// Sets this view's own BackgroundColor, covering the whole control.
        /// </summary>
        public static readonly BindableProperty GridBackgroundColorProperty = BindableProperty.Create(nameof(GridBackgroundColor), typeof(Color), typeof(FilterTextControl), Color.Transparent, propertyChanged: (b, o, n) => ((FilterTextControl)b).BackgroundColor = (Color)n);

        public event EventHandler FilterControlSelectedTapped;

        /// <summary>
        /// Protected so FilterTextHeaderControl can change its font size, family and colour.
        /// </summary>
        protected readonly Label valueLabel = new Label { VerticalOptions = LayoutOptions.Center };
        readonly Image launchImage = new Image { VerticalOptions = LayoutOptions.Center };

        public FilterTextControl()
        {
            // One recognizer is shared by both views, so tapping either opens the same popup.
            var tap = new TapGestureRecognizer { Command = new Command(OnFilterTapped) };
            valueLabel.GestureRecognizers.Add(tap);
            launchImage.GestureRecognizers.Add(tap);
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { valueLabel, launchImage } };
        }

        public string FilterValue
        {
            get => (string)GetValue(FilterValueProperty);
            set => SetValue(FilterValueProperty, value);
        }

        public ObservableRangeCollection<QUATEZOCheckMenuItem> ItemsSource
        {
            get => (ObservableRangeCollection<QUATEZOCheckMenuItem>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Reads and writes ItemsSource itself, so either name sets the same list.
        /// </summary>
        public ObservableRangeCollection<QUATEZOCheckMenuItem> Items
        {
            get => ItemsSource;
            set => ItemsSource = value;
        }

        public string FilterHeaderTitle
        {
            get => (string)GetValue(FilterHeaderTitleProperty);
            set => SetValue(FilterHeaderTitleProperty, value);
        }

        public Style MenuTextStyle
        {
            get => (Style)GetValue(MenuTextStyleProperty);
            set => SetValue(MenuTextStyleProperty, value);
        }

        public Style MenuLaunchStyle
        {
            get => (Style)GetValue(MenuLaunchStyleProperty);
            set => SetValue(MenuLaunchStyleProperty, value);
        }

        public Color GridBackgroundColor
        {
            get => (Color)GetValue(GridBackgroundColorProperty);
            set => SetValue(GridBackgroundColorProperty, value);
        }

        /// <summary>
        /// A plain property that raises no change notice, so a binding to it is not refreshed after
        /// a pick.
        /// </summary>
        public QUATEZOCheckMenuItem SelectedItem { get; set; }

        /// <summary>
        /// The popup listing ItemsSource; null leaves the tap without effect.
        /// </summary>
        protected virtual FilterPopupControl CreateFilterPopup()
        {
            // Hands over the collection itself, not a copy.
            return new FilterPopupControl { FilterItemsList = ItemsSource, FilterHeaderTitle = FilterHeaderTitle };
        }

        async void OnFilterTapped()
        {
            // A null or empty list opens no popup, since nothing could be picked from it.
            if (ItemsSource == null || !ItemsSource.Any())
                return;
            var popup = CreateFilterPopup();
            if (popup == null)
                return;
            // A new handler is attached to each popup built, so each tap's popup reports only its
            // own pick.
            popup.OnFilterPopupOptionSelected += async item =>
            {
                // The removal is skipped when the popup is no longer on the stack.
                if (PopupNavigation.Instance.PopupStack.Contains(popup))
                    await PopupNavigation.Instance.RemovePageAsync(popup);
                SelectedItem = item;
                // The label is updated through FilterValue's callback before listeners are told.
                FilterValue = item.Title;
                FilterControlSelectedTapped?.Invoke(this, EventArgs.Empty);
            };
            await PopupNavigation.Instance.PushAsync(popup);
        }
    }
}
