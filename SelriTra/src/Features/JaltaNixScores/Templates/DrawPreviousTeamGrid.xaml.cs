/*
 * Grid built from compiled XAML that holds one bindable TeamTieResults value, PrevTeam.
 */
using SelriTra.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.JaltaNixScores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DrawPreviousTeamGrid : Grid
    {
        /// <summary>
        /// Two-way by default with a null default, so bindings write changes back to their source
        /// unless they set another mode.
        /// </summary>
        public static readonly BindableProperty PrevTeamProperty =
           BindableProperty.Create(nameof(PrevTeam), typeof(TeamTieResults), typeof(DrawPreviousTeamGrid), null, BindingMode.TwoWay);

        public DrawPreviousTeamGrid() {
            InitializeComponent();
        }

        public TeamTieResults PrevTeam
        {
            get { return (TeamTieResults)GetValue(PrevTeamProperty); }
            set { SetValue(PrevTeamProperty, value); }
        }
    }
}
