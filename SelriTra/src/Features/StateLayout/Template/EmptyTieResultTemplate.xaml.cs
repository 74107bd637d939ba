/*
 * A Grid template built from its XAML, with a setter that shows or hides GroupedKey.
 */
namespace SelriTra.Features.StateLayout.Template
{
    public partial class EmptyTieResultTemplate : global::Xamarin.Forms.Grid
    {	
    	public EmptyTieResultTemplate ()
    	{
    		this.InitializeComponent ();
    	}

        /// <summary>
        /// Write-only, so the value cannot be read back.
        /// </summary>
        public bool showGroupheader
        {
            set
            {
                GroupedKey.IsVisible = value;
            }
        }
    }
}
