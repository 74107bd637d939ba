/*
 * Declares one async call that loads partner content for a given association type.
 */
using System.Threading.Tasks;
using SelriTra.Features.Partners.Models;
using SelriTra.Models.Enums;

namespace SelriTra.Features.Partners.Service
{
	public interface IPartnerService
	{
		Task<PartnersContentData> GetPartnersAsync(AssociationType associationType);
	}
}
