/*
 * Saves a loop's name, description, document id and screens, converting each screen to a
 * ScreenShapeStoreModel and back.
 */
using Jalmenex.Visualization.Entities;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;

public class LoopStoreModel
{
	public string Name { get; init; }
	public string? Description { get; init; }
	public Guid DocumentUId { get; init; }
	public ScreenShapeStoreModel[] Screens { get; init; }

    internal static LoopStoreModel From(LoopSnapshot snapshot)
	{
		return new LoopStoreModel
		{
			Name = snapshot.Name,
			Description = snapshot.Description,
			DocumentUId = snapshot.DocumentUId,
			Screens = snapshot.Screens.Select(ScreenShapeStoreModel.From).ToArray(),
		};
	}

	public LoopSnapshot CreateLoopSnapshot()
	{
		// The screen sequence is passed as a deferred Select, in stored order.
		return new LoopSnapshot(Name, Description, DocumentUId, Screens.Select(item => item.CreateScreenShapeSnapshot()));
	}
}
