/*
 * Past champion entries in a list; Years is null until assigned.
 */
using System.Collections.Generic;

namespace QUATEZO.Models.Services
{
    public class TournamentPastChampion
    {
        public List<PastChampion> Years { get; set; }
    }
}
