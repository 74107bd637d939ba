/*
 * Shows a knockout draw supplied through a bindable property and passes pull-to-refresh and item
 * taps up to its host, forwarding taps only while the inner draw control's list buttons are
 * enabled.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.JaltaNixScores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JaltaNixScoresDrawTemplate : ContentView
    {
        public JaltaNixScoresDrawTemplate()
        {
            InitializeComponent();
        }

        public event EventHandler Refreshing;

        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
            // Passes on the original sender and args, so handlers receive the refresh view rather
            // than this template.
            Refreshing?.Invoke(sender, e);
        }

        /// <summary>
        /// No default value or change callback is given, so the property starts out null.
        /// </summary>
        public static readonly BindableProperty JaltaNixDrawProperty = BindableProperty.Create(
                                                            "JaltaNixDraw",
                                                            typeof(Models.TeamCupKnockOut),
                                                            typeof(JaltaNixScoresDrawTemplate));

        public Models.TeamCupKnockOut JaltaNixDraw
        {
            get { return (Models.TeamCupKnockOut)GetValue(JaltaNixDrawProperty); }
            set { SetValue(JaltaNixDrawProperty, value); }
        }

        public event EventHandler TeamDrawItemTapped;

        void OnDrawItemTapped(object sender, System.EventArgs e)
        {
            // While the list buttons are disabled, taps are dropped and not forwarded.
            if (TourScoresDrawControl.IsListButtonEnabled)
            {
                TeamDrawItemTapped?.Invoke(sender, e);
            }
        }

        public bool DisbaledTeamDraws
        {
            set
            {
                // The value goes straight into IsListButtonEnabled, so assigning true enables
                // tapping.
                TourScoresDrawControl.IsListButtonEnabled = value;
            }
        }
    }
}
