/*
 * Year filter values, mapped through StringValue to "latest" or "year".
 */
using SelriTra.Extensions;

namespace SelriTra.Models.Enums
{
    public enum YearFilterType
	{
		[StringValue("latest")]
		LatestYear,
		[StringValue("year")]
		Year
	}
}
