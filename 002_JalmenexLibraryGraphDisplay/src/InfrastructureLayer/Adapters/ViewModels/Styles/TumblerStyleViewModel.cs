/*
 * Computes the geometry and colours of a tumbler style. The control's size comes from the initial
 * dimensions, swapped for vertical orientation. That sizing runs in the constructor and again
 * before each base handling of style changes. Thumb diameter, margin and corner radius all derive
 * from one dimension: the height when horizontal and the width when vertical.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class TumblerStyleViewModel : ControlStyleViewModel
{
    private const double ThumbMarginDivisor = 10;
    private const double ThumbCornerDivisor = 2;
    private const long DefaultColorFalse = 4290822336; // ARGB: FFC0C0C0
    private const long DefaultTumblerColorFalse = 4280978553; // ARGB: FF2A8C79
    private const long DefaultBorderColor = 4278190080; // ARGB: FF000000

    public TumblerStyleViewModel(
        string controlType,
        string displayName,
        string description,
        string imageResourceName,
        Size? defaultSize,
        IReadOnlyList<StylePropertyViewModel> properties,
        bool isApplied)
        : base(
            controlType,
            displayName,
            description,
            imageResourceName,
            defaultSize,
            properties,
            isApplied)
    {
        UpdateControlSize();
    }

    private bool IsHorizontal =>
        FindEnumValue(nameof(ControlOrientation), ControlOrientation.Horizontal) ==
        ControlOrientation.Horizontal;

    private double DimensionForCalculation => IsHorizontal ? Height : Width;

    /// <summary>
    /// Half the dimension, truncated to a whole number, so 25 gives 12.
    /// </summary>
    public long CornerRadius => (long)(DimensionForCalculation / ThumbCornerDivisor);

    public int BorderThickness =>
        (int)FindEnumValue(nameof(BorderThickness), DomainLayer.Enums.BorderThickness.Thickness1);

    /// <summary>
    /// One tenth of the dimension plus the border thickness, with at least 2 added: dimension 20
    /// and border 1 give 2 + 2 = 4.
    /// </summary>
    public double ThumbMargin => (DimensionForCalculation / ThumbMarginDivisor) + Math.Max(BorderThickness, 2);

    /// <summary>
    /// The margin is removed from both sides, using the value 2 of ThumbCornerDivisor as the
    /// factor: dimension 20 and margin 4 give 12.
    /// </summary>
    public double ThumbDiameter => DimensionForCalculation - (ThumbCornerDivisor * ThumbMargin);

    public VerticalAlignment ThumbVerticalAlignment => IsHorizontal
                                                         ? VerticalAlignment.Center
                                                         : VerticalAlignment.Bottom;

    public HorizontalAlignment ThumbHorizontalAlignment => IsHorizontal
                                                              ? HorizontalAlignment.Left
                                                              : HorizontalAlignment.Center;

    public Color Background => ToColor(FindColorValue("ColorFalse", DefaultColorFalse));

    public Color BackgroundTumbler => ToColor(FindColorValue("TumblerColorFalse", DefaultTumblerColorFalse));

    public Color BorderColor => ToColor(FindColorValue(nameof(BorderColor), DefaultBorderColor));

    /// <summary>
    /// The size is updated before the base handler runs, so the base handler works with the new
    /// Width and Height.
    /// </summary>
    protected override void OnStylePropertiesChanged()
    {
        UpdateControlSize();
        base.OnStylePropertiesChanged();
    }

    /// <summary>
    /// Horizontal orientation keeps InitialWidth by InitialHeight, and vertical swaps them, so a 60
    /// × 20 initial size becomes 20 × 60.
    /// </summary>
    private void UpdateControlSize()
    {
        if (IsHorizontal)
        {
            Width = InitialWidth;
            Height = InitialHeight;
        }
        else
        {
            Width = InitialHeight;
            Height = InitialWidth;
        }
    }
}
