/*
 * Captures a custom path as point and point-type arrays. ToArray copies both input sequences, so
 * later changes to the caller's collections don't alter the snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using Nevron.Diagram;
using Nevron.GraphicsCore;

namespace Jalmenex.Visualization.Elements.Elements.Primitives
{
  public sealed class CustomPathPrimitiveSnapshot : BasePrimitiveSnapshot
  {
    public NPointF[] Points { get; }

    public byte[] PointTypes { get; }

    public CustomPathPrimitiveSnapshot(IEnumerable<NPointF> points, IEnumerable<byte> pointTypes)
    {
      Points = points.ToArray();
      PointTypes = pointTypes.ToArray();
    }
  }
}
