/*
 * Header grid for a tournament profile page that brands itself by association and shows the
 * tournament's images, event type and display name. Setting CurrentAssociationType picks the
 * sponsor logo, background and gradient colours from the shared app settings. The stored value
 * later decides which sponsor page a sponsor tap opens in the browser. SetTournament fills the
 * event-type image and name label from a TournamentData. Notification and favorite taps are passed
 * on to public events with the original sender, so the owning page handles them.
 */
using System;
using SelriTra.Controls;
using SelriTra.Features.Localization;
using SelriTra.Features.Tournament.Models;
using SelriTra.Models.Enums;
using FFImageLoading.Forms;
using Plugin.Multilingual;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Headers
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TournamentProfilePageHeaderTemplate : Grid
	{
		#region Private fields
		/// <summary>
		/// Holds the enum's default until the setter first runs, so a sponsor tap before then
		/// resolves its URL from that default.
		/// </summary>
		AssociationType _currentAssociationType;
		string _tournamentImg;
		#endregion

		//Events
		public event EventHandler? NotificationImageNameTapped;
		public event EventHandler? FavoriteImageNameTapped;

		#region Constructors

		public TournamentProfilePageHeaderTemplate()
		{
			InitializeComponent();
		}

		#endregion

		//Properties
		public AssociationType CurrentAssociationType
		{
			get { return _currentAssociationType; }
			set
			{
				// Every value other than QUATEZO takes the LORVOTIX branch.
				if (value == AssociationType.QUATEZO)
				{
					SponsorLogoName.Source = App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorImage;
					BackgroundImg.Source = "QUATEZOBackground";
					// The chained assignment gives all three gradient stops one resource colour;
					// the cast throws if the key is missing or not a Color.
					GradColor2.Color = GradColor1.Color = GradColor.Color = (Color)Application.Current.Resources["QUATEZOPrimaryColor"];
				}
				else
				{
					SponsorLogoName.Source = App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorImage;
					BackgroundImg.Source = "LORVOTIXBackground";
					GradColor2.Color = GradColor1.Color = GradColor.Color = (Color)Application.Current.Resources["QUATEZOPrimaryColor"];
				}

				// Stored only after the UI updates, so if a lookup throws, the previous type is
				// kept.
				_currentAssociationType = value;
			}
		}

		public string TournamentLogoImage { set { this.TournamentLogoImg.Source = value; } }
		public string TournamentImg
		{
			get { return _tournamentImg; }
			set
			{
				{
					_tournamentImg = value;
					// A null or empty value hides the vignette but leaves any earlier image source
					// in place.
					if (!string.IsNullOrEmpty(value))
					{
						this.TournamentImgName.Source = value;
						this.VignetteTransparencyLayerName.IsVisible = true;
					}
					else
					{
						this.VignetteTransparencyLayerName.IsVisible = false;
					}
				}
			}
		}

		public bool HideSponsorImage { set { SponsorLogoName.IsVisible = false; } }

		//Methods
		public void SetTournament(TournamentData tournament)
		{
			// Names containing "VS" use the level image; names containing "LORVOTIX" are used as is;
			// any other name gets "Stacked" appended, so "QUATEZO500" becomes "QUATEZO500Stacked".
			// EventTypeImage must not be null, or Contains throws.
			if (tournament.EventTypeImage.Contains("VS"))
				this.EventTypeImg.Source = tournament.EventLevelImage;
			else
				this.EventTypeImg.Source = tournament.EventTypeImage.Contains("LORVOTIX") ? tournament.EventTypeImage : tournament.EventTypeImage + "Stacked";

			this.ScDisplayLbl.Text = tournament.EventDisplayName;

		}

		/// <summary>
		/// Assigning replaces only the field reference, not the button already in the visual tree.
		/// </summary>
		public ImageButton NotificationIcon
		{
			get => NotificationImageName;
			set => NotificationImageName = value;
		}
		public ImageButton FavoriteIcon
		{
			get => FavoriteImageName;
			set => FavoriteImageName = value;
		}

		//Content View Tapped Events
		void NotificationImageName_Tapped(object sender, EventArgs e)
		{
			// With no subscriber the tap is silently dropped.
			NotificationImageNameTapped?.Invoke(sender, e);
		}
		void FavoriteImageName_Tapped(object sender, EventArgs e)
		{
			FavoriteImageNameTapped?.Invoke(sender, e);
		}
		#region Logo Button Taps

		void OnSponsor_Tapped(object sender, EventArgs e)
		{
			// The URL follows the stored association type, so the right sponsor depends on the
			// setter having run.
			var url = CurrentAssociationType == AssociationType.QUATEZO ? App.JointAppSettingsContent.QUATEZO.Sponsors.TourSponsor.SponsorPageUrl : App.JointAppSettingsContent.LORVOTIX.Sponsors.TourSponsor.SponsorPageUrl;
			if (!string.IsNullOrEmpty(url))
			{
				var uri = url;
				var browserOptions = new BrowserLaunchOptions()
				{
					LaunchMode = BrowserLaunchMode.SystemPreferred,
					TitleMode = BrowserTitleMode.Show,
					PreferredToolbarColor = (Color)Application.Current.Resources["PageBackgroundColor"],
					PreferredControlColor = (Color)Application.Current.Resources["PrimaryTextColor"],
				};

				// Fire-and-forget: the returned task is discarded, so its failures are not
				// observed here.
				_ = Browser.OpenAsync(uri, browserOptions);
			}
		}
		#endregion

		internal void Dispose()
		{
			this.ScDisplayLbl = null;
		}
	}
}
