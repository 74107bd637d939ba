/*
 * Loads the frame's XAML, then sets three labels to font size 12 when the language is "es".
 */
namespace SelriTra.Controls
{
	public partial class LiveEventsFrame : global::Xamarin.Forms.Frame
	{
		public LiveEventsFrame()
		{
			InitializeComponent();
			// The comparison is ordinal and case-sensitive, so "ES" or "es-ES" keeps the default
			// sizes.
			if (App.CurrentSettings.CurrentLanguage.Equals("es"))
			{
				SingleLbl.FontSize = DoublesLbl.FontSize = SurfaceLbl.FontSize = 12;
			}
		}
	}
}
