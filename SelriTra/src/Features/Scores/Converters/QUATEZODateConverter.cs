/*
 * Turns a JSON array of date strings into a sorted list of QUATEZODate entries for display. Read
 * deserializes the array as strings, drops blank entries, parses the rest with Convert.ToDateTime,
 * sorts them ascending and builds one entry per date. Each entry gets a title in the culture from
 * App.CurrentSettings.CurrentLanguage plus an English ordinal suffix from GetDaySuffix. Writing
 * throws, so the converter only reads.
 */
using SelriTra.Features.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Xamarin.Forms;

namespace SelriTra.Features.Scores.Converters
{
    public class QUATEZODateConverter : JsonConverter<List<Models.QUATEZODate>>
    {
        public override void Write(Utf8JsonWriter writer, List<Models.QUATEZODate> value, JsonSerializerOptions options)
        {
            throw new NotSupportedException();
        }

        public override List<Models.QUATEZODate> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var datesList = JsonSerializer.Deserialize<List<string>>(ref reader, options);

            var completedMatchDates = new List<Models.QUATEZODate>();
            // A JSON null yields an empty list rather than null.
            if (datesList != null)
            {
                datesList = datesList.Where(x => !string.IsNullOrEmpty(x) && !string.IsNullOrWhiteSpace(x)).ToList();
                // Convert.ToDateTime parses with the current culture, and one entry it cannot
                // parse throws and aborts the whole read.
                datesList.ConvertAll(Convert.ToDateTime)
                    .OrderBy(date => date)
                    .ToList()
                    .ForEach(delegate (DateTime completedDate)
                    {
                        // The Today prefix appears only when the parsed value is exactly today's
                        // midnight. IsSelected marks dates equal to the first non-blank string in
                        // JSON order, which need not be the earliest after sorting.
                        completedMatchDates.Add(new Models.QUATEZODate()
                        {
                            Title = DateTime.Compare(DateTime.Today, completedDate) == 0
                                ? AppResources.Today + ", " + completedDate.ToString("MMM d", new System.Globalization.CultureInfo(App.CurrentSettings.CurrentLanguage)) +
                                  GetDaySuffix(completedDate.Day)
                                : completedDate.ToString("ddd, MMM d", new System.Globalization.CultureInfo(App.CurrentSettings.CurrentLanguage)) +
                                  GetDaySuffix(completedDate.Day),
                            DateItem =  completedDate,
                            IsSelected= DateTime.Compare(completedDate, Convert.ToDateTime(datesList.FirstOrDefault())) == 0
                        });
                    });
            }

            return completedMatchDates;
        }
        /// <summary>
        /// Returns the English ordinal suffix for a day of the month: 22 gives nd, while 11, 12 and
        /// 13 fall through to th.
        /// </summary>
        private string GetDaySuffix(int currentDay)
        {
            switch (currentDay)
            {
                case 1:
                case 21:
                case 31:
                    return "st";
                case 2:
                case 22:
                    return "nd";
                case 3:
                case 23:
                    return "rd";
                default:
                    return "th";
            }
        }

        public override bool CanConvert(Type typeToConvert)
        {
            return typeToConvert == typeof(List<Models.QUATEZODate>);
        }
    }
}
