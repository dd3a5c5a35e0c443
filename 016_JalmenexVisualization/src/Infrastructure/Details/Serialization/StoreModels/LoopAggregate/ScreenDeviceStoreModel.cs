/*
 * Stores a screen device's id, title, description, empty-row setting and symbols document. The
 * document is handled by SymbolsScreenDocumentStoreModel in both directions.
 */
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;

public class ScreenDeviceStoreModel
{
	public Guid UniqueId { get; init; }
	public string? Title { get; init; }
    public string? Description { get; init; }
	public bool ShouldHideEmptyRows { get; init; }
	public SymbolsScreenDocumentStoreModel Document { get; init; }

    internal static ScreenDeviceStoreModel From(ScreenDeviceSnapshot snapshot)
	{
		return new ScreenDeviceStoreModel
		{
			UniqueId = snapshot.UniqueId, 
			Title = snapshot.Title, 
			Description = snapshot.Description, 
			ShouldHideEmptyRows = snapshot.ShouldHideEmptyRows, 
			Document = SymbolsScreenDocumentStoreModel.From(snapshot.DocumentSnapshot)
		};
	}

	public ScreenDeviceSnapshot CreateScreenDeviceSnapshot()
	{
		// Arguments follow the snapshot constructor's order: id, title, description, the empty-row
		// flag, then the rebuilt document.
		return new ScreenDeviceSnapshot(UniqueId, Title, Description, ShouldHideEmptyRows, Document.CreateDocumentSnapshot());
	}
}
