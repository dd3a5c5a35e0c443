/*
 * Immutable description of one chart axis: its type, label font size, color, line thickness,
 * visibility flags and value range, all set once by the constructor.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal class Axis : IAxis
{
    public DefaultFontsSizes FontSize { get; }
    public long Color { get; }
    public AxisThickness Thickness { get; }
    public bool IsVisible { get; }
    public bool AreMinorTicksVisible { get; }
    public double MinValue { get; }
    public double MaxValue { get; }
    public AxisType AxisType { get; }

    /// <summary>
    /// Byte views of the enum fields for IAxis. Each returns the enum's numeric value, narrowed to
    /// a byte.
    /// </summary>
    public byte FontSizeValue => (byte)FontSize;

    public byte ThicknessValue => (byte)Thickness;

    /// <summary>
    /// MinValue and MaxValue are stored as given, with no check on how they relate to each other.
    /// </summary>
    public Axis(AxisType axisType, DefaultFontsSizes fontSize, long color, AxisThickness thickness, bool isVisible,
        bool areMinorTicksVisible, double minValue, double maxValue)
    {
        AxisType = axisType;
        FontSize = fontSize;
        Color = color;
        Thickness = thickness;
        AreMinorTicksVisible = areMinorTicksVisible;
        MinValue = minValue;
        MaxValue = maxValue;
        IsVisible = isVisible;
    }
}
