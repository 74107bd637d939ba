/*
 * Groups a schedule on two levels: each outer group, named by a string key, holds inner groups
 * that each pair one tie's result with its scheduled matches.
 */
using System.Collections.Generic;
using SelriTra.Features.Scores.Models;
using SelriTra.Models;

namespace SelriTra.Features.JaltaNixScores.Models
{
    public class JaltaNixScheduleGrouped
    {
        public string Key { get; set; }
        public List<JaltaNixScheduleInnerGroup> GroupedSchedules { get; set; }
    }

    public class JaltaNixScheduleInnerGroup
    {
        public TeamTieResults TeamTieResults { get; set; }
        public List<ScheduleMatch> ScheduleMatches { get; set; }
    }
}
