/*
 * Grid view whose content comes from its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.TeamEventScores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamEventGroupStandingsView : Grid
    {
        public TeamEventGroupStandingsView()
        {
            // Builds the children defined in XAML; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
