/*
 * Holds a fixed record of a connector between two shapes: its identity, name, curve offset, the
 * unique ids of its end shapes, its direction and its points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.GraphicsCore;

namespace Jalmenex.Visualization.Elements.Transitions
{
	public sealed class ConnectorSnapshot
	{
		public Guid UniqueId { get; }

		public string Name { get; }

		public float MiddleControlPointOffset { get; }

		public Guid FromShapeUId { get; }

		public Guid ToShapeUId { get; }

		public TransitionDirection Direction { get; }

		public NPointF[] Points { get; }

		public ConnectorSnapshot(Guid uniqueId, string name, float middleControlPointOffset, Guid fromShapeUId, Guid toShapeUId, TransitionDirection direction, IEnumerable<NPointF> points)
		{
			UniqueId = uniqueId;
			Name = name;
			MiddleControlPointOffset = middleControlPointOffset;
			FromShapeUId = fromShapeUId;
			ToShapeUId = toShapeUId;
			Direction = direction;
			// ToArray copies the points, so later changes to the source sequence do not reach the
			// snapshot; a null sequence throws ArgumentNullException.
			Points = points.ToArray();
		}
	}
}
