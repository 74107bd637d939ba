/*
 * Empty-state view that shows one of two XAML-defined grids, rank history or titles, chosen
 * through a write-only flag.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerHistoryTitlesEmptyTemplate : ContentView
    {
        public PlayerHistoryTitlesEmptyTemplate()
        {
            // Creates the named grids from the compiled XAML, which the IsRankHistory setter
            // depends on.
            InitializeComponent();
        }

        /// <summary>
        /// Write-only: true shows RankHistoryGrid and hides TitleaGrid, false does the reverse, so
        /// exactly one grid is visible after each assignment.
        /// </summary>
        public bool IsRankHistory
        {
            set
            {
                if (value)
                {
                    RankHistoryGrid.IsVisible = value;
                    TitleaGrid.IsVisible = !value;
                }
                else
                {
                    RankHistoryGrid.IsVisible = value;
                    TitleaGrid.IsVisible = !value;
                }
            }
        }
    }
}
