/*
 * Event arguments carrying a move offset and the Sides value of a multi-selection resize. Both are
 * fixed at construction and read-only afterwards.
 */
using System;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

internal class MultiSelectResizeArguments : EventArgs
{
    public MultiSelectResizeArguments(Point moveDelta, Sides sides)
    {
        MoveDelta = moveDelta;
        Sides = sides;
    }

    public Point MoveDelta { get; }

    public Sides Sides { get; }
}
