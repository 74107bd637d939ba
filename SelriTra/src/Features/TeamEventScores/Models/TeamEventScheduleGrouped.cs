/*
 * Groups schedule entries under a string key; each inner group pairs one tie's results with a list
 * of scheduled matches.
 */
using SelriTra.Features.Scores.Models;
using SelriTra.Models;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class TeamEventScheduleGrouped
    {
        public string Key { get; set; }
        public List<TeamCupScheduleInnerGroup> GroupedSchedules { get; set; }
    }

    public class TeamCupScheduleInnerGroup
    {
        public TeamTieResults TeamTieResults { get; set; }
        public List<ScheduleMatch> ScheduleMatches { get; set; }
    }

}
