/*
 * Holds one match from the ChallengerTV gateway JSON, with each property tied to its exact JSON
 * name. It adds display values computed from those fields and a bindable IsSelected flag for UI
 * selection state. SubText, Title and Image are derived on each read rather than stored. Deriving
 * from BindableObject lets IsSelected raise change notifications to bound views.
 */
using System;
using System.Text.Json.Serialization;
using SelriTra.Convertors;
using Xamarin.Forms;

namespace SelriTra.Features.ChallengerTV.Models
{
    public class ChallengerTvMatch : BindableObject
    {
        [JsonPropertyName("EventYear")]
        public short EventYear { get; set; }
        /// <summary>
        /// Both attributes apply to EventId despite the blank line, so IntToStringConverter governs
        /// how this value is read and written.
        /// </summary>
        [JsonPropertyName("EventId")]
        [JsonConverter(typeof(IntToStringConverter))]

        public string EventId { get; set; }
        [JsonPropertyName("MatchId")]
        public string MatchId { get; set; }

        [JsonPropertyName("TournamentMatchSortOrder")]
        public long TournamentMatchSortOrder { get; set; }
        [JsonPropertyName("MatchInfoLastUpdatedDateTime")]
        public DateTime MatchInfoLastUpdatedDateTime { get; set; }
        [JsonPropertyName("DateSeq")]
        public long DateSeq { get; set; }
        [JsonPropertyName("MatchTitle")]
        public string MatchTitle { get; set; }
        [JsonPropertyName("LivestreamPlayerUrl")]
        public string LivestreamPlayerUrl { get; set; }
        [JsonPropertyName("IsLive")]
        public bool IsLive { get; set; }
        [JsonPropertyName("PlayerId")]
        public string PlayerId { get; set; }
        [JsonPropertyName("PlayerFirstName")]
        public string PlayerFirstName { get; set; }
        [JsonPropertyName("PlayerLastName")]
        public string PlayerLastName { get; set; }
        [JsonPropertyName("PlayerNatlId")]
        public string PlayerNatlId { get; set; }
        [JsonPropertyName("PartnerId")]
        public string PartnerId { get; set; }
        [JsonPropertyName("PartnerFirstName")]
        public string PartnerFirstName { get; set; }
        [JsonPropertyName("PartnerLastName")]
        public string PartnerLastName { get; set; }
        [JsonPropertyName("PartnerNatlId")]
        public string PartnerNatlId { get; set; }
        [JsonPropertyName("SeedPlayerTeam")]
        public string SeedPlayerTeam { get; set; }
        [JsonPropertyName("EntryTypePlayerTeam")]
        public string EntryTypePlayerTeam { get; set; }
        [JsonPropertyName("OpponentId")]
        public string OpponentId { get; set; }
        [JsonPropertyName("OpponentFirstName")]
        public string OpponentFirstName { get; set; }
        [JsonPropertyName("OpponentLastName")]
        public string OpponentLastName { get; set; }
        [JsonPropertyName("OpponentNatlId")]
        public string OpponentNatlId { get; set; }
        [JsonPropertyName("OpponentPartnerId")]
        public string OpponentPartnerId { get; set; }
        [JsonPropertyName("OpponentPartnerFirstName")]
        public string OpponentPartnerFirstName { get; set; }
        [JsonPropertyName("OpponentPartnerLastName")]
        public string OpponentPartnerLastName { get; set; }

        [JsonPropertyName("OpponentPartnerNatlId")]
        public string OpponentPartnerNatlId { get; set; }
        [JsonPropertyName("SeedOpponentTeam")]
        public string SeedOpponentTeam { get; set; }
        [JsonPropertyName("EntryTypeOpponentTeam")]
        public string EntryTypeOpponentTeam { get; set; }
        [JsonPropertyName("EventTitle")]
        public string EventTitle { get; set; }
        [JsonPropertyName("EventNameSybase")]
        public string EventNameSybase { get; set; }
        [JsonPropertyName("EventLocation")]
        public string EventLocation { get; set; }
        [JsonPropertyName("EventStartDate")]
        public DateTime EventStartDate { get; set; }
        [JsonPropertyName("EventEndDate")]
        public DateTime EventEndDate { get; set; }

        [JsonPropertyName("EventType")]
        public string EventType { get; set; }
        [JsonPropertyName("EventTypeDetail")]
        public long EventTypeDetail { get; set; }
        [JsonPropertyName("CourtId")]
        public long CourtId { get; set; }
        [JsonPropertyName("CourtName")]
        public string CourtName { get; set; }

        /// <summary>
        /// The JSON name spells TV in capitals while the property uses Tv; the attribute keeps the
        /// match exact, as it does for HideFromChallengerTVMobile.
        /// </summary>
        [JsonPropertyName("ChallengerTVMatchItemId")]
        public string ChallengerTvMatchItemId { get; set; }
        [JsonPropertyName("HighestMatchSeed")]
        public long HighestMatchSeed { get; set; }
        [JsonPropertyName("IsCurrentWeekTournament")]
        public bool IsCurrentWeekTournament { get; set; }
        [JsonPropertyName("IsLatestWeekTournament")]
        public bool IsLatestWeekTournament { get; set; }

        [JsonPropertyName("HideFromChallengerTVMobile")]
        public bool HideFromChallengerTvMobile { get; set; }

        /// <summary>
        /// Joins the event name and the last-update time, shown as a three-letter month
        /// abbreviation from the current culture and a two-digit day with no year; JsonIgnore keeps
        /// it out of JSON.
        /// </summary>
        [JsonIgnore]
        public string SubText => $"{EventNameSybase} - {MatchInfoLastUpdatedDateTime:MMM dd}";

        /// <summary>
        /// Alias for MatchTitle, ignored in JSON so the title is not written twice.
        /// </summary>
        [JsonIgnore]
        public string Title => MatchTitle;

        /// <summary>
        /// Has no JsonIgnore, so it is written when the object is serialized. It reads
        /// App.CurrentSettings on every access: with EventId "42" and EventYear 5 it yields the
        /// base URL followed by /-/media/alias/event-hero-images/42/5.
        /// </summary>
        public string Image => $"{App.CurrentSettings.BaseImageUrl}/-/media/alias/event-hero-images/{EventId}/{EventYear}";

        /// <summary>
        /// Backing store for IsSelected with a default of false. Values set through it go through
        /// BindableObject, so bindings see the changes.
        /// </summary>
        public readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
            propertyName: "IsSelected",
            returnType: typeof(bool),
            declaringType: typeof(ChallengerTvMatch),
            defaultValue: false);

        /// <summary>
        /// Not marked JsonIgnore, so it is serialized along with the data fields and set from JSON
        /// when that key is present.
        /// </summary>
        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }
    }
}
