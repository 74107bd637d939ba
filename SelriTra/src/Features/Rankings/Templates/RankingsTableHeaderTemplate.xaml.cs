using SelriTra.Features.Config;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Rankings.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RankingsTableHeaderTemplate : ContentView
    {
        public RankingsTableHeaderTemplate()
        {
            InitializeComponent();
            // Any font other than the default gets the 45 rank width that the XAML also declares;
            // the default narrows the column to 31.
            if (AppConfig.PreferredFont != SelriTra.Models.Enums.PreferredFont.Default)
            {
                this.RankColumn.Width = 45;
            }
            else
            {
                this.RankColumn.Width = 31;
            }
        }
    }
}
