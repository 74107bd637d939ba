/*
 * A popup page that lists checkable filter items and reports the one the user picks through the
 * OnFilterPopupOptionSelected event. The constructor builds the list command; each tapped item
 * clears every other item's check, marks itself and raises the event, while tapping the item
 * already chosen closes the popup instead. The close image, the back button and a background tap
 * all go through one closing routine that pops the top popup only when the popup stack holds any.
 * Bindable properties and the theme setter restyle the list and the close image.
 */
using System;
using System.Linq;
using System.Windows.Input;
using SelriTra.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterPopupControl : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Last item chosen in this instance; it starts null, so the first tap is always handled as
        /// a new choice.
        /// </summary>
        QUATEZOCheckMenuItem selectedFilterItem;

        /// <summary>
        /// Assigned in the constructor; replacing it from outside skips the selection handling in
        /// OnFilterSelectedCommand.
        /// </summary>
        public ICommand FilterPopupListItemSelectCommand { get; set; }

        public FilterPopupControl()
        {
            InitializeComponent();
            // App.JointAppSettingsContent and its AppSponsorLarge must already be set when the
            // popup is constructed, or this line throws NullReferenceException.
            SponsorImg.Source = App.JointAppSettingsContent.AppSponsorLarge.SponsorImage;
            FilterPopupListItemSelectCommand = new Command<QUATEZOCheckMenuItem>(OnFilterSelectedCommand);
        }

        void OnFilterSelectedCommand(QUATEZOCheckMenuItem filterTextItem)
        {
            // Choosing the current item again only closes, so subscribers get each distinct choice
            // once per popup instance.
            if (selectedFilterItem == filterTextItem)
            {
                ClosePopup();
                return;
            }
            selectedFilterItem = filterTextItem;
            // FilterItemsList must be assigned before any item is chosen; all items are cleared so
            // exactly one ends up checked.
            foreach (var item in FilterItemsList)
            {
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                }
            }
            filterTextItem.IsSelected = true;
            // Raised after the check state is updated, and the popup stays open, so closing after
            // a new choice is left to the subscriber or the user. The event is invoked directly,
            // so a handler must be attached first.
            OnFilterPopupOptionSelected(filterTextItem);
        }

        #region properties

        public string FilterHeaderTitle
        {
            set
            {
            }
        }

        public string PlayerHeadshot
        {
            set
            {
            }
        }

        public string SubTitlehHeaderName
        {
            set
            {
            }
        }

        public bool ShowHeaderSubTitleStack
        {
            set
            {
            }
        }

        public double FilterListHeight
        {
            set
            {
                // Applied straight to the list view rather than stored, so it works only after
                // InitializeComponent has created FilterItemsListView.
                FilterItemsListView.HeightRequest = value;
            }
        }

        public string FilterImageSource
        {
            set
            {
                FilterCloseImage.Source = value;
            }
        }

        public string FlagImageSource
        {
            set
            {
            }
        }

        public Style HeaderTitleStyle
        {
            set
            {
            }
        }

        public Color GridBackgroundColor
        {
            set
            {
            }
        }

        public ObservableRangeCollection<QUATEZOCheckMenuItem> FilterItemsList
        {
            get => (ObservableRangeCollection<QUATEZOCheckMenuItem>)GetValue(FilterItemsListProperty);
            set => SetValue(FilterItemsListProperty, value);
        }

        /// <summary>
        /// Defaults to null and to two-way binding.
        /// </summary>
        public static readonly BindableProperty FilterItemsListProperty =
                   BindableProperty.Create("FilterItemsList", typeof(ObservableRangeCollection<QUATEZOCheckMenuItem>), typeof(FilterPopupControl), null, BindingMode.TwoWay);

        public Style FilterTextItemStyle
        {
            get => (Style)GetValue(FilterTextItemStyleProperty);
            set => SetValue(FilterTextItemStyleProperty, value);
        }

        public static readonly BindableProperty FilterTextItemStyleProperty =
                   BindableProperty.Create("FilterTextItemStyle", typeof(Style), typeof(FilterPopupControl), null, BindingMode.TwoWay);

        public bool IsCheckImageVisible
        {
            get => (bool)GetValue(IsCheckImageVisibleProperty);
            set => SetValue(IsCheckImageVisibleProperty, value);
        }

        public static readonly BindableProperty IsCheckImageVisibleProperty =
                   BindableProperty.Create("IsCheckImageVisible", typeof(bool), typeof(FilterPopupControl), false, BindingMode.TwoWay);

        public bool IsArrowImageVisible
        {
            get => (bool)GetValue(IsArrowImageVisibleProperty);
            set => SetValue(IsArrowImageVisibleProperty, value);
        }

        public static readonly BindableProperty IsArrowImageVisibleProperty =
                   BindableProperty.Create("IsArrowImageVisible", typeof(bool), typeof(FilterPopupControl), false, BindingMode.TwoWay);

        public bool IsArrowImageColor
        {
            get => (bool)GetValue(IsArrowImageColorProperty);
            set => SetValue(IsArrowImageColorProperty, value);
        }

        public static readonly BindableProperty IsArrowImageColorProperty =
                   BindableProperty.Create("IsArrowImageColor", typeof(bool), typeof(FilterPopupControl), false, BindingMode.TwoWay);

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        /// <summary>
        /// The default is read from application resources when the class is first used, so
        /// "SecondaryListColor" must be defined by then or the indexer throws KeyNotFoundException.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
                   BindableProperty.Create("BorderColor", typeof(Color), typeof(FilterPopupControl), Application.Current.Resources["SecondaryListColor"], BindingMode.TwoWay);

        #endregion

        #region delegates

        public delegate void FilterPopupControlDelegate(QUATEZOCheckMenuItem checkMenuItem);
        public event FilterPopupControlDelegate OnFilterPopupOptionSelected;

        #endregion

        void OnFilterCloseImageGestureRecognizerTapped(object sender, EventArgs e)
        {
            ClosePopup();
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the platform's own back navigation
        /// does not run.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ClosePopup();
            return true;
        }

        /// <summary>
        /// async void, so callers return before the pop finishes. It pops whichever popup is on
        /// top, which is this page only when no other popup is above it.
        /// </summary>
        async void ClosePopup()
        {
            if (PopupNavigation.Instance.PopupStack.Any())
                await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// ClosePopup already pops the page, so false keeps the popup library from closing it a
        /// second time.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            ClosePopup();
            return false;
        }

        public FilterPopupTheme CurrentFilterTheme
        {
            set
            {
                // Any other theme value leaves the current styling untouched; both cases set the
                // same close icon and colours and differ only in the text style taken from this
                // page's own resources.
                switch (value)
                {
                    case FilterPopupTheme.DefaultCenter:
                        FilterTextItemStyle = (Style)this.Resources["FilterItemTextStyle"];
                        FilterCloseImage.Source = (FontImageSource)Application.Current.Resources["XClose"];
                        this.BorderColor = (Color)Application.Current.Resources["SecondaryListColor"];
                        this.GridBackgroundColor = (Color)Application.Current.Resources["PageBackgroundColor"];
                        break;
                    case FilterPopupTheme.Colored:
                        FilterCloseImage.Source = (FontImageSource)Application.Current.Resources["XClose"];
                        FilterTextItemStyle = (Style)this.Resources["FilterWhiteItemTextStyle"];
                        this.GridBackgroundColor = (Color)Application.Current.Resources["PageBackgroundColor"];
                        this.BorderColor = (Color)Application.Current.Resources["SecondaryListColor"];
                        break;
                }
            }
        }
    }
}
