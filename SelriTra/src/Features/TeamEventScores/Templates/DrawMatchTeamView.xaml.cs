/*
 * Grid-based Xamarin.Forms view whose content is declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.TeamEventScores.Templates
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
