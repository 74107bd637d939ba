/*
 * Code-behind for a Xamarin.Forms view whose content comes from its paired XAML.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    public partial class EmptyTournamentDrawsTemplate : ContentView
    {
        public EmptyTournamentDrawsTemplate ()
        {
            // Builds the XAML-declared children; without it the view shows nothing.
            InitializeComponent ();
        }
    }
}
