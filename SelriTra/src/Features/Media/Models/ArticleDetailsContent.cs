/*
 * Holds one article's details together with its related articles, as carried in the article
 * details reply.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SelriTra.Models;

namespace SelriTra.Features.Media.Models
{
    public class ArticleDetailsContent
    {
        #region Properties
        public ArticleDetails ArticleDetails { get; set; }

        public List<Article> RelatedNewsArticles { get; set; }
        #endregion Properties

        public ArticleDetailsContent()
        {
            // The list starts empty rather than null.
            RelatedNewsArticles = new List<Article>();
        }
    }
}
