/*
 * Flat form of a decimal-places element property: the shared property part, an untyped value and
 * the Auto flag, mapped one to one to and from PropertyDecimalPlacesSnapshot.
 */
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties;

public class PropertyDecimalPlacesStoreModel : BaseElementPropertyStoreModel
{
	public ElementPropertyStoreModel ElementProperty { get; init; } = default!;

	/// <summary>
	/// Typed as object, so the serializer writes whatever runtime value is held, but by default
	/// reads it back as a JsonElement rather than the original type.
	/// </summary>
	public object? Value { get; init; }

	public bool Auto { get; init; }

	public override int Discriminator => (int)ElementPropertyDiscriminator.DecimalPlaces;

	internal static PropertyDecimalPlacesStoreModel From(PropertyDecimalPlacesSnapshot snapshot)
	{
		return new PropertyDecimalPlacesStoreModel
		{
			ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),

			Value = snapshot.Value,

			Auto = snapshot.Auto
		};
	}

	public PropertyDecimalPlacesSnapshot CreatePropertySnapshot()
	{
		return new PropertyDecimalPlacesSnapshot(ElementProperty.CreatePropertySnapshot(),
												 Value,
												 Auto);
	}
}
