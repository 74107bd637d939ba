/*
 * A Xamarin.Forms Grid control that exposes bindable properties for a text color, a doubles flag,
 * two teams, a selection command and a match. A tap raises MatchTapped with the bound match, but
 * only when that match reports stats.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text.Json;
using System.Windows.Input;
using SelriTra.Features.Scores.Models;
using SelriTra.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrawMatchGrid : Grid
    {
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(DrawMatchGrid));

        public static readonly BindableProperty IsDoublesProperty =
            BindableProperty.Create(nameof(IsDoubles), typeof(bool), typeof(DrawMatchGrid));

        public static readonly BindableProperty Team1Property =
            BindableProperty.Create(nameof(Team1), typeof(DrawMatchTeam), typeof(DrawMatchGrid));

        public static readonly BindableProperty Team2Property =
            BindableProperty.Create(nameof(Team2), typeof(DrawMatchTeam), typeof(DrawMatchGrid));

        public static readonly BindableProperty MatchSelectedCommandProperty =
            BindableProperty.Create(nameof(MatchSelectedCommand), typeof(ICommand), typeof(DrawMatchGrid));

        public static readonly BindableProperty MatchProperty =
            BindableProperty.Create(nameof(Match), typeof(DrawMatch), typeof(DrawMatchGrid));

        /// <summary>
        /// Each wrapper reads and writes through GetValue and SetValue, so bindings, styles and
        /// change notifications on the registered property stay in effect; the getters cast the
        /// stored object back to the declared type.
        /// </summary>
        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public bool IsDoubles
        {
            get => (bool)GetValue(IsDoublesProperty);
            set => SetValue(IsDoublesProperty, value);
        }

        public DrawMatchTeam Team1
        {
            get => (DrawMatchTeam)GetValue(Team1Property);
            set => SetValue(Team1Property, value);
        }

        public DrawMatchTeam Team2
        {
            get => (DrawMatchTeam)GetValue(Team2Property);
            set => SetValue(Team2Property, value);
        }

        public ICommand MatchSelectedCommand
        {
            get => (ICommand)GetValue(MatchSelectedCommandProperty);
            set => SetValue(MatchSelectedCommandProperty, value);
        }

        public DrawMatch Match
        {
            get => (DrawMatch)GetValue(MatchProperty);
            set => SetValue(MatchProperty, value);
        }

        public DrawMatchGrid()
        {
            // Loads the compiled XAML layout for this grid; it must run before any child element
            // defined there is used.
            InitializeComponent();
        }

        /// <summary>
        /// The sender passed to handlers is the element that was tapped, not necessarily this grid.
        /// </summary>
        public event EventHandler<MatchEventArgs> MatchTapped;

        private void Match_Tapped(object sender, EventArgs e)
        {
            // Only a HasStats value equal to true raises the event; for any other value the tap
            // does nothing.
            if (Match.HasStats == true)
            {
                // The null-conditional call means that without subscribers nothing happens; the
                // event args carry the current Match value at tap time.
                MatchTapped?.Invoke(sender, new MatchEventArgs { DrawMatch = Match });
            }
        }
    }
}
