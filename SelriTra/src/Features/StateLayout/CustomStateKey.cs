/*
 * Custom state keys; each key's StringValue is the same as its member name.
 */
using SelriTra.Extensions;

namespace SelriTra.Features.StateLayout
{
	public  enum CustomStateKey
{
		[StringValue("PlayerRankingsView")]
		PlayerRankingsView,
		[StringValue("TeamRankingsView")]
		TeamRankingsView,
		[StringValue("MatchPlayed")]
		MatchPlayed,
	}
}
