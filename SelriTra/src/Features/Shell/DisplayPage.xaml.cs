/*
 * Runs a popup page of display settings: a theme choice (system default, light, dark), a font size
 * choice (default, large, largest), and switches for high contrast and reader view. The
 * constructor builds check items from the current AppConfig values and remembers which theme and
 * font items start out selected. Each tap handler first keeps the shell flyout open. It then
 * compares the tapped item with the remembered one, moves the selection, and writes the new value
 * to AppConfig. If the value changed, it reloads styles or font sizes and pops the top Shell page.
 * It then announces the choice through MessagingCenter.
 */
using SelriTra.Controls;
using SelriTra.Features.Config;
using SelriTra.Features.Localization;
using SelriTra.Models;
using SelriTra.Models.Enums;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Converters.TypeConverters;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Shell
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisplayPage : PopupPage
    {
        /// <summary>
        /// Theme rows shown in QUATEZOSettingsListView. Each item's Id (0, 1, 2) is also its index,
        /// which the theme tap handler relies on when writing back into the collection.
        /// </summary>
        public ObservableRangeCollection<QUATEZOCheckMenuItem> QuatezoAppearanceThemeItems { get; set; }

        /// <summary>
        /// The theme item currently marked selected; the tap handler uses it to clear the old check
        /// and to ignore taps on the same row.
        /// </summary>
        QUATEZOCheckMenuItem quatezoPreviousAppearanceItem;
        /// <summary>
        /// Same role as the theme field, for the three font controls, which are bound one by one
        /// rather than through a collection.
        /// </summary>
        QUATEZOCheckMenuItem quatezoPreviousFontItem;
        /// <summary>
        /// Base label size for the font menu: 13 on small devices, otherwise 15.
        /// </summary>
        readonly int defalutFontSize;

        /// <summary>
        /// Order matters: defalutFontSize must be set before GenerateMenuItems builds the font
        /// styles, and the collection must exist before the selected theme item is looked up.
        /// </summary>
        public DisplayPage()
        {
            InitializeComponent();
            defalutFontSize = App.IsASmallDevice() ? 13 : 15;
            GenerateMenuItems();
            AppearanceLbl.Text = AppConfig.PreferredTheme.ToString().Translate();
            FontAppearanceLbl.Text = AppConfig.PreferredFont.ToString().Translate();
            // Each theme item is selected only when PreferredTheme equals its own enum value, so
            // at most one matches and SingleOrDefault does not throw.
            quatezoPreviousAppearanceItem = QuatezoAppearanceThemeItems.SingleOrDefault(lang => lang.IsSelected);
            CloseBtn.Clicked += Backbtn_Clicked;
            TitleName.Text = AppResources.Displaytext;

            if (!App.IsASmallDevice())
                TitleName.Margin = new Thickness(17, 0, 0, 0);

            // Width divided by density gives device-independent units, e.g. 1080 px at density 3
            // is 360, which hides the largest-font option.
            if (DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density <= 375)
                largestFontCheckControl.IsVisible = false;
        }

        /// <summary>
        /// Toggles the theme expander open or closed on each tap.
        /// </summary>
        private void OnAppearance_Tapped(object sender, EventArgs e)
        {
            if (Xamarin.Forms.Application.Current.MainPage is AppShell shell)
                shell.FlyoutIsPresented = true;

            expander.IsExpanded = !expander.IsExpanded;
        }


        /// <summary>
        /// Toggles the font expander open or closed on each tap.
        /// </summary>
        private void OnFontAppearance_Tapped(object sender, EventArgs e)
        {
            if (Xamarin.Forms.Application.Current.MainPage is AppShell shell)
                shell.FlyoutIsPresented = true;

            Fontexpander.IsExpanded = !Fontexpander.IsExpanded;
        }

        private void CloseFlyoutMenu(bool value)
        {
            if (AppearanceLbl != null)
                AppearanceLbl.Text = AppConfig.PreferredTheme.ToString().Translate();

            if (FontAppearanceLbl != null)
                FontAppearanceLbl.Text = AppConfig.PreferredFont.ToString().Translate();

            if (Xamarin.Forms.Shell.Current != null)
                Xamarin.Forms.Shell.Current.FlyoutIsPresented = value;
        }
        /// <summary>
        /// Closes this popup through the Rg.Plugins.Popup stack with animation.
        /// </summary>
        async void Backbtn_Clicked(object sender, EventArgs e) => await PopupNavigation.Instance.PopAsync(true);

        void GenerateMenuItems()
        {
            QuatezoAppearanceThemeItems = new ObservableRangeCollection<QUATEZOCheckMenuItem>
            {
                new QUATEZOCheckMenuItem() {Id=0, Title = AppResources.SystemDefault, IsSelected = AppConfig.PreferredTheme == PreferredTheme.SystemDefault},
                new QUATEZOCheckMenuItem() {Id = 1,Title=AppResources.Light, IsSelected = AppConfig.PreferredTheme==PreferredTheme.Light},
                new QUATEZOCheckMenuItem() {Id = 2,Title=AppResources.Dark, IsSelected = AppConfig.PreferredTheme==PreferredTheme.Dark}
            };

            // Attaches the collection to the layout, so later changes to the collection show up in
            // the rows.
            BindableLayout.SetItemsSource(QUATEZOSettingsListView, QuatezoAppearanceThemeItems);
           
            #region FontMenus
            defaultFontCheckControl.BindingContext = new QUATEZOCheckMenuItem() { Id = 0, Title = AppResources.Default, IsSelected = AppConfig.PreferredFont == PreferredFont.Default };
            // Throws if MenuTitleStyle is not in this page's resources; each font style below
            // inherits from it and only overrides the size.
            var baseStyle = (Style)Resources["MenuTitleStyle"];
            var style = new Style(typeof(Label)) { BasedOn = baseStyle };
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = defalutFontSize });
            defaultFontCheckControl.TextItemStyle = style;

            style = new Style(typeof(Label)) { BasedOn = baseStyle };
            // Large preview size is base plus 4, e.g. 15 + 4 = 19, or 17 on a small device.
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = defalutFontSize + 4 });
            largeFontCheckControl.BindingContext = new QUATEZOCheckMenuItem() { Id = 1, Title = AppResources.Large, IsSelected = AppConfig.PreferredFont == PreferredFont.Large };
            largeFontCheckControl.TextItemStyle = style;

            style = new Style(typeof(Label)) { BasedOn = baseStyle };
            // Largest preview size is base plus 6, e.g. 15 + 6 = 21, or 19 on a small device.
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = defalutFontSize + 6});
            largestFontCheckControl.BindingContext = new QUATEZOCheckMenuItem() { Id = 2, Title = AppResources.Largest, IsSelected = AppConfig.PreferredFont == PreferredFont.Largest };
            largestFontCheckControl.TextItemStyle = style;

            // Remembers the bound item whose font matches the stored preference, so the first tap
            // can clear its check.
            if (AppConfig.PreferredFont == PreferredFont.Default)
            {
                quatezoPreviousFontItem = (QUATEZOCheckMenuItem)defaultFontCheckControl.BindingContext;
            }
            else if (AppConfig.PreferredFont == PreferredFont.Large)
            {
                quatezoPreviousFontItem = (QUATEZOCheckMenuItem)largeFontCheckControl.BindingContext;
            }
            else if (AppConfig.PreferredFont == PreferredFont.Largest)
            {
                quatezoPreviousFontItem = (QUATEZOCheckMenuItem)largestFontCheckControl.BindingContext;
            }
            #endregion

            // The SwitchType on each binding context is what the switch handlers check to decide
            // which setting they change.
            ContrastSwitch.BindingContext = new QUATEZOSwitch { Title = "Increase Contrast", SwitchType = QUATEZOSwitchType.HighContrastMode, SwitchState = AppConfig.IsHighContrastView };
            ReaderViewSwitch.BindingContext = new QUATEZOSwitch { Title = "Reader view", SwitchType = QUATEZOSwitchType.ReaderViewMode, SwitchState = AppConfig.IsReaderView, InfoMsg = App.JointAppSettingsContent.AppDescriptions.LocalTimeZone};
        }
  

        private async void OnItemSelectedTapped(object sender, EventArgs e)
        {
            if (Xamarin.Forms.Application.Current.MainPage is AppShell shell)
                shell.FlyoutIsPresented = true;

            // The sender must be a QUATEZOTextCheckGrid; only its BindingContext identifies the
            // tapped theme.
            var selectedItem = (sender as QUATEZOTextCheckGrid).BindingContext;
            var selectedTheme = selectedItem as QUATEZOCheckMenuItem;

            if (selectedTheme != null)
            {
                // Tapping the already selected theme does nothing, and the expander stays open.
                if (selectedTheme.Id == quatezoPreviousAppearanceItem.Id)
                    return;

                quatezoPreviousAppearanceItem.IsSelected = false;

                selectedTheme.IsSelected = true;

                // Writes the deselected item back at its Id index. This raises a replace change,
                // so the bound layout refreshes that row.
                QuatezoAppearanceThemeItems[quatezoPreviousAppearanceItem.Id] = quatezoPreviousAppearanceItem;

                quatezoPreviousAppearanceItem = selectedTheme;

                // Maps the Id to the enum: 1 is Light, 2 is Dark, and any other Id falls back to
                // SystemDefault.
                PreferredTheme preferredTheme = quatezoPreviousAppearanceItem.Id switch
                {
                    1 => PreferredTheme.Light,
                    2 => PreferredTheme.Dark,
                    _ => PreferredTheme.SystemDefault
                };

                // Styles are reloaded and the Shell page popped only when the preference actually
                // changes. The message, label and collapse below run either way.
                if (preferredTheme != AppConfig.PreferredTheme)
                {
                    AppConfig.PreferredTheme = preferredTheme;
                    ((App)Xamarin.Forms.Application.Current).LoadStyles(true);
                    await Xamarin.Forms.Shell.Current.Navigation.PopAsync();
                }
                // Broadcasts the item's title under the "SelectedTheme" key.
                MessagingCenter.Send(((QUATEZOCheckMenuItem)selectedItem).Title, "SelectedTheme");
                AppearanceLbl.Text = AppConfig.PreferredTheme.ToString().Translate();
                expander.IsExpanded = false;
            }
        }

 
        private async void OnFontItemSelectedTapped(object sender, EventArgs e)
        {
            if (Xamarin.Forms.Application.Current.MainPage is AppShell shell)
                shell.FlyoutIsPresented = true;

            var selectedFontItem = (sender as QUATEZOTextCheckGrid).BindingContext as QUATEZOCheckMenuItem;

            if (selectedFontItem != null)
            {
                // Tapping the already selected font does nothing, and the font expander stays
                // open.
                if (selectedFontItem.Id == quatezoPreviousFontItem.Id)
                    return;

                quatezoPreviousFontItem.IsSelected = false;
                selectedFontItem.IsSelected = true;
            
                quatezoPreviousFontItem = selectedFontItem;

                // Maps the Id to the enum: 0 is Default, 1 is Large, and any other Id is Largest.
                PreferredFont preferredFont = quatezoPreviousFontItem.Id switch
                {
                    0 => PreferredFont.Default,
                    1 => PreferredFont.Large,
                    _ => PreferredFont.Largest
                };

                // Font sizes are reloaded and the Shell page popped only when the stored font
                // preference changes.
                if (preferredFont != AppConfig.PreferredFont)
                {
                    AppConfig.PreferredFont = preferredFont;
                    App.LoadFontSize();
                    await Xamarin.Forms.Shell.Current.Navigation.PopAsync();
                }
                // Sends the enum name, such as "Large", under the "SelectedFont" key, unlike the
                // theme handler, which sends the display title.
                MessagingCenter.Send(preferredFont.ToString(), "SelectedFont");
                FontAppearanceLbl.Text = AppConfig.PreferredFont.ToString().Translate();
                Fontexpander.IsExpanded = false;
            }
        }

        private void OnSwitchSelectedTapped(object sender, EventArgs e)
        {
            if (Xamarin.Forms.Application.Current.MainPage is AppShell shell)
                shell.FlyoutIsPresented = true;

            var selectedItem = (sender as QUATEZOSwitchView).BindingContext as QUATEZOSwitch;

            // Null check covers a sender whose BindingContext is not an QUATEZOSwitch.
            if(selectedItem != null && selectedItem.SwitchType == QUATEZOSwitchType.ReaderViewMode)
            {
                // Copies the switch's current state into AppConfig. The message that follows
                // reuses the "SelectedTheme" key with a fixed string as its payload.
                AppConfig.IsReaderView = selectedItem.SwitchState;
                MessagingCenter.Send("ReaderViewSelected", "SelectedTheme");
                ReaderViewSwitch.IsExpanded = false;
            }
          
        }

        private void ContrastSwitchToggled(object sender, EventArgs e)
        {
            if (Xamarin.Forms.Application.Current.MainPage is AppShell shell)
                shell.FlyoutIsPresented = true;

            // Only a switch whose bound QUATEZOSwitch has type HighContrastMode is handled. Any
            // other sender's context is ignored.
            var selectedItem = (sender as QUATEZOSwitchView).BindingContext as QUATEZOSwitch;
            if (selectedItem != null && selectedItem.SwitchType == QUATEZOSwitchType.HighContrastMode)
            {
                AppConfig.IsHighContrastView = selectedItem.SwitchState;
                // Called after the new flag is stored in AppConfig and before listeners are told
                // of the change.
                App.SetHighConstract();
                MessagingCenter.Send("HighContrastSelected", "SelectedTheme");
            }
        }
    }
}
