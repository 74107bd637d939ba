/*
 * Placeholder card, a compiled XAML Grid whose write-only IsDoubles property switches visibility
 * among its four named player and opponent elements.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyMatchCardTemplate : Grid
    {
        public EmptyMatchCardTemplate()
        {
            // Creates the named elements, so it must run before IsDoubles is set.
            InitializeComponent();
        }

        public bool IsDoubles 
        { 
            set
            {
                if (value)
                {
                    // A true value shows the doubles pair and hides the single player and
                    // opponent.
                    DoublesPlayer.IsVisible = DoublesOpponent.IsVisible = value;
                    Player.IsVisible = Opponent.IsVisible = !value;
                }
                else
                {
                    Player.IsVisible = Opponent.IsVisible = value;
                    DoublesPlayer.IsVisible = DoublesOpponent.IsVisible = !value;
                    
                }
            } 
        }

    }
}
