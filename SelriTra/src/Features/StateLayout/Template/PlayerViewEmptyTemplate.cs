/*
 * Empty-state Grid template whose write-only HasPlayerDetails setter shrinks three columns and
 * sets margins when true.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    public partial class PlayerViewEmptyTemplate : Grid
    {
        public PlayerViewEmptyTemplate()
        {
            InitializeComponent();
        }

        public bool HasPlayerDetails
        {
            set
            {
                // False is ignored, so earlier widths and margin stay; the change is one-way.
                if (value)
                {
                    // Each number converts implicitly to an absolute GridLength.
                    IndexName.Width = Col1.Width = Col2.Width = 24;

                    Margin = new Thickness(16, 5, 16, 5);
                }
            }
        }
    }
}
