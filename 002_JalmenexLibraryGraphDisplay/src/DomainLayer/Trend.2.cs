/*
 * Immutable settings for one trend line: the plotted variable, its line color and thickness, and a
 * visibility variable.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal sealed class Trend : ITrend
{
    public IVariable Variable { get; }
    public long LineColor { get; }
    public TrendThickness LineThickness { get; }
    public IVariable VisibilityVariable { get; }

    /// <summary>
    /// In the default unchecked context, narrowing the long color keeps its low 32 bits. Thickness
    /// returns the enum's numeric value as a byte.
    /// </summary>
    public uint Color => (uint)LineColor;

    public byte Thickness => (byte)LineThickness;

    public Trend(IVariable variable, long lineColor, TrendThickness lineThickness,
        IVariable visibilityVariable)
    {
        Variable = variable;
        LineColor = lineColor;
        LineThickness = lineThickness;
        VisibilityVariable = visibilityVariable;
    }
}
