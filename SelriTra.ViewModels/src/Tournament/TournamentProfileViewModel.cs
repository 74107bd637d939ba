/*
 * Declares an empty view model in the Tournament namespace that inherits BaseViewModel.
 */
using QUATEZO.ViewModels;

namespace SelriTra.ViewModels.Tournament
{
    public class TournamentProfileViewModel : BaseViewModel
    {
        public TournamentProfileViewModel()
        {
        }
    }
}
