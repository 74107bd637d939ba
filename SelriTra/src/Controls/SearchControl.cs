/*
 * A search box wrapping an Entry whose text, placeholder, colours and visibility are all bound to
 * this control's own properties, so pages set these rather than the Entry. Each text change runs
 * SearchCommand and then raises OnSearch with the new text. SearchEnabled switches between two
 * modes: true shows the entry and the cancel label, false shows only a tappable placeholder label
 * whose visibility is inverted through a converter. SearchFocused and ClearSearch act on the entry
 * directly or through SearchText.
 */
using System;
using System.Windows.Input;
using SelriTra.Features.Localization;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// A search box. Typed text runs SearchCommand and raises OnSearch with that text; the cancel
    /// label raises CloseSearchTap. With SearchEnabled false it shows only its placeholder, and a
    /// tap on it runs SearchTapCommand.
    /// </summary>
    public class SearchControl : ContentView
    {
        public static readonly BindableProperty SearchPlaceholderProperty = BindableProperty.Create(nameof(SearchPlaceholder), typeof(string), typeof(SearchControl), null);
        public static readonly BindableProperty SearchTextColorProperty = BindableProperty.Create(nameof(SearchTextColor), typeof(Color), typeof(SearchControl), Color.Default);
        public static readonly BindableProperty SearchBackgroundColorProperty = BindableProperty.Create(nameof(SearchBackgroundColor), typeof(Color), typeof(SearchControl), Color.Default);
        public static readonly BindableProperty SearchEnabledProperty = BindableProperty.Create(nameof(SearchEnabled), typeof(bool), typeof(SearchControl), true);
        public static readonly BindableProperty SetClearIconProperty = BindableProperty.Create(nameof(SetClearIcon), typeof(bool), typeof(SearchControl), false);
        /// <summary>
        /// Two-way by default, so typed text flows back to a bound property and a write to that
        /// property fills the entry.
        /// </summary>
        public static readonly BindableProperty SearchTextProperty = BindableProperty.Create(nameof(SearchText), typeof(string), typeof(SearchControl), null, BindingMode.TwoWay);

        public event EventHandler CloseSearchTap;

        public event EventHandler<string> OnSearch;

        readonly Entry searchEntry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand };

        public SearchControl()
        {
            // The source is this control, so the entry works whatever the BindingContext is.
            searchEntry.SetBinding(Entry.TextProperty, new Binding(nameof(SearchText), source: this));
            searchEntry.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(SearchPlaceholder), source: this));
            searchEntry.SetBinding(Entry.TextColorProperty, new Binding(nameof(SearchTextColor), source: this));
            searchEntry.SetBinding(BackgroundColorProperty, new Binding(nameof(SearchBackgroundColor), source: this));
            searchEntry.SetBinding(IsVisibleProperty, new Binding(nameof(SearchEnabled), source: this));
            // Fires whenever the text changes, including from code such as ClearSearch, so both
            // receivers also see the emptied text.
            searchEntry.TextChanged += (sender, e) =>
            {
                SearchCommand?.Execute(e.NewTextValue);
                OnSearch?.Invoke(this, e.NewTextValue);
            };

            var placeholderLabel = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            placeholderLabel.SetBinding(Label.TextProperty, new Binding(nameof(SearchPlaceholder), source: this));
            placeholderLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(SearchTextColor), source: this));
            // Inverted, so exactly one of the entry and the placeholder label is visible at a
            // time.
            placeholderLabel.SetBinding(IsVisibleProperty, new Binding(nameof(SearchEnabled), source: this, converter: new Convertors.InverseBoolConverter()));
            placeholderLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SearchTapCommand?.Execute(null)) });

            // Read once at construction, so a later change to the resource does not update this
            // label.
            var cancelLabel = new Label { Text = AppResources.CancelTitle, VerticalOptions = LayoutOptions.Center };
            cancelLabel.SetBinding(IsVisibleProperty, new Binding(nameof(SearchEnabled), source: this));
            // Only raises the event; the text and focus are left as they are for the page to
            // handle.
            cancelLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => CloseSearchTap?.Invoke(this, EventArgs.Empty)) });

            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { searchEntry, placeholderLabel, cancelLabel } };
        }

        public string SearchPlaceholder
        {
            get => (string)GetValue(SearchPlaceholderProperty);
            set => SetValue(SearchPlaceholderProperty, value);
        }

        public Color SearchTextColor
        {
            get => (Color)GetValue(SearchTextColorProperty);
            set => SetValue(SearchTextColorProperty, value);
        }

        public Color SearchBackgroundColor
        {
            get => (Color)GetValue(SearchBackgroundColorProperty);
            set => SetValue(SearchBackgroundColorProperty, value);
        }

        public bool SearchEnabled
        {
            get => (bool)GetValue(SearchEnabledProperty);
            set => SetValue(SearchEnabledProperty, value);
        }

        public bool SetClearIcon
        {
            get => (bool)GetValue(SetClearIconProperty);
            set => SetValue(SetClearIconProperty, value);
        }

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }

        /// <summary>
        /// Plain properties, so they can be set but not bound.
        /// </summary>
        public ICommand SearchCommand { get; set; }

        public ICommand SearchTapCommand { get; set; }

        /// <summary>
        /// Set by pages while the search is used to pick favourites.
        /// </summary>
        public bool IsFavListEnable { get; set; }

        /// <summary>
        /// Reading reports the entry's focus; writing true focuses it and false unfocuses it, even
        /// while the entry is hidden.
        /// </summary>
        public bool SearchFocused
        {
            get => searchEntry.IsFocused;
            set
            {
                if (value)
                    searchEntry.Focus();
                else
                    searchEntry.Unfocus();
            }
        }

        public void ClearSearch()
        {
            // Goes through SearchText, so the two-way binding and the entry's TextChanged handler
            // both see the cleared text.
            SearchText = string.Empty;
        }
    }
}
