/*
 * A Grid, built from compiled XAML, that exposes one bindable TeamTieResults value, PrevTeam, for
 * its markup and parent layouts to bind against.
 */
using SelriTra.Convertors;
using SelriTra.Models;
using CommunityToolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.ViewModels;

namespace SelriTra.Features.TeamEventScores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrawPreviousTeamGrid : Grid
    {
        /// <summary>
        /// With a null default and one-way binding, the value flows only from the binding source
        /// into this grid and stays null until something sets it.
        /// </summary>
        public static readonly BindableProperty PrevTeamProperty =
            BindableProperty.Create(
                nameof(PrevTeam),
                typeof(TeamTieResults),
                typeof(DrawPreviousTeamGrid),
                defaultValue: null,
                BindingMode.OneWay);
        public TeamTieResults PrevTeam
        {
            get => (TeamTieResults)GetValue(PrevTeamProperty);
            set { SetValue(PrevTeamProperty, value); }
        }
        public DrawPreviousTeamGrid()
        {
            InitializeComponent();
        }
    }
}
