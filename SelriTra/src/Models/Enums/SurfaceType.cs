/*
 * Court surfaces mapped to lower-case StringValue codes; All is zero and maps to "all".
 */
using SelriTra.Extensions;

namespace SelriTra.Models.Enums
{
	public enum SurfaceType
	{
		[StringValue("all")]
		All,
		[StringValue("carpet")]
		Carpet,
		[StringValue("clay")]
		Clay,
		[StringValue("grass")]
		Grass,
		[StringValue("hard")]
		Hard,
		[StringValue("mixed")]
		Mixed
	}
}
