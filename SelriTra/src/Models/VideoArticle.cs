/*
 * Holds one video article read from JSON, with each property mapped to its JSON name, plus a
 * selection state that views can bind to.
 */
using SelriTra.Features.Config;
using SelriTra.Features.Localization;
using System.Text.Json.Serialization;
using Xamarin.Forms;

namespace SelriTra.Models
{
    /// <summary>
    /// Derives from BindableObject so that IsSelected can use the bindable property system.
    /// </summary>
    public class VideoArticle : BindableObject
    {
        [JsonPropertyName("Image")]
        public string Image { get; set; }

        [JsonPropertyName("Source")]
        public string Source { get; set; }

        [JsonPropertyName("Title")]
        public string Title { get; set; }

        [JsonPropertyName("ArticleId")]
        public string ArticleId { get; set; }

        [JsonPropertyName("Channel")]
        public string Channel { get; set; }

        [JsonPropertyName("Tag")]
        public string Tag { get; set; }

        [JsonPropertyName("AuthoredDate")]
        public string AuthoredDate { get; set; }

        [JsonPropertyName("PageUrl")]
        public string PageUrl { get; set; }

        [JsonPropertyName("Body")]
        public string Body { get; set; }

        [JsonPropertyName("BodyContent")]
        public string BodyContent { get; set; }

        /// <summary>
        /// Combines tag and authored date as "Tag - AuthoredDate" and is not serialized.
        /// </summary>
        [JsonIgnore]
        public string SubText => Tag + " - " + AuthoredDate;

        /// <summary>
        /// Stored through IsSelectedProperty instead of a field, so bound views are notified when
        /// it changes; it starts as false.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }
        public readonly BindableProperty IsSelectedProperty = BindableProperty.Create("IsSelected", typeof(bool), typeof(VideoArticle), false);


        public string PlayerFirstName { get; set; }
        public string PlayerLastName { get; set; }
        public string TournamentName { get; set; }
        public bool HasAds { get; set; }
    }
}
