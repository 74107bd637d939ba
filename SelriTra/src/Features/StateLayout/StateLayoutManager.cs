using QUATEZO.ViewModels;

namespace SelriTra.Features.StateLayout
{
    /// <summary>
    /// The page's binding context for its state layout: CurrentState and CustomState come from BaseViewModel.
    /// </summary>
    public class StateLayoutManager : BaseViewModel
    {
    }
}
