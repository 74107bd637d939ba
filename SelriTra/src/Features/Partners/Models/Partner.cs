/*
 * Models for partner content: PartnersContentData wraps a PartnersContent, whose Partners list
 * groups PartnerSponsor entries under each PartnerTitle.
 */
using System.Collections.Generic;

namespace SelriTra.Features.Partners.Models
{
		public class Partner
		{
				public string PartnerTitle { get; set; }
				public List<PartnerSponsor> PartnerSponsors { get; set; }
		}
    
    public class PartnersContent
    {
				public List<Partner> Partners { get; set; }
    }
    public class PartnersContentData
    {
	    public PartnersContent Content { get; set; }
	    public object Data { get; set; }
    }
}
