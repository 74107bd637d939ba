/*
 * Singles, doubles and team match types, each tagged with a lower-case StringValue.
 */
namespace SelriTra.Models.Enums
{
	public enum MatchType
	{
		[SelriTra.Extensions.StringValue("singles")]
		Singles,
		[SelriTra.Extensions.StringValue("doubles")]
		Doubles,
		[SelriTra.Extensions.StringValue("team")]
		Team

	}
}
