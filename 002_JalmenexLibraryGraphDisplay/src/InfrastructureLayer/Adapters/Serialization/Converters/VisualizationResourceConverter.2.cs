/*
 * Reads a resource store model by buffering the JSON object and choosing the concrete type from
 * its integer Discriminator, where only 1 is accepted and mapped to ImageStoreModel. Write
 * serializes by runtime type.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters
{
    internal class VisualizationResourceConverter : JsonConverter<BaseResourceStoreModel>
    {
        public override BaseResourceStoreModel Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Action is invalid");
            }

            using var doc = JsonDocument.ParseValue(ref reader);

            var root = doc.RootElement;

            if (!root.TryGetProperty("Discriminator", out var discriminator) || !discriminator.TryGetInt32(out var discriminatorValue))
            {
                throw new JsonException("Action discriminator is missing");
            }

            // Any other discriminator throws, so a new resource kind needs an arm here as well as
            // in the switches of ResourceStoreModelTranslator.
            var model = discriminatorValue switch
            {
                1 => typeof(ImageStoreModel),
                _ => throw new JsonException("Action discriminator is invalid")
            };

            // The concrete type is deserialized with the same options without re-entering this
            // converter, which handles only BaseResourceStoreModel.
            return (BaseResourceStoreModel)(JsonSerializer.Deserialize(root.GetRawText(), model, options) ?? throw new JsonException("Resource type is invalid"));
        }

        public override void Write(Utf8JsonWriter writer, BaseResourceStoreModel value, JsonSerializerOptions options)
        {
            JsonSerializer.Serialize<object>(writer, value, options);
        }
    }
}
