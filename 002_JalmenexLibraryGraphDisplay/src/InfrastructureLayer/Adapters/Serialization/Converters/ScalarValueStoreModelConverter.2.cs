/*
 * Hand-writes the JSON form of a scalar property value as an object with Discriminator,
 * ValueDiscriminator and Value members. Read checks the outer Discriminator, casts
 * ValueDiscriminator to the enum and lets ReadValue pick the matching JsonElement getter. As a
 * result, each non-null Value has exactly the CLR type named by its discriminator. Write emits the
 * same three members, and WriteValue unboxes Value by the discriminator, which relies on that
 * exact-type match.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters
{
    internal sealed class ScalarValueStoreModelConverter : JsonConverter<ScalarValueStoreModel>
    {
        public override ScalarValueStoreModel Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Scalar value is invalid");
            }

            // Buffering the whole object lets members be found by name in any order, and leaves
            // the reader positioned past the object.
            using var doc = JsonDocument.ParseValue(ref reader);

            var root = doc.RootElement;

            // Only an outer Discriminator of exactly 1 is accepted. A missing, non-integer or
            // different value is rejected.
            if (!root.TryGetProperty("Discriminator", out var discriminator) || !discriminator.TryGetInt32(out var discriminatorValue)
                || discriminatorValue != 1)
            {
                throw new JsonException("Scalar value is invalid");
            }

            if (!root.TryGetProperty("ValueDiscriminator", out var valueDiscriminator) || !valueDiscriminator.TryGetInt32(out var valueDiscriminatorValue)
                || !root.TryGetProperty("Value", out var valueToken))
            {
                throw new JsonException("Scalar value is invalid");
            }

            // Casting an int to the enum never fails, so unknown codes reach ReadValue's default
            // arm and throw there.
            ScalarValueDiscriminator scalarValueDiscriminator = (ScalarValueDiscriminator)valueDiscriminatorValue;

            try
            {
                return new ScalarValueStoreModel
                {
                    ValueDiscriminator = scalarValueDiscriminator,
                    Value = ReadValue(scalarValueDiscriminator, valueToken)
                };
            }
            catch (Exception exception) when (exception is ArgumentException or FormatException or InvalidOperationException)
            {
                // Getter failures are wrapped so callers see one exception type. A string under
                // Int32 gives InvalidOperationException and 300 under Byte gives FormatException,
                // and both are rethrown as JsonException with the cause kept as the inner
                // exception.
                throw new JsonException("Scalar value is invalid", exception);
            }
        }

        public override void Write(Utf8JsonWriter writer, ScalarValueStoreModel value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            // Writes whatever Discriminator the model holds, while Read accepts only 1, so a model
            // carrying another value cannot be read back by this converter.
            writer.WriteNumber("Discriminator", value.Discriminator);
            writer.WriteNumber("ValueDiscriminator", (int)value.ValueDiscriminator);
            writer.WritePropertyName("Value");
            WriteValue(writer, value);

            writer.WriteEndObject();
        }

        /// <summary>
        /// The Null arm applies only when the token is JSON null. A Null code with any other token
        /// falls through to the default arm and is reported as an invalid discriminator.
        /// </summary>
        private static object? ReadValue(ScalarValueDiscriminator discriminator, JsonElement value)
        {
            return discriminator switch
            {
                ScalarValueDiscriminator.Null when value.ValueKind == JsonValueKind.Null => null,
                ScalarValueDiscriminator.Boolean => value.GetBoolean(),
                ScalarValueDiscriminator.Byte => value.GetByte(),
                ScalarValueDiscriminator.Int16 => value.GetInt16(),
                ScalarValueDiscriminator.Int32 => value.GetInt32(),
                ScalarValueDiscriminator.Int64 => value.GetInt64(),
                ScalarValueDiscriminator.UInt16 => value.GetUInt16(),
                ScalarValueDiscriminator.UInt32 => value.GetUInt32(),
                ScalarValueDiscriminator.UInt64 => value.GetUInt64(),
                ScalarValueDiscriminator.Single => value.GetSingle(),
                ScalarValueDiscriminator.Double => value.GetDouble(),
                ScalarValueDiscriminator.Decimal => value.GetDecimal(),
                ScalarValueDiscriminator.String => value.GetString() ?? throw new JsonException("Scalar value is invalid"),
                ScalarValueDiscriminator.Guid => value.GetGuid(),
                _ => throw new JsonException("Scalar discriminator is invalid")
            };
        }

        /// <summary>
        /// Each case unboxes to the exact type Read produces, so a Value boxed as int under the
        /// Int64 code throws InvalidCastException rather than converting. A Guid is written as a
        /// JSON string, which GetGuid reads back.
        /// </summary>
        private static void WriteValue(Utf8JsonWriter writer, ScalarValueStoreModel value)
        {
            switch (value.ValueDiscriminator)
            {
                case ScalarValueDiscriminator.Null:
                    writer.WriteNullValue();
                    break;
                case ScalarValueDiscriminator.Boolean:
                    writer.WriteBooleanValue((bool)value.Value!);
                    break;
                case ScalarValueDiscriminator.Byte:
                    writer.WriteNumberValue((byte)value.Value!);
                    break;
                case ScalarValueDiscriminator.Int16:
                    writer.WriteNumberValue((short)value.Value!);
                    break;
                case ScalarValueDiscriminator.Int32:
                    writer.WriteNumberValue((int)value.Value!);
                    break;
                case ScalarValueDiscriminator.Int64:
                    writer.WriteNumberValue((long)value.Value!);
                    break;
                case ScalarValueDiscriminator.UInt16:
                    writer.WriteNumberValue((ushort)value.Value!);
                    break;
                case ScalarValueDiscriminator.UInt32:
                    writer.WriteNumberValue((uint)value.Value!);
                    break;
                case ScalarValueDiscriminator.UInt64:
                    writer.WriteNumberValue((ulong)value.Value!);
                    break;
                case ScalarValueDiscriminator.Single:
                    writer.WriteNumberValue((float)value.Value!);
                    break;
                case ScalarValueDiscriminator.Double:
                    writer.WriteNumberValue((double)value.Value!);
                    break;
                case ScalarValueDiscriminator.Decimal:
                    writer.WriteNumberValue((decimal)value.Value!);
                    break;
                case ScalarValueDiscriminator.String:
                    // WriteStringValue writes a null string as JSON null, which Read then rejects
                    // for the String code.
                    writer.WriteStringValue((string)value.Value!);
                    break;
                case ScalarValueDiscriminator.Guid:
                    writer.WriteStringValue((Guid)value.Value!);
                    break;
                default:
                    throw new JsonException("Scalar discriminator is invalid");
            }
        }
    }
}
