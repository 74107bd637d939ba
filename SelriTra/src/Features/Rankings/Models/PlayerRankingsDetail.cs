/*
 * Holds one player's singles, doubles and race ranks with ties, points and weekly moves, and
 * exposes bindable text for them. Each movement pair sends the same nullable move field to
 * GetRankMove for the number and to SetRankMovementIcon for the arrow, so sign and absence are
 * handled the same way on all four tracks. Label properties read localized AppResources strings,
 * and the singles and doubles labels are upper-cased.
 */
using System;
using SelriTra.Features.Localization;
using Xamarin.Forms;

namespace SelriTra.Features.Rankings.Models
{
    public class PlayerRankingsDetail
    {
        public string PlayerId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NatlId { get; set; }
        public bool DblSpecialist { get; set; }
        public DateTime RankDate { get; set; }
        public short? SglRollRank { get; set; }
        public bool? SglRollTie { get; set; }
        public short? SglRollPoints { get; set; }
        public int? SglRollLastWeekPosMove { get; set; }
        public short? SglRaceRank { get; set; }
        public bool? SglRaceTie { get; set; }
        public short? SglRacePoints { get; set; }
        public int? SglRaceLastWeekPosMove { get; set; }
        public short? DblRollRank { get; set; }
        public bool? DblRollTie { get; set; }
        public short? DblRollPoints { get; set; }
        public int? DblRollLastWeekPosMove { get; set; }
        public short? TeamRaceRank { get; set; }
        public bool? TeamRaceTie { get; set; }
        public short? TeamRacePoints { get; set; }
        public int? TeamRaceLastWeekPosMove { get; set; }
        public short? NextGenRaceRank { get; set; }
        public bool? NextGenRaceTie { get; set; }
        public short? NextGenRacePoints { get; set; }
        public int? NextGenRaceLastWeekPosMove { get; set; }

        /// <summary>
        /// Flag resource name: the lower-cased nationality id, or "missing" when the id is null or
        /// empty.
        /// </summary>
        public string PlayerCountryFlagResourceId => string.IsNullOrEmpty(NatlId) ? "missing" : NatlId.ToLower();
        public string DisplayNameInitial => FirstName?.Substring(0, 1) + ". " + LastName;
        public string SinglesRank => AppResources.Singles.ToUpper();
        public string SinglesRaceToFinalsRank => AppResources.RaceToFinals;
        public string SinglesRaceToMilanRank => AppResources.RaceToMilan;
        public string DoublesRank => AppResources.Doubles.ToUpper();
        public string SingleRankMovement => GetRankMove(SglRollLastWeekPosMove);
        public FontImageSource SingleRankMovementIcon => SetRankMovementIcon(SglRollLastWeekPosMove);
        public string SingleRaceRankMovement => GetRankMove(SglRaceLastWeekPosMove);
        public FontImageSource SingleRaceRankMovementIcon => SetRankMovementIcon(SglRaceLastWeekPosMove);
        /// <summary>
        /// The Milan race movement is read from the NextGenRace fields.
        /// </summary>
        public string SingleRaceToMilanRankMovement => GetRankMove(NextGenRaceLastWeekPosMove);
        public FontImageSource SingleRaceToMilanRankMovementIcon => SetRankMovementIcon(NextGenRaceLastWeekPosMove);
        public string DoubleRankMovement => GetRankMove(DblRollLastWeekPosMove);
        public FontImageSource DoubleRankMovementIcon => SetRankMovementIcon(DblRollLastWeekPosMove);

        /// <summary>
        /// Returns only the size of the move, e.g. -3 and 3 both give "3", and leaves direction to
        /// the icon; null gives "--" and zero gives "0".
        /// </summary>
        public string GetRankMove(int? RankMove)
        {
            if (!RankMove.HasValue)
                return "--";
            else
                return $"{Math.Abs(RankMove.Value)}";
        }

        /// <summary>
        /// A positive move maps to the red down arrow and a negative one to the green up arrow,
        /// e.g. 4 gives ArrowDownRedFilled; null and zero both give EmptyIcon.
        /// </summary>
        public FontImageSource SetRankMovementIcon(int? RankMovePos)
        {
            if (!RankMovePos.HasValue)
                return (FontImageSource)Application.Current.Resources["EmptyIcon"];

            if (RankMovePos > 0)
                return (FontImageSource)Application.Current.Resources["ArrowDownRedFilled"];

            if (RankMovePos < 0)
                return (FontImageSource)Application.Current.Resources["ArrowUpGreenFilled"];

            return (FontImageSource)Application.Current.Resources["EmptyIcon"];
        }
    }
}
