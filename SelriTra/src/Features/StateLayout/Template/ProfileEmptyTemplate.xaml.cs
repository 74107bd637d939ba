/*
 * Compiled XAML view with a write-only flag that shows exactly one of two header grids from its
 * markup.
 */
#nullable enable
using Plugin.Multilingual;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileEmptyTemplate : ContentView
    {
        public ProfileEmptyTemplate()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Write-only, with no getter, so the chosen header cannot be read back through this
        /// property.
        /// </summary>
        public bool IsTPorfile
        {
            set
            {
                // True shows TProfileHeaderGrid and hides PProfileHeaderGrid; false does the
                // reverse.
                TProfileHeaderGrid.IsVisible = value;
                PProfileHeaderGrid.IsVisible = !value;
            }
        }
    }
}
