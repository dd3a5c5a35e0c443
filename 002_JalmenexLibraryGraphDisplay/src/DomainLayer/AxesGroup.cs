/*
 * Bundles two axis descriptions into a group for the graphic interfaces layer. Each Axis holds
 * fixed display settings and a value range, and exposes its font size and thickness enums as raw
 * bytes.
 */
using System;
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal class AxesGroup : IAxesGroup
{
    public AxesGroup(Axis axisX, Axis axisY)
    {
        AxisX = axisX;
        AxisY = axisY;
    }

    public Axis AxisX { get; }
    public Axis AxisY { get; }

    public IEnumerable<IAxis> GetAxes()
    {
        // Returns a new two-element array on each call, always X then Y.
        return new[] { AxisX, AxisY };
    }

    public bool IsNotEmpty()
    {
        // A group always holds both axes, so it is never empty.
        return true;
    }
}

[Serializable]
internal class Axis : IAxis
{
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

    public DefaultFontsSizes FontSize { get; }
    public long Color { get; }

    public AxisThickness Thickness { get; }
    public bool IsVisible { get; }
    public bool AreMinorTicksVisible { get; }
    public double MinValue { get; }
    public double MaxValue { get; }
    public AxisType AxisType { get; }

    /// <summary>
    /// The byte value is the enum's underlying number, so any change to the enum values changes
    /// what consumers receive.
    /// </summary>
    public byte FontSizeValue => (byte) FontSize;
    public byte ThicknessValue => (byte) Thickness;
}
