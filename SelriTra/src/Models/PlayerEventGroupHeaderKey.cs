/*
 * Carries an event's class, type and image name with no logic.
 */
namespace SelriTra.Models
{
    public class PlayerEventGroupHeaderKey
    {
        public string EventClass { get; set; }

        public string EventType { get; set; }

        public string EventTypeImage { get; set; }
    }
}
