/*
 * Pairs a color value stored as a long with the variable value that selects it, and formats its
 * RGB parts for display.
 */
using System;
using System.Drawing;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Converters;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
public sealed class DynamicColor : IDynamicColor
{
    private const long DefaultColor = 0xFF4CAF50L;

    public DynamicColor(long color, uint boundVariableValue)
    {
        Color = color;
        BoundVariableValue = boundVariableValue;
    }

    public long Color { get; }
    public uint BoundVariableValue { get; }

    public override string ToString()
    {
        Color color = ColorsConverter.ToDrawingColor(Color);
        // Only red, green and blue appear in the output; the alpha channel is left out.
        return $"[R={color.R}, G={color.G}, B={color.B}]";
    }

    /// <summary>
    /// The default color is bound to variable value 0.
    /// </summary>
    internal static DynamicColor AsDefault()
    {
        return new DynamicColor(DefaultColor, 0);
    }
}
