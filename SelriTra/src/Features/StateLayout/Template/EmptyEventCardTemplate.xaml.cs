/*
 * Content view whose XAML is compiled at build time, with a write-only flag that can hide three
 * elements declared in its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyEventCardTemplate : ContentView
    {
        public EmptyEventCardTemplate()
        {
            InitializeComponent();
        }

        public bool HideDraws
        {
            set
            {
                // Assigning false changes nothing, so elements already hidden are never shown
                // again through this property.
                if (value)
                    draws1.IsVisible = draws2.IsVisible = draws3.IsVisible = false;
            }
        }
    }
}
