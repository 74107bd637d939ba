/*
 * Popup page whose flyout gets a fixed 500 by 500 size once its markup loads.
 */
namespace SelriTra.Features.Rankings
{
	using Rg.Plugins.Popup.Pages;

	public partial class LiveRankingFilter : PopupPage
	{
		public LiveRankingFilter()
		{
			InitializeComponent();
			// Sizing must follow InitializeComponent, which creates the named flyout element.
			this.flyout.HeightRequest = 500;
			this.flyout.WidthRequest = 500;
		}
	}
}
