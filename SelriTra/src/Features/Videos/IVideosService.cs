using System.Threading.Tasks;
using SelriTra.Models;
using SelriTra.Models.Enums;

namespace SelriTra.Features.Videos
{
	/// <summary>
	/// This instance of the service provides videos to the application.
	/// 
	/// This interface can be used through Inversion of Control (IOC).
	/// Example: Container.Resolve(IVideosService);
	/// 
	/// The instance provides a definition that can be used across platforms to call to the server.
	/// 
	/// </summary>
	public interface IVideosService
	{
		Task<VideoContent> GetVideoContentAsync();
		/// <summary>
		/// How sourceId is read depends on videoType: a channel, tournament or player, per the
		/// VideoBy members.
		/// </summary>
		Task<VideoArticleResponse> GetVideosAsync(string sourceId, VideoBy videoType);
	}
}
