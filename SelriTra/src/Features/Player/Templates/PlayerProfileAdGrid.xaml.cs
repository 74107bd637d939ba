/*
 * A grid loaded from XAML that forwards an association type to its ad view.
 */
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Features.Player.Templates
{
    public partial class PlayerProfileAdGrid : Grid
    {
        public PlayerProfileAdGrid()
        {
            // Creates the named ad view, so this must run before the setter is used.
            InitializeComponent();
        }

        public AssociationType AssociationType
        {
            set { QUATEZOAdMobViewName.AssociationType = value; }
        }
    }
}
