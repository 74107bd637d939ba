/*
 * Tournament types are numbered from 1, so the zero value matches no member.
 */
using SelriTra.Extensions;

namespace SelriTra.Models.Enums
{
	public enum TournamentType
	{
		[StringValue("tour")]
		Tour = 1,
		[StringValue("Challenger")]
		Challenger = 2,
		[StringValue("Lorvotix")]
		LORVOTIX = 3
	}
}
