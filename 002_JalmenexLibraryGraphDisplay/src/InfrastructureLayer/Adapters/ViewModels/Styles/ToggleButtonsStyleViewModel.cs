/*
 * Exposes the look of a toggle-button group as bindable values read from the style's properties,
 * each with a built-in fallback. The button size, text margin and padding are derived from the
 * font size and the border thickness. The orientation is returned as the enum member's name.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;
using Jalmenex.LibraryGraphDisplay.Properties;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class ToggleButtonsStyleViewModel : ControlStyleViewModel
{
    private const int MaxBorderThickness = 5;
    private const int TextMarginCoefficient = 3;
    private const long DefaultBackgroundColor = 4294111986; // ARGB: FFF2F2F2
    private const long DefaultBorderColor = 4278190080; // ARGB: FF000000
    private const long DefaultForegroundColor = 4278190080; // ARGB: FF000000
    private const long DefaultToggleButtonColor = 4278190080; // ARGB: FF000000
    private const long DefaultToggleButtonFillColor = 4294967295; // ARGB: FFFFFFFF

    public ToggleButtonsStyleViewModel(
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
    }

    public ToggleButtonsType ToggleButtonsType =>
        FindEnumValue(nameof(ToggleButtonsType), ToggleButtonsType.RadioButton);

    public Color BackgroundColor =>
        GetBackgroundColor(
            FindColorValue(nameof(BackgroundColor), DefaultBackgroundColor),
            FindBooleanValue("IsBackgroundVisible", false));

    public int BorderThickness =>
        (int)FindEnumValue(nameof(BorderThickness), DomainLayer.Enums.BorderThickness.Thickness1);

    public Color BorderColor => ToColor(FindColorValue(nameof(BorderColor), DefaultBorderColor));

    /// <summary>
    /// Border plus padding stays at 6 on each side: a border thickness of 1 gives padding 5 and a
    /// thickness of 5 gives padding 1.
    /// </summary>
    public Thickness Padding => new (1 + MaxBorderThickness - BorderThickness);

    public int FontSize => (int)FindEnumValue(nameof(FontSize), DefaultFontsSizes.Size16);

    public Color ForegroundColor => ToColor(FindColorValue("Foreground", DefaultForegroundColor));

    /// <summary>
    /// Scales with the font: size 16 gives 16 × 1.125 + 1 = 19.
    /// </summary>
    public double ToggleButtonSize => FontSize * 1.125 + 1;

    public Color ToggleButtonFillColor =>
        ToColor(FindColorValue(nameof(ToggleButtonFillColor), DefaultToggleButtonFillColor));

    public Color ToggleButtonColor => ToColor(FindColorValue(nameof(ToggleButtonColor), DefaultToggleButtonColor));

    public int ToggleButtonThickness =>
        (int)FindEnumValue(nameof(ToggleButtonThickness), DomainLayer.Enums.ToggleButtonThickness.Thickness1);

    /// <summary>
    /// Integer division, so font size 16 gives a margin of 5.
    /// </summary>
    public int TextMargin => FontSize / TextMarginCoefficient;

    public double CellWidth => FindLongValue(nameof(CellWidth), 20);

    public double CellHeight => FindLongValue(nameof(CellHeight), 20);

    /// <summary>
    /// Read from the ControlOrientation property, not from a property named
    /// ToggleButtonsOrientation, and converted to the member name, such as Vertical.
    /// </summary>
    public string ToggleButtonsOrientation => FindEnumValue(
        nameof(ControlOrientation),
        ControlOrientation.Vertical).ToString();
    
    /// <summary>
    /// Returns a new single-item list holding the localized Text resource on every read.
    /// </summary>
    public List<string> StringList => new () { Resources.Text };
}
