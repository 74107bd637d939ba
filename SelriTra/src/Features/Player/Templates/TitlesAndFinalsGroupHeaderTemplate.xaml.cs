using Xamarin.Forms;

namespace SelriTra.Features.Player.Templates
{
    /// <summary>
    /// Group header of the titles and finals list: the year and its event count.
    /// </summary>
    public partial class TitlesAndFinalsGroupHeaderTemplate : ContentView
    {
        public TitlesAndFinalsGroupHeaderTemplate()
        {
            InitializeComponent();
        }
    }
}
