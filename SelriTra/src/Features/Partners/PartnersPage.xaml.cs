/*
 * Shows the partner sponsors of one association type, fetched from the partner service when the
 * page appears or is pulled to refresh. The constructor writes to title and controlTemplate, which
 * are set only by LoadNavigationMenu when the control template is applied. LoadPartnersData is the
 * single fetch path, and the state of the list and of the refresh view decides whether it calls
 * the service at all.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.Features.Partners.Models;
using SelriTra.Pages;
using SelriTra.Utils;
using System;
using System.Threading.Tasks;
using SelriTra.Models.Enums;
using SelriTra.Features.Partners.Service;
using System.Linq;
using SelriTra.Features.Localization;
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Color = Xamarin.Forms.Color;
using Xamarin.CommunityToolkit.UI.Views;

namespace SelriTra.Features.Partners
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartnersPage : ContentBasePage
    {
        readonly IPartnerService PartnerService;
        private AssociationType _associationType;
        private Headers.BasicNavigationControlTemplate controlTemplate;
        private Label title;

        public PartnersPage(AssociationType associationType = AssociationType.QUATEZO)
        {
            InitializeComponent();
           
            PartnerService = ServiceLocator.Instance.Resolve<IPartnerService>();
            _associationType = associationType;
            // QUATEZO gets the "QUATEZO" prefix; every other value gets "LORVOTIX".
            title.Text = _associationType == AssociationType.QUATEZO ? $"QUATEZO {AppResources.Partners}" : $"LORVOTIX {AppResources.Partners}";
            // Any association type other than QUATEZO is passed to the header as LORVOTIX.
            controlTemplate.CurrentAssociationType = _associationType == AssociationType.QUATEZO ? AssociationType.QUATEZO : AssociationType.LORVOTIX;
        }

        public override Task OnBackPress()
        {
            // Clearing the source makes the null check in LoadPartnersData fetch again the next
            // time the page appears.
            PartnerCollectiView.ItemsSource = null;
            return base.OnBackPress();
        }

        async void OnSponsorLinkTapped(object sender, System.EventArgs e)
        {
            // Only taps on images whose binding context is a PartnerSponsor open a link.
            if ((sender as CachedImage).BindingContext is PartnerSponsor sponsor)
            {
                string url = sponsor.PartnerUrl;

                // Toolbar and control colours come from the application resource dictionary, so
                // those keys must exist with Color values.
                await Browser.OpenAsync(url, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                    PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"]
                });
            }
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LoadNavigationMenu();
        }

        private void LoadNavigationMenu()
        {
            // The part name and the "CloseBtn" and "TitleName" names must match the names used in
            // the header template.
            controlTemplate = GetTemplateChild("BasicNavigationControlTemplateName") as Headers.BasicNavigationControlTemplate;
            Button closebtn = (Button)controlTemplate.FindByName("CloseBtn");
            closebtn.Clicked += Backbtn_Clicked;
            title = (Label)controlTemplate.FindByName("TitleName");
        }

        private void Backbtn_Clicked(object sender, EventArgs e)
        {
            OnBackPress();
        }

        protected override async void OnAppearing()
        {
            stateLayoutManager.CurrentState = LayoutState.Loading;
            await LoadPartnersData();
            stateLayoutManager.CurrentState = LayoutState.None;
            // For example, QUATEZO logs the screen name "QUATEZO/More/Partners".
            telemetryService.TrackEvent("screenView", "screenName", $"{_associationType}/More/Partners");
        }

        private async Task LoadPartnersData()
        {
            try
            {
                // When the page reappears with a list already loaded and no refresh running,
                // nothing is fetched and the existing items stay.
                if (PartnerCollectiView.ItemsSource == null || RefreshView.IsRefreshing)
                {
                    PartnersContentData data = await PartnerService.GetPartnersAsync(_associationType);

                    if (data?.Content?.Partners != null && data.Content.Partners.Any())
                    {
                        // Partners whose sponsor list is null or empty are dropped. If none
                        // remain, the list is empty and no empty message is shown.
                        PartnerCollectiView.ItemsSource = data.Content.Partners.Where(k => k.PartnerSponsors?.Count > 0);
                        return;
                    }
                    // Reached when the response, its content or its partner list is null or has no
                    // entries.
                    ActivityIndicator.Message = AppResources.EmptyMsg;
                    ActivityIndicator.MessageType = MessageTypes.InformationMsg;
                    ActivityIndicator.ShowMessage = true;
                }
            }
            catch (Exception exec)
            {
                // Any failure in the fetch is shown as an error popup and reported to telemetry,
                // not rethrown.
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(exec);
            }
        }

        async void OnRefreshViewRefreshing(object sender, System.EventArgs e)
        {
            CloseErrorPopup();
            ActivityIndicator.ShowMessage = false;
            // Setting IsRefreshing before loading forces LoadPartnersData to fetch, even when
            // items are already shown.
            RefreshView.IsRefreshing = true;
            await LoadPartnersData();
            RefreshView.IsRefreshing = false;
        }
        
    }
}
