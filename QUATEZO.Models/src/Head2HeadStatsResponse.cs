/*
 * Response pairing image content with a list of player stats, both null until assigned.
 */
using System.Collections.Generic;

namespace QUATEZO.Models.Services
{
    public class Head2HeadStatsResponse
    {
        public Head2HeadStatsContent Content { get; set; }
        public List<Head2HeadPlayerStats> Data { get; set; }
    }
}
