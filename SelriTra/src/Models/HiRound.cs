/*
 * Holds a round's id and short and long names as read from JSON.
 */
using System.Text.Json.Serialization;
using SelriTra.Convertors;

namespace SelriTra.Models
{
    public class HiRound 
    {
        /// <summary>
        /// NullableIntConverter reads Id in place of the default nullable-int handling.
        /// </summary>
        [JsonConverter(typeof(NullableIntConverter))]
        public int? Id { get; set; }
        
        public string ShortName { get; set; }
        
        public string LongName { get; set; }
    }
}
