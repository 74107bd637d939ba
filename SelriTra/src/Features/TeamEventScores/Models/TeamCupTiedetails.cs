/*
 * Models a tie details response: an untyped content field plus data that holds the tie's overall
 * results and its list of individual matches.
 */
using SelriTra.Features.Scores.Models;
using SelriTra.Models;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class TeamCupTiedetails
    {
        public object Content { get; set; }
        public Data Data { get; set; }
    }
    public class Data
    {
        public TeamTieResults TeamTieResults { get; set; }

        public List<Match> Matches { get; set; }

    }
}
