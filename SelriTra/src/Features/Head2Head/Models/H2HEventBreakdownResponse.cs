/*
 * The shape of the breakdown response: shared content plus per-matchup tournament data.
 */
namespace SelriTra.Features.Head2Head.Models
{
	public class H2HEventBreakdownResponse
	{
		public Head2HeadStatsContent Content { get; set; }

		public Head2HeadEventBreakdownData Data { get; set; }
	}
}
