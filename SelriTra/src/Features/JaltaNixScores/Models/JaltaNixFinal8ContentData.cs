/*
 * Wraps the final-eight data with untyped content; JsonPropertyName maps each property to its JSON
 * key.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.JaltaNixScores.Models
{
    public class JaltaNixFinal8ContentData
    {
        [JsonPropertyName("Content")]
        public object? Content { get; set; }

        [JsonPropertyName("Data")]
        public JaltaNixFinal8Data Data { get; set; }
    }
}
