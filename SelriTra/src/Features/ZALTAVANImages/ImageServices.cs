using SelriTra.Models.Enums;
using SelriTra.Services;
using System;
using System.IO;
using System.Threading.Tasks;
using SelriTra.Utils;
using Xamarin.Forms;

namespace SelriTra.Features.ZALTAVANImages
{
    /// <summary>
    /// Only headshots have an QUATEZO branch; hero, sponsor and tournament images always go through the
    /// LORVOTIX image endpoint.
    /// </summary>
    public class ImageServices : AppMBaaSBase, IImageServices
    {
        private const string LORVOTIXHeadShotsUri = "/atpjoint-api/v1/Images/Player?playerId={0}&type=headshots";
        private const string LORVOTIXHeroImageUri = "/atpjoint-api/v1/Images/Player?playerId={0}&type=hero";
        private const string LORVOTIXTournamentImageUri = "/atpjoint-api/v1/Images/Tournament?TournamentId={0}";

        /// <summary>
        /// sponsorName goes into the query without escaping, so names holding spaces or '&amp;'
        /// change the query string.
        /// </summary>
        private const string LORVOTIXSponsorImageUri = "/atpjoint-api/v1/Images/Partners?sponsorName={0}";
        public ImageServices()
        {

        }

        public async Task<string> LoadHeadShots(string PlayerId, AssociationType associationType)
        {
            // QUATEZO headshots are built locally from a settings template with no network call; {0}
            // in that template takes the player id.
            if (associationType == AssociationType.QUATEZO)
                return string.Format(App.CurrentSettings.QUATEZOHeadshotImgUrl, PlayerId);
            string endPointUri = string.Format(LORVOTIXHeadShotsUri, PlayerId);
            var responseContent = await InvokeAPIWTA<ImageServiceResponse>(endPointUri);
            // A null response makes this line throw a NullReferenceException; the same holds for
            // the other image loaders.
            return responseContent.ImgUrl;
        }

        public async Task<string> LoadHeroImages(string PlayerId)
        {
            string endPointUri = string.Format(LORVOTIXHeroImageUri, PlayerId);
            var responseContent = await InvokeAPIWTA<ImageServiceResponse>(endPointUri);
            return responseContent.ImgUrl;
        }

        public async Task<string> LoadSponsorImages(string sponsorName)
        {
            string endPointUri = string.Format(LORVOTIXSponsorImageUri, sponsorName);
            var responseContent = await InvokeAPIWTA<ImageServiceResponse>(endPointUri);
            return responseContent.ImgUrl;
         }

        public async Task<string> LoadTournamentImages(string TournamentId)
        {
            string endPointUri = string.Format(LORVOTIXTournamentImageUri, TournamentId);
            var responseContent = await InvokeAPIWTA<ImageServiceResponse>(endPointUri);
            return responseContent.ImgUrl;
        }

        /// <summary>
        /// Fetches the image with the gateway client, so the request carries the app's headers.
        /// </summary>
        public async Task<ImageSource> LoadQUATEZOImageAsync(string imageUrl)
        {
            var bytes = await HttpClientFactory.CreateMBaaSClient().GetByteArrayAsync(imageUrl);
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }

    }
}
