/*
 * Carries the group standings for one event, identified by its type, year and id, as a list of
 * groups.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class TeamCupGroupStandingsData
    {
        public string Type { get; set; }
        public int EventYear { get; set; }
        public int EventId { get; set; }
        public List<GroupStandings> Groups { get; set; }
    }
} 
