/*
 * Holds four read-only per-edge deltas as event data. The constructor takes them in top, right,
 * bottom, left order, and because all four share one type, swapped arguments still compile.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;

public sealed class PositionAreaCalculatedEventArgs : EventArgs
{
    public double TopEdgeDelta { get; }
    public double RightEdgeDelta { get; }
    public double BottomEdgeDelta { get; }
    public double LeftEdgeDelta { get; }

    public PositionAreaCalculatedEventArgs(double topEdgeDelta, double rightEdgeDelta, double bottomEdgeDelta, double leftEdgeDelta)
    {
        TopEdgeDelta = topEdgeDelta;
        RightEdgeDelta = rightEdgeDelta;
        BottomEdgeDelta = bottomEdgeDelta;
        LeftEdgeDelta = leftEdgeDelta;
    }
}
