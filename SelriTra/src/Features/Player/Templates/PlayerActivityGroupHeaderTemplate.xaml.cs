using SelriTra.Features.Config;
using SelriTra.Features.Player.Models;
using System;
using Xamarin.Forms;

namespace SelriTra.Features.Player.Templates
{
    public partial class PlayerActivityGroupHeaderTemplate
	{
        public event EventHandler TournamentCityTapped;

        public PlayerActivityGroupHeaderTemplate()
        {
            // sets up events and initialization components
            InitializeComponent();

            // Any font other than the default gets the 75-unit row, so a newly added font also gets the
            // taller row. ColumnHeight is the single grid row holding both city and date labels.
            if (AppConfig.PreferredFont != SelriTra.Models.Enums.PreferredFont.Default)
            {
                ColumnHeight.Height = 75;
            }
            else
            {
                ColumnHeight.Height = 44;
            }
        }

        /// <summary>
        ///  On the item selected perform an event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void OnTournamentCitySelected(object sender, EventArgs args)
        {
            // Raises the event only when bound to a TournamentActivity, so a null or other binding
            // context swallows the tap.
            if (BindingContext is TournamentActivity)
            {
                TournamentCityTapped?.Invoke(sender, args);
            }
        }
    }
}
