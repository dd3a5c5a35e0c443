/*
 * Flat form of the element data shared by every element type, converted to and from
 * ElementSnapshot. The size converts between Nevron NSizeF and SizeF, and each primitive passes
 * through ScreenDocumentTranslator in both directions.
 */
using System.Drawing;
using Nevron.GraphicsCore;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementStoreModel
{
	public Guid UniqueId { get; init; }

	public string? GroupName { get; init; }

	public string? Title { get; init; }

	public SizeF DesireSize { get; init; }

	public BasePrimitiveStoreModel[] Primitives { get; init; } = default!;

	internal static ElementStoreModel From(ElementSnapshot snapshot)
	{
		return new ElementStoreModel
		{
			UniqueId = snapshot.UniqueId,
			GroupName = snapshot.GroupName,
			DesireSize = snapshot.DesireSize.ToSizeF(),
			Title = snapshot.Title,
			Primitives = snapshot.PrimitiveSnapshots.Select(ScreenDocumentTranslator.To).ToArray()
		};
	}

	/// <summary>
	/// Primitives are handed over as a lazy Select, so their translation runs only when the
	/// snapshot enumerates them.
	/// </summary>
	public ElementSnapshot CreateElementSnapshot()
	{
		return new ElementSnapshot(UniqueId,
								   GroupName,
								   Title,
								   new NSizeF(DesireSize),
								   Primitives.Select(ScreenDocumentTranslator.From));
	}
}
