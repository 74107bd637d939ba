/*
 * Declares an empty view model in the Scores namespace, deriving from BaseViewModel.
 */
using QUATEZO.ViewModels;

namespace SelriTra.ViewModels.Scores
{
    public class CurrentTournamentScoresViewModel : BaseViewModel
    {
        public CurrentTournamentScoresViewModel()
        {
        }
    }
}
