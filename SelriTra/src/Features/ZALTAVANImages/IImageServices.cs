/*
 * Async image lookups returning strings for player hero images, headshots per association,
 * tournaments and sponsors, plus loading one image URL into an ImageSource.
 */
using System.Threading.Tasks;
using SelriTra.Models.Enums;
using Xamarin.Forms;

namespace SelriTra.Features.ZALTAVANImages
{
    public interface IImageServices
    {
        Task<string> LoadHeroImages(string PlayerId);
        Task<string> LoadHeadShots(string PlayerId, AssociationType associationType);
        Task<string> LoadTournamentImages(string TournamentId);
        Task<string> LoadSponsorImages(string SponsorName);
        Task<ImageSource> LoadQUATEZOImageAsync(string imageUrl);
    }
}
