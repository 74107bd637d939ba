/*
 * Groups what the home screen shows: featured articles, six news sections, two video channels and
 * one primary ad, filled from the Content member of HomeContentResponse.
 */
using System.Collections.Generic;
using SelriTra.Models;

namespace SelriTra.Features.Home
{
    public class HomeContent
    {
        /// <summary>
        /// No initializer, so this stays null unless something assigns it.
        /// </summary>
        public List<Article> FeaturedArticles { get; set; }
        public NewsSection NewsSection1 { get; set; }
        public NewsSection NewsSection2 { get; set; }
        public NewsSection NewsSection3 { get; set; }
        public NewsSection NewsSection4 { get; set; }
        public NewsSection NewsSection5 { get; set; }
        public NewsSection NewsSection6 { get; set; }
        public VideoChannel VideoChannel1 { get; set; }
        public VideoChannel VideoChannel2 { get; set; }
        public PrimaryAd PrimaryAd { get; set; }
    }
}
