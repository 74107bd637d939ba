/*
 * Builds head-to-head request paths from a match type and four participant ids, then sends them
 * through one of two invokers inherited from AppMBaaSBase. Both methods route the same way and
 * lowercase every id. A null id is formatted as an empty query value. Each returns the
 * deserialized model for its endpoint.
 */
using System.Threading.Tasks;
using SelriTra.Features.Head2Head.Models;
using SelriTra.Models.Enums;
using SelriTra.Services;
using SelriTra.Extensions;
using SelriTra.Features.Scores.Models;

namespace SelriTra.Features.Head2Head.Services
{
	/// <summary>
	/// Chooses between the men's tour gateway and the women's tour service per call; every
	/// association other than QUATEZO goes to the women's tour endpoints.
	/// </summary>
	public class Head2HeadService : AppMBaaSBase, IHead2HeadService
	{
		/// <summary>
		/// Slot {0} is the match type's string value, {1} to {4} are the player, partner, opponent
		/// and opponent partner ids, and {5} is the current language.
		/// </summary>
		const string H2HDataUri = "/api/v2/gateway/h2h/{0}/playerinfo?playerid={1}&partnerid={2}&opponentid={3}&opponentPartnerId={4}&language={5}";
		/// <summary>
		/// Unlike its counterpart on the other service, this breakdown path has no language slot.
		/// </summary>
		const string H2HEventBreakDownUri = "/api/v2/gateway/h2h/{0}/breakdown?playerid={1}&partnerid={2}&opponentid={3}&opponentPartnerId={4}";

		/// <summary>
		/// These paths use the same slot order as the gateway paths, so one argument list fits
		/// both.
		/// </summary>
		const string WTAH2HDataUri = "/atpjoint-api/v1/h2h/{0}/playerInfo?playerid={1}&partnerid={2}&opponentid={3}&opponentPartnerId={4}&language={5}";
		const string WTAH2HEventBreakDownUri = "/atpjoint-api/v1/h2h/{0}/breakdown?playerid={1}&partnerid={2}&opponentid={3}&opponentPartnerId={4}&language={5}";

		public async Task<Head2HeadStatsResponse> GetHead2HeadDataAsync(MatchType matchType, string playerId, string partnerId, string opponentId, string opponentPartnerId, AssociationType associationType)
		{
			if (associationType.Equals(AssociationType.QUATEZO))
			{
				// Ids are lowercased before formatting, so "AB12" becomes "ab12". A null id leaves
				// its slot empty, producing "partnerid=&".
				var requestUri = string.Format(H2HDataUri, matchType.GetStringValue(), playerId?.ToLower(), partnerId?.ToLower(), opponentId?.ToLower(), opponentPartnerId?.ToLower(), App.CurrentSettings.CurrentLanguage);
				return await InvokeAPI<Head2HeadStatsResponse>(requestUri);
			}

			// Reached for any association that is not QUATEZO and uses the LORVOTIX invoker.
			var wtarequestUri = string.Format(WTAH2HDataUri, matchType.GetStringValue(), playerId?.ToLower(), partnerId?.ToLower(), opponentId?.ToLower(), opponentPartnerId?.ToLower(), App.CurrentSettings.CurrentLanguage);
			return await InvokeAPIWTA<Head2HeadStatsResponse>(wtarequestUri);
		}

		public async Task<H2HEventBreakdownResponse> GetHead2HeadEventBreakdownDataAsync(MatchType matchType, string playerId, string partnerId, string opponentId, string opponentPartnerId, AssociationType associationType)
		{
			if (associationType.Equals(AssociationType.QUATEZO))
			{
				// Only five arguments are needed because this path ends at the opponent partner
				// id.
				var requestUri = string.Format(H2HEventBreakDownUri, matchType.GetStringValue(), playerId?.ToLower(), partnerId?.ToLower(), opponentId?.ToLower(), opponentPartnerId?.ToLower());
				return await InvokeAPI<H2HEventBreakdownResponse>(requestUri);
			}

			// The current language is passed as a sixth argument here because only this breakdown
			// path has a {5} slot.
			var wtarequestUri = string.Format(WTAH2HEventBreakDownUri, matchType.GetStringValue(), playerId?.ToLower(), partnerId?.ToLower(), opponentId?.ToLower(), opponentPartnerId?.ToLower(), App.CurrentSettings.CurrentLanguage);
			return await InvokeAPIWTA<H2HEventBreakdownResponse>(wtarequestUri);
		}
	}
}
