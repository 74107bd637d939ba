/*
 * Wraps tie details with untyped content; the data part holds one tie's result and its individual
 * matches.
 */
using System.Collections.Generic;
using SelriTra.Features.Scores.Models;
using SelriTra.Models;

namespace SelriTra.Features.JaltaNixScores.Models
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
