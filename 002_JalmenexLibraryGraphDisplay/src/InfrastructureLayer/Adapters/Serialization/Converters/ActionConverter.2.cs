/*
 * Reads a polymorphic action by buffering the whole JSON object and picking the concrete store
 * model, Screen or Variable, from its integer Discriminator. The buffered text is then
 * deserialized as that type, and writing serializes by runtime type.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters
{
    internal sealed class ActionConverter : JsonConverter<BaseActionStoreModel>
    {
        public override BaseActionStoreModel Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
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

            Type model = (ActionDiscriminator)discriminatorValue switch
            {
                ActionDiscriminator.Screen => typeof(ScreenActionStoreModel),
                ActionDiscriminator.Variable => typeof(VariableActionStoreModel),
                _ => throw new JsonException("Action discriminator is invalid")
            };

            // Deserializing as the concrete type does not re-enter this converter, which applies
            // only to BaseActionStoreModel itself. GetRawText returns a string copy, so the text
            // outlives the disposal of doc.
            return (BaseActionStoreModel)(JsonSerializer.Deserialize(root.GetRawText(), model, options) ?? throw new JsonException("Action is invalid"));
        }

        public override void Write(Utf8JsonWriter writer, BaseActionStoreModel value, JsonSerializerOptions options)
        {
            // Serializing as object picks the runtime type, so the derived members are written.
            JsonSerializer.Serialize<object>(writer, value, options);
        }
    }
}
