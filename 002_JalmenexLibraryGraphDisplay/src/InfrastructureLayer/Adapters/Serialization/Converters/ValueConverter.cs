/*
 * Reads property values of many kinds by mapping the integer Discriminator to one of fourteen
 * concrete store models and deserializing the buffered object as that type. The kinds range from
 * plain scalars to points, trends, axes and dynamic colors. Writing goes by the runtime type. The
 * Scalar case passes on to whatever converter the options supply for ScalarValueStoreModel.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters;

internal sealed class ValueConverter : JsonConverter<BasePropertyValueStoreModel>
{
    public override BasePropertyValueStoreModel Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // The reader must start on an object. ParseValue then consumes it whole, leaving the
        // reader on its closing brace.
        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException("Value discriminator is missing");
        }

        using var document = JsonDocument.ParseValue(ref reader);
        var rawValue = document.RootElement;

        // Discriminator must be a JSON number that fits an Int32. A string such as "1" or a
        // fraction fails TryGetInt32 and is reported as missing.
        if (!rawValue.TryGetProperty(nameof(BasePropertyValueStoreModel.Discriminator), out var discriminatorValue) ||
            !discriminatorValue.TryGetInt32(out var rawDiscriminator))
        {
            throw new JsonException("Value discriminator is missing");
        }

        // Adding a value kind needs a new enum member and a new arm here. Without the arm, such
        // records fail with the invalid-discriminator error.
        var modelType = (PropertyValueDiscriminator) rawDiscriminator switch
        {
            PropertyValueDiscriminator.Scalar => typeof(ScalarValueStoreModel),
            PropertyValueDiscriminator.Points => typeof(PointsValueStoreModel),
            PropertyValueDiscriminator.ImageData => typeof(ImageDataValueStoreModel),
            PropertyValueDiscriminator.Variable => typeof(VariableValueStoreModel),
            PropertyValueDiscriminator.Enum => typeof(EnumValueStoreModel),
            PropertyValueDiscriminator.DynamicStrings => typeof(DynamicStringsValueStoreModel),
            PropertyValueDiscriminator.ActionGroup => typeof(ActionGroupValueStoreModel),
            PropertyValueDiscriminator.MenuElements => typeof(MenuElementsValueStoreModel),
            PropertyValueDiscriminator.Trends => typeof(TrendsValueStoreModel),
            PropertyValueDiscriminator.Axes => typeof(AxesValueStoreModel),
            PropertyValueDiscriminator.Parameters => typeof(ParametersValueStoreModel),
            PropertyValueDiscriminator.EllipseData => typeof(EllipseDataValueStoreModel),
            PropertyValueDiscriminator.ConstantOptionalVariableState => typeof(ConstantOptionalVariableStateStoreModel),
            PropertyValueDiscriminator.DynamicColors => typeof(DynamicColorsValueStoreModel),
            _ => throw new JsonException("Value discriminator is invalid")
        };

        // The same options pass through, so nested actions, scalar values and style properties
        // inside these models use their own converters when the options include them.
        return (BasePropertyValueStoreModel?) JsonSerializer.Deserialize(rawValue.GetRawText(), modelType, options) ??
            throw new JsonException("Value is invalid");
    }

    public override void Write(
        Utf8JsonWriter writer,
        BasePropertyValueStoreModel value,
        JsonSerializerOptions options)
    {
        // Serializing as object writes the concrete subtype's members and not only those of the
        // base type.
        JsonSerializer.Serialize<object>(writer, value, options);
    }
}
