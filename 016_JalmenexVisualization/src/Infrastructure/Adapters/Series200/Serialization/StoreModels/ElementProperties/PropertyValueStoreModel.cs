/*
 * Flat form of an integer value property. The PropertyValueObject<int> in the snapshot is split
 * into IntValue and VariableId on the way out and rebuilt from them on the way back, next to the
 * shared property part.
 */
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties;

public class PropertyValueStoreModel : BaseElementPropertyStoreModel
{
	public ElementPropertyStoreModel ElementProperty { get; init; } = default!;

	public int IntValue { get; init; }

	public Guid VariableId { get; init; }

	/// <summary>
	/// Tags this subtype among property store models with the IntValue member of
	/// ElementPropertyDiscriminator.
	/// </summary>
	public override int Discriminator => (int)ElementPropertyDiscriminator.IntValue;

	internal static PropertyValueStoreModel From(PropertyValueSnapshot snapshot)
	{
		return new PropertyValueStoreModel
		{
			ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),

			IntValue = snapshot.PropertyValue.Value,
			VariableId = snapshot.PropertyValue.VariableId
		};
	}

	public PropertyValueSnapshot CreatePropertySnapshot()
	{
		return new PropertyValueSnapshot(ElementProperty.CreatePropertySnapshot(),
										 new PropertyValueObject<int>(IntValue, VariableId));
	}
}
