/*
 * Serializes JalmenexParameter values for System.Text.Json as a flat object with the properties
 * HasIndex, Index, Hash, ValueConverter and Value. Read rebuilds the converter from its stored
 * class name through GetValueConverterByType, then uses it to turn the Base64 text back into a
 * value. Value is decoded with whatever converter has been read so far. ValueConverter must
 * therefore precede Value in the JSON, which Write's property order provides.
 */
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using TransportLevel;
using TransportLevel.Converters;
using TransportLevel.Interfaces;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    /// <summary>
    /// Writes a JalmenexParameter as an object whose Value is Base64 of the converter's bytes and
    /// whose converter is stored by its type name.
    /// </summary>
    public class JalmenexParameterJsonConverter : JsonConverter<JalmenexParameter>
    {
        /// <summary>
        /// Missing properties keep their defaults: Index 0, Hash 0, HasIndex false, and a null
        /// converter and value. If Value appears before ValueConverter, the value stays null.
        /// </summary>
        public override JalmenexParameter Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
        {
            var index = 0;
            ushort hash = 0;
            var hasIndex = false;
            object value = null;
            ITypeValueConverter valueConverter = null;
            
            // The reader must start on the object's opening brace; anything else throws
            // JsonException.
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException();
            }

            while (reader.Read())
            {
                // The loop stops on this object's EndObject and leaves the reader there, which is
                // where a JsonConverter must finish.
                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    break;
                }

                // Each pass reads a property name, then advances one token onto its value.
                var propertyName = reader.GetString();
                reader.Read();
                switch (propertyName)
                {
                    case nameof(JalmenexParameter.HasIndex):
                        hasIndex = reader.GetBoolean();
                        break;
                    case nameof(JalmenexParameter.Index):
                        index = reader.GetInt32();
                        break;
                    case nameof(JalmenexParameter.Hash):
                        hash = reader.GetUInt16();
                        break;
                    case "ValueConverter":
                        valueConverter = GetValueConverterByType(reader.GetString());
                        break;
                    case nameof(JalmenexParameter.Value):
                        // A null string throws InvalidOperationException; text that is not Base64
                        // makes FromBase64String throw FormatException.
                        var bytes = System.Convert.FromBase64String(reader.GetString() ?? throw new System.InvalidOperationException());
                        // With no converter read yet, the value is left null rather than decoded.
                        value = valueConverter?.ConvertTo(bytes);
                        break;
                }
            }

            return new JalmenexParameter(hash, valueConverter, hasIndex)
            {
                Index = index,
                Value = value
            };
        }

        public override void Write(Utf8JsonWriter writer, JalmenexParameter value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            
            writer.WriteBoolean(nameof(value.HasIndex), value.HasIndex);
            writer.WriteNumber(nameof(value.Index), value.Index);
            writer.WriteNumber(nameof(value.Hash), value.Hash);
            // Only the short class name is stored, so Read can restore only the converter classes
            // listed in GetValueConverterByType.
            writer.WriteString("ValueConverter", value.ValueConverter.GetType().Name);
            
            writer.WritePropertyName(nameof(value.Value));
            // The converter must be set and must accept Value. Its bytes are Base64-encoded so
            // binary content fits in a JSON string.
            var bytes = value.ValueConverter.ConvertFrom(value.Value).ToArray();
            var content = System.Convert.ToBase64String(bytes);
            writer.WriteStringValue(content);
            
            writer.WriteEndObject();
        }

        /// <summary>
        /// Maps a stored class name to the shared Instance of that converter. For example,
        /// 'Int32ValueConverter' returns Int32ValueConverter.Instance. Any unlisted name, including
        /// null, throws JsonException.
        /// </summary>
        internal static ITypeValueConverter GetValueConverterByType(string valueTypeConverter)
        {
            switch (valueTypeConverter)
            {
                case nameof(ByteValueConverter):
                    return ByteValueConverter.Instance;
                case nameof(Int16ValueConverter):
                    return Int16ValueConverter.Instance;
                case nameof(Int32ValueConverter):
                    return Int32ValueConverter.Instance;
                case nameof(RealTimeValueConverter):
                    return RealTimeValueConverter.Instance;
                case nameof(SByteValueConverter):
                    return SByteValueConverter.Instance;
                case nameof(SingleValueConverter):
                    return SingleValueConverter.Instance;
                case nameof(StringValueConverter):
                    return StringValueConverter.Instance;
                case nameof(Uint16ValueConverter):
                    return Uint16ValueConverter.Instance;
                case nameof(UInt32ValueConverter):
                    return UInt32ValueConverter.Instance;
                case nameof(VoidValueConverter):
                    return VoidValueConverter.Instance;
                default:
                    throw new JsonException();
            }
        }
    }
}
