/*
 * Grid view whose child layout is loaded by InitializeComponent from markup.
 */
using Xamarin.Forms;

namespace SelriTra.Features.StateLayout.Template
{
	public partial class PlayerBioEmptyTemplate : Grid
	{
		public PlayerBioEmptyTemplate()
		{
			InitializeComponent();
		}
	}
}
