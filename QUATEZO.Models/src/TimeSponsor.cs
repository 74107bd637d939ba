/*
 * Single sponsor string, pre-created inside Sponsors, null until assigned.
 */
namespace QUATEZO.Models.Services
{
    public class TimeSponsor
    {
        public string AppTimeSponsor { get; set; }
    }
}
