/*
 * Shows live team-event scores in a list view, with an optional promotion entry after the score
 * groups. A caller passes grouped live matches and a promotion to SetJaltaNixLiveScores. The host
 * page subscribes to the public events, which the XAML tap and refresh handlers raise.
 */
using SelriTra.Features.Scores.Models;
using SelriTra.Models;
using SelriTra.Utils;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.TeamEventScores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamEventScoreLiveTemplate : ContentView
    {
        public TeamEventScoreLiveTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null or empty sequence only hides the list. The previous ItemsSource and
        /// HasLiveMatchData are left as they were.
        /// </summary>
        public void SetJaltaNixLiveScores(IEnumerable<GroupedList<TeamTieResults, JointLiveMatch>> matches, QUATEZO.Models.Services.TrackedBoxPromotion promotion)
        {
            if (matches != null && matches.Any())
            {
                HasLiveMatchData = true;
                // A List<object> lets the promotion, a different type, sit after the groups. For
                // example, two groups plus a promotion give three items, with the promotion last.
                var matchList = new List<object>(matches);
                if (promotion != null)
                {
                    matchList.Add(promotion);
                }
                listView.ItemsSource = matchList;
                listView.IsVisible = true;
            }
            else
            {
                listView.IsVisible = false;
            }
        }

        /// <summary>
        /// Becomes true on the first non-empty call, and no code here sets it back to false.
        /// </summary>
        public bool HasLiveMatchData { get; private set; }

        public string SponsorImage
        {
            set
            {
                SponsorImg.Source = value;
            }
        }

        /// <summary>
        /// Each handler below passes on the original sender and args, so subscribers get the tapped
        /// element as the sender.
        /// </summary>
        public event System.EventHandler H2HTapped;
        void OnH2H_Tapped(object sender, System.EventArgs args)
        {
            this.H2HTapped?.Invoke(sender, args);
        }

        public event System.EventHandler MatchStatsTapped;
        void OnStats_Tapped(object sender, System.EventArgs args)
        {
            this.MatchStatsTapped?.Invoke(sender, args);
        }

        public event System.EventHandler WatchTapped;
        void OnWatch_Tapped(object sender, System.EventArgs args)
        {
            this.WatchTapped?.Invoke(sender, args);
        }

        public event System.EventHandler TieSummaryTapped;
        void OnTieSummaryTapped(object sender, System.EventArgs e)
        {
            this.TieSummaryTapped?.Invoke(sender, e);
        }

        public event System.EventHandler Refreshing;
        void RefreshView_Refreshing(object sender, System.EventArgs e)
        {
            this.Refreshing?.Invoke(sender, e);
        }

        public event System.EventHandler PlayerTapped;
        void OnPlayer_Tapped(object sender, System.EventArgs e)
        {
            this.PlayerTapped?.Invoke(sender, e);
        }
    }
}
