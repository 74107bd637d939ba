/*
 * Declares an empty view model deriving from BaseViewModel, with no members of its own.
 */
using QUATEZO.ViewModels;

namespace SelriTra.ViewModels
{
    public class RankingsViewModel : BaseViewModel
    {
        public RankingsViewModel()
        {
        }
    }
}
