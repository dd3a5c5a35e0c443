/*
 * Reads style property records polymorphically. The integer Discriminator picks one of four
 * concrete store models (Boolean, Color, Long or Enum), and the buffered object is deserialized as
 * that type. Writing goes by the runtime type.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;

using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters;

internal sealed class StylePropertyStoreModelConverter : JsonConverter<StylePropertyStoreModel>
{
    public override StylePropertyStoreModel Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // A non-object token, such as null or an array, is reported with the same
        // missing-discriminator message as an object that lacks one.
        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException("Style property discriminator is missing");
        }

        using var document = JsonDocument.ParseValue(ref reader);
        var rawValue = document.RootElement;

        if (!rawValue.TryGetProperty(nameof(StylePropertyStoreModel.Discriminator), out var discriminatorValue) ||
            !discriminatorValue.TryGetInt32(out var rawDiscriminator))
        {
            throw new JsonException("Style property discriminator is missing");
        }

        // The cast accepts any int, so unknown values are caught only by the default arm.
        var modelType = (StylePropertyDiscriminator) rawDiscriminator switch
        {
            StylePropertyDiscriminator.Boolean => typeof(StyleBooleanPropertyStoreModel),
            StylePropertyDiscriminator.Color => typeof(StyleColorPropertyStoreModel),
            StylePropertyDiscriminator.Long => typeof(StyleLongPropertyStoreModel),
            StylePropertyDiscriminator.Enum => typeof(StyleEnumPropertyStoreModel),
            _ => throw new JsonException("Style property discriminator is invalid")
        };

        // The raw text is deserialized as the concrete type with the same options, so the
        // subtype's own properties and any nested converters apply.
        return (StylePropertyStoreModel?) JsonSerializer.Deserialize(rawValue.GetRawText(), modelType, options) ??
            throw new JsonException("Style property is invalid");
    }

    public override void Write(
        Utf8JsonWriter writer,
        StylePropertyStoreModel value,
        JsonSerializerOptions options)
    {
        // Serializing as object uses the runtime type, so the concrete subtype's properties are
        // written and not just the base type's.
        JsonSerializer.Serialize<object>(writer, value, options);
    }
}
