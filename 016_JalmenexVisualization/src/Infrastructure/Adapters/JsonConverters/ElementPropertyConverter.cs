/*
 * Reads and writes element properties whose concrete store model is chosen by a numeric
 * Discriminator field. Read buffers the whole JSON object, maps the discriminator to one of seven
 * store model types and deserializes the buffered text as that type with the same options. Write
 * serializes the value's runtime type.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters
{
    public sealed class ElementPropertyConverter : JsonConverter<BaseElementPropertyStoreModel>
    {
        internal ElementPropertyConverter()
        {
        }
        
        public override BaseElementPropertyStoreModel? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException();
            }
            
            // Parsing the value consumes the reader up to the end of the object, as a converter's
            // Read must. A non-object token or a missing Discriminator throws JsonException.
            using var jsonDocument = JsonDocument.ParseValue(ref reader);
            if (!jsonDocument.RootElement.TryGetProperty(nameof(BaseElementPropertyStoreModel.Discriminator), out var typeDiscriminator))
            {
                throw new JsonException();
            }
            
            // Any integer casts to the enum, so an unknown value such as 99 reaches the default
            // arm and throws a JsonException that names it.
            var discriminator = (ElementPropertyDiscriminator) typeDiscriminator.GetInt32();
            var typeVariant = discriminator switch
            {
                ElementPropertyDiscriminator.PropertyConstant => typeof(PropertyConstantStoreModel),
                ElementPropertyDiscriminator.PropertyEnum => typeof(PropertyEnumStoreModel),
                ElementPropertyDiscriminator.PropertyListString => typeof(PropertyListStringStoreModel),
                ElementPropertyDiscriminator.PropertyValue => typeof(PropertyValueStoreModel),
                ElementPropertyDiscriminator.PropertyVariable => typeof(PropertyVariableStoreModel),
                ElementPropertyDiscriminator.PropertyDateTime => typeof(PropertyDateTimeStoryModel),
                ElementPropertyDiscriminator.PropertyDecimalPlaces => typeof(PropertyDecimalPlacesStoreModel),
                _ => throw new JsonException(string.Format(Resources.Json_ElementPropertyDiscriminatorNotDefine, discriminator)),
            };
            
            // This converter handles only the base type, so deserializing as the concrete type
            // with the same options does not call it again.
            return (BaseElementPropertyStoreModel?)JsonSerializer.Deserialize(jsonDocument.RootElement.GetRawText(), typeVariant, options);
        }
        
        public override void Write(Utf8JsonWriter writer, BaseElementPropertyStoreModel value, JsonSerializerOptions options)
        {
            // Serializing as object makes the serializer use the value's runtime type. This writes
            // the derived members and avoids re-entering this converter.
            JsonSerializer.Serialize<object>(writer, value, options);
        }
    }
}
