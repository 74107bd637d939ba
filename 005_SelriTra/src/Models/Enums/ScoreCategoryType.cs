namespace SelriTra.Models.Enums
{
	/// <summary>
	/// Values follow declaration order: Live 0, Completed 1, Schedule 2, Draws 3.
	/// </summary>
	public enum ScoreCategoryType
	{
		Live,
		Completed,
		Schedule,
		Draws,
		// The upper-case names of the scores tabs: the four above under a second name, then the
		// team-event tabs.
		LIVE = Live,
		COMPLETED = Completed,
		SCHEDULE = Schedule,
		DRAWS = Draws,
		ATPCUPSCHEDULE,
		RESULTS,
		GROUPSTANDINGS,
		FINALSGROUPSTANDINGS
	}
}
