/*
 * Extends the tap-to-filter control with header options. Some bindable properties restyle the
 * inherited value label as soon as they change. The others, with the plain properties, are read
 * only in CreateFilterPopup when a tap builds the popup, so changing them affects the next popup,
 * not one already open. DisbableMenuClick makes CreateFilterPopup return null, which the base tap
 * handler treats as no popup.
 */
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// The filter of a page header: a FilterTextControl whose popup also carries the header's
    /// theme, title, flag and sub-title, and which DisbableMenuClick can switch off.
    /// </summary>
    public class FilterTextHeaderControl : FilterTextControl
    {
        public static readonly BindableProperty IsCheckImageVisibleProperty = BindableProperty.Create(nameof(IsCheckImageVisible), typeof(bool), typeof(FilterTextHeaderControl), false);
        public static readonly BindableProperty IsArrowImageVisibleProperty = BindableProperty.Create(nameof(IsArrowImageVisible), typeof(bool), typeof(FilterTextHeaderControl), false);
        /// <summary>
        /// The callback does not run for the default -1, so the label keeps its own font size until
        /// a value is set.
        /// </summary>
        public static readonly BindableProperty FilterTextSizeProperty = BindableProperty.Create(nameof(FilterTextSize), typeof(double), typeof(FilterTextHeaderControl), -1d, propertyChanged: (b, o, n) => ((FilterTextHeaderControl)b).valueLabel.FontSize = (double)n);
        public static readonly BindableProperty TitleFontStyleProperty = BindableProperty.Create(nameof(TitleFontStyle), typeof(string), typeof(FilterTextHeaderControl), null, propertyChanged: (b, o, n) => ((FilterTextHeaderControl)b).valueLabel.FontFamily = (string)n);
        public static readonly BindableProperty filterPopupThemeProperty = BindableProperty.Create(nameof(filterPopupTheme), typeof(FilterPopupTheme), typeof(FilterTextHeaderControl), FilterPopupTheme.DefaultCenter);
        /// <summary>
        /// True forces white text; false sets Color.Default rather than restoring any earlier
        /// colour.
        /// </summary>
        public static readonly BindableProperty SetWhiteThemeProperty = BindableProperty.Create(nameof(SetWhiteTheme), typeof(bool), typeof(FilterTextHeaderControl), false, propertyChanged: (b, o, n) => ((FilterTextHeaderControl)b).valueLabel.TextColor = (bool)n ? Color.White : Color.Default);

        public bool IsCheckImageVisible
        {
            get => (bool)GetValue(IsCheckImageVisibleProperty);
            set => SetValue(IsCheckImageVisibleProperty, value);
        }

        public bool IsArrowImageVisible
        {
            get => (bool)GetValue(IsArrowImageVisibleProperty);
            set => SetValue(IsArrowImageVisibleProperty, value);
        }

        public double FilterTextSize
        {
            get => (double)GetValue(FilterTextSizeProperty);
            set => SetValue(FilterTextSizeProperty, value);
        }

        public string TitleFontStyle
        {
            get => (string)GetValue(TitleFontStyleProperty);
            set => SetValue(TitleFontStyleProperty, value);
        }

        public FilterPopupTheme filterPopupTheme
        {
            get => (FilterPopupTheme)GetValue(filterPopupThemeProperty);
            set => SetValue(filterPopupThemeProperty, value);
        }

        public bool SetWhiteTheme
        {
            get => (bool)GetValue(SetWhiteThemeProperty);
            set => SetValue(SetWhiteThemeProperty, value);
        }

        /// <summary>
        /// A plain property; zero or less leaves the popup's own list height alone.
        /// </summary>
        public double ListHeight { get; set; }

        public string FlagImageSource { get; set; }

        public string PlayerHeadshot { get; set; }

        public string SubTitlehHeaderName { get; set; }

        public bool ShowHeaderSubTitleStack { get; set; }

        public bool DisbableMenuClick { get; set; }

        public Color SeparatorColor { get; set; }

        protected override FilterPopupControl CreateFilterPopup()
        {
            // Returning null makes the inherited tap handler stop before pushing anything, so no
            // popup opens.
            if (DisbableMenuClick)
                return null;
            // The base popup already carries ItemsSource and FilterHeaderTitle; the header
            // settings are copied onto it.
            var popup = base.CreateFilterPopup();
            // Theme defaults to DefaultCenter when never set.
            popup.CurrentFilterTheme = filterPopupTheme;
            popup.IsCheckImageVisible = IsCheckImageVisible;
            popup.IsArrowImageVisible = IsArrowImageVisible;
            popup.FlagImageSource = FlagImageSource;
            popup.PlayerHeadshot = PlayerHeadshot;
            popup.SubTitlehHeaderName = SubTitlehHeaderName;
            popup.ShowHeaderSubTitleStack = ShowHeaderSubTitleStack;
            // Only a positive ListHeight overrides; the default 0 keeps the popup's own
            // FilterListHeight.
            if (ListHeight > 0)
                popup.FilterListHeight = ListHeight;
            return popup;
        }
    }
}
