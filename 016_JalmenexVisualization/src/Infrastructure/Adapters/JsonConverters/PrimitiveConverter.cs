/*
 * Reads and writes primitive store models, either text primitives or custom path primitives,
 * chosen by a numeric Discriminator field. Read buffers the JSON object and deserializes it again
 * as the chosen type. Write serializes the value's runtime type.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters
{
    public sealed class PrimitiveConverter : JsonConverter<BasePrimitiveStoreModel>
    {
        internal PrimitiveConverter()
        {
        }

        public override BasePrimitiveStoreModel? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException();
            }
            
            using var jsonDocument = JsonDocument.ParseValue(ref reader);
            // A non-object token, or an object without Discriminator, throws JsonException.
            if (!jsonDocument.RootElement.TryGetProperty(nameof(BasePrimitiveStoreModel.Discriminator), out var typeDiscriminator))
            {
                throw new JsonException();
            }
            
            // Any other value, for example 7, falls to the default arm and throws a JsonException
            // with that value in its message.
            var discriminator = (PrimitiveDiscriminator) typeDiscriminator.GetInt32();
            var typeVariant = discriminator switch
            {
                PrimitiveDiscriminator.TextPrimitive => typeof(TextPrimitiveStoreModel),
                PrimitiveDiscriminator.CustomPath => typeof(CustomPathPrimitiveStoreModel),
                _ => throw new JsonException(string.Format(Resources.Json_ElementPrimitiveDiscriminatorNotDefine, discriminator)),
            };
            
            return (BasePrimitiveStoreModel?)JsonSerializer.Deserialize(jsonDocument.RootElement.GetRawText(), typeVariant, options);
        }

        public override void Write(Utf8JsonWriter writer, BasePrimitiveStoreModel value, JsonSerializerOptions options)
        {
            // Serializing as object picks the runtime type, so derived members are written and
            // this base-type converter is not re-entered.
            JsonSerializer.Serialize<object>(writer, value, options);
        }
    }
}
