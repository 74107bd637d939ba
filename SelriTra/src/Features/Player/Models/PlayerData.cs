/*
 * Holds one player's profile as read from JSON: identity, physical details, singles and doubles
 * rankings, year-to-date and career records, prize money and social links. Read-only properties
 * derive display values from it. They read only fields of the same object, plus the device-size
 * flag from AppConfig and the image base URL from App.CurrentSettings, so they reflect current
 * values whenever read and need no call order. Most carry JsonIgnore, which keeps them out of
 * System.Text.Json output; DisplayHeroRank and ShowTopCourtIcon do not, so serializing includes
 * them.
 */
using SelriTra.Features.Config;
using SelriTra.Features.Scores.Models;
using SelriTra.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Player.Models
{
	using Tournament = SelriTra.Features.Scores.Models.Tournament;
	/// <summary>
	/// Pairs an id with display text; PlayHand, BackHand and Active all use it, and Plays reads
	/// only Description.
	/// </summary>
	public class HandInfo
    {
		public string Id { get; set; }
		public string Description { get; set; }
	}

	public class PlayerData
	{
		public string PlayerId { get; set; }
		public string LastName { get; set; }
		public string FirstName { get; set; }
		public string MidInitial { get; set; }
		public string BirthCity { get; set; }
		public string BirthPlace { get; set; }
		public string Residence { get; set; }
		public string Coach { get; set; }
		public string Pronunciation { get; set; }
		public DateTime? BirthDate { get; set; }
		public short? Age { get; set; }
		public string NatlId { get; set; }
		public string Nationality { get; set; }
		public short? HeightIn { get; set; }
		public string HeightFt { get; set; }
		public short? HeightCm { get; set; }
		public string CountryCode { get; set; }
		public string HeadshotUrl { get; set; }
		public short? WeightLb { get; set; }
		public short? WeightKg { get; set; }
		public HandInfo PlayHand { get; set; }
		public HandInfo BackHand { get; set; }
		public short? ProYear { get; set; }
		public HandInfo Active { get; set; }
		public short? HeroRank { get; set; }
		public bool DblSpecialist { get; set; }
		public short? SglRank { get; set; }
		public int? SglRankMove { get; set; }
		public bool SglRankTie { get; set; }
		public short? SglYtdWon { get; set; }
		public short? SglYtdLost { get; set; }
		public short? SglYtdTitles { get; set; }
		public int? SglYtdPrize { get; set; }
		public string SglYtdPrizeFormatted { get; set; }
		public short? SglHiRank { get; set; }
		public short SglCareerWon { get; set; }
		public short SglCareerLost { get; set; }
		public short? SglCareerTitles { get; set; }
		public int? SglCareerPrize { get; set; }
		public string SglCareerPrizeFormatted { get; set; }
		public int? CareerPrize { get; set; }
		public string CareerPrizeFormatted { get; set; }
		public short? DblRank { get; set; }
		public int DblRankMove { get; set; }
		public bool DblRankTie { get; set; }
		public short? DblYtdWon { get; set; }
		public short? DblYtdLost { get; set; }
		public short? DblYtdTitles { get; set; }
		public int? DblYtdPrize { get; set; }
		public string DblYtdPrizeFormatted { get; set; }
		public short? DblHiRank { get; set; }
		public short DblCareerWon { get; set; }
		public short DblCareerLost { get; set; }
		public short? DblCareerTitles { get; set; }
		public int? DblCareerPrize { get; set; }
		public string DblCareerPrizeFormatted { get; set; }
		public string ScRelativeUrlPlayerProfile { get; set; }
		public string ScRelativeUrlPlayerCountryFlag { get; set; }

        public string TopCourtLink { get; set; }
        /// <summary>
        /// Whitespace-only links count as absent, so the icon shows only for a link with visible
        /// characters.
        /// </summary>
        public bool ShowTopCourtIcon => !string.IsNullOrWhiteSpace(TopCourtLink);
		public List<EntitySocialLink> SocialLinks { get; set; }
        public List<Tournament> Results { get; set; }
        public string EventType { get; set; }


        #region Formatted property

        /// <summary>
        /// DblSpecialist chooses the tie flag: a doubles specialist uses DblRankTie and others use
        /// SglRankTie, while the number is HeroRank either way. For example, HeroRank 5 gives "5T"
        /// when the chosen flag is set and "5" when it is not; a null HeroRank gives null, or "T"
        /// when tied.
        /// </summary>
        public string DisplayHeroRank
        {
            get
            {
                if (!DblSpecialist)
                {
                    return !SglRankTie ? HeroRank?.ToString() : $"{HeroRank}T";
                }
                else
                {
                    return !DblRankTie ? HeroRank?.ToString() : $"{HeroRank}T";
                }
            }
        }

        [JsonIgnore]
        public string SglYtdWinLoss
        {
            get
            {
                // Shown when either count is present, with the missing side as 0: Won 12 and Lost
                // null give "12 / 0", and both null give an empty string.
                if (SglYtdWon != null || SglYtdLost != null)
                    return $"{SglYtdWon ?? 0} / {SglYtdLost ?? 0}";
                return string.Empty;
            }
        }

        [JsonIgnore]
        public string SglCareerWinLoss
        {
            get
            {
                // Career counts are non-nullable, so this always yields a pair, "0 / 0" when
                // neither was set.
                return $"{SglCareerWon} / {SglCareerLost}";
            }
        }
        [JsonIgnore]
        public string DblYtdWinLoss
        {
            get
            {
                if (DblYtdWon != null || DblYtdLost != null)
                    return $"{DblYtdWon ?? 0} / {DblYtdLost ?? 0}";
                return string.Empty;
            }
        }
        [JsonIgnore]
        public string DblCareerWinLoss
        {
            get
            {
                return $"{DblCareerWon} / {DblCareerLost}";
            }
        }

        [JsonIgnore]
        public string Plays
        {
            get
            {
                // Null hands or descriptions concatenate as empty text, so with neither set this
                // yields ", Backhand".
                return PlayHand?.Description + ", " + BackHand?.Description + " Backhand";
            }
        }

        [JsonIgnore]
        public string PlayerCountryFlagResourceId
        {
            get
            {
                // A null or empty NatlId maps to "missing"; otherwise the id is lowercased, e.g.
                // "ABC" becomes "abc".
                if (string.IsNullOrEmpty(this.NatlId)) return "missing";
                return this.NatlId.ToLower();
            }
        }

        [JsonIgnore]
        public List<EntitySocialLink> SocialLinksFiltered
        {
            get
            {
                // Keeps links whose text contains "http" and whose SocialId contains FB, IG, TW or
                // TopCourt; both are case-sensitive substring tests, so "ig" would not match.
                return SocialLinks.Where(l => !string.IsNullOrWhiteSpace(l.SocialLink)
                                && l.SocialLink.Contains("http")
                                && (l.SocialId.Contains("FB") || l.SocialId.Contains("IG") || l.SocialId.Contains("TW") || l.SocialId.Contains("TopCourt")))
                                .ToList();
            }
        }

        [JsonIgnore]
        public string SglRankMoveStr
        {
            get
            {
                // A null rank or move interpolates as empty text: rank 10 with move -2 gives "10 /
                // -2", and a null rank gives " / -2".
                return $"{SglRank} / {SglRankMove}";
            }
        }

        [JsonIgnore]
        public string DblRankMoveStr
        {
            get
            {
                return $"{DblRank} / {DblRankMove}";
            }
        }
        [JsonIgnore]
        public bool IsDblRankExist
        {
            get
            {
                // A short always formats to non-empty digits, so this is true exactly when DblRank
                // has a value.
                return !string.IsNullOrEmpty(DblRank?.ToString());
            }
        }

        [JsonIgnore]
        public bool HasLongName
        {
            get 
            {
                // The limit is 16 characters, or 12 on a small device; a null LastName compares as
                // false, so it never counts as long.
                if (!AppConfig.IsASmallDevice) return LastName?.Length > 16;
                return LastName?.Length > 12;
            }
        }
        /// <summary>
        /// Built from PlayerId alone, not HeadshotUrl: the base image URL, then a fixed alias path,
        /// then the id as given.
        /// </summary>
        [JsonIgnore]
        public string PlayerHeadshotUrl { get { return App.CurrentSettings.BaseImageUrl + $"/-/media/alias/player-headshot/{PlayerId}"; } }
        #endregion
    }
}
