/*
 * Represents one tournament in the calendar and derives what a list needs: flag and image resource
 * names, month and year sort keys, a date range and a search filter text. Image URIs join
 * App.CurrentSettings.BaseImageUrl with CMS paths, and resource names are built from EventType.
 * Color here is System.Drawing.Color, not the Xamarin.Forms type.
 */
using SelriTra.Features.Localization;
using System;
using System.Globalization;
using System.Text.Json.Serialization;
using Xamarin.Forms;
using Color = System.Drawing.Color;

namespace SelriTra.Models
{
    public class TournamentCalendar
    {
        public short EventYear { get; set; }

        public string EventId { get; set; }

        public string EventDisplayName { get; set; }

        public string EventType { get; set; }

        public string EventLevel { get; set; }

        public string EventTitle { get; set; }

        public string TournamentDisplayDate { get; set; }

        public DateTime MainDrawStartDate { get; set; }

        public DateTime PlayEndDate { get; set; }

        public TournamentLocation Location { get; set; }

        public string EventCountryFlagResourceId
        {
            get
            {
                // An empty or missing country code maps to the "EmptyImage" resource; otherwise
                // the lowercase code is used.
                return string.IsNullOrEmpty(Location?.EventCountryCode) ? "EmptyImage" : Location?.EventCountryCode?.ToLower();
            }
        }

        public bool HasFlag => !string.IsNullOrEmpty(Location?.EventCountryCode);

        public bool IsFavorite { get; set; }

        public string Filter
        {
            get
            {
                // Joins the display name, city and country with " | " so that one string can be
                // matched against search text; missing location parts become empty.
                return EventDisplayName + " | " + Location?.EventCity + " | " + Location?.EventCountry;
            }
        }

        #region Sorting

        public int MonthNumber
        {
            get
            {
                // Gives the month 1 to 12 from MainDrawStartDate, or 0 if parsing fails;
                // YearNumber below works the same way with the four-digit year.
                return int.TryParse(MainDrawStartDate.ToString("MM"), out var result) ? result : 0;
            }
        }

        public int YearNumber
        {
            get
            {
                return int.TryParse(MainDrawStartDate.ToString("yyyy"), out var result) ? result : 0;
            }
        }
        #endregion

        public string MonthYear
        {
            get
            {
                // Uses English month names when the current language is exactly "en" and Spanish
                // ones otherwise, giving the full month name followed by the year.
                return App.CurrentSettings.CurrentLanguage.Equals("en") ?
                    MainDrawStartDate.ToString("MMMM yyyy", new CultureInfo("en")) :
                    MainDrawStartDate.ToString("MMMM yyyy", new CultureInfo("es"));
            }
        }

        public string EventTypeImage
        {
            get
            {
                // Spaces are removed first, so "Grand Slam" becomes "GrandSlam" and maps to
                // "EventGS", "ITF" maps to "EventDC", and any other type gives "Event" plus the
                // type.
                var type = EventType.Replace(" ", "");
                string eventType;
                switch (type)
                {
                    case "ITF":
                        eventType = "DC";
                        break;
                    case "GrandSlam":
                        eventType = "GS";
                        break;
                    default:
                        eventType = type;
                        break;
                }
                return "Event" + eventType;
            }
        }

        public string TournamentGladiatorImageCmsUrl { get; set; }

        public string TournamentSponsorImageCmsUrl { get; set; }

        public string EventHeaderImage
        {
            get
            {
                // Unlike EventTypeImage, this keeps any spaces in EventType.
                return "HeaderImage" + EventType;
            }
        }
        
        public string TournamentImageUri => App.CurrentSettings.BaseImageUrl + TournamentGladiatorImageCmsUrl;

        public string TournamentLogoUri => App.CurrentSettings.BaseImageUrl + TournamentSponsorImageCmsUrl;

        [JsonIgnore]
        public Color CardBackgroundColor { get; set; }

        [JsonIgnore]
        public Color SeparatorColor { get; set; }

        public string MyFeedEventTypeImage
        {
            get
            {
                // The type "1000", in any letter case, gets a "Masters" suffix, giving
                // "Event1000Masters".
                return !EventType.Equals("1000", StringComparison.OrdinalIgnoreCase) ? "Event" + EventType : "Event" + EventType + "Masters";
            }
        }

        public int MyFeedSortEvents { get; set; }

        public string TournamentDateString
        {
            get
            {
                // Only the months are compared: a start on day 3 and an end on day 9 of one month
                // gives "03-09" plus the short month name, while a range over two months shows
                // both months, split across two lines.
                return (MainDrawStartDate.Date.Month.Equals(PlayEndDate.Date.Month))
                    ? string.Format("{0:dd}-{1:dd MMM}", MainDrawStartDate.Date, PlayEndDate.Date)
                    : string.Format("{0:dd MMM} -\n{1:dd MMM}", MainDrawStartDate.Date, PlayEndDate.Date);
            }
        }

        public string EventCountry => Location.EventCountry ?? "";

        public string EventCity => Location.EventCity ?? "";

        /// <summary>
        /// Shows the display name for tournaments flagged IsLORVOTIXTournment and the title
        /// otherwise.
        /// </summary>
        public string EventSubText => IsLORVOTIXTournment ? EventDisplayName : EventTitle;

        public bool IsLORVOTIXTournment { get; set; }

        public bool HasLiveMatch { get; set; }
    }
}
