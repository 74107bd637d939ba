/*
 * Builds a two-segment toggle whose segments are Frames inside toggleContainerLayout, one per
 * SmartTabItem in ItemsSource, showing an image, a label or both. Setting ItemsSource clears and
 * rebuilds every frame, colouring it from its icon name or slot. Tapping a frame writes its Slot
 * into SelectedItemIndex. That change recolours the frames, swaps ItemsSource to one of two shared
 * static presets (which rebuilds the frames again) and then raises ItemTapped with the newly
 * selected item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SelriTra.Components;
using SelriTra.Models;
using SelriTra.Templates;
using FFImageLoading.Work;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QUATEZOToggleView : QUATEZOCardFrame
    {
        #region Bindable Properties

        /// <summary>
        /// A changed list rebuilds all segment frames through OnItemsSourceModified. Only a
        /// different list reference counts as a change, so editing the current list in place leaves
        /// the frames as they are.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(List<SmartTabItem>), typeof(QUATEZOToggleView),
                null, BindingMode.OneWay, null, propertyChanged: OnItemsSourceModified);

        public List<SmartTabItem> ItemsSource
        {
            get => (List<SmartTabItem>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public static readonly BindableProperty ActiveColorProperty =
            BindableProperty.Create(nameof(ActiveColor), typeof(Color), typeof(QUATEZOToggleView),
                Color.White, BindingMode.OneWay);

        public Color ActiveColor
        {
            get => (Color)GetValue(ActiveColorProperty);
            set => SetValue(ActiveColorProperty, value);
        }

        /// <summary>
        /// The default is read from Application.Current.Resources when the type is initialised, so
        /// the application and its "ToggleInActiveColor" resource must exist before this control is
        /// first used.
        /// </summary>
        public static readonly BindableProperty InActiveColorProperty =
            BindableProperty.Create(nameof(InActiveColor), typeof(Color), typeof(QUATEZOToggleView),
                Application.Current.Resources["ToggleInActiveColor"], BindingMode.OneWay);

        public Color InActiveColor
        {
            get => (Color)GetValue(InActiveColorProperty);
            set => SetValue(InActiveColorProperty, value);
        }

        /// <summary>
        /// TwoWay, so a tap that sets this index also flows back to a bound view model. Setting the
        /// same value again raises no change, so tapping the selected segment fires no ItemTapped.
        /// </summary>
        public static readonly BindableProperty SelectedItemIndexProperty =
            BindableProperty.Create(nameof(SelectedItemIndex), typeof(int), typeof(QUATEZOToggleView),
                0, BindingMode.TwoWay, propertyChanged: OnSelectedItemModified);

        public int SelectedItemIndex
        {
            get => (int)GetValue(SelectedItemIndexProperty);
            set => SetValue(SelectedItemIndexProperty, value);
        }

        #endregion

        #region Static Fields

        /// <summary>
        /// Both presets share the same keys and slots and differ only in which icon name contains
        /// "Light", and that decides which segment is drawn white. Every instance shares these
        /// lists: ItemsSource is pointed at them, not given a copy.
        /// </summary>
        public static List<SmartTabItem> QUATEZOSelectedSegmentData = new List<SmartTabItem>()
        {
            new SmartTabItem()
            {
                Key = "QUATEZO",
                Slot = 0,
                Icon = "SelriTraStackedLight"
            },
            new SmartTabItem()
            {
                Key = "LORVOTIX",
                Slot = 1,
                Icon = "LORVOTIXTourStackedDark"
            }
        };

        public static List<SmartTabItem> LORVOTIXSelectedSegmentData = new List<SmartTabItem>()
        {
            new SmartTabItem()
            {
                Key = "QUATEZO",
                Slot = 0,
                Icon = "SelriTraStackedDark"
            },
            new SmartTabItem()
            {
                Key = "LORVOTIX",
                Slot = 1,
                Icon = "LORVOTIXTourStackedLight"
            }
        };

        #endregion

        #region Events

        /// <summary>
        /// Raised from OnSelectedItemModified with the toggle as sender and the item at the new
        /// index, taken from ItemsSource after the preset swap.
        /// </summary>
        public event EventHandler<PageTabEventArgs> ItemTapped; 

        #endregion

        public QUATEZOToggleView()
        {
            // InitializeComponent must run first because it assigns toggleContainerLayout, which
            // the ItemsSource change handler on the next line uses.
            InitializeComponent();
            // SelectedItemIndex still holds its default of 0 here, so the QUATEZO preset is always
            // the first one shown.
            ItemsSource = SelectedItemIndex == 0 ? QUATEZOSelectedSegmentData : LORVOTIXSelectedSegmentData;
            //Since, default style does'nt support corner radius property modifications so we have to manually apply the value on create
            CornerRadius = (float)HeightRequest / 2;
        }

        #region OnChange Methods

        private static void OnItemsSourceModified(object sender, object oldValue, object newValue)
        {
            if (!(sender is QUATEZOToggleView quatezoToggleView))
            {
                return;
            }

            // Children are cleared before the type check, so a null list leaves an empty toggle.
            quatezoToggleView.toggleContainerLayout.Children.Clear();

            if (!(newValue is List<SmartTabItem> newItemSource))
            {
                return;
            }

            foreach (var item in newItemSource)
            {
                // The default border here stays in place only when the item has no icon.
                var frame = new Frame()
                {
                    BorderColor = (Color)Application.Current.Resources["ToggleBorderColor"],
                    Padding = new Thickness(0),
                    Margin = new Thickness(1.5, 1.5),
                    IsClippedToBounds = true,
                    CornerRadius = App.IsASmallDevice() ? 15 : 20,
                    HasShadow = false
                };

                // When an item has both an icon and a title, the label below replaces the image as
                // content. Its slot then sets the background, but the border colour chosen from
                // the icon is kept.
                if (!string.IsNullOrEmpty(item.Icon))
                {
                    var image = new FFImageLoading.Forms.CachedImage()
                    {
                        Source = item.Icon,
                        HeightRequest = 26,
                        WidthRequest = (double)Application.Current.Resources["QUATEZOToggleThumbWidth"],
                        Aspect = Aspect.AspectFit,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        LoadingPriority = LoadingPriority.Highest,
                        Margin = new Thickness(4, 2),
                    };

                    // SelriTra logos are shorter, 18 instead of 26, to sit level with the other
                    // logo.
                    if (item.Icon.Contains("SelriTra"))
                    {
                        image.HeightRequest = 18;
                    }

                    // "Light" in the icon name marks the selected segment: white with a border.
                    // Any other icon gets the inactive colour for both fill and border, so the
                    // border blends in.
                    if (item.Icon.Contains("Light"))
                    {
                        frame.BackgroundColor = (Color)Application.Current.Resources["QUATEZOWhite"];
                        frame.BorderColor = (Color)Application.Current.Resources["ToggleBorderColor"];
                    }
                    else
                    {
                        frame.BackgroundColor = (Color)Application.Current.Resources["ToggleInActiveColor"];
                        frame.BorderColor = (Color)Application.Current.Resources["ToggleInActiveColor"];
                    }

                    frame.Content = image;
                }

                if (!string.IsNullOrEmpty(item.Title))
                {
                    var label = new Label()
                    {
                        Text = item.Title,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        Style = (Style)Application.Current.Resources["XSHeadline"],
                    };

                    if (Device.RuntimePlatform == "iOS")
                    {
                        label.Padding = new Thickness(4, 0);
                    }
                    else
                    {
                        label.Padding = new Thickness(2, 0);
                    }

                    // Title-only items have no icon name to read, so slot 0 is drawn as selected
                    // and every other slot as inactive, whatever the current selection.
                    if (item.Slot == 0)
                    {
                        frame.BackgroundColor = (Color)Application.Current.Resources["QUATEZOWhite"];
                    }
                    else
                    {
                        frame.BackgroundColor = (Color)Application.Current.Resources["ToggleInActiveColor"];
                    }

                    frame.Content = label;
                }

                // The closure captures this item, so a tap sets SelectedItemIndex to its Slot. The
                // selection handler uses that value as an index into ItemsSource and the
                // container's children, so each Slot must match the item's position in the list.
                frame.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(tMenuItem =>
                    {
                        quatezoToggleView.SelectedItemIndex = item.Slot;
                    })
                });

                quatezoToggleView.toggleContainerLayout.Children.Add(frame);
            }
        }

        private static void OnSelectedItemModified(object sender, object oldValue, object newValue)
        {
            if (!(sender is QUATEZOToggleView toggleView))
            {
                return;
            }

            // Nothing happens for an empty or null ItemsSource.
            if (toggleView.ItemsSource != null && toggleView.ItemsSource.Any() && newValue is int currentTab)
            {
                if (oldValue is int previousTab)
                {
                    // Both indices must fall inside the list, and the new one must not be
                    // negative. A negative old index is allowed and only skips recolouring the old
                    // frame. For example, with two items, moving from 0 to 1 passes, while moving
                    // to 2 or -1 is ignored and raises no event.
                    if (currentTab != previousTab && currentTab < toggleView.ItemsSource.Count && previousTab < toggleView.ItemsSource.Count && currentTab >= 0)
                    {
                        //On selection update DataSource gradually and the UI changes
                        var currentThumb = (Frame)toggleView.toggleContainerLayout.Children.ToList()[currentTab];
                        // The colour update and preset swap run only when the target frame reports
                        // children. The event below is raised either way.
                        if (currentThumb.Children.Count != 0)
                        {
                            currentThumb.BackgroundColor = (Color)Application.Current.Resources["QUATEZOWhite"];
                            currentThumb.BorderColor = (Color)Application.Current.Resources["ToggleBorderColor"];
                            // The preset is chosen from the key at the new index, and assigning it
                            // rebuilds every frame. Going from 0 to 1 gives the LORVOTIX preset:
                            // slot 0 becomes the dark SelriTra icon at height 18 with inactive
                            // colours, and slot 1 gets the light icon on white.
                            toggleView.ItemsSource = toggleView.ItemsSource[currentTab].Key == "QUATEZO" ? QUATEZOSelectedSegmentData : LORVOTIXSelectedSegmentData;
                            if (previousTab >= 0)
                            {
                                // This lookup runs after the rebuild, so it targets the freshly
                                // created frame at the old index, not the one that was tapped away
                                // from.
                                var previousThumb = (Frame)toggleView.toggleContainerLayout.Children.ToList()[previousTab];
                                previousThumb.BackgroundColor = (Color)Application.Current.Resources["ToggleInActiveColor"];
                                previousThumb.BorderColor = (Color)Application.Current.Resources["ToggleInActiveColor"];
                            }
                        }
                        // Read after the swap, so the event carries the item from the newly
                        // assigned preset.
                        var item = toggleView.ItemsSource[currentTab];
                        toggleView.ItemTapped?.Invoke(sender, new PageTabEventArgs()
                        {
                            SmartTabItem = item
                        });
                    }
                }
            }
        } 

        #endregion
    }
}
