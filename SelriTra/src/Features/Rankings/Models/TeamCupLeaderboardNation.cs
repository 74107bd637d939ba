/*
 * Holds one nation's row in a team cup leaderboard and derives display strings from its raw rank
 * and points. DisplayRank shows the position, RankMovement the size of a change and
 * RankMovementIcon its direction; none of them reads the stored CupTeamRankMovement.
 */
using System;


namespace SelriTra.Features.Rankings.Models
{
    public  class TeamCupLeaderboardNation
    {
        public string NatlId { get; set; }
        public string CountryName { get; set; }
        public short? CupTeamRank { get; set; }
        public short? PrevCupTeamRank { get; set; }
        public bool IsTeamQualified { get; set; }
        public short? TopPlayerCupRaceRankPoints { get; set; }
        public bool IsTopPlayerCupRaceRankPointsFromProtectedRank { get; set; }
        public int CupTeamRankMovement { get; set; }
        public object[] Players { get; set; }
        public string CountryIconUrl { get; set; }
        public string CountryTitleImageUrl { get; set; }
        public string CountryBackgroundImageUrl { get; set; }
        public string EntryType { get; set; }
        
        
        /// <summary>
        /// String concatenation treats a null CountryIconUrl as empty, so the result is then just
        /// the base image URL.
        /// </summary>
        public string DisplayCountyIconUri => App.CurrentSettings.BaseImageUrl + CountryIconUrl;

        public string DisplayRank
        {
            get
            {
                // A non-empty EntryType replaces the numeric rank entirely; otherwise the rank is
                // padded to two digits, so 5 gives "05" while 12 and 123 stay unchanged.
                if (!string.IsNullOrEmpty(EntryType))
                {
                    return EntryType;
                }
                else
                {
                    if (CupTeamRank == null)
                    {
                        return null;
                    }

                    return CupTeamRank.Value.ToString("D2");
                }
            }
        }

        public string RankMovement
        {
            get
            {
                if (CupTeamRank == null || PrevCupTeamRank == null)
                    return "--";

                var cupTeamRank = (int?)CupTeamRank;
                var prevCupTeamRank = (int?)PrevCupTeamRank;

                // Only the size of the change is returned, with no sign: rank 3 after 7 gives -4,
                // shown as "4".
                var move = cupTeamRank - prevCupTeamRank;

                if (move == 0)
                    return "--";
                else
                    return string.Format("{0}", Math.Abs((decimal)move));
            }
        }

        public string RankMovementIcon
        {
            get
            {

                var currentRank = (int?)CupTeamRank;
                var prevRank = (int?)PrevCupTeamRank;

                // A null rank on either side makes move null, so both comparisons are false and
                // "EmptyImage" is returned. A larger number is a worse position: 7 after 3 gives
                // 4, hence "MoveDown".
                var move = currentRank - prevRank;

                if (move > 0)
                    return "MoveDown";
                else if (move < 0)
                    return "MoveUp";
                else
                    return "EmptyImage";
            }
        }

        public string TopPlayerCupRaceRankPointsStr
        {
            get
            {
                // The protected-rank flag wins over stored points, returning "PR*" even when
                // TopPlayerCupRaceRankPoints has a value.
                if (!IsTopPlayerCupRaceRankPointsFromProtectedRank)
                {
                    if (TopPlayerCupRaceRankPoints == null)
                        return null;
                    return TopPlayerCupRaceRankPoints.Value.ToString();
                }
                else
                {
                    return "PR*";
                }
            }
        }
    }
}
