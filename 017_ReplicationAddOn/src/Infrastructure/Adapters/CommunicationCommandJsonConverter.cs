/*
 * Reads and writes polymorphic communication commands as JSON. Reading buffers the whole object
 * and reads its integer Discriminator property. It maps that value to one of three concrete
 * command types, then deserializes the object's raw text again as that type, with the same
 * options. Writing serializes the value as object, so the output follows the value's runtime type.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

using Expressions;
using Expressions.Commands;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    /// <summary>
    /// Конвертер JSON для <see cref="BaseCommunicationCommand"/>.
    /// </summary>
    public class CommunicationCommandJsonConverter : JsonConverter<BaseCommunicationCommand>
    {
        /// <inheritdoc />
        public override BaseCommunicationCommand? Read(
            ref Utf8JsonReader reader,
            System.Type typeToConvert,
            JsonSerializerOptions options)
        {
            // A discriminator can only sit on an object, so any other starting token ends in
            // JsonException.
            if (reader.TokenType is not JsonTokenType.StartObject)
                throw new JsonException();

            using JsonDocument doc = JsonDocument.ParseValue(ref reader);

            JsonElement discriminatorElement = doc.RootElement;
            if (!discriminatorElement.TryGetProperty("Discriminator", out JsonElement discriminator))
                throw new JsonException();

            // GetInt32 throws if Discriminator is not a 32-bit integer. Any integer without a
            // matching arm reaches the default arm and throws JsonException, so a new command type
            // needs an arm here.
            System.Type type = (CommunicationCommandDiscriminator)discriminator.GetInt32() switch
            {
                CommunicationCommandDiscriminator.ReadAndCheckParameterCommand => typeof(ReadAndCheckParameterCommand),
                CommunicationCommandDiscriminator.WriteParameterWithoutAnswerCommand => typeof(WriteParameterWithoutAnswerCommand),
                CommunicationCommandDiscriminator.WriteParameterCommand => typeof(WriteParameterCommand),
                _ => throw new JsonException(),
            };

            JsonElement root = doc.RootElement;
            var jsonObject = root.GetRawText();

            // The inner call asks for the concrete type, not BaseCommunicationCommand. A
            // JsonConverter<T> only handles T itself, so this converter is not entered again and
            // the call does not recurse.
            return JsonSerializer.Deserialize(jsonObject, type, options) as BaseCommunicationCommand;
        }

        /// <inheritdoc cref="JsonConverter{T}.Write" />
        public override void Write(Utf8JsonWriter writer, BaseCommunicationCommand value, JsonSerializerOptions options) => JsonSerializer.Serialize<object>(writer, value, options);
    }
}
