using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Xamarin.Forms;
using SelriTra.Controls;
using SelriTra.Models.Enums;

namespace SelriTra.Models
{
    public class Article : VideoArticle
    {
        /// <summary>
        /// JsonStringEnumConverter makes ArticleType read and write as the enum member's name
        /// rather than its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        [JsonPropertyName("ArticleType")]
        public ArticleType ArticleType { get; set; }

        [JsonIgnore]
        public string ImageUri
        {
            get
            {
                // Only News items whose Image is not null and has no "http" anywhere in it get a
                // prefix, e.g. "media/a.jpg" becomes BaseImageUrl + "/media/a.jpg". Every other
                // type, and any absolute link, is returned unchanged.
                if (ArticleType == ArticleType.News && Image != null && !Image.Contains("http"))
                {
                    return App.CurrentSettings.BaseImageUrl + "/" + Image;
                }
                else
                {
                    return Image;
                }
            }
        }

        public string PhotoCredit { get; set; }

        [JsonIgnore]
        public string PhotoCreditText
        {
            get
            {
                if (string.IsNullOrEmpty(PhotoCredit))
                {
                    return string.Empty;
                }

                return "© " + PhotoCredit;
            }
        }

        /// <summary>
        /// Converted again on every read, with no caching.
        /// </summary>
        [JsonIgnore]
        public DateTime ArticleDate => Convert.ToDateTime(AuthoredDate);

        [JsonIgnore]
        public List<Article> VideoArticleList { get; set; }

        /// <summary>
        /// Height, Width, AndroidAddId and Size are ignored by the serializer, so they stay at
        /// their defaults unless app code sets them.
        /// </summary>
        [JsonIgnore]
        public double Height { get; set; }

        [JsonIgnore]
        public double Width { get; set; }

        [JsonIgnore]
        public string AndroidAddId { get; set; }

        [JsonIgnore]
        public QUATEZOAdMobView.Sizes Size { get; set; }
    }
}
