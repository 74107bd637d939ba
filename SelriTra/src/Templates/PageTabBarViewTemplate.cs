/*
 * Builds a horizontal, scrollable row of Label tabs from ItemsSource and keeps each label's colour
 * and weight in step with SelectedItemIndex. Setting ItemsSource to a new list clears and rebuilds
 * every label and then recolours them. A tap on an enabled label only writes SelectedItemIndex,
 * and that property's changed callback does the recolouring and raises ItemTapped. A bindable
 * property calls back only when its value differs, so tapping the tab that is already selected
 * raises nothing. An index set before the items arrive is shown by the rebuild, with no event.
 */
using System;
using System.Collections.Generic;
using SelriTra.Models;
using Xamarin.Forms;

namespace SelriTra.Templates
{
    /// <summary>
    /// A bar of tabs, one tappable title per SmartTabItem. Tapping a tab selects it; whenever
    /// SelectedItemIndex moves to another tab, ItemTapped is raised with that tab.
    /// </summary>
    public class PageTabBarViewTemplate : ContentView
    {
        /// <summary>
        /// Only a different list instance rebuilds the tabs; adding to or removing from the same
        /// List is no property change, so the labels stay as they were.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(List<SmartTabItem>), typeof(PageTabBarViewTemplate), null, propertyChanged: (b, o, n) => ((PageTabBarViewTemplate)b).BuildTabs());
        /// <summary>
        /// TwoWay by default, so a tap writes the new index back to a bound source. With the
        /// default 0 the first tab shows as active once tabs are built, though no ItemTapped is
        /// raised for it.
        /// </summary>
        public static readonly BindableProperty SelectedItemIndexProperty = BindableProperty.Create(nameof(SelectedItemIndex), typeof(int), typeof(PageTabBarViewTemplate), 0, BindingMode.TwoWay, propertyChanged: OnSelectedItemIndexChanged);
        /// <summary>
        /// Both colour properties recolour the existing labels in place, without rebuilding them.
        /// </summary>
        public static readonly BindableProperty ActiveColorProperty = BindableProperty.Create(nameof(ActiveColor), typeof(Color), typeof(PageTabBarViewTemplate), Color.White, propertyChanged: (b, o, n) => ((PageTabBarViewTemplate)b).ColorTabs());
        public static readonly BindableProperty InActiveColorProperty = BindableProperty.Create(nameof(InActiveColor), typeof(Color), typeof(PageTabBarViewTemplate), Color.Gray, propertyChanged: (b, o, n) => ((PageTabBarViewTemplate)b).ColorTabs());
        public static readonly BindableProperty IsBoldBarProperty = BindableProperty.Create(nameof(IsBoldBar), typeof(bool), typeof(PageTabBarViewTemplate), true);
        public static readonly BindableProperty HasNotScrollWithMoreTabsProperty = BindableProperty.Create(nameof(HasNotScrollWithMoreTabs), typeof(bool), typeof(PageTabBarViewTemplate), false);

        public event EventHandler<PageTabEventArgs> ItemTapped;

        /// <summary>
        /// Tabs sit 16 apart, plus each label's own 8 of horizontal padding on both sides.
        /// </summary>
        readonly StackLayout tabsLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 16 };

        public PageTabBarViewTemplate()
        {
            // The horizontal ScrollView lets a row wider than the bar be scrolled instead of
            // clipped.
            Content = new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = tabsLayout };
        }

        public List<SmartTabItem> ItemsSource
        {
            get => (List<SmartTabItem>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedItemIndex
        {
            get => (int)GetValue(SelectedItemIndexProperty);
            set => SetValue(SelectedItemIndexProperty, value);
        }

        public Color ActiveColor
        {
            get => (Color)GetValue(ActiveColorProperty);
            set => SetValue(ActiveColorProperty, value);
        }

        public Color InActiveColor
        {
            get => (Color)GetValue(InActiveColorProperty);
            set => SetValue(InActiveColorProperty, value);
        }

        public bool IsBoldBar
        {
            get => (bool)GetValue(IsBoldBarProperty);
            set => SetValue(IsBoldBarProperty, value);
        }

        public bool HasNotScrollWithMoreTabs
        {
            get => (bool)GetValue(HasNotScrollWithMoreTabsProperty);
            set => SetValue(HasNotScrollWithMoreTabsProperty, value);
        }

        void BuildTabs()
        {
            tabsLayout.Children.Clear();
            if (ItemsSource == null)
                return;
            for (int index = 0; index < ItemsSource.Count; index++)
            {
                var item = ItemsSource[index];
                // A per-iteration copy: the loop variable is shared across iterations, so a lambda
                // capturing index would see its final value, ItemsSource.Count, and every tap
                // would be out of range.
                var tabIndex = index;
                var tab = new Label { Text = item.Title, Padding = new Thickness(8, 12) };
                // A disabled tab gets no tap recogniser, but it is still coloured and can still be
                // selected by setting SelectedItemIndex from code, which then raises ItemTapped
                // for it.
                if (!item.Disabled)
                    tab.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedItemIndex = tabIndex) });
                tabsLayout.Children.Add(tab);
            }
            // Needed because SelectedItemIndex may have been set before these labels existed; its
            // callback then had nothing to colour.
            ColorTabs();
        }

        void ColorTabs()
        {
            for (int index = 0; index < tabsLayout.Children.Count; index++)
            {
                // The cast holds because BuildTabs is the only code that adds children, and it
                // adds only Labels.
                var tab = (Label)tabsLayout.Children[index];
                // An index outside 0..Count-1 matches no label, so every tab shows inactive and
                // regular weight.
                tab.TextColor = index == SelectedItemIndex ? ActiveColor : InActiveColor;
                tab.FontAttributes = index == SelectedItemIndex ? FontAttributes.Bold : FontAttributes.None;
            }
        }

        static void OnSelectedItemIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var tabBar = (PageTabBarViewTemplate)bindable;
            // Recolouring runs before the event, so handlers see the new tab already active.
            tabBar.ColorTabs();
            var index = (int)newValue;
            // With three tabs, an index of 3 or -1 still recolours (no tab active) but raises no
            // ItemTapped; index 1 raises it with the second item.
            if (tabBar.ItemsSource != null && index >= 0 && index < tabBar.ItemsSource.Count)
                tabBar.ItemTapped?.Invoke(tabBar, new PageTabEventArgs { SmartTabItem = tabBar.ItemsSource[index] });
        }
    }
}
