/*
 * Holds a point index and a WPF Point, both fixed at construction and exposed as get-only
 * properties.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.CommandArguments;

public class ChangePointCoordinatesArguments
{
    public int PointIndex { get; }
    public Point CoordinatesDelta { get; }

    public ChangePointCoordinatesArguments(int pointIndex, Point newCoordinates)
    {
        PointIndex = pointIndex;
        CoordinatesDelta = newCoordinates;
    }
}
