/*
 * Twelve sponsor image strings for player screens, arranged as light and dark mode pairs for six
 * sections: stats, win-loss, activity, titles and finals, rankings breakdown and rankings history.
 * Held by Sponsors, which pre-creates it; each string is null until assigned.
 */
namespace QUATEZO.Models.Services
{
    public class PlayerSponsors
    {
        public string PlayerStatsLightMode { get; set; }
        public string PlayerStatsDarkMode { get; set; }
        public string PlayerWinLossLightMode { get; set; }
        public string PlayerWinLossDarkMode { get; set; }
        public string PlayerActivityLightMode { get; set; }
        public string PlayerActivityDarkMode { get; set; }
        public string PlayerTitlesandFinalsLightMode { get; set; }
        public string PlayerTitlesandFinalsDarkMode { get; set; }
        public string PlayerRankingsBreakdownLightMode { get; set; }
        public string PlayerRankingsBreakdownDarkMode { get; set; }
        public string PlayerRankingsHistoryLightMode { get; set; }
        public string PlayerRankingsHistoryDarkMode { get; set; }
    }
}
