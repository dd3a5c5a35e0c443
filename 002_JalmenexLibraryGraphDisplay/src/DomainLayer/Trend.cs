/*
 * Describes one trend line: the variable it plots, its color, its thickness and an optional
 * visibility variable.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal sealed class Trend : ITrend
{
    public Trend(IVariable variable,
        long lineColor,
        TrendThickness lineThickness,
        IVariable? visibilityVariable)
    {
        Variable = variable;
        LineColor = lineColor;
        LineThickness = lineThickness;
        VisibilityVariable = visibilityVariable;
    }

    public IVariable Variable { get; }
    public long LineColor { get; }

    /// <summary>
    /// The cast keeps only the low 32 bits of the stored long.
    /// </summary>
    public uint Color => (uint)LineColor;
    public TrendThickness LineThickness { get; }
    /// <summary>
    /// Exposes the thickness enum's underlying number as a byte.
    /// </summary>
    public byte Thickness => (byte)LineThickness;

    public IVariable? VisibilityVariable { get; }
}
