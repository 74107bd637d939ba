/*
 * Declares an empty view model that only inherits from BaseViewModel.
 */
using QUATEZO.ViewModels;

namespace SelriTra.ViewModels
{
    public class ChallengerTVViewModel : BaseViewModel
    {
        public ChallengerTVViewModel()
        {
        }
    }
}
