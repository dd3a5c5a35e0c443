/*
 * Reads resource records whose integer Discriminator selects the concrete store model, of which
 * only Image is recognized, and writes resources by their runtime type.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters;

internal class VisualizationResourceConverter : JsonConverter<BaseResourceStoreModel>
{
    public override BaseResourceStoreModel Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Anything other than a JSON object is rejected before it is buffered.
        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException("Action is invalid");
        }

        using var document = JsonDocument.ParseValue(ref reader);
        var rawValue = document.RootElement;

        if (!rawValue.TryGetProperty(nameof(BaseResourceStoreModel.Discriminator), out var discriminatorValue) ||
            !discriminatorValue.TryGetInt32(out var rawDiscriminator))
        {
            throw new JsonException("Action discriminator is missing");
        }

        // Any discriminator other than Image throws. This mirrors ResourceStoreModelTranslator,
        // which also maps only images.
        var modelType = (ResourceTypeDiscriminator) rawDiscriminator switch
        {
            ResourceTypeDiscriminator.Image => typeof(ImageStoreModel),
            _ => throw new JsonException("Action discriminator is invalid")
        };

        // The buffered text is deserialized as ImageStoreModel with the same options.
        return (BaseResourceStoreModel?) JsonSerializer.Deserialize(rawValue.GetRawText(), modelType, options) ??
            throw new JsonException("Resource type is invalid");
    }

    public override void Write(Utf8JsonWriter writer, BaseResourceStoreModel value, JsonSerializerOptions options)
    {
        // Serializing as object writes the runtime subtype's properties.
        JsonSerializer.Serialize<object>(writer, value, options);
    }
}
