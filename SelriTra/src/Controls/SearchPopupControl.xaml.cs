/*
 * Popup page that shows a grouped list of checkable filter items, plus a player search panel that
 * can replace the list. Tapping a filter item clears IsSelected on the items of every group, marks
 * the tapped item and raises OnFilterPopupOptionSelected. Tapping the item that is already
 * selected closes the popup instead. Write-only properties push header text, images, heights and
 * styles straight onto the named XAML elements, while bindable properties carry the list, item
 * style and colours. Search focus animates the results panel in, search text goes out through
 * OnSearch, and each close path runs through ClosePopup, which clears the player list before
 * popping.
 */
using SelriTra.Models;
using SelriTra.Utils;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPopupControl : PopupPage
    {
        #region Filter Items
        /// <summary>
        /// Compared by reference, so a second tap on the same item closes the popup rather than
        /// raising the event again. ClosePopup does not reset it, so it persists for as long as
        /// this page instance lives.
        /// </summary>
        private QUATEZOCheckMenuItem selectedFilterItem;
        public delegate void FilterPopupControlDelegate(QUATEZOCheckMenuItem checkMenuItem);
        public event FilterPopupControlDelegate OnFilterPopupOptionSelected;
        public static readonly BindableProperty FilterItemsListProperty =
        BindableProperty.Create(

           propertyName: nameof(FilterItemsList),
           returnType: typeof(List<GroupedList<string, QUATEZOCheckMenuItem>>),
           declaringType: typeof(SearchPopupControl),
           defaultBindingMode: BindingMode.TwoWay
       );
        public static readonly BindableProperty FilterTextItemStyleProperty =
          BindableProperty.Create(
              propertyName: nameof(FilterTextItemStyle),
              returnType: typeof(Style),
              declaringType: typeof(SearchPopupControl),
              defaultBindingMode: BindingMode.TwoWay
          );
        public static readonly BindableProperty IsCheckImageVisibleProperty =
         BindableProperty.Create(
             propertyName: nameof(IsCheckImageVisible),
             returnType: typeof(bool),
             declaringType: typeof(SearchPopupControl),
             defaultValue: true,
             defaultBindingMode: BindingMode.TwoWay
         );

        public ICommand FilterPopupListItemSelectCommand { get; set; }

        public SearchPopupControl()
        {
            InitializeComponent();
            // Typed command, so the tapped QUATEZOCheckMenuItem arrives as the command parameter.
            FilterPopupListItemSelectCommand = new Command<QUATEZOCheckMenuItem>(OnFilterSelectedCommand);
        }

        /// <summary>
        /// Deselects matching items across all groups before selecting the new one, so afterwards
        /// only the tapped item is selected. The popup stays open after the event, and subscribers
        /// decide what happens next.
        /// </summary>
        private void OnFilterSelectedCommand(QUATEZOCheckMenuItem filterTextItem)
        {
            if (selectedFilterItem == filterTextItem)
            {
                ClosePopup();
                return;
            }
            selectedFilterItem = filterTextItem;
            foreach (var item in this.FilterItemsList)
            {
                foreach (var itemTxt in item)
                {
                    if (itemTxt.IsSelected)
                    {
                        itemTxt.IsSelected = false;
                    }
                }
            }
            filterTextItem.IsSelected = true;
            this.OnFilterPopupOptionSelected(filterTextItem);
        }

        public string FilterHeaderTitle
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    HeaderTitleLbl.Text = value;
                }
                else
                {
                    // Fallback when the value is null or empty: the localized Select resource in
                    // upper case.
                    HeaderTitleLbl.Text = Features.Localization.AppResources.Select.ToUpper();
                }
            }

        }
        public int FilterListHeight
        {
            set
            {
                FilterItemsListView.HeightRequest = value;
                // The search panel is kept 62 units taller than the list. For example, 300 gives
                // the list 300 and the results panel 362.
                SearchResult.HeightRequest = (double)(value + 62);
            }
        }
        public string FilterImageSource
        {
            set => FilterCloseImage.Source = value;
        }
        
        public string FlagImageSource
        {
            set
            {
                // With a flag, a 1-unit border is shown. Without one, the border collapses and the
                // title moves to column 1, spanning two columns. A later non-empty value does not
                // move the title back.
                if (!string.IsNullOrEmpty(value))
                {
                    FlagImg.Source = value;
                    BorderBox.HeightRequest = 1;
                }
                else
                {
                    BorderBox.HeightRequest = 0;
                    HeaderTitleLbl.SetValue(Grid.ColumnProperty, 1);
                    HeaderTitleLbl.SetValue(Grid.ColumnSpanProperty, 2);
                }
            }
        }
        public Style HeaderTitleStyle
        {
            set
            {
                if (value != null)
                    HeaderTitleLbl.Style = value;
            }
        }

        public bool ShowListTitle
        {
            set
            {
                // Only true has an effect, and false leaves the current visibility unchanged.
                if (value)
                    ListTitleStack.IsVisible = value;
            }
        }

        private bool showPlayerSerachBar;
        public bool ShowPlayerSerachBar
        {
            get
            {
                return showPlayerSerachBar;
            }

            set { showPlayerSerachBar = value; }
        }

        public List<GroupedList<string, QUATEZOCheckMenuItem>> FilterItemsList
        {
            set => SetValue(FilterItemsListProperty, value);
            get => (List<GroupedList<string, QUATEZOCheckMenuItem>>)GetValue(FilterItemsListProperty);
        }
        public Style FilterTextItemStyle
        {
            set => SetValue(FilterTextItemStyleProperty, value);
            get => (Style)GetValue(FilterTextItemStyleProperty);
        }
        public bool IsCheckImageVisible
        {
            set => SetValue(IsCheckImageVisibleProperty, value);
            get => (bool)GetValue(IsCheckImageVisibleProperty);
        }

        /// <summary>
        /// The defaults are read from Application.Current.Resources when the static fields
        /// initialize. The keys Grey05 and QUATEZOWhite must therefore be present before this type
        /// is first used.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
          BindableProperty.Create(
              propertyName: nameof(BorderColor),
              returnType: typeof(Color),
              declaringType: typeof(SearchPopupControl)
              , defaultValue: Application.Current.Resources["Grey05"],
              defaultBindingMode: BindingMode.TwoWay);
              
        /// <summary>
        /// Registered under the name TextColor, matching the TextColor wrapper below rather than
        /// the field's own name.
        /// </summary>
        public static readonly BindableProperty BorderTextColorProperty =
          BindableProperty.Create(
              propertyName: nameof(TextColor),
              returnType: typeof(Color),
              declaringType: typeof(SearchPopupControl),
              defaultValue: Application.Current.Resources["QUATEZOWhite"],
              defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty BorderOpacityProperty =
         BindableProperty.Create(
             propertyName: nameof(BorderOpacity),
             returnType: typeof(bool),
             declaringType: typeof(SearchPopupControl),
             defaultValue: false,
             defaultBindingMode: BindingMode.TwoWay);


        public Color BorderColor
        {
            set => SetValue(BorderColorProperty, value);
            get => (Color)GetValue(BorderColorProperty);
        }


        public Color TextColor
        {
            set => SetValue(BorderTextColorProperty, value);
            get => (Color)GetValue(BorderTextColorProperty);
        }

        public bool BorderOpacity
        {
            set => SetValue(BorderOpacityProperty, value);
            get => (bool)GetValue(BorderOpacityProperty);
        }

        private void OnFilterCloseImageGestureRecognizerTapped(object sender, EventArgs e)
        {
            ClosePopup();
        }

        /// <summary>
        /// Returning true consumes the back press, so the page is removed only by ClosePopup's
        /// PopAsync.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ClosePopup();
            return true;
        }

        /// <summary>
        /// Clears the search state first, then pops only when the popup stack is not empty. Because
        /// ShowSearchResults ignores false, the assignment here changes nothing, and the player
        /// list is emptied by setting PlayersItemSource to null.
        /// </summary>
        private async void ClosePopup()
        {
            ShowSearchResults = false;
            PlayersItemSource = null;
            if (PopupNavigation.Instance.PopupStack.Any())
                await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Returns false so the plugin does not close the page itself, which leaves closing to
        /// ClosePopup alone.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            ClosePopup();
            return false;
        }
        public event EventHandler PlayerSearchTapped;

        /// <summary>
        /// Hides the results and closes the popup before raising PlayerSearchTapped, and passes
        /// along the original sender and args.
        /// </summary>
        private void OnPlayer_Tapped(object sender, EventArgs e)
        {
            SearchResult.IsVisible = false;
            ClosePopup();
            PlayerSearchTapped?.Invoke(sender, e);
        }
        
        /// <summary>
        /// Only true swaps the panels. Hiding is done by setting SearchResult and
        /// FilterItemsListView visibility directly, as CloseSearchTap does.
        /// </summary>
        public bool ShowSearchResults
        {
            set
            {
                if (value)
                {
                    SearchResult.IsVisible = value;
                    FilterItemsListView.IsVisible = !value;
                }
            }
        }

        public List<PlayerInfo> PlayersItemSource
        {
            get
            {
                // The cast assumes ItemsSource was assigned a List<PlayerInfo>, which is true when
                // it is set through this property.
                return ((List<PlayerInfo>)PlayerCollections.ItemsSource);
            }
            set => PlayerCollections.ItemsSource = value;
        }

        public bool ShowIndicator
        {
            set => indicator.IsRunning = value;
        }

        /// <summary>
        /// The steps run in sequence: the panel is shown with the search control transparent, then
        /// it widens from scale 0 to 1 over 500 ms, then the search control fades in over 400 ms,
        /// about 900 ms in all.
        /// </summary>
        private async void SearchFocusTapped(object sender, EventArgs args)
        {
            SearchResult.IsVisible = true;
            SearchControl.Opacity = 0;
            ShowSearchResults = true;
            SearchResult.ScaleX = 0;
            await SearchResult.ScaleXTo(1, length: 500);
            await SearchControl.FadeTo(1, length: 400);
        }
        public event EventHandler<string> OnSearch;
        /// <summary>
        /// Passes the search text on unchanged, and the search itself is done by OnSearch
        /// subscribers.
        /// </summary>
        private void OnSearchTapped(object sender, string e)
        {
            OnSearch?.Invoke(sender, e);
        }

        /// <summary>
        /// Reverses SearchFocusTapped: it fades the search control out over 500 ms, then clears the
        /// results and brings the filter list back.
        /// </summary>
        private async void CloseSearchTap(object sender, EventArgs e)
        {
            await SearchControl.FadeTo(0, length: 500);
            PlayerCollections.ItemsSource = null;
            ShowSearchResults = SearchResult.IsVisible = false;
            FilterItemsListView.IsVisible = true;
        }
        #endregion
    }
}
