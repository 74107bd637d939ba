/*
 * Compiled XAML content view whose write-only IsTeamDraw flag, when set true, hides four named
 * elements by setting their heights to zero.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyDrawsTemplate : ContentView
    {
        public EmptyDrawsTemplate()
        {
            InitializeComponent();
        }

        public bool IsTeamDraw
        {
            set
            {
                // Setting false changes nothing, so heights already zeroed are never restored.
                if (value)
                {
                    draw1.Height = drawBox1.Height = draw2.Height = drawBox2.Height = 0;
                }
            }
        }
    }
}
