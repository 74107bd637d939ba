/*
 * A Xamarin.Forms grid showing per-set scores for two teams, where each set label's text colour
 * comes from comparing that team's set score with the opponent's score for the same set. The
 * constructor binds the ten set labels with no converter parameter. SetMatchStats restyles the
 * grid for a stats layout: it shows the player boxes, tints them, turns the labels white, binds
 * the serving icons and rebinds the same ten labels with "MatchStats". Every binding path is
 * relative, so it resolves against the BindingContext the grid inherits.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System; using System.Collections.Generic; using System.Linq; using System.Text; using System.Threading.Tasks;

using SelriTra.Models;
using SelriTra.Convertors;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentScoresMatchTeamScoreGrid : Grid
    {
        public Color TextColor
        {
            get { return (Color) GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public bool IsDoubles
        {
            get { return (bool)GetValue(IsDoublesProperty); }
            set { SetValue(IsDoublesProperty, value); }
        }

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TournamentScoresMatchTeamScoreGrid));
        public static readonly BindableProperty IsDoublesProperty =
            BindableProperty.Create(nameof(IsDoubles), typeof(bool), typeof(TournamentScoresMatchTeamScoreGrid));

        public TournamentScoresMatchTeamScoreGrid()
        {
            InitializeComponent();

            // Sets is indexed from 1 to 5. The first path is the score whose label is coloured and
            // the second is the opposing team's score for the same set, so the converter can
            // compare the two; a null parameter selects its default colouring.
            SetMultiBindings(set1label1, "PlayerTeam1.Sets[1].SetScore", "PlayerTeam2.Sets[1].SetScore", null);
            SetMultiBindings(set2label1, "PlayerTeam1.Sets[2].SetScore", "PlayerTeam2.Sets[2].SetScore", null);
            SetMultiBindings(set3label1, "PlayerTeam1.Sets[3].SetScore", "PlayerTeam2.Sets[3].SetScore", null);
            SetMultiBindings(set4label1, "PlayerTeam1.Sets[4].SetScore", "PlayerTeam2.Sets[4].SetScore", null);
            SetMultiBindings(set5label1, "PlayerTeam1.Sets[5].SetScore", "PlayerTeam2.Sets[5].SetScore", null);

            // Team 2's row swaps the path order so the first value is always the label's own team
            // score.
            SetMultiBindings(set1label2, "PlayerTeam2.Sets[1].SetScore", "PlayerTeam1.Sets[1].SetScore", null);
            SetMultiBindings(set2label2, "PlayerTeam2.Sets[2].SetScore", "PlayerTeam1.Sets[2].SetScore", null);
            SetMultiBindings(set3label2, "PlayerTeam2.Sets[3].SetScore", "PlayerTeam1.Sets[3].SetScore", null);
            SetMultiBindings(set4label2, "PlayerTeam2.Sets[4].SetScore", "PlayerTeam1.Sets[4].SetScore", null);
            SetMultiBindings(set5label2, "PlayerTeam2.Sets[5].SetScore", "PlayerTeam1.Sets[5].SetScore", null);
        }

        internal void SetMatchStats()
        {

            // Clears every trigger on TournamentScoresMatchTeamScoreGridName before the fixed
            // values below are applied.
            TournamentScoresMatchTeamScoreGridName.Triggers.Clear();

            player1Box.IsVisible = player2Box.IsVisible = true;

            // The same purple is used at three opacities, so player2Box (0.15) reads slightly
            // darker than player1Box (0.10), and boxview (0.50) is the strongest.
            player1Box.BackgroundColor = Color.FromRgba(135, 0, 255, 0.10);
            player2Box.BackgroundColor = Color.FromRgba(135, 0, 255, 0.15);
            boxview.BackgroundColor = Color.FromRgba(135, 0, 255, 0.50);

            this.RowSpacing = 0;

            var bgcolor = Color.White;

            // Despite its name, bgcolor is applied as text colour here, making all twelve listed
            // labels white.
            label1.TextColor = label3.TextColor = label5.TextColor =
            label7.TextColor = label9.TextColor = label11.TextColor =
            label12.TextColor = label14.TextColor = label16.TextColor =
            label18.TextColor = label20.TextColor = label22.TextColor = bgcolor;

            //Team1
            Team1ServingImg.SetBinding(Image.SourceProperty,
                new Binding("Team1IsServing", converter: new ServingStatusConvertor()) { ConverterParameter = "White" }) ;

            // Calling SetBinding again on Label.TextColorProperty replaces the constructor's
            // binding, so these labels now pass "MatchStats" to the converter.
            SetMultiBindings(set1label1, "PlayerTeam1.Sets[1].SetScore", "PlayerTeam2.Sets[1].SetScore", "MatchStats");
            SetMultiBindings(set2label1, "PlayerTeam1.Sets[2].SetScore", "PlayerTeam2.Sets[2].SetScore", "MatchStats");
            SetMultiBindings(set3label1, "PlayerTeam1.Sets[3].SetScore", "PlayerTeam2.Sets[3].SetScore", "MatchStats");
            SetMultiBindings(set4label1, "PlayerTeam1.Sets[4].SetScore", "PlayerTeam2.Sets[4].SetScore", "MatchStats");
            SetMultiBindings(set5label1, "PlayerTeam1.Sets[5].SetScore", "PlayerTeam2.Sets[5].SetScore", "MatchStats");


            //Team2
            Team2ServingImg.SetBinding(Image.SourceProperty,
                new Binding("Team2IsServing", converter: new ServingStatusConvertor()) { ConverterParameter = "White" });


            SetMultiBindings(set1label2, "PlayerTeam2.Sets[1].SetScore", "PlayerTeam1.Sets[1].SetScore", "MatchStats");
            SetMultiBindings(set2label2, "PlayerTeam2.Sets[2].SetScore", "PlayerTeam1.Sets[2].SetScore", "MatchStats");
            SetMultiBindings(set3label2, "PlayerTeam2.Sets[3].SetScore", "PlayerTeam1.Sets[3].SetScore", "MatchStats");
            SetMultiBindings(set4label2, "PlayerTeam2.Sets[4].SetScore", "PlayerTeam1.Sets[4].SetScore", "MatchStats");
            SetMultiBindings(set5label2, "PlayerTeam2.Sets[5].SetScore", "PlayerTeam1.Sets[5].SetScore", "MatchStats");
        }

        /// <summary>
        /// Builds a new MultiBinding and a new converter instance on each call. Both inner bindings
        /// have no Source, so they follow the label's BindingContext and update whenever either
        /// score changes. Because SetBinding replaces any earlier binding on TextColor, this method
        /// can be called repeatedly on the same label.
        /// </summary>
        public void SetMultiBindings(Label label, string Path1, string Path2, string ConverterParameter)
        {
            MultiBinding bindingTextColor = new MultiBinding();
            bindingTextColor.Bindings.Add(new Binding { Path = Path1 });
            bindingTextColor.Bindings.Add(new Binding { Path = Path2 });
            bindingTextColor.Converter = new SetScoreTextColorConverter();
            bindingTextColor.ConverterParameter = ConverterParameter;

            label.SetBinding(Label.TextColorProperty, bindingTextColor);
        }
    }
}
