/*
 * Ranking tracks mapped by StringValue to short codes, and RaceToMilan's code contains a slash.
 * IRankingsService and IPlayerService take these tracks as arguments.
 */
using SelriTra.Extensions;

namespace SelriTra.Models.Enums
{
	public enum RankingTrack
	{
		[StringValue("sglroll")]
		Singles,
		[StringValue("sglrace")]
		RaceToFinals,
		[StringValue("sglrace/nextgen")]
		RaceToMilan,
		[StringValue("nextgenrace")]
		LiveRaceToMilan,
		[StringValue("dblroll")]
		Doubles,
		[StringValue("teamrace")]
		DoublesRace,
		[StringValue("teamcup")]
		JaltaNix
	}
}
