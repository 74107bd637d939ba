/*
 * Describes one slot of a knockout draw: a top and a bottom tie, the tie they lead into, and up to
 * four earlier ties that fed them, plus round flags set by the caller. Every derived property
 * reads the current TeamTieResults objects on each access, so nothing is cached and reassigning a
 * tie changes the results at once. The winner checks look at the win flags of a tie. The team
 * checks compare both country codes against placeholder texts from AppResources (TBD, Bye, lucky
 * loser), so a tie counts as having teams only when neither side is a placeholder.
 */
using SelriTra.Features.Localization;
using SelriTra.Models;

namespace SelriTra.Features.JaltaNixScores.Models
{
    public class DrawMatchTeamResult
    {
        public TeamTieResults TopMatch { get; set; }
        public TeamTieResults BottomMatch { get; set; }
        public TeamTieResults WinnersMatch { get; set; }
        public bool ShowBottomMatch { get; set; }
        public bool IsFirstRound { get; set; }
        public bool IsNotLastRound { get; set; }
        /// <summary>
        /// TopMatch is read without a null check, so it must be assigned before this is read.
        /// </summary>
        public bool TopMatchHasWinner => TopMatch.IsTieTeamWins || TopMatch.IsTieOpponentTeamWins;
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, each half checks BottomMatch for null on its
        /// own; a null BottomMatch gives false.
        /// </summary>
        public bool BottomMatchHasWinner => BottomMatch != null && BottomMatch.IsTieTeamWins || BottomMatch != null && BottomMatch.IsTieOpponentTeamWins;
        /// <summary>
        /// A bottom match counts as present only when the object exists and its TeamCountryCode is
        /// non-null.
        /// </summary>
        public bool HasBottomMatch => BottomMatch?.TeamCountryCode != null;

        /// <summary>
        /// The earlier ties that fed the top and bottom ties; any of them may be null, and the
        /// Prev...HasWinner properties treat null as no winner.
        /// </summary>
        public TeamTieResults PrevTopMatchTeam1 { get; set; }
        public TeamTieResults PrevTopMatchTeam2 { get; set; }
        public TeamTieResults PrevBottomMatchTeam1 { get; set; }
        public TeamTieResults PrevBottomMatchTeam2 { get; set; }

        public bool PrevTopTeam1HasWinner
        {
            get
            {
                // A win flag counts only if that side also has a country code, so IsTieTeamWins
                // true with a null TeamCountryCode gives false unless the opponent side has a code
                // and wins. The next three properties apply the same rule to the other earlier
                // ties.
                if (PrevTopMatchTeam1 != null && (PrevTopMatchTeam1.TeamCountryCode != null && PrevTopMatchTeam1.IsTieTeamWins || PrevTopMatchTeam1.OpponentTeamCountryCode != null && PrevTopMatchTeam1.IsTieOpponentTeamWins))
                {
                    return true;
                }
                return false;
            }
        }

        public bool PrevTopTeam2HasWinner
        {
            get
            {
                if (PrevTopMatchTeam2 != null && (PrevTopMatchTeam2.TeamCountryCode != null && PrevTopMatchTeam2.IsTieTeamWins || PrevTopMatchTeam2.OpponentTeamCountryCode != null && PrevTopMatchTeam2.IsTieOpponentTeamWins))
                {
                    return true;
                }
                return false;
            }
        }

        public bool PrevBottomTeam1HasWinner
        {
            get
            {
                if (PrevBottomMatchTeam1 != null && (PrevBottomMatchTeam1.TeamCountryCode != null && PrevBottomMatchTeam1.IsTieTeamWins || PrevBottomMatchTeam1.OpponentTeamCountryCode != null && PrevBottomMatchTeam1.IsTieOpponentTeamWins))
                {
                    return true;
                }
                return false;
            }
        }

        public bool PrevBottomTeam2HasWinner
        {
            get
            {
                if (PrevBottomMatchTeam2 != null && (PrevBottomMatchTeam2.TeamCountryCode != null && PrevBottomMatchTeam2.IsTieTeamWins || PrevBottomMatchTeam2.OpponentTeamCountryCode != null && PrevBottomMatchTeam2.IsTieOpponentTeamWins))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True when either earlier tie feeding the top slot has a winner.
        /// </summary>
        public bool PrevTopTeamHasWinner
        {
            get
            {
                if (PrevTopTeam1HasWinner || PrevTopTeam2HasWinner)
                {
                    return true;
                }
                return false;
            }
        }

        public bool PrevBottomTeamHasWinner
        {
            get
            {
                if (PrevBottomTeam1HasWinner || PrevBottomTeam2HasWinner)
                {
                    return true;
                }
                return false;
            }
        }

        public bool TopMatchHasTeams
        {
            get
            {
                // Contains is called on both codes, so TopMatch and both of its codes must be
                // non-null. Each code is rejected if it equals a placeholder, ignoring case. Some
                // checks also reject a code that contains the placeholder as a case-sensitive
                // substring.
                if (!TopMatch.TeamCountryCode.Contains(AppResources.TBD)
                    && string.Compare(TopMatch.TeamCountryCode, AppResources.TBD, true) != 0
                    && string.Compare(TopMatch.OpponentTeamCountryCode, AppResources.TBD, true) != 0
                    && string.Compare(TopMatch.TeamCountryCode, AppResources.Bye, true) != 0
                    && !TopMatch.OpponentTeamCountryCode.Contains(AppResources.Bye)
                    && string.Compare(TopMatch.OpponentTeamCountryCode, AppResources.Bye, true) != 0
                    && !TopMatch.TeamCountryCode.Contains(AppResources.Qualifier_Lucky_Loser)
                    && string.Compare(TopMatch.OpponentTeamCountryCode, AppResources.Qualifier_Lucky_Loser, true) != 0)
                {
                    return true;
                }
                return false;
            }
        }

        public bool BottomMatchHasTeams
        {
            get
            {
                // The ?. operator passes null to string.Compare, which ranks null below any
                // non-null string, so when BottomMatch is null every comparison is non-zero and
                // this returns true.
                if (string.Compare(BottomMatch?.TeamCountryCode, AppResources.TBD, true) != 0
                    && string.Compare(BottomMatch?.OpponentTeamCountryCode, AppResources.TBD, true) != 0
                    && string.Compare(BottomMatch?.TeamCountryCode, AppResources.Bye, true) != 0
                    && string.Compare(BottomMatch?.OpponentTeamCountryCode, AppResources.Bye, true) != 0
                    && string.Compare(BottomMatch?.TeamCountryCode, AppResources.Qualifier_Lucky_Loser, true) != 0
                    && string.Compare(BottomMatch?.OpponentTeamCountryCode, AppResources.Qualifier_Lucky_Loser, true) != 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// This is a public field, not a property, and every instance starts with the same fixed
        /// value.
        /// </summary>
        public string Org = "QUATEZO";
    }
}
