/*
 * Shows a popup whose title and body come from the app's static in-app message settings, dismissed
 * through a close tap handler.
 */
using QUATEZO.Services;
using QUATEZO.Services.Popup;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using QUATEZO.Models.Configs;

namespace SelriTra.Features.QUATEZOTermsAndConditions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationInfoPopupPage : BasePopupPage
    {
        public NotificationInfoPopupPage ()
        {
            InitializeComponent();
            // Background taps do not dismiss the popup, so the close tap is the dismissal route
            // shown here.
            CloseWhenBackgroundIsClicked = false;
            // The text is copied once at construction, so later changes to the settings do not
            // update an open popup.
            PopupTitle.Text = AppStaticConfiguration.JointAppSettingsContent.InAppMessage.MessageTitle;
            PopupMessage.Text = AppStaticConfiguration.JointAppSettingsContent.InAppMessage.MessageBody;
        }

        private async void OnClosePopupTapped(object sender, EventArgs e)
            => await base.ClosePopup();
    }
}
