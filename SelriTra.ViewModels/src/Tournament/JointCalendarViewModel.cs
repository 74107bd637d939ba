/*
 * Declares an empty view model in the Tournament namespace, deriving from BaseViewModel.
 */
using QUATEZO.ViewModels;

namespace SelriTra.ViewModels.Tournament
{
    public class JointCalendarViewModel : BaseViewModel
    {
        public JointCalendarViewModel()
        {
        }
    }
}
