/*
 * Maps the calendar JSON response, with names bound explicitly. Content carries the PDF URL and
 * Data carries the tournament list.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SelriTra.Models;

namespace SelriTra.Features.Tournament.Models
{
    public class TournamentCalendarData
    {
        [JsonPropertyName("Content")]
        public CalendarContent Content { get; set; }
        
        [JsonPropertyName("Data")]
        public CalendarData Data { get; set; }
    }

    public class CalendarData
    {
        [JsonPropertyName("Tournaments")]
        public List<TournamentCalendar> Tournaments { get; set; }
    }

    public class CalendarContent
    {
        [JsonPropertyName("CalendarPdfUrl")]
        public string CalendarPdfUrl { get; set; }
    }    
}
