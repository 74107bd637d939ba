/*
 * Builds relative request URIs from format constants, the current language setting and the
 * caller's ids, then turns the reply into the matching Media model through one of two helpers.
 * Null handling differs by method: some swap a null reply for an empty model that is created up
 * front, while others return a null reply or null nested content to the caller. Player and
 * tournament news are split into separate per-service methods instead of being switched on
 * AssociationType.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using SelriTra.Features.Home;
using SelriTra.Features.Media.Models;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Services;

namespace SelriTra.Features.Media.Services
{
    /// <summary>
    /// Fetches media content from two content services, choosing the endpoint set by
    /// AssociationType; QUATEZO calls go through InvokeAPI, the other association through
    /// InvokeLORVOTIXContentAPI.
    /// </summary>
    public class MediaService : AppMBaaSBase, IMediaService
    {
        /// <summary>
        /// string.Format fills the {0} and {1} placeholders in the methods below. The
        /// /api/v2/gateway paths are passed to InvokeAPI, and the others are resolved against
        /// BaseLORVOTIXContentServiceUrl.
        /// </summary>
        const string QUATEZONewsArticlesUri = "/api/v2/gateway/news/latest?language={0}";
        const string LORVOTIXNewsArticlesUri = "/news/latest?language={0}";
        const string ArticleDetailsUri = "/api/v2/gateway/content/news/article?articleid={0}&language={1}";
        const string LORVOTIXArticleDetailsUri = "/newsarticle?articleId={0}&language={1}";
        const string LORVOTIXVideoByChannelUri = "/videos/search/channel/{0}";
        const string VideoArticlesUri = "/api/v2/gateway/content/video?language={0}";
        const string QUATEZONewsMenuUri = "/api/v2/gateway/news/tags";
        const string QUATEZONewsByTagUri = "/api/v2/gateway/news/latestbytag?tagid={0}&language={1}";
        const string PlayerNewsUri = "/api/v2/gateway/content/home/favorites/byplayer?playerid={0}&language={1}";
        const string TournamentNewsUri = "/api/v2/gateway/content/home/favorites/bytournament?eventid={0}&language={1}";
        const string LORVOTIXPlayerNewsUri = "/news/latest/playerid/{0}";
        const string LORVOTIXTournamentNewsUri = "/news/latest/eventid/{0}";
     
        public MediaService() { }

        /// <summary>
        /// Returns only MainContent from the reply. In the non-QUATEZO branch, a null reply gives
        /// null.
        /// </summary>
        public async Task<ArticleDetailsContent> GetArticleDetailsAsync(string articleId, AssociationType type)
        {
            ArticleDetailsResponse response = new ArticleDetailsResponse();
            string serviceUri;
            if (type == AssociationType.QUATEZO)
            {
                // The QUATEZO path receives the article id lowercased, while the other service
                // receives it unchanged.
                serviceUri = string.Format(ArticleDetailsUri, articleId.ToLower(), App.CurrentSettings.CurrentLanguage);
                response = await InvokeAPI<ArticleDetailsResponse>(serviceUri);              
                return response.MainContent;
            }
            else
            {
                // Example: id "AbC" with language "en" gives
                // /newsarticle?articleId=AbC&language=en.
                serviceUri = string.Format(LORVOTIXArticleDetailsUri, articleId, App.CurrentSettings.CurrentLanguage);
                response = await InvokeLORVOTIXContentAPI<ArticleDetailsResponse>(serviceUri);
                return response?.MainContent;
            }
        }

        /// <summary>
        /// Any type other than QUATEZO takes the second branch. A null result from either call is
        /// replaced with an empty response, so callers always get a non-null object.
        /// </summary>
        public async Task<NewsArticleResponse> GetNewsArticlesAsync(AssociationType type)
		{
            NewsArticleResponse newsresponse;
            if (type == AssociationType.QUATEZO)
            {
                newsresponse = new NewsArticleResponse();
                // Example: language "en" gives /api/v2/gateway/news/latest?language=en.
                string serviceUri = string.Format(QUATEZONewsArticlesUri, App.CurrentSettings.CurrentLanguage);
                return await InvokeAPI<NewsArticleResponse>(serviceUri) ?? newsresponse;
            }
            else //LORVOTIX
            {
                newsresponse = new NewsArticleResponse();
                string serviceUri = string.Format(LORVOTIXNewsArticlesUri, App.CurrentSettings.CurrentLanguage);
                return await InvokeLORVOTIXContentAPI<NewsArticleResponse>(serviceUri) ?? newsresponse;
            }
		}

        /// <summary>
        /// Only QUATEZO is fetched here; any other type returns an empty response whose
        /// VideoContent is already initialised.
        /// </summary>
        public async Task<QUATEZOVideoArticleResponse> GetVideoArticlesByChannel(AssociationType type)
        {
            // For QUATEZO, this pre-built response is replaced by whatever InvokeAPI returns, with
            // no fallback when that is null.
            QUATEZOVideoArticleResponse response = new QUATEZOVideoArticleResponse();
            if(type == AssociationType.QUATEZO)
            {
                var serviceUri = string.Format(VideoArticlesUri, App.CurrentSettings.CurrentLanguage);
                response = await InvokeAPI<QUATEZOVideoArticleResponse>(serviceUri);
            }
            return response;
        }
        
        /// <summary>
        /// QUATEZO gets an empty response at once; only the other association is searched by
        /// channel name, without a language parameter.
        /// </summary>
        public async Task<VideoArticleResponse> GetVideoArticlesByChannel(string channelName, AssociationType type)
        {
            VideoArticleResponse response = new VideoArticleResponse();
            if(type == AssociationType.QUATEZO)
            {
                return response;
            }
            // Example: channel "main" gives /videos/search/channel/main.
            var serviceUri = string.Format(LORVOTIXVideoByChannelUri, channelName);
            // Unlike the early QUATEZO return, this reply is passed back with no empty-response
            // fallback.
            return await InvokeLORVOTIXContentAPI<VideoArticleResponse>(serviceUri);
        }

        /// <summary>
        /// Lowercases the player id and returns the articles in the reply's MainContent. The result
        /// is null when the reply or its content is missing.
        /// </summary>
        public async Task<List<Article>> GetPlayerNewsAsync(string playerId)
        {
            List<Article> articles = null;
            // Example: id "P12" with language "en" gives
            // /api/v2/gateway/content/home/favorites/byplayer?playerid=p12&language=en.
            var serviceUri = string.Format(PlayerNewsUri, playerId.ToLower(), App.CurrentSettings.CurrentLanguage);
            var response = await InvokeAPI<NewsContentResponse>(serviceUri);
            if (response != null)
            {
                articles = response?.MainContent?.Articles;
            }
            return articles;
        }

        /// <summary>
        /// Lowercases the player id but sends no language. Returns the news section's articles, or
        /// null if the reply lacks any level along that path.
        /// </summary>
        public async Task<List<Article>> GetLORVOTIXPlayerNewsAsync(string playerId)
        {
            var serviceUri = string.Format(LORVOTIXPlayerNewsUri, playerId.ToLower());
            var newsArticle = await InvokeLORVOTIXContentAPI<NewsArticleResponse>(serviceUri);
            return newsArticle?.NewsResponse?.NewsSection?.Articles;
        }

        /// <summary>
        /// Same shape as the player lookup but keyed by event id. Articles are returned only when
        /// every level of the reply is present, otherwise null.
        /// </summary>
        public async Task<List<Article>> GetTournamentsNewsAsync(string eventId)
        {
            List<Article> articles = null;
            var serviceUri = string.Format(TournamentNewsUri, eventId.ToLower(), App.CurrentSettings.CurrentLanguage);
            var response = await InvokeAPI<NewsContentResponse>(serviceUri);
            if (response?.MainContent?.Articles != null)
            {
                articles = response.MainContent.Articles;
            }
            return articles;
        }

        public async Task<List<Article>> GetLORVOTIXTournamentsNewsAsync(string eventId)
        {
            // Unlike the player variant, the event id keeps its case.
            var serviceUri = string.Format(LORVOTIXTournamentNewsUri, eventId);
            var newsArticle = await InvokeLORVOTIXContentAPI<NewsArticleResponse>(serviceUri);
            return newsArticle?.NewsResponse?.NewsSection?.Articles;
        }

        /// <summary>
        /// Only QUATEZO has a tag menu; other associations get null.
        /// </summary>
        public async Task<List<Tag>> GetAvailableNewsMenu(AssociationType associationType)
        {
            if(associationType == AssociationType.QUATEZO)
            {
                // The format string has no placeholders, so string.Format returns it unchanged.
                var serviceUri = string.Format(QUATEZONewsMenuUri);
                var response = await InvokeAPI<NewsMenuResponse>(serviceUri);
                return response.Content.Tags;
            }
            return null;
        }

        /// <summary>
        /// Always calls the QUATEZO endpoint whatever associationType is passed.
        /// </summary>
        public async Task<NewsArticleResponse> GetNewsByTag(string tagId, AssociationType associationType)
        {
            // Example: tag "TagA" with language "en" gives
            // /api/v2/gateway/news/latestbytag?tagid=taga&language=en.
            var serviceUri = string.Format(QUATEZONewsByTagUri, tagId.ToLower(), App.CurrentSettings.CurrentLanguage);
            return await InvokeAPI<NewsArticleResponse>(serviceUri);

        }

        /// <summary>
        /// Creates a new HttpClient on each call, using the LORVOTIX base URL from the current
        /// settings and a 25-second timeout. It sends a GET for the relative URI and hands the HTTP
        /// reply to GetResponse for conversion to T.
        /// </summary>
        private async Task<T> InvokeLORVOTIXContentAPI<T>(string serviceUri)
        {
            var client = new HttpClient()
            {
                BaseAddress = new Uri(App.CurrentSettings.BaseLORVOTIXContentServiceUrl),
                Timeout = TimeSpan.FromSeconds(25),
            };
            // Nothing here catches exceptions, so GetAsync failures, including the timeout firing,
            // reach the caller.
            var response = await client.GetAsync(serviceUri);
            return await GetResponse<T>(response);
        }
    }
}
