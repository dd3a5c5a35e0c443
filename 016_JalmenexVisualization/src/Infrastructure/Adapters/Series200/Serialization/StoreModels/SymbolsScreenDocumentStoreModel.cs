/*
 * Stored form of a symbol screen document: its id, symbols per line, line count, size and
 * elements. From turns each element snapshot into a store model through ScreenDocumentTranslator,
 * and CreateDocumentSnapshot turns each one back by calling that element's own
 * CreateElementSnapshot. Elements are typed by the abstract base, which ElementConverter resolves
 * by discriminator when reading JSON.
 */
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels;

public class SymbolsScreenDocumentStoreModel
{
	public Guid UniqueId { get; init; }

	public int SymbolsPerLine { get; init; }

	public int CountLines { get; init; }

	public float Width { get; init; }

	public float Height { get; init; }

	public BaseElementStoreModel[] Elements { get; init; } = default!;

	internal static SymbolsScreenDocumentStoreModel From(SymbolsScreenDocumentSnapshot snapshot)
	{
		return new SymbolsScreenDocumentStoreModel
		{
			UniqueId = snapshot.UniqueId,

			SymbolsPerLine = snapshot.SymbolsPerLine,

			CountLines = snapshot.CountLines,

			Width = snapshot.Width,

			Height = snapshot.Height,

			Elements = snapshot.ElementSnapshots.Select(ScreenDocumentTranslator.To).ToArray()
		};
	}

	public SymbolsScreenDocumentSnapshot CreateDocumentSnapshot()
	{
		return new SymbolsScreenDocumentSnapshot(UniqueId,
												 SymbolsPerLine,
												 CountLines,
												 Width,
												 Height,
												 Elements.Select(item => item.CreateElementSnapshot()));
	}
}
