/*
 * Code-behind for a Grid view; its constructor only loads the XAML layout.
 */
namespace SelriTra.Features.JaltaNixScores.Templates
{
    public partial class JaltaNixGroupStandingsView : Xamarin.Forms.Grid
    {
        public JaltaNixGroupStandingsView()
        {
            InitializeComponent();
        }
    }
}
