/*
 * Holds a single settable BreakingNews flag, false until it is set.
 */
namespace SelriTra.Features.Favourites
{
    public class AlertsMessage
    {
        public bool BreakingNews { get; set; }

        public AlertsMessage()
        {

        }
    }
}
