/*
 * Groups featured articles with a news section; both are created in the constructor, so a new,
 * empty response can be read without null checks.
 */
using System.Collections.Generic;
using SelriTra.Features.Home;
using SelriTra.Models;

namespace SelriTra.Features.Media.Models
{
    public class NewsResponse
    {
        public NewsResponse()
        {
            FeaturedArticles = new List<Article>();
            NewsSection = new NewsSection();
        }
        public List<Article> FeaturedArticles { get; set; }
        
        public NewsSection NewsSection { get; set; }
    }
}
