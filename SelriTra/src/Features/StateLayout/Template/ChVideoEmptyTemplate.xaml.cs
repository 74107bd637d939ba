/*
 * A Xamarin.Forms view whose content is defined in its paired XAML.
 */
using Xamarin.Forms;

namespace SelriTra.Features.StateLayout.Template
{
	public partial class ChVideoEmptyTemplate : ContentView
	{
		public ChVideoEmptyTemplate ()
		{
			// Builds the XAML-declared children; without this call the view shows nothing.
			InitializeComponent ();
		}
	}
}
