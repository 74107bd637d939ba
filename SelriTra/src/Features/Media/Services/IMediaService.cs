using System.Collections.Generic;
using SelriTra.Features.Media.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using System.Threading.Tasks;

namespace SelriTra.Features.Media.Services
{
    /// <summary>
    ///  The instance of this interface retrieves Breaking News articles.
    ///  IMediaService
    /// </summary>
    public interface IMediaService
    {
        /// <summary>
        /// Gets the news articles.
        /// </summary>
        /// <param name="type">Association type.</param>
        /// <returns>NewsArticleResponse</returns>
        Task<NewsArticleResponse> GetNewsArticlesAsync(AssociationType type);

        /// <summary>
        /// Gets the article details asynchronous.
        /// </summary>
        /// <returns>The Article details asynchronous.</returns>
        /// <param name="articleId">Article identifier.</param>
        /// <param name="type">Association type.</param>
        Task<ArticleDetailsContent> GetArticleDetailsAsync(string articleId, AssociationType type);

        /// <summary>
        /// Gets the video articles by channel.
        /// </summary>
        /// <param name="channelName">Channel name.</param>
        /// <param name="type">Association type.</param>
        /// <returns>VideoArticleResponse</returns>
        Task<VideoArticleResponse> GetVideoArticlesByChannel(string channelName, AssociationType type);

        /// <summary>
        /// Gets the video articles.
        /// </summary>
        /// <param name="type">Association type.</param>
        /// <returns>QUATEZOVideoArticleResponse</returns>
        Task<QUATEZOVideoArticleResponse> GetVideoArticlesByChannel(AssociationType type);

        /// <summary>
        /// Gets the available news menu.
        /// </summary>
        /// <returns>The available news menu.</returns>
        /// <param name="associationType">Association type.</param>
        Task<List<Tag>> GetAvailableNewsMenu(AssociationType associationType);

        /// <summary>
        /// Gets the news articles by tag.
        /// </summary>
        /// <returns>The news articles by tag.</returns>
        /// <param name="tagId">Tag identifier</param>
        /// <param name="associationType">Association type.</param>
        Task<NewsArticleResponse> GetNewsByTag(string tagId, AssociationType associationType);
        /// <summary>
        /// Player and tournament news come back as plain article lists, not the response wrappers
        /// used above, and take no AssociationType.
        /// </summary>
        Task<List<Article>> GetPlayerNewsAsync(string playerId);
        Task<List<Article>> GetTournamentsNewsAsync(string eventId);
        /// <summary>
        /// The LORVOTIX variants are separate methods rather than an AssociationType argument, so
        /// callers pick the method by association themselves.
        /// </summary>
        Task<List<Article>> GetLORVOTIXPlayerNewsAsync(string playerId);
        Task<List<Article>> GetLORVOTIXTournamentsNewsAsync(string eventId);
    }
}
