/*
 * A named group of articles with a numeric slot.
 */
using System.Collections.Generic;
using SelriTra.Models;

namespace SelriTra.Features.Home
{
    public class NewsSection
    {
        /// <summary>
        /// Starts Articles as an empty list so it is not null before it is filled.
        /// </summary>
        public NewsSection()
        {
            Articles = new List<Article>();
        }

        public string SectionName { get; set; }

        public int Slot { get; set; }

        public List<Article> Articles { get; set; }
    }
}
