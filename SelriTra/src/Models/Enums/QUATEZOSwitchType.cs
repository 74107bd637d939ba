/*
 * Nine switch types, ordered from BreakingNews at 0 to HighContrastMode at 8.
 */
namespace SelriTra.Models.Enums
{
	public enum QUATEZOSwitchType
	{
		BreakingNews,
		UseLocalTime,
		NewsAndHighlights,
		MatchStart,
		DrawReleased,
		Results,
		DailySchedule,
		ReaderViewMode,
		HighContrastMode
	}
}
