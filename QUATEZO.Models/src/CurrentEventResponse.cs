/*
 * Wrapper pair for a list of event ids; Data and its EventIds start null.
 */
using System.Collections.Generic;

namespace QUATEZO.Models.Services
{
    public class CurrentEventResponse
    {
        public CurrentEventData Data { get; set; }
    }

    public class CurrentEventData
    {
        public List<int> EventIds { get; set; }
    }
}
