/*
 * Two immutable event-argument types: one carries a resize as a new start point, a new end point
 * and a RelativePoint, the other a rotation angle. Both take every value in their constructors.
 */
using System;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Events;

internal class ResizeEventArgs : EventArgs
{
    public Point NewStart { get; }
    public Point NewEnd { get; }

    public Point RelativePoint { get; }

    public ResizeEventArgs(Point newStart, Point newEnd, Point relativePoint)
    {
        NewStart = newStart;
        NewEnd = newEnd;
        RelativePoint = relativePoint;
    }
}

internal class RotateOperationArguments : EventArgs
{
    public double Angle { get; }
    public RotateOperationArguments(double angle)
    {
        Angle = angle;
    }
}
