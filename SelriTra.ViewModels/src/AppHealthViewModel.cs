/*
 * Declares an empty view model that inherits BaseViewModel and adds no members.
 */
using QUATEZO.ViewModels;

namespace SelriTra.ViewModels
{
    public class AppHealthViewModel : BaseViewModel
    {
        public AppHealthViewModel()
        {
        }
    }
}
