/*
 * Converts a scalar property value to and from a JSON object holding Discriminator,
 * ValueDiscriminator and Value, where ValueDiscriminator says which CLR type Value carries. Read
 * validates that envelope, then ReadValue parses Value into a boxed number, bool, string, Guid or
 * null chosen by ValueDiscriminator. Write emits the same three properties, and WriteValue unboxes
 * Value by the same rule. The two switches must therefore stay in step for a value to round-trip.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters;

internal sealed class ScalarValueStoreModelConverter : JsonConverter<ScalarValueStoreModel>
{
    public override ScalarValueStoreModel Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException("Scalar value is invalid");
        }

        using var document = JsonDocument.ParseValue(ref reader);
        var rawValue = document.RootElement;

        // Every check must pass: Discriminator must be the integer 1, ValueDiscriminator must be
        // an integer, and a Value property must exist even when it is null. Any failure gives the
        // same error.
        if (!rawValue.TryGetProperty(nameof(ScalarValueStoreModel.Discriminator), out var discriminatorValue) ||
            !discriminatorValue.TryGetInt32(out var rawDiscriminator) ||
            rawDiscriminator != 1 ||
            !rawValue.TryGetProperty(nameof(ScalarValueStoreModel.ValueDiscriminator), out var rawScalarDiscriminator) ||
            !rawScalarDiscriminator.TryGetInt32(out var scalarDiscriminatorValue) ||
            !rawValue.TryGetProperty("Value", out var valueElement))
        {
            throw new JsonException("Scalar value is invalid");
        }

        // The cast does not check the enum range. An unknown number is rejected later by the
        // default arm in ReadValue.
        var scalarDiscriminator = (ScalarValueDiscriminator) scalarDiscriminatorValue;

        try
        {
            return new ScalarValueStoreModel
            {
                ValueDiscriminator = scalarDiscriminator,
                Value = ReadValue(scalarDiscriminator, valueElement)
            };
        }
        catch (Exception exception) when (
            exception is ArgumentException or FormatException or InvalidOperationException)
        {
            // JsonElement getters throw InvalidOperationException when the JSON kind is wrong, for
            // example a string for Int32. They throw FormatException when the number doesn't fit,
            // for example 300 for Byte. Both are rewrapped as JsonException with the cause kept.
            throw new JsonException("Scalar value is invalid", exception);
        }
    }

    public override void Write(
        Utf8JsonWriter writer,
        ScalarValueStoreModel value,
        JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        // Read accepts only a Discriminator of 1, so the model must carry 1 here for the output to
        // be read back.
        writer.WriteNumber(nameof(ScalarValueStoreModel.Discriminator), value.Discriminator);
        // The enum is written as its integer, which is the form Read expects.
        writer.WriteNumber(nameof(ScalarValueStoreModel.ValueDiscriminator), (int) value.ValueDiscriminator);
        writer.WritePropertyName("Value");
        WriteValue(writer, value);
        writer.WriteEndObject();
    }

    private static object? ReadValue(ScalarValueDiscriminator discriminator, JsonElement value)
    {
        // A Null discriminator matches only a JSON null, and any other kind falls to the default
        // arm and throws. GetString returns null for a JSON null, which the String arm rejects
        // directly; that JsonException is outside Read's catch filter and passes through
        // unchanged. GetGuid parses the string form that WriteValue writes.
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

    private static void WriteValue(
        Utf8JsonWriter writer,
        ScalarValueStoreModel value)
    {
        // Each cast unboxes, so Value must hold exactly the type ReadValue would produce for its
        // discriminator, for example a boxed int for Int32. A boxed long there throws
        // InvalidCastException, and a null Value under a numeric, Boolean or Guid discriminator
        // throws NullReferenceException.
        switch (value.ValueDiscriminator)
        {
            case ScalarValueDiscriminator.Null:
                // The Null case ignores whatever Value holds and always writes a JSON null.
                writer.WriteNullValue();
                break;
            case ScalarValueDiscriminator.Boolean:
                writer.WriteBooleanValue((bool) value.Value!);
                break;
            case ScalarValueDiscriminator.Byte:
                writer.WriteNumberValue((byte) value.Value!);
                break;
            case ScalarValueDiscriminator.Int16:
                writer.WriteNumberValue((short) value.Value!);
                break;
            case ScalarValueDiscriminator.Int32:
                writer.WriteNumberValue((int) value.Value!);
                break;
            case ScalarValueDiscriminator.Int64:
                writer.WriteNumberValue((long) value.Value!);
                break;
            case ScalarValueDiscriminator.UInt16:
                writer.WriteNumberValue((ushort) value.Value!);
                break;
            case ScalarValueDiscriminator.UInt32:
                writer.WriteNumberValue((uint) value.Value!);
                break;
            case ScalarValueDiscriminator.UInt64:
                writer.WriteNumberValue((ulong) value.Value!);
                break;
            case ScalarValueDiscriminator.Single:
                writer.WriteNumberValue((float) value.Value!);
                break;
            case ScalarValueDiscriminator.Double:
                writer.WriteNumberValue((double) value.Value!);
                break;
            case ScalarValueDiscriminator.Decimal:
                writer.WriteNumberValue((decimal) value.Value!);
                break;
            case ScalarValueDiscriminator.String:
                writer.WriteStringValue((string) value.Value!);
                break;
            case ScalarValueDiscriminator.Guid:
                // The Guid is written in string form, which GetGuid reads back.
                writer.WriteStringValue((Guid) value.Value!);
                break;
            default:
                // Reached only by a ValueDiscriminator outside the known enum members.
                throw new JsonException("Scalar discriminator is invalid");
        }
    }
}
