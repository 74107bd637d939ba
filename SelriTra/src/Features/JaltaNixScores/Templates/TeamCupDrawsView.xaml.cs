/*
 * Code-behind for a Xamarin.Forms Grid whose layout is declared in XAML and compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.JaltaNixScores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamCupDrawsView : Grid
    {
        public TeamCupDrawsView()
        {
            // Builds the XAML-declared children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
