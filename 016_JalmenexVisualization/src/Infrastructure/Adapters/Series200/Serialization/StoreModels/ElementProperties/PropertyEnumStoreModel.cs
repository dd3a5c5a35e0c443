/*
 * Flat form of an enum element property. The snapshot names its enum type by string, while the
 * store keeps an int code from PropertyEnumDiscriminator. From and CreatePropertySnapshot
 * translate between the two with mirrored switches, so both lists must be kept in step. A name or
 * code outside them throws NotSupportedException.
 */
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties;

public class PropertyEnumStoreModel : BaseElementPropertyStoreModel
{
	public ElementPropertyStoreModel ElementProperty { get; init; } = default!;

	public object? Value { get; init; }

	public int Type { get; init; }

	public override int Discriminator => (int)ElementPropertyDiscriminator.Enum;

	internal static PropertyEnumStoreModel From(PropertyEnumSnapshot snapshot)
	{
		return new PropertyEnumStoreModel
		{
			ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),

			Value = snapshot.Value,
			Type = (int)(snapshot.TypeName switch
			{
				"BindingVariableType" => PropertyEnumDiscriminator.BindingVariableType,
				"BooleanEnum" => PropertyEnumDiscriminator.Boolean,
				_ => throw new NotSupportedException()
			})
		};
	}

	public PropertyEnumSnapshot CreatePropertySnapshot()
	{
		var snapshot = ElementProperty.CreatePropertySnapshot();

		var value = Value;

		// Enum.ToObject accepts any int, so a stored code with no matching member falls to the
		// throwing default arm instead of producing a name.
		var typeName = (PropertyEnumDiscriminator)Enum.ToObject(typeof(PropertyEnumDiscriminator), Type) switch
		{
			PropertyEnumDiscriminator.BindingVariableType => "BindingVariableType",
			PropertyEnumDiscriminator.Boolean => "BooleanEnum",
			_ => throw new NotSupportedException()
		};

		return new PropertyEnumSnapshot(snapshot,
										value,
										typeName);
	}
}
