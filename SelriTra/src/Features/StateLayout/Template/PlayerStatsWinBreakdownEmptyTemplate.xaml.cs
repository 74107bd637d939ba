/*
 * Empty-state grid template whose write-only IsBreakdown switch collapses two of its rows when set
 * to true.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerStatsWinBreakdownEmptyTemplate : Grid
    {
        public PlayerStatsWinBreakdownEmptyTemplate()
        {
            InitializeComponent();
        }

        public bool IsBreakdown
        {
            set
            {
                if (value)
                {
                    // A default GridLength is a zero absolute height, which hides both rows;
                    // setting false leaves their heights as they were.
                    Title1Row.Height = FilterRow.Height = default;
                }
            }
        }

    }
}
