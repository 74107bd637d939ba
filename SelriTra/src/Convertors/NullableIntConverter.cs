/*
 * Reads and writes nullable ints for System.Text.Json where the number arrives as a JSON string.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SelriTra.Convertors
{
    public class NullableIntConverter : JsonConverter<int?>
    {
        public override int? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
            {
                return null;
            }

            if (reader.TokenType == JsonTokenType.String)
            {
                // "12" gives 12 and "abc" gives null. A bare JSON number token is not accepted and
                // reaches the throw below.
                if (!int.TryParse(reader.GetString(), out int number))
                {
                    return null;
                }

                return number;
            }

            throw new JsonException();
        }

        public override void Write(Utf8JsonWriter writer, int? value, JsonSerializerOptions options)
        {
            // Writes the number back as a string, such as "12". A null value becomes an empty
            // string.
            writer.WriteStringValue($"{value}");
        }
    }
}
