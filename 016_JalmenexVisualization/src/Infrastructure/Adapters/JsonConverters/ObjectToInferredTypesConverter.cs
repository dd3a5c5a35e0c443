/*
 * Deserializes values declared as object into plain .NET values instead of JsonElement. Booleans
 * stay booleans, whole numbers become long, other numbers become float, and strings the reader
 * accepts as DateTime become DateTime. Other strings stay strings, and objects or arrays become a
 * detached JsonElement. Write serializes each value by its runtime type.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters
{
    public sealed class ObjectToInferredTypesConverter : JsonConverter<object>
    {
        public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
            reader.TokenType switch
            {
                JsonTokenType.True => true,
                JsonTokenType.False => false,
                JsonTokenType.Number => TryReadInt64(reader, out var longValue)
                    ? (object)longValue
                    : reader.GetSingle(), 
                JsonTokenType.String => TryReadDateTime(reader, out var dateTime)
                    ? dateTime
                    : reader.GetString() ?? string.Empty,
                _ => JsonDocument.ParseValue(ref reader).RootElement.Clone()
            };

        public override void Write(Utf8JsonWriter writer, object objectToWrite, JsonSerializerOptions options)
        {
            // Using the runtime type writes each value with its own contract instead of as object.
            JsonSerializer.Serialize(writer, objectToWrite, objectToWrite.GetType(), options);
        }

        /// <summary>
        /// Any exception from the reader counts as not a date, so the token falls back to a string.
        /// </summary>
        private static bool TryReadDateTime(Utf8JsonReader reader, out DateTime dateTime)
        {
            dateTime = default;
            try
            {
                if (!reader.TryGetDateTime(out var value))
                {
                    return false;
                }

                dateTime = value;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool TryReadInt64(Utf8JsonReader reader, out long value)
        {
            value = default;
            try
            {
                if (!reader.TryGetInt64(out var longValue))
                {
                    return false;
                }

                value = longValue;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
