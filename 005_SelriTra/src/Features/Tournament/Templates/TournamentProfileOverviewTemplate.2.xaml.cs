using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading;

namespace SelriTra.Features.Tournament.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentProfileOverviewTemplate : ContentView
    {
        /// <summary>
        /// Plain auto-property. Setting it sends no change notice, so the social icon MultiBinding
        /// only picks up the value Org holds when it evaluates.
        /// </summary>
        public string Org { get; set; }

        public static readonly BindableProperty OrgProperty =
           BindableProperty.Create(nameof(Org),
               typeof(string),
               typeof(TournamentProfileOverviewTemplate),
               null,
               BindingMode.TwoWay);

        public TournamentProfileOverviewTemplate()
        {
            InitializeComponent();
        }
    }
}
