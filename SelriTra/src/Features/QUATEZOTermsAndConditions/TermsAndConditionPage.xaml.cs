/*
 * Shows the terms screen: building it requests tracking authorization, each link tap opens the
 * terms or privacy URL from the current settings in an animated popup, and agreeing moves the app
 * on to the preference page.
 */
using SelriTra.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.QUATEZOTermsAndConditions
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TermsAndConditionPage : ContentBasePage
	{
		public TermsAndConditionPage()
		{
			InitializeComponent ();
			telemetryService.FaceBookRequestTrackingAuthorization();
		}

		async void TermsAndCondition_Tapped(object sender, System.EventArgs e)
		{
			await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new AppPopupPage(App.CurrentSettings.TermsAndConditionsUrl), true);
		}

		async void PrivacyPolicy_Tapped(object sender, System.EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new AppPopupPage(App.CurrentSettings.PrivacyUrl),true);
		}

		private void AgreeBtn_Tapped(object sender, EventArgs e)
		{
			// Replacing MainPage instead of pushing leaves no back navigation to this screen.
			Application.Current.MainPage = new AppPreferencePage();
		}
	}
}
