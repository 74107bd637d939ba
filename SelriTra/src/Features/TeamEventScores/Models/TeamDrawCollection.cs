/*
 * Models a knockout draw round as a short name and a list of slots, each pairing a top tie and a
 * bottom tie with the tie their winners go on to. Each slot can also keep up to four ties from the
 * previous round. From these it works out whether winners are known and whether real teams, rather
 * than placeholders, fill a tie. The placeholder checks compare country codes with the TBD, Bye
 * and lucky loser strings from AppResources, so their results follow the app's localized text.
 */
using SelriTra.Features.Localization;
using SelriTra.Models;
using System.Collections.Generic;

namespace SelriTra.Features.TeamEventScores.Models
{
    public class TeamDrawCollection
    {
        public List<DrawMatchTeamResult> Matches { get; set; }
        public string ShortName { get; set; }
    }

    public class DrawMatchTeamResult
    {
        public string Org = "QUATEZO";
        public TeamTieResults TopMatch { get; set; }
        public TeamTieResults BottomMatch { get; set; }
        public TeamTieResults WinnersMatch { get; set; }

        public bool ShowBottomMatch { get; set; }
        public bool IsFirstRound { get; set; }
        public bool IsNotLastRound { get; set; }
        /// <summary>
        /// TopMatch is read without a null check, unlike BottomMatch below, so it must be set
        /// before this is read.
        /// </summary>
        public bool TopMatchHasWinner => TopMatch.IsTieTeamWins ||
                                                     TopMatch.IsTieOpponentTeamWins;
        /// <summary>
        /// A null BottomMatch gives false here instead of throwing.
        /// </summary>
        public bool BottomMatchHasWinner => (BottomMatch != null && BottomMatch.IsTieTeamWins) ||
                                            (BottomMatch != null && BottomMatch.IsTieOpponentTeamWins);

        /// <summary>
        /// True only when a bottom tie exists and its first team's code is set; the opponent's code
        /// is not looked at.
        /// </summary>
        public bool HasBottomMatch => BottomMatch?.TeamCountryCode != null;

        public TeamTieResults PrevTopMatchTeam1 { get; set; }
        public TeamTieResults PrevTopMatchTeam2 { get; set; }

        public TeamTieResults PrevBottomMatchTeam1 { get; set; }
        public TeamTieResults PrevBottomMatchTeam2 { get; set; }

        /// <summary>
        /// False when that previous tie is missing. Otherwise a side counts as the winner only if
        /// it has a country code and its win flag is set, so a win flag on a side with no code
        /// gives false. The other three flags below follow the same rule.
        /// </summary>
        public bool PrevTopTeam1HasWinner { get => PrevTopMatchTeam1 is null ? false : ((PrevTopMatchTeam1.TeamCountryCode != null && PrevTopMatchTeam1.IsTieTeamWins) || (PrevTopMatchTeam1.OpponentTeamCountryCode != null && PrevTopMatchTeam1.IsTieOpponentTeamWins)); }
        public bool PrevTopTeam2HasWinner { get => PrevTopMatchTeam2 is null ? false : ((PrevTopMatchTeam2.TeamCountryCode != null && PrevTopMatchTeam2.IsTieTeamWins) || (PrevTopMatchTeam2.OpponentTeamCountryCode != null && PrevTopMatchTeam2.IsTieOpponentTeamWins)); }

        public bool PrevBottomTeam1HasWinner { get => PrevBottomMatchTeam1 is null ? false : ((PrevBottomMatchTeam1.TeamCountryCode != null && PrevBottomMatchTeam1.IsTieTeamWins) || (PrevBottomMatchTeam1.OpponentTeamCountryCode != null && PrevBottomMatchTeam1.IsTieOpponentTeamWins)); }
        public bool PrevBottomTeam2HasWinner { get => PrevBottomMatchTeam2 is null ? false : ((PrevBottomMatchTeam2.TeamCountryCode != null && PrevBottomMatchTeam2.IsTieTeamWins) || (PrevBottomMatchTeam2.OpponentTeamCountryCode != null && PrevBottomMatchTeam2.IsTieOpponentTeamWins)); }

        /// <summary>
        /// True if either previous tie feeding this slot has a decided winner; the bottom version
        /// below works the same way.
        /// </summary>
        public bool PrevTopTeamHasWinner { get => PrevTopTeam1HasWinner || PrevTopTeam2HasWinner; }
        public bool PrevBottomTeamHasWinner { get => PrevBottomTeam1HasWinner || PrevBottomTeam2HasWinner; }

        /// <summary>
        /// Rejects the top tie when either code contains the TBD or Bye text (case-sensitive) or
        /// equals it (ignoring case). For the lucky loser text, containment is tested only on the
        /// first code and equality only on the opponent's. Both codes must be non-null, or Contains
        /// throws. Example: the codes ESP and TBD give false.
        /// </summary>
        public bool TopMatchHasTeams => !TopMatch.TeamCountryCode.Contains(AppResources.TBD) &&
                                                     string.Compare(TopMatch.TeamCountryCode, AppResources.TBD, true) != 0 &&
                                                     !TopMatch.OpponentTeamCountryCode.Contains(AppResources.TBD) &&
                                                     string.Compare(TopMatch.OpponentTeamCountryCode, AppResources.TBD, true) != 0 &&
                                                     !TopMatch.TeamCountryCode.Contains(AppResources.Bye) &&
                                                     string.Compare(TopMatch.TeamCountryCode, AppResources.Bye, true) != 0 &&
                                                     !TopMatch.OpponentTeamCountryCode.Contains(AppResources.Bye) &&
                                                     string.Compare(TopMatch.OpponentTeamCountryCode, AppResources.Bye, true) != 0 &&
                                                     !TopMatch.TeamCountryCode.Contains(AppResources.Qualifier_Lucky_Loser) &&
                                                     string.Compare(TopMatch.OpponentTeamCountryCode, AppResources.Qualifier_Lucky_Loser, true) != 0;
        /// <summary>
        /// Tests only case-insensitive equality, not containment, so a code such as "TBD1" still
        /// counts as a team. A null BottomMatch makes both codes null, and string.Compare ranks
        /// null below any non-null string, so with non-null resource strings every test passes and
        /// the result is true.
        /// </summary>
        public bool BottomMatchHasTeams =>    string.Compare(BottomMatch?.TeamCountryCode, AppResources.TBD, true) != 0 &&
                                                     string.Compare(BottomMatch?.OpponentTeamCountryCode, AppResources.TBD, true) != 0 &&
                                                     string.Compare(BottomMatch?.TeamCountryCode, AppResources.Bye, true) != 0 &&
                                                     string.Compare(BottomMatch?.OpponentTeamCountryCode, AppResources.Bye, true) != 0 &&
                                                     string.Compare(BottomMatch?.TeamCountryCode, AppResources.Qualifier_Lucky_Loser, true) != 0 &&
                                                     string.Compare(BottomMatch?.OpponentTeamCountryCode, AppResources.Qualifier_Lucky_Loser, true) != 0;
    }
}
