/*
 * Declares an empty view model deriving from BaseViewModel, with no state of its own.
 */
using QUATEZO.ViewModels;

namespace SelriTra.ViewModels
{
    public class ChallengerTVDetailViewModel : BaseViewModel
    {
        public ChallengerTVDetailViewModel()
        {
        }
    }
}
