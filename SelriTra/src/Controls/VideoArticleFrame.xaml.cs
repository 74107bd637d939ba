/*
 * Frame-based control whose content is defined in XAML, compiled at build time via the attribute.
 */
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoArticleFrame : Frame
    {
        public VideoArticleFrame()
        {
            // Loads the XAML-defined children; without this call the frame renders empty.
            InitializeComponent();
        }
    }
}
