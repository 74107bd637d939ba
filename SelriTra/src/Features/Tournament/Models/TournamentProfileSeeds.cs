/*
 * Maps the seeds response into Singles and Doubles lists, where each entry pairs an optional seed
 * number with the seeded player or team. Display text is derived from the player data: abbreviated
 * names, a wins/losses pair, flag resource ids with a "missing" fallback, and a best-results
 * string with a space after each comma.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SelriTra.Features.Tournament.Models
{
    public class TournamentProfileSeedsResponse
    {
        public TournamentProfileSeeds Data { get; set; }
    }
    
    public class TournamentProfileSeeds
    {
        public List<TournamentSeeds> Singles { get; set; }
        
        public List<TournamentSeeds> Doubles { get; set; }
    }

    public class TournamentSeeds
    {
        /// <summary>
        /// Nullable, so an entry may arrive without a seed number.
        /// </summary>
        public short? Seed { get; set; }
        
        public PlayerSeed PlayerTeam { get; set; }
    }

    /// <summary>
    /// For doubles the partner fields describe the second team member, and HasPartner and
    /// PartnerName depend on PartnerId alone.
    /// </summary>
    public class PlayerSeed
    {
        public short DrawPosition { get; set; }
        
        public short? Rank { get; set; }
        
        public string PlayerId { get; set; }
        
        public string PlayerLastName { get; set; }
        
        public string PlayerFirstName { get; set; }
        
        public string PlayerNatlId { get; set; }
        
        public string ScRelativeUrlPlayerProfile { get; set; }
        
        public string ScRelativeUrlPlayerActivitySingles { get; set; }
        
        public string ScRelativeUrlPlayerActivityDoubles { get; set; }
        
        public string PartnerId { get; set; }
        
        public string PartnerLastName { get; set; }
        
        public string PartnerFirstName { get; set; }
        
        public string PartnerNatlId { get; set; }
        
        public string PartnerScRelativeUrlPlayerProfile { get; set; }
        
        public string ScRelativeUrlPartnerActivitySingles { get; set; }
        
        public string ScRelativeUrlPartnerActivityDoubles { get; set; }
        
        public int EventWins { get; set; }
        
        public int EventLosses { get; set; }
        
        public List<BestResult> BestResults { get; set; }
        
        public string BestResultsFormatted { get; set; }
        
        public bool HasPartner => !string.IsNullOrEmpty(PartnerId);

        /// <summary>
        /// Takes exactly the first letter, so a non-null first name must have at least one
        /// character, and a null one gives ". LastName".
        /// </summary>
        public string PlayerName => PlayerFirstName?.Substring(0, 1) + ". " + PlayerLastName;

        public string PartnerName =>
            string.IsNullOrEmpty(PartnerId) ? "" : PartnerFirstName?.Substring(0, 1) + ". " + PartnerLastName;

        /// <summary>
        /// For example, 5 wins and 2 losses give "5/2".
        /// </summary>
        public string WinLossStr => $"{EventWins}/{EventLosses}";

        public string PlayerEventCountryFlagResourceId =>
            string.IsNullOrEmpty(PlayerNatlId) ? "missing" : PlayerNatlId.ToLower();

        public string PartnerEventCountryFlagResourceId =>
            string.IsNullOrEmpty(PartnerNatlId) ? "missing" : PartnerNatlId.ToLower();

        /// <summary>
        /// Inserts a space at each position right after a comma not already followed by whitespace,
        /// so "2019 F,2018 SF, 2017 QF" becomes "2019 F, 2018 SF, 2017 QF". BestResultsFormatted
        /// must be non-null because Regex.Replace rejects null input.
        /// </summary>
        public string BestResultSpaceFormatted =>
            Regex.Replace(BestResultsFormatted, @"(?<=,)(?!\s)", " ");
    }
    
    public class BestResult
    {
        public string RoundName { get; set; }
        
        public short EventYear { get; set; }
    }
}
