/*
 * Reads and writes element store models polymorphically as JSON. Read buffers one object, maps its
 * numeric "Discriminator" property to a concrete store-model type, and deserializes the raw object
 * as that type. Write serializes by the value's runtime type. The converter targets only the
 * abstract base type, so the concrete types use default serialization and never re-enter it.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters;

public sealed class ElementConverter : JsonConverter<BaseElementStoreModel>
{
	internal ElementConverter()
	{
	}

	public override BaseElementStoreModel? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
	{
		if (reader.TokenType != JsonTokenType.StartObject)
		{
			throw new JsonException();
		}

		// ParseValue consumes the whole object and leaves the reader on its closing token, as a
		// converter must.
		using var jsonDocument = JsonDocument.ParseValue(ref reader);

		var jsonObject = jsonDocument.RootElement;
		if (!jsonObject.TryGetProperty("Discriminator", out var discriminatorValue))
		{
			throw new JsonException();
		}

		var discriminator = (ElementDiscriminator)discriminatorValue.GetInt32();

		Type resultType = discriminator switch
		{
			ElementDiscriminator.ElementBooleanInput => typeof(ElementBooleanInputStoreModel),

			ElementDiscriminator.ElementLabel => typeof(ElementLabelStoreModel),
			ElementDiscriminator.ElementButton => typeof(ElementButtonStoreModel),
			ElementDiscriminator.ElementClock => typeof(ElementClockStoreModel),
			ElementDiscriminator.ElementComboBox => typeof(ElementComboBoxStoreModel),
			ElementDiscriminator.ElementDynamicText => typeof(ElementDynamicTextStoreModel),
			ElementDiscriminator.ElementIntFloat => typeof(ElementIntFloatInputStoreModel),
			var _ => throw new JsonException(string.Format(Resources.Json_TransitionConditionDiscriminatorNotDefine, discriminator))
		};

		// Passing the same options on keeps any registered converters and naming policy in effect
		// for nested members.
		return (BaseElementStoreModel?)JsonSerializer.Deserialize(jsonObject.GetRawText(), resultType, options);
	}

	public override void Write(Utf8JsonWriter writer, BaseElementStoreModel value, JsonSerializerOptions options)
	{
		JsonSerializer.Serialize<object>(writer, value, options);
	}
}
