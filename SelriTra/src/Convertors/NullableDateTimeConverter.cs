/*
 * Reads and writes nullable dates for System.Text.Json, accepting JSON null or a date string.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SelriTra.Convertors
{
    public class NullableDateTimeConverter : JsonConverter<DateTime?>
    {
        public override DateTime? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
            {
                return null;
            }

            if (reader.TokenType == JsonTokenType.String)
            {
                // TryParse uses the current culture, and a string that fails to parse becomes null
                // instead of an error.
                if (!DateTime.TryParse(reader.GetString(), out DateTime date))
                {
                    return null;
                }

                return date;
            }

            // Any other token, such as a number, throws JsonException.
            throw new JsonException();
        }

        public override void Write(Utf8JsonWriter writer, DateTime? value, JsonSerializerOptions options)
        {
            // Writes the value as a string formatted by the current culture. A null value
            // interpolates to an empty string.
            writer.WriteStringValue($"{value}");
        }
    }
}
