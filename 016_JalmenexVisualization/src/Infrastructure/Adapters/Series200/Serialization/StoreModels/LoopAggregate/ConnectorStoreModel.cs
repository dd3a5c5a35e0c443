/*
 * Flat form of a connector between two shapes, which it refers to by their unique ids. From copies
 * the snapshot, turning the TransitionDirection enum into an int and NPointF points into PointF,
 * and CreateSnapshot reverses both conversions.
 */
using System.Drawing;
using Nevron.GraphicsCore;
using Jalmenex.Visualization.Elements.Transitions;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.LoopAggregate;

public class ConnectorStoreModel
{
	public Guid UniqueId { get; init; }

	public string? Name { get; init; }

	public float MiddleControlPointOffset { get; init; }

	public Guid FromShapeUId { get; init; }

	public Guid ToShapeUId { get; init; }

	/// <summary>
	/// Holds the int value of TransitionDirection. Enum.ToObject on the way back does not check
	/// that the int names a defined member, so an unknown number yields an undefined enum value.
	/// </summary>
	public int Direction { get; init; }

	public PointF[] Points { get; init; } = default!;

	internal static ConnectorStoreModel From(ConnectorSnapshot snapshot)
	{
		return new ConnectorStoreModel
		{
			UniqueId = snapshot.UniqueId,
			Name = snapshot.Name,
			MiddleControlPointOffset = snapshot.MiddleControlPointOffset,
			FromShapeUId = snapshot.FromShapeUId,
			ToShapeUId = snapshot.ToShapeUId,
			Direction = (int)snapshot.Direction,
			Points = snapshot.Points.Select(item => item.ToPointF()).ToArray()
		};
	}

	public ConnectorSnapshot CreateSnapshot()
	{
		return new ConnectorSnapshot(UniqueId,
									 Name,
									 MiddleControlPointOffset,
									 FromShapeUId,
									 ToShapeUId,
									 (TransitionDirection)Enum.ToObject(typeof(TransitionDirection), Direction),
									 Points.Select(item => new NPointF(item)));
	}
}
