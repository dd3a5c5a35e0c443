/*
 * Flat, JSON-friendly form of a date-time element property, converted to and from
 * PropertyDateTimeSnapshot. From copies the shared property part through ElementPropertyStoreModel
 * and the rest field by field, and CreatePropertySnapshot rebuilds the snapshot the same way.
 */
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties;

public class PropertyDateTimeStoryModel : BaseElementPropertyStoreModel
{
	public ElementPropertyStoreModel ElementProperty { get; init; } = default!;

	public object? Value { get; init; }

	/// <summary>
	/// Holds the output of DateTime.ToBinary, which packs ticks and DateTimeKind into one long.
	/// FromBinary below unpacks it, so a value written with one must be read with the other.
	/// </summary>
	public long DateTime { get; init; }

	public string? DisplayFormat { get; init; }

	public bool DisplayDate { get; init; }

	public override int Discriminator => (int)ElementPropertyDiscriminator.DateTime;

	internal static PropertyDateTimeStoryModel From(PropertyDateTimeSnapshot snapshot)
	{
		return new PropertyDateTimeStoryModel
		{
			ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),

			Value = snapshot.Value,
			DateTime = snapshot.DateTime.ToBinary(),
			DisplayFormat = snapshot.DisplayFormat,
			DisplayDate = snapshot.DisplayDate
		};
	}

	public PropertyDateTimeSnapshot CreatePropertySnapshot()
	{
		return new PropertyDateTimeSnapshot(ElementProperty.CreatePropertySnapshot(),
											Value,
											System.DateTime.FromBinary(DateTime),
											DisplayFormat,
											DisplayDate);
	}
}
