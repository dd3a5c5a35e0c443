/*
 * Reads a polymorphic property value by buffering the JSON object, mapping its integer
 * Discriminator to one of fourteen concrete store-model types and deserializing the buffered text
 * as that type with the same options. Write serializes by runtime type. A new value kind needs an
 * arm here, or it fails to read with an invalid-discriminator error.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters
{
    internal sealed class ValueConverter : JsonConverter<BasePropertyValueStoreModel>
    {
        public override BasePropertyValueStoreModel Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Value discriminator is missing");
            }

            using var doc = JsonDocument.ParseValue(ref reader);

            var root = doc.RootElement;

            // A missing member, or one that is not an Int32 number such as 1.5 or a string, is
            // reported as missing.
            if (!root.TryGetProperty("Discriminator", out var discriminator) || !discriminator.TryGetInt32(out var discriminatorValue))
            {
                throw new JsonException("Value discriminator is missing");
            }

            Type model = (PropertyValueDiscriminator)discriminatorValue switch
            {
                PropertyValueDiscriminator.Scalar => typeof(ScalarValueStoreModel),
                PropertyValueDiscriminator.Points => typeof(PointsValueStoreModel),
                PropertyValueDiscriminator.ImageData => typeof(ImageDataValueStoreModel),
                PropertyValueDiscriminator.Variable => typeof(VariableValueStoreModel),
                PropertyValueDiscriminator.Enum => typeof(EnumValueStoreModel),
                PropertyValueDiscriminator.DynamicStrings => typeof(DynamicStringsValueStoreModel),
                PropertyValueDiscriminator.DynamicColors => typeof(DynamicColorsValueStoreModel),
                PropertyValueDiscriminator.ActionGroup => typeof(ActionGroupValueStoreModel),
                PropertyValueDiscriminator.MenuElements => typeof(MenuElementsValueStoreModel),
                PropertyValueDiscriminator.Trends => typeof(TrendsValueStoreModel),
                PropertyValueDiscriminator.Axes => typeof(AxesValueStoreModel),
                PropertyValueDiscriminator.Parameters => typeof(ParametersValueStoreModel),
                PropertyValueDiscriminator.EllipseData => typeof(EllipseDataValueStoreModel),
                PropertyValueDiscriminator.ConstantOptionalVariableState => typeof(ConstantOptionalVariableStateStoreModel),
                _ => throw new JsonException("Value discriminator is invalid")
            };

            // This converter is bound to BasePropertyValueStoreModel alone, so deserializing the
            // concrete type does not come back here. For the Scalar kind,
            // ScalarValueStoreModelConverter takes over if it is among the options' converters.
            return (BasePropertyValueStoreModel)(JsonSerializer.Deserialize(root.GetRawText(), model, options) ?? throw new JsonException("Value is invalid"));
        }

        public override void Write(Utf8JsonWriter writer, BasePropertyValueStoreModel value, JsonSerializerOptions options)
        {
            // Serializing as object dispatches on the runtime type, so the derived members are
            // written.
            JsonSerializer.Serialize<object>(writer, value, options);
        }
    }
}
