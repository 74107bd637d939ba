/*
 * Maps archive and draw-event responses: a "Content" part with the scores details and a "Data"
 * part with the event and its draw items. The archive type converts its data into a
 * TournamentHeaderInfo for display. Each draw item maps its type code to localized text, a
 * qualifying flag and an icon resource.
 */
using SelriTra.Convertors;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Scores.Models
{
    public class TournamentScoresArchiveDraws
    {
        [JsonPropertyName("Content")]
        public Content Content { get; set; }
        [JsonPropertyName("Data")]
        public TournamentScoresDrawEventData Data { get; set; }
        /// <summary>
        /// Each read builds a new header. With null Data, the strings are null and the year is 0.
        /// Both navigation flags are turned off, since they otherwise default to true. The display
        /// name is reused as the sponsor title, so the header's getter still rewrites it for GS
        /// types. Org is left null here, so "Open - Men" with type "GS" reads back as "Open  -
        /// Women".
        /// </summary>
        public TournamentHeaderInfo TournamentHeaderInfo => new TournamentHeaderInfo
        {
            EventDisplayName = Data?.EventDisplayName,
            EventType = Data?.EventType,
            EventYear = Data != null ? Data.EventYear : 0,
            TournamentLogo = Data?.TournamentLogo,
            HasNext = false,
            HasPrevious = false,
            EventSponsorTitle = Data?.EventDisplayName
        };
    }

    /// <summary>
    /// Same shape as the archive response, but without the header helper.
    /// </summary>
    public class TournamentScoresDrawEvent
    {
        [JsonPropertyName("Content")]
        public Content Content { get; set; }
        [JsonPropertyName("Data")]
        public TournamentScoresDrawEventData Data { get; set; }
    }

    public class Content
    {
        [JsonPropertyName("TournamentScoresDetails")]
        public TournamentScoresDetail TournamentScoresDetails { get; set; }
    }

    public class TournamentScoresDetail
    {
        [JsonPropertyName("EventId")]
        public int EventId { get; set; }
        [JsonPropertyName("EventYear")]
        public int EventYear { get; set; }
        /// <summary>
        /// The JSON key "TournamentScoresLogoUrl" binds to ScoresLogoUrl, so renaming the attribute
        /// would break the binding.
        /// </summary>
        [JsonPropertyName("TournamentScoresLogoUrl")]
        public string ScoresLogoUrl { get; set; }
        [JsonPropertyName("SponsorLogoUrl")]
        public string SponsorLogoUrl { get; set; }
    }

    public class TournamentScoresDrawEventData
    {
        [JsonPropertyName("EventYear")]
        public int EventYear { get; set; }
        /// <summary>
        /// Accepts the id as a number or a numeric string.
        /// </summary>
        [JsonPropertyName("EventId")]
        [JsonNumberHandling(JsonNumberHandling.AllowReadingFromString)]
        public int EventId { get; set; }
        /// <summary>
        /// Both neighbour ids go through NullableIntConverter and stay null when absent.
        /// </summary>
        [JsonPropertyName("PreviousEventId")]
        [JsonConverter(typeof(NullableIntConverter))]
        public int? PreviousEventId { get; set; }
        [JsonPropertyName("NextEventId")]
        [JsonConverter(typeof(NullableIntConverter))]
        public int? NextEventId { get; set; }
        [JsonPropertyName("TournamentImage")]
        public string TournamentImage { get; set; }
        [JsonPropertyName("TournamentLogo")]
        public string TournamentLogo { get; set; }
        [JsonPropertyName("EventDisplayName")]
        public string EventDisplayName { get; set; }
        [JsonPropertyName("EventType")]
        public string EventType { get; set; }
        [JsonPropertyName("TournamentDrawEventsItem")]
        public List<TournamentScoresDrawEventItem> TournamentDrawEventsItem { get; set; }
        /// <summary>
        /// These two have no attribute and bind by property name.
        /// </summary>
        public string EventSponsorTitle { get; set; }
        public string EventCity { get; set; }
    }

    public class TournamentScoresDrawEventItem
    {
        [JsonPropertyName("DrawEventType")]
        public string DrawEventType { get; set; }
        [JsonPropertyName("IsDrawPublished")]
        public bool IsDrawPublished { get; set; }
        [JsonPropertyName("DrawPdfUrl")]
        public string DrawPdfUrl { get; set; }

        /// <summary>
        /// Codes are compared ignoring case. LS, LD and RS reuse the MS, MD and QS texts, so "ls"
        /// gives AppResources.MS. A null or unknown code gives null.
        /// </summary>
        public string DrawEventTypeText
        {
            get
            {
                if (string.Compare(DrawEventType, "MS", true) == 0) return Localization.AppResources.MS;
                else if (string.Compare(DrawEventType, "MD", true) == 0) return Localization.AppResources.MD;
                else if (string.Compare(DrawEventType, "QS", true) == 0) return Localization.AppResources.QS;
                else if (string.Compare(DrawEventType, "QD", true) == 0) return Localization.AppResources.QD;
                else if (string.Compare(DrawEventType, "LS", true) == 0) return Localization.AppResources.MS;
                else if (string.Compare(DrawEventType, "LD", true) == 0) return Localization.AppResources.MD;
                else if (string.Compare(DrawEventType, "RS", true) == 0) return Localization.AppResources.QS;
                else return null;
            }
        }

        /// <summary>
        /// Any code starting with "Q" counts, for example "QS" or "qd". "RS" is not counted, even
        /// though its text and icon match QS.
        /// </summary>
        public bool IsQualifying => DrawEventType != null && DrawEventType.StartsWith("Q", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Looks the icon up in the running application's resources by key. MS and LS use the
        /// singles icon, MD and LD the doubles icon, and QS, QD and RS share "SingleqIconDark". Any
        /// other code, including null, gives null.
        /// </summary>
        public object DrawItemImage
        {
            get
            {
                if (string.Compare(DrawEventType, "MS", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Xamarin.Forms.Application.Current.Resources["SingleIconDark"];
                }
                else if (string.Compare(DrawEventType, "QS", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Xamarin.Forms.Application.Current.Resources["SingleqIconDark"];
                }
                else if (string.Compare(DrawEventType, "MD", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Xamarin.Forms.Application.Current.Resources["DoublesIconDark"];
                }
                else if (string.Compare(DrawEventType, "QD", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Xamarin.Forms.Application.Current.Resources["SingleqIconDark"];
                }
                else if (string.Compare(DrawEventType, "LS", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Xamarin.Forms.Application.Current.Resources["SingleIconDark"];
                }
                else if (string.Compare(DrawEventType, "LD", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Xamarin.Forms.Application.Current.Resources["DoublesIconDark"];
                }
                else if (string.Compare(DrawEventType, "RS", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Xamarin.Forms.Application.Current.Resources["SingleqIconDark"];
                }

                return null;
            }
        }
    }
}
