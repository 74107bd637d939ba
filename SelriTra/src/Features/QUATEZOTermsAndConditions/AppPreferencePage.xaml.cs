/*
 * Sets up a preferences screen where the user picks an association type, notification and
 * local-time settings, and a language before entering the main shell. The constructor resolves the
 * notification and favourite services, restores the saved tab index, and binds a QUATEZOSwitch
 * model to each of the two switch controls. Taps on either switch go to one handler, which applies
 * the change and collapses that switch. Done marks policies as accepted and replaces the app's
 * root page.
 */
using System;
using SelriTra.Models;
using SelriTra.Features.Config;
using Xamarin.Essentials;
using Xamarin.Forms;
using SelriTra.Utils;
using SelriTra.Models.Enums;
using SelriTra.Abstractions;
using SelriTra.Templates;
using SelriTra.Features.Favourites;
using SelriTra.Features.Localization;
using Rg.Plugins.Popup.Services;
using SelriTra.Pages;

namespace SelriTra.Features.QUATEZOTermsAndConditions
{
    public partial class AppPreferencePage : ContentBasePage
    {
        readonly INotificationService notificationService;
        readonly IFavouriteService favouriteService;
        public AppPreferencePage()
        {
            InitializeComponent();
            // Both services must be resolved before GenerateFlyoutMenus runs, because it queries
            // notificationService.
            favouriteService = ServiceLocator.Instance.Resolve<IFavouriteService>();
            notificationService = ServiceLocator.Instance.Resolve<INotificationService>();
            // Restores the slot that OnItemTapped stored earlier.
            QUATEZOToggleView.SelectedItemIndex = AppConfig.CurrectAssociatationType;

            GenerateFlyoutMenus();

            LanguageLbl.Text = AppConfig.PreferredLanguage.ToString().Translate();
        }
        
        void GenerateFlyoutMenus()
        {
            // The switch shows the inverse of the blocked flag, so blocked notifications show it
            // off.
            QUATEZOSwitchNotificationsControl.BindingContext = new QUATEZOSwitch
            {
                Title = AppResources.AllowNotificationsText,
                SwitchType = QUATEZOSwitchType.BreakingNews,
                SwitchState = !notificationService.IsNotificationsBlocked(),
                InfoMsg = App.JointAppSettingsContent.AppDescriptions.AppNotification
            };

            QUATEZOSwitchNotificationsControl.SwitchState = !notificationService.IsNotificationsBlocked();

            QUATEZOSwitchTimeZoneControl.BindingContext = new QUATEZOSwitch
            {
                Title = AppResources.UseLocalTimeZone,
                SwitchType = QUATEZOSwitchType.UseLocalTime,
                SwitchState = AppConfig.IsLocalTimeZoneStatus,
                InfoMsg = App.JointAppSettingsContent.AppDescriptions.LocalTimeZone
            };

            QUATEZOSwitchTimeZoneControl.SwitchState = AppConfig.IsLocalTimeZoneStatus;
        }

        void Done_Tapped(object sender, EventArgs e)
        {
            // The flag is set before the root page is replaced, so it is already stored when the
            // shell loads.
            AppConfig.IsAcceptPolicies = true;
            Application.Current.MainPage = new SelriTra.Features.Shell.AppShell();
        }

        void OnItemTapped(object sender, PageTabEventArgs e)
        {
            // The chosen slot is saved as soon as a tab is tapped.
            AppConfig.CurrectAssociatationType = e.SmartTabItem.Slot;
        }

        void OnSwitchSelectedTapped(object sender, EventArgs e)
        {
            // Both switch grids share this handler, so the bound QUATEZOSwitch's SwitchType
            // decides which setting changes. Any other binding context is ignored.
            if (!((sender as Controls.QUATEZOSwitchView).BindingContext is QUATEZOSwitch quatezoSwitch))
                return;

            switch (quatezoSwitch.SwitchType)
            {
                case QUATEZOSwitchType.BreakingNews:
                    if (quatezoSwitch.SwitchState)
                    {
                        // Default channels are set before the subscribed list is read, so
                        // registration uses the list after the defaults are applied.
                        favouriteService.SetDefaultChannels();
                        notificationService.RegisterForNotifications(favouriteService.GetSubscribedChannels());
                    } else
                    {
                        notificationService.UnRegisterFromNotifications();
                    }

                    QUATEZOSwitchNotificationsControl.IsExpanded = false;
                    break;
                case QUATEZOSwitchType.UseLocalTime:
                    // The constructor reads this value back the next time the page is built.
                    AppConfig.IsLocalTimeZoneStatus = quatezoSwitch.SwitchState;

                    QUATEZOSwitchTimeZoneControl.IsExpanded = false;
                    break;
            }

            
        }

        async void OnLanguage_Tapped(object sender, EventArgs e)
        {
            // Opens language selection as a popup above this page.
            await PopupNavigation.Instance.PushAsync(new LanguageSettingsPage());
        }
    }
}
