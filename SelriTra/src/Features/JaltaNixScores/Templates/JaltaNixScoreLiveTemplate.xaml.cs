/*
 * Displays grouped live match scores in a Xamarin.Forms view. Write-mostly properties push data
 * straight into named XAML elements. Private XAML handlers re-raise taps and refreshes as public
 * events, so the host page acts on them.
 */
using System;
using System.Collections.Generic;
using SelriTra.Controls;
using SelriTra.Features.Scores.Models;
using SelriTra.Models;
using SelriTra.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.JaltaNixScores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JaltaNixScoreLiveTemplate : ContentView
    {
        /// <summary>
        /// Backing field, so the getter returns the list last assigned.
        /// </summary>
        private List<GroupedList<TeamTieResults, JointLiveMatch>> matchScores;

        public JaltaNixScoreLiveTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each set replaces listView.ItemsSource with the same list; null empties the list.
        /// </summary>
        public List<GroupedList<TeamTieResults, JointLiveMatch>> JaltaNixLiveScores
        {
            set
            {
                matchScores = value;
                listView.ItemsSource = value;
            }

            get { return matchScores; }
        }

        /// <summary>
        /// Write-only; false hides only the list, not the sponsor image.
        /// </summary>
        public bool HasLiveMatchData
        {
            set => listView.IsVisible = value;
        }

        public string SponsorImage
        {
            // Relies on Xamarin.Forms' implicit string-to-ImageSource conversion.
            set => SponsorImg.Source = value;
        }

        #region Events
        public event EventHandler H2HTapped;
        /// <summary>
        /// Each handler forwards sender and args unchanged and does nothing when nobody subscribes.
        /// </summary>
        private void OnH2H_Tapped(object sender, EventArgs args)
        {
            H2HTapped?.Invoke(sender, args);
        }

        public event EventHandler MatchStatsTapped;
        private void OnStats_Tapped(object sender, EventArgs args) 
        {
            MatchStatsTapped?.Invoke(sender, args);
        }

        public event EventHandler WatchTapped;
        private void OnWatch_Tapped(object sender, EventArgs args)
        {
            WatchTapped?.Invoke(sender, args);
        }

        public event EventHandler TieSummaryTapped;
        private void OnTieSummaryTapped(object sender, EventArgs e) 
        {
            TieSummaryTapped?.Invoke(sender, e);
        }

        public event EventHandler Refreshing;
        /// <summary>
        /// This view does no reloading itself; the host must respond.
        /// </summary>
        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }

        public event EventHandler PlayerTapped;
        private void OnPlayer_Tapped (object sender, EventArgs e)
        {
            PlayerTapped?.Invoke(sender, e);
        }
        #endregion
    }
}
