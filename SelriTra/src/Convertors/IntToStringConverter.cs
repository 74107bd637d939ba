using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SelriTra.Convertors
{
    /// <summary>
    /// Reads a number or a string into a string property, so ids and scores sent as numbers bind as text.
    /// </summary>
    public class IntToStringConverter : JsonConverter<string>
    {
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Number)
            {
                return reader.TryGetInt64(out long number) ? number.ToString() : reader.GetDouble().ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return reader.TokenType == JsonTokenType.Null ? null : reader.GetString();
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value);
        }
    }
}
