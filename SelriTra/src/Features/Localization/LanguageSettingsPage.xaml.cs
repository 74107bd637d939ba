/*
 * Shows a popup listing three language choices, checks the one matching the saved preference, and
 * switches the app language when another is tapped. The constructor builds the items and remembers
 * the checked one. The tap handler moves the check, maps the item's Id to a language and asks for
 * confirmation. On confirmation it saves the preference, applies the culture, closes all popups
 * and replaces the main page; declining moves the check back.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using SelriTra.Abstractions;
using SelriTra.Features.Config;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using Xamarin.CommunityToolkit.ObjectModel;
using Color = Xamarin.Forms.Color;
using Grid = Xamarin.Forms.Grid;
using View = Xamarin.Forms.View;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Localization;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LanguageSettingsPage
{
    /// <summary>
    /// The item checked when the page opened; taps are compared against it by Id, and its check is
    /// cleared when another item is chosen.
    /// </summary>
    private QUATEZOCheckMenuItem quatezoPreviousLanguageItem;

    public ObservableRangeCollection<QUATEZOCheckMenuItem> QuatezoLanguageSettingsMenuItems { get; set; }

    public LanguageSettingsPage()
    {
        InitializeComponent();

        GenerateMenuItems();

        // Picks the item whose IsSelected came from the saved preference, or null if the saved
        // value is none of the three listed.
        quatezoPreviousLanguageItem = QuatezoLanguageSettingsMenuItems.SingleOrDefault(lang => lang.IsSelected);


        CloseBtn.Clicked += Backbtn_Clicked;

        TitleName.Text = AppResources.LanguageSettings;

        if (!App.IsASmallDevice())
        {
            TitleName.Margin = new Xamarin.Forms.Thickness(17, 0, 0, 0);
        }
    }

    private async void Backbtn_Clicked(object sender, EventArgs e)
    {
        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
    }

    private void GenerateMenuItems()
    {
        var langMenuItems = new ObservableRangeCollection<QUATEZOCheckMenuItem>();
    
        // Ids 0, 1 and 2 equal each item's position in the collection, which the tap handler
        // relies on when it writes an item back by Id.
        langMenuItems.Add(new QUATEZOCheckMenuItem { Id = 0, Title = TranslateExtension.Translate(PreferredLanguage.SystemDefault.ToString()), IsSelected = AppConfig.PreferredLanguage == PreferredLanguage.SystemDefault });
        langMenuItems.Add(new QUATEZOCheckMenuItem { Id = 1, Title = TranslateExtension.Translate(PreferredLanguage.English.ToString()), IsSelected = AppConfig.PreferredLanguage == PreferredLanguage.English });
        langMenuItems.Add(new QUATEZOCheckMenuItem { Id = 2, Title = TranslateExtension.Translate(PreferredLanguage.Spanish.ToString()), IsSelected = AppConfig.PreferredLanguage == PreferredLanguage.Spanish });

        QuatezoLanguageSettingsMenuItems = langMenuItems;

        QUATEZOSettingsListView.ItemsSource = QuatezoLanguageSettingsMenuItems;
    }

    protected override void OnAppearing()
    {
        
    }

    private async void OnItemSelectedTapped(object sender, EventArgs e)
    {
        var sourceGrid = sender as Controls.QUATEZOTextCheckGrid;

        var grid = sourceGrid;
        var bindingContext = grid.BindingContext;

        var selectedLanguage = bindingContext as QUATEZOCheckMenuItem;

        if (selectedLanguage != null)
        {
            if (selectedLanguage.Id == quatezoPreviousLanguageItem.Id)
            {
                return;
            }

            quatezoPreviousLanguageItem.IsSelected = false;
            selectedLanguage.IsSelected = true;

            // Writing the item back at its index raises a replace notification, so its list row
            // redraws without the check.
            QuatezoLanguageSettingsMenuItems[quatezoPreviousLanguageItem.Id] = quatezoPreviousLanguageItem;

            PreferredLanguage preferredLanguage;

            // Id 1 maps to English and Id 2 to Spanish; any other Id, such as 0, maps to the
            // system default.
            switch (selectedLanguage.Id)
            {
                case 1:
                    preferredLanguage = PreferredLanguage.English;
                    break;
                case 2:
                    preferredLanguage = PreferredLanguage.Spanish;
                    break;
                default:
                    preferredLanguage = PreferredLanguage.SystemDefault;
                    break;
            }

            if (preferredLanguage != AppConfig.PreferredLanguage)
            {
                if (await ServiceLocator.Instance.Resolve<IDialogService>().ShowMessage(AppResources.LanguageSettings, AppResources.AppRestartMessage))
                {
                    AppConfig.PreferredLanguage = preferredLanguage;
                    LanguageUtility.SetCulture();

                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();

                    // The new main page is built after the culture is set, so its text loads in
                    // the new language.
                    Xamarin.Forms.Application.Current.MainPage = new Features.AppHealth.AppHealthPage();
                }
                else
                {
                    // Declining restores the original check marks.
                    selectedLanguage.IsSelected = false;
                    quatezoPreviousLanguageItem.IsSelected = true;
                }
            }
        }
    }
}
