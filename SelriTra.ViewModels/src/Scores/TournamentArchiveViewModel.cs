/*
 * Declares an empty view model in the Scores namespace that inherits BaseViewModel.
 */
using QUATEZO.ViewModels;

namespace SelriTra.ViewModels.Scores
{
    public class TournamentArchiveViewModel : BaseViewModel
    {
        public TournamentArchiveViewModel()
        {
        }
    }
}
