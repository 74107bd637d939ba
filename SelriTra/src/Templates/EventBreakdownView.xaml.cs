/*
 * A content view whose code-behind only loads its XAML-compiled layout when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EventBreakdownView : ContentView
	{
		public EventBreakdownView ()
		{
			InitializeComponent ();
		}
	}
}
