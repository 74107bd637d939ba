/*
 * Holds a flat list of articles, read from the Content member of NewsContentResponse.
 */
using System.Collections.Generic;
using SelriTra.Models;

namespace SelriTra.Features.Home
{
    public class NewsContent
    {
        public List<Article> Articles { get; set; }
    }
}
