/*
 * Four progress states for the my-feed setup, stored as ordinals 0 to 3.
 */
namespace SelriTra.Features.MyFeed.Enum
{
	public enum MyFeedStatus
	{
		NotCompleted, VisitedPlayersMyFeed, VisitedTournamentsMyFeed, Completed
	}
}
