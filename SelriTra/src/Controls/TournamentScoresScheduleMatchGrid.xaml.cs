/*
 * Displays one schedule match as a Xamarin.Forms grid and re-raises taps on its head-to-head,
 * stats and player elements as its own events. When a ScheduleMatch becomes the binding context,
 * the stats button shows either upper-case text or a sponsor image, depending on ShowLORVOTIX. The
 * bindable Org is compared with the match's Tour to choose which score labels appear. Org is read
 * only at that moment, so changing it later does not refresh the labels.
 */
using System;
using SelriTra.Features.Config;
using SelriTra.Features.Localization;
using SelriTra.Features.Scores.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TournamentScoresScheduleMatchGrid : Grid
	{
		public event EventHandler OnH2HTapped;
		public event EventHandler OnStatsTapped;
		public event EventHandler PlayerTapped; 

		public static readonly BindableProperty OrgProperty = BindableProperty.Create(
			nameof(Org), typeof(string), typeof(TournamentScoresScheduleMatchGrid), null);

		public string Org
		{
			get => (string)GetValue(OrgProperty);
			set => SetValue(OrgProperty, value);
		}
		
		public TournamentScoresScheduleMatchGrid()
		{
			InitializeComponent();
			
			// Borders are recoloured only for high-contrast view in a light theme, and only once,
			// at construction.
			if (AppConfig.IsHighContrastView && !App.HasDarkTheme)
			{
				StatsButton.BorderColor = H2HButton.BorderColor = (Color)Application.Current.Resources["PrimaryTextColor"];
			}
		}
		
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			if (BindingContext == null)
			{
				return;
			}

			// Any other kind of context leaves the controls as they were.
			if (!(BindingContext is ScheduleMatch match))
			{
				return;
			}
			
			//Stats
			if (!match.ShowLORVOTIX)
			{
				StatsButton.Title = AppResources.Stats.ToUpper();
				StatsButton.ImageSource = string.Empty;
				StatsButton.WidthRequest = 64;

				// A differing Org, including a null Org against a non-null Tour, shows the
				// mixed-tour label instead of the two default labels. Each is visible only when
				// ShowScoreDashLine is set.
				if (string.Compare(Org, match.Tour) != 0)
				{
					DefaultLbl1.IsVisible = DefaultLbl2.IsVisible = false;
					MixedTourTypeLbl.IsVisible = match.ShowScoreDashLine;
				}
				else
				{
					MixedTourTypeLbl.IsVisible = false;
					DefaultLbl1.IsVisible = DefaultLbl2.IsVisible = match.ShowScoreDashLine;
				}
			}
			else
			{
				StatsButton.Title = string.Empty;
				// The image-only button gets width 84 instead of the 64 used for text.
				StatsButton.ImageSource = App.JointAppSettingsContent.LORVOTIX.Sponsors.ScoreSponsor.SponsorImage;
				StatsButton.WidthRequest = 84;

				if (string.Compare(Org, match.Tour) != 0)
				{
					MixedTourTypeLbl.IsVisible = match.ShowScoreDashLine;
					DefaultLbl1.IsVisible = DefaultLbl2.IsVisible = false;
				}
				else
				{
					MixedTourTypeLbl.IsVisible = false;
					DefaultLbl1.IsVisible = DefaultLbl2.IsVisible = match.ShowScoreDashLine;
				}
			}
		}


		private void OnH2H_Tapped(object sender, EventArgs args)
		{
			OnH2HTapped?.Invoke(sender, args);
		}

		private void OnStats_Tapped(object sender, EventArgs args)
		{
			// Unlike the other two events, this passes the bound match as sender rather than the
			// tapped element.
			OnStatsTapped?.Invoke(BindingContext, args);
		}
		
		private void OnPlayerTapped(object sender, EventArgs e)
		{
			PlayerTapped?.Invoke(sender, e);
		}
	}
}
