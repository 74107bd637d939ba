/*
 * Holds the view references and the IsDoubles bindable property for a grid that shows two sides of
 * a match, where each side has a player slot and a partner slot made of a headshot, a country
 * image and a name label.
 */
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    public partial class ScheduleScoresMatchTeamGrid : Grid
    {
        #region Private Objects
        // The views that InitializeComponent (in the .Layout file) builds in code.
        ScheduleScoresMatchTeamGrid ScheduleScoresMatchTeamGridName;
        /// <summary>
        /// The player and opponent headshot columns are kept as fields so that later code can reach
        /// them directly.
        /// </summary>
        ColumnDefinition playerheadshotCol, opponetHeadshotCol;
        /// <summary>
        /// Player1 and Player2 are the two sides, and each Doubles variant is that side's partner
        /// slot.
        /// </summary>
        PlayerHeadshotControl Player1Headshotimg, Player1DoublesHeadshotimg, Player2Headshotimg, Player2DoublesHeadshotimg;
        FFImageLoading.Forms.CachedImage Player1Countryimg, Player1DoublesCountryimg, Player2Countryimg, Player2DoublesCountryimg;
        Label Team1PlayerLabelName, Team1PartnerLabelName, Team2PlayerLabelName, Team2PartnerLabelName;
        #endregion


        #region Public Events

        #endregion

        #region Public Objects

        #region Enums
        #endregion

        #region Properties
        #endregion
        #region Bindable Properties

        /// <summary>
        /// The registration is static, so one definition serves every instance; the default is
        /// false, and the one-way binding carries values from the source to this control.
        /// </summary>
        public static readonly BindableProperty IsDoublesProperty = BindableProperty.Create(nameof(IsDoubles),
            typeof(bool),
            typeof(ScheduleScoresMatchTeamGrid),
            false,
            BindingMode.OneWay);
        #endregion
        #endregion

        #region Constructors

        #endregion

        #region Event Handlers

        #endregion

        #region Private Methods

        #endregion

        #region Public Methods

        #endregion
    }
}
