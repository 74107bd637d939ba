/*
 * Grid-based control built from its XAML that exposes a bindable round title string.
 */
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class JaltaNixScoreDrawFrame : Grid
    {
        public JaltaNixScoreDrawFrame()
        {
            InitializeComponent();
        }

        public string RoundTitle
        {
            // Stored via GetValue/SetValue, so data bindings and styles can set it.
            get => (string)GetValue(RoundTitleProperty);
            set => SetValue(RoundTitleProperty, value);
        }
    }
}
