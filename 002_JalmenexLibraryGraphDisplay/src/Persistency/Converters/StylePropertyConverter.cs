/*
 * Reads and writes the subtypes of PersistenceStyleProperty through Newtonsoft.Json, choosing the
 * subtype from an integer Discriminator field on the JSON object.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    internal sealed class StylePropertyConverter : JsonConverter<PersistenceStyleProperty?>
    {
        public override PersistenceStyleProperty? ReadJson(JsonReader reader, Type objectType, PersistenceStyleProperty? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null token yields null before the token is loaded.
            if (reader.TokenType == JsonToken.Null)
                return null;
            // If the token is not an object, or its discriminator is missing or not an integer,
            // reading throws. A JSON null has already returned null above.
            JObject? obj = JToken.Load(reader) as JObject;
            // A non-object token or a missing or non-integer discriminator throws; a JSON null
            // yields null.
            if (obj == null || obj["Discriminator"] is not { Type: JTokenType.Integer })
                throw new JsonSerializationException("Style property discriminator is missing");

            // Discriminators 0 to 3 select the boolean, color, long and enum property types. Any
            // other integer selects nothing.
            Type? targetType = obj["Discriminator"]!.Value<int>() switch
            {
                0 => typeof(PersistenceStyleBooleanProperty),
                1 => typeof(PersistenceStyleColorProperty),
                2 => typeof(PersistenceStyleLongProperty),
                3 => typeof(PersistenceStyleEnumProperty),
                _ => null,
            };

            // An unknown discriminator such as 7 returns null instead of throwing. A known one is
            // bound through ToObject without the serializer that was passed in.
            return targetType is { } ? (PersistenceStyleProperty?)obj.ToObject(targetType) : null;
        }

        public override void WriteJson(JsonWriter writer, PersistenceStyleProperty? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            // A fresh default serializer writes the value by its runtime type, so the subtype's
            // own properties are written. Settings on the passed serializer do not apply.
            JsonSerializer.CreateDefault().Serialize(writer, value, value.GetType());
        }
    }
}
