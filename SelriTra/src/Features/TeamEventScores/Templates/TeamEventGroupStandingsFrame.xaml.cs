/*
 * A reusable view for group standings that takes a list of GroupStandingsTeams through a bindable
 * property, so pages can bind team rows into its XAML layout.
 */
using SelriTra.Convertors;
using SelriTra.Features.TeamEventScores.Models;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace SelriTra.Features.TeamEventScores.Templates
{
    public partial class TeamEventGroupStandingsFrame : ContentView
    {

        /// <summary>
        /// The default mode is TwoWay, so a binding with no explicit mode also writes changes back
        /// to its source; the default value is null.
        /// </summary>
        public static readonly BindableProperty TeamsItemSourceProperty = BindableProperty.Create(
            nameof(TeamsItemSource),
            typeof(List<GroupStandingsTeams>),
            typeof(TeamEventGroupStandingsFrame),
            default(List<GroupStandingsTeams>),
            BindingMode.TwoWay);

        public List<GroupStandingsTeams> TeamsItemSource
        {
            get { return (List<GroupStandingsTeams>)GetValue(TeamsItemSourceProperty); }
            set { SetValue(TeamsItemSourceProperty, value); }
        }
        public TeamEventGroupStandingsFrame()
        {
            // Loads the XAML layout that displays the bound teams.
            InitializeComponent();
        }

    }
}
