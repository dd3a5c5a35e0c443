/*
 * Immutable pair of a point index and the offset by which that point moves; both are set once in
 * the constructor.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

internal class MovePointArguments
{
    public int PointIndex { get; }
    public Point CoordinatesDelta { get; }

    public MovePointArguments(int pointIndex, Point coordinatesDelta)
    {
        PointIndex = pointIndex;
        CoordinatesDelta = coordinatesDelta;
    }
}
