/*
 * Win-loss scopes mapped through StringValue to "ytd", "career" and "titles".
 */
using SelriTra.Extensions;

namespace SelriTra.Models.Enums
{
	public enum WinLossType
	{
		[StringValue("ytd")]
		YTD,
		[StringValue("career")]
		Career,
		[StringValue("titles")] Titles
	}
}
