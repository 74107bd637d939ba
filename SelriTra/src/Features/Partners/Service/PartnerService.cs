/*
 * Fetches partner content from one of two gateway endpoints chosen by association type, through
 * the InvokeAPI call inherited from AppMBaaSBase, deserialized as PartnersContentData.
 */
using System;
using System.Threading.Tasks;
using SelriTra.Features.Partners.Models;
using SelriTra.Models.Enums;
using SelriTra.Services;

namespace SelriTra.Features.Partners.Service
{
    public class PartnerService : AppMBaaSBase, IPartnerService
    {
        const string PartnersUri = "/api/v2/gateway/jointapppartners/quatezo?language={0}";
        const string LORVOTIXPartnersUri = "/api/v2/gateway/jointapppartners/lorvotix";

        public async Task<PartnersContentData> GetPartnersAsync(AssociationType associationType)
        {
            // Any association value other than QUATEZO falls through to the LORVOTIX endpoint, which has no
            // language parameter.
            if (associationType == AssociationType.QUATEZO)
            {
                // The current language fills the {0} placeholder, so "en" produces a URI ending in
                // "?language=en".
                var fullUri = String.Format(PartnersUri, App.CurrentSettings.CurrentLanguage);
                return await InvokeAPI<PartnersContentData>(fullUri);
            }
            
            return await InvokeAPI<PartnersContentData>(LORVOTIXPartnersUri);
        }
    }
}
