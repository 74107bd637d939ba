/*
 * Declares an empty view model deriving from BaseViewModel, adding no members.
 */
using QUATEZO.ViewModels;

namespace SelriTra.ViewModels
{
    public  class MediaViewModel : BaseViewModel
    {
        public MediaViewModel()
        {
        }
    }
}
