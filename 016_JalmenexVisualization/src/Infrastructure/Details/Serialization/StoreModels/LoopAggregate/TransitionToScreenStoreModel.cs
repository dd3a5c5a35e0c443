/*
 * Stores a transition from one screen to another: event type, connector, direction, destination
 * screen id and an optional condition. Enum values are saved as integers, and TransitionTranslator
 * converts the condition both ways.
 */
using Jalmenex.Visualization.Entities;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.LoopAggregate;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;

public class TransitionToScreenStoreModel
{
	public Guid UniqueId { get; init; }
	public int EventType { get; init; }
	public ConnectorStoreModel Connector { get; init; }
	public int Direction { get; init; }
	public Guid DestinationScreen { get; init; }
	/// <summary>
	/// Condition may be null; its conversion is left entirely to TransitionTranslator.
	/// </summary>
	public BaseTransitionConditionStoreModel? Condition { get; init; }

	internal static TransitionToScreenStoreModel From(TransitionToScreenSnapshot snapshot)
	{
		return new TransitionToScreenStoreModel
		{
			UniqueId = snapshot.UniqueId,
			EventType = (int)snapshot.EventType,
			Connector = ConnectorStoreModel.From(snapshot.ConnectorSnapshot),
			Direction = (int)snapshot.Direction,
			DestinationScreen = snapshot.DestinationScreen,
			Condition = TransitionTranslator.To(snapshot.ConditionValue),
		};
	}

	public TransitionToScreenSnapshot CreateTransitionSnapshot()
	{
		// Enum.ToObject restores EventType and Direction from their integers without checking that
		// a matching member exists.
		return new TransitionToScreenSnapshot(UniqueId,
			(TypeEvents)Enum.ToObject(typeof(TypeEvents), EventType),
			Connector.CreateSnapshot(),
			(TransitionDirection)Enum.ToObject(typeof(TransitionDirection), Direction),
			DestinationScreen,
			TransitionTranslator.From(Condition));
	}
}
