/*
 * Grid control that shows a past draw match, with each of its two teams exposed as a bindable
 * DrawMatchTeam property. Setting a team through its property writes a dash into that team's set
 * label when the team is null or lacks a fifth-set score.
 */
using SelriTra.Convertors;
using SelriTra.Features.Scores.Models;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class DrawPreviousMatchGrid : Grid
    {
        /// <summary>
        /// Defaults to null and binds one-way, so values flow from the source into the grid.
        /// </summary>
        public static readonly BindableProperty Team1Property = BindableProperty.Create(
        propertyName: "Team1",
        returnType: typeof(DrawMatchTeam),
        declaringType: typeof(DrawPreviousMatchGrid),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);

        public DrawMatchTeam Team1
        {
            get => (DrawMatchTeam)GetValue(Team1Property);
            set
            {
                SetValue(Team1Property, value);
                // A missing team and a missing fifth-set score both show the dash; otherwise the
                // label text is left unchanged here.
                if (value == null || !value.Set5Score.HasValue){
                    Team1SetLabel.Text= " - ";
                }
            } 
        }

        public static readonly BindableProperty Team2Property = BindableProperty.Create(
        propertyName: "Team2",
        returnType: typeof(DrawMatchTeam),
        declaringType: typeof(DrawPreviousMatchGrid),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);

        public DrawMatchTeam Team2
        {
            get => (DrawMatchTeam)GetValue(Team2Property);
            set
            {
                // Same rule as Team1, applied to Team2SetLabel.
                SetValue(Team2Property, value);
                if (value == null || !value.Set5Score.HasValue)
                {
                    Team2SetLabel.Text = " - ";
                }
            }
        }

        public DrawPreviousMatchGrid()
        {
            // Creates the XAML elements, including the set labels the setters write to.
            InitializeComponent();
        }
    }
}
