/*
 * Holds a year, event count and display count as plain strings.
 */
namespace SelriTra.Models
{
    public class PlayerGroupHeaderKey
    {
        public string EventYear { get; set; }

        public string EventCount { get; set; }

        public string EventDisplayCount { get; set; }
    }
}
