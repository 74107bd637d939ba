using SelriTra.Features.Head2Head.Models;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Features.Head2Head.Templates
{
    /// <summary>
    /// Head to head stats: the player's values, the captions and the opponent's values side by
    /// side; personal rows only for singles.
    /// </summary>
    public partial class Head2HeadStatsTemplate : ContentView
    {
        public Head2HeadStatsTemplate()
        {
            InitializeComponent();
        }

        public bool IsSinglesMatch
        {
            set => PlayerBio.IsVisible = BioCaptions.IsVisible = OpponentBio.IsVisible = value;
        }

        public bool HasHead2Head
        {
            set => mainGrid.IsVisible = value;
        }

        public void SetHead2HeadPlayerStatsData(Head2HeadPlayerStats playerStats, AssociationType associationType)
        {
            PlayerRecord.BindingContext = PlayerBio.BindingContext = playerStats;
        }

        public void SetHead2HeadOpponentStatsData(Head2HeadPlayerStats opponentStats, AssociationType associationType)
        {
            OpponentRecord.BindingContext = OpponentBio.BindingContext = opponentStats;
        }
    }
}
