/*
 * A Grid that re-raises its tap handler's calls as TieSummaryTapped, passing the original sender
 * and arguments through.
 */
using System;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class TieSummaryGrid : Grid
    {
        public TieSummaryGrid()
        {
            InitializeComponent();
        }

        public event EventHandler TieSummaryTapped;

        void OnTieSummaryTapped(object sender, EventArgs e)
        {
            // Without subscribers the event is null, so nothing is raised.
            TieSummaryTapped?.Invoke(sender, e);
        }
    }
}
