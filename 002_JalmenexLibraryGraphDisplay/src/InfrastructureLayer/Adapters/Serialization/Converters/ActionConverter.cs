/*
 * Reads polymorphic action records from JSON by checking their integer Discriminator property and
 * deserializing the whole object as the matching concrete store model. It writes actions back by
 * their runtime type.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters;

internal sealed class ActionConverter : JsonConverter<BaseActionStoreModel>
{
    public override BaseActionStoreModel Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // The reader must sit on the object's opening brace. ParseValue then consumes the whole
        // object, leaving the reader on its closing brace as the converter contract requires.
        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException("Action is invalid");
        }

        using var document = JsonDocument.ParseValue(ref reader);
        var rawValue = document.RootElement;

        if (!rawValue.TryGetProperty(nameof(BaseActionStoreModel.Discriminator), out var discriminatorValue) ||
            !discriminatorValue.TryGetInt32(out var rawDiscriminator))
        {
            throw new JsonException("Action discriminator is missing");
        }

        // Only Screen and Variable are recognized. Any other integer, including one outside the
        // enum, reaches the default arm and throws.
        var modelType = (ActionDiscriminator) rawDiscriminator switch
        {
            ActionDiscriminator.Screen => typeof(ScreenActionStoreModel),
            ActionDiscriminator.Variable => typeof(VariableActionStoreModel),
            _ => throw new JsonException("Action discriminator is invalid")
        };

        // The buffered object is turned back into text and deserialized as the concrete type, with
        // the same options, so the subtype's own properties are read.
        return (BaseActionStoreModel?) JsonSerializer.Deserialize(rawValue.GetRawText(), modelType, options) ??
            throw new JsonException("Action is invalid");
    }

    public override void Write(
        Utf8JsonWriter writer,
        BaseActionStoreModel value,
        JsonSerializerOptions options)
    {
        // Serializing as object makes the serializer use the value's runtime type, so the concrete
        // subtype's properties are written.
        JsonSerializer.Serialize<object>(writer, value, options);
    }
}
