/*
 * Code-behind for a XAML view whose write-only HideAds property hides four title elements and an
 * ad element.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    public partial class EmptyMediaTemplate : ContentView
    {
        public EmptyMediaTemplate()
        {
            // Creates the named XAML elements, so HideAds is only usable after this call.
            InitializeComponent();   
        }


        public bool HideAds
        {
            set
            {
                Title1.IsVisible = 
                Title2.IsVisible = 
                Title3.IsVisible = 
                Title4.IsVisible =
                Ads.IsVisible =  false;
            }
        }
    }
}
