/*
 * Carries a PolygonType value, set once in the constructor, to handlers of a polygon type change.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;

public sealed class PolygonTypeChangedEventArgs : EventArgs
{
    public PolygonType PolygonType { get; }

    public PolygonTypeChangedEventArgs(PolygonType polygonType)
    {
        PolygonType = polygonType;
    }
}
