/*
 * Lays out one match's players in a grid, sizes the headshot columns and flag margins from the
 * reader-view setting, exposes a doubles flag, and passes player taps on to listeners unless the
 * name contains TBD.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class ScheduleScoresMatchTeamGrid : Grid
    {
        public ScheduleScoresMatchTeamGrid()
        {
            InitializeComponent();
            // This setting is read only in the constructor, so changing it later leaves existing
            // grids at their old sizes.
            if (Features.Config.AppConfig.IsReaderView)
            {
                Player1Countryimg.Margin = Player1DoublesCountryimg.Margin = Player2Countryimg.Margin = Player2DoublesCountryimg.Margin = new Thickness(0, 0, 0, 0);
                // A width of zero hides the headshots completely rather than leaving empty 24-unit
                // columns.
                opponetHeadshotCol.Width = playerheadshotCol.Width = 0;
                Player1DoublesHeadshotimg.WidthRequest = Player2DoublesHeadshotimg.WidthRequest = 0;
            }
            else
            {
                Player1Countryimg.Margin = Player1DoublesCountryimg.Margin = Player2Countryimg.Margin = Player2DoublesCountryimg.Margin = new Thickness(8, 0, 0, 0);
                opponetHeadshotCol.Width = playerheadshotCol.Width = 24;
                Player1DoublesHeadshotimg.WidthRequest = Player2DoublesHeadshotimg.WidthRequest = 24;
            }
        }

        public bool IsDoubles
        {
            get { return (bool)GetValue(IsDoublesProperty); }
            set { SetValue(IsDoublesProperty, value); }
        }

        public event System.EventHandler PlayerTapped;

        private void OnPlayer_Tapped(object sender, System.EventArgs e)
        {
            // The sender must be a Label. Text containing TBD never raises PlayerTapped; any other
            // label is passed on as the event's sender.
            if (!((Label)sender).Text.Contains("TBD"))
            {
                PlayerTapped?.Invoke(sender, e);
            }
        }
    }
}
