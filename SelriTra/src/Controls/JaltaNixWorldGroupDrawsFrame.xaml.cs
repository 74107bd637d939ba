/*
 * A Xamarin.Forms Frame whose layout comes from its paired XAML.
 */
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class JaltaNixWorldGroupDrawsFrame : Frame
    {
        public JaltaNixWorldGroupDrawsFrame()
        {
            // Loads the XAML-declared content; without it the frame stays empty.
            InitializeComponent();
        }
    }
}
