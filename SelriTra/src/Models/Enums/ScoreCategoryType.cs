/*
 * Eight score tab categories; Live comes first, so it is the default zero value.
 */
namespace SelriTra.Models.Enums
{
	public enum ScoreCategoryType
	{
		Live,
		Completed,
		Schedule,
		Draws,
		// The team-event tabs.
		ATPCUPSCHEDULE,
		RESULTS,
		GROUPSTANDINGS,
		FINALSGROUPSTANDINGS
	}
}
