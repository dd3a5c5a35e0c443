/*
 * Abstract style preview for variable editor controls. Each property looks up its style value by
 * name, falls back to a fixed default when the style has none, and converts it for binding.
 * Padding is computed from the resolved border thickness, so it follows that setting.
 */
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Properties;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal abstract class VariableEditorStyleViewModel : FontSizeControlStyleViewModel
{
    private const long DefaultForegroundColor = 0xFF_00_00_00;
    private const long DefaultBackgroundColor = 0xFF_F2_F2_F2;
    private const long DefaultBorderColor = 0xFF_00_00_00;

    protected VariableEditorStyleViewModel(
        string controlType,
        string displayName,
        string description,
        string? imageResourceName,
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

    /// <summary>
    /// Shows the placeholder text for an empty variable. Subclasses may override it.
    /// </summary>
    public virtual string Text
        => Resources.EmptyVariable;

    public System.Windows.HorizontalAlignment HorizontalAlignment
        => AlignmentConverter.ToHorizontalAlignment(
            FindEnumValue(
                "HorizontalAlignment",
                Enums.HorizontalAlignment.Center));

    public Color ForegroundColor
        => ToColor(FindColorValue("Foreground", DefaultForegroundColor));

    /// <summary>
    /// Both the color and the visibility flag go to GetBackgroundColor. The flag defaults to true
    /// when the style does not define it.
    /// </summary>
    public Color BackgroundColor
        => GetBackgroundColor(
            FindColorValue("BackgroundColor", DefaultBackgroundColor),
            FindBooleanValue("IsBackgroundVisible", true));

    /// <summary>
    /// The enum value is cast to int, so the thickness is the enum member's underlying number.
    /// Thickness1 is used when the style sets none.
    /// </summary>
    public override int BorderThickness
        => (int)FindEnumValue("BorderThickness", DomainLayer.Enums.BorderThickness.Thickness1);

    public Color BorderColor
        => ToColor(FindColorValue("BorderColor", DefaultBorderColor));

    /// <summary>
    /// Padding is derived from the resolved BorderThickness, so a style change to the border also
    /// changes the text padding.
    /// </summary>
    public override Thickness Padding
        => CalculateTextPadding(BorderThickness);
}
