/*
 * Reads and writes transition conditions, either a button event or a variable condition, chosen by
 * a numeric Discriminator field. The object is buffered as a document and the discriminator
 * selects the type. The buffered text is then deserialized as that type with the same options.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters
{
    public sealed class TransitionConditionConverter: JsonConverter<BaseTransitionConditionStoreModel>
    {
        internal TransitionConditionConverter()
        {
        }

        public override BaseTransitionConditionStoreModel? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException();
            }
            
            using var jsonDocument = JsonDocument.ParseValue(ref reader);
            if (!jsonDocument.RootElement.TryGetProperty(nameof(BaseTransitionConditionStoreModel.Discriminator), out var typeDiscriminator))
            {
                throw new JsonException();
            }
            
            // An integer outside the two known members still casts to the enum and reaches the
            // default arm, which throws a JsonException naming the value.
            var discriminator = (TransitionConditionDiscriminator) typeDiscriminator.GetInt32();
            var typeVariant = discriminator switch
            {
                TransitionConditionDiscriminator.ButtonEvent => typeof(ButtonEventConditionStoreModel),
                TransitionConditionDiscriminator.Variable => typeof(VariableConditionStoreModel),
                _ => throw new JsonException(string.Format(Resources.Json_TransitionConditionDiscriminatorNotDefine, discriminator))
            };
            
            // The concrete type is not the converter's base type, so the same options deserialize
            // it without calling this converter again.
            return (BaseTransitionConditionStoreModel)JsonSerializer.Deserialize(jsonDocument.RootElement.GetRawText(), typeVariant, options);
        }

        public override void Write(Utf8JsonWriter writer, BaseTransitionConditionStoreModel value, JsonSerializerOptions options)
        {
            // Writing as object serializes the runtime type with its own members.
            JsonSerializer.Serialize<object>(writer, value, options);
        }
    }
}
