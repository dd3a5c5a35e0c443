using System;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents the rule that define whether 
/// to take into account the alpha channel of the color property for a filled figure.
/// </summary>
public class FillAlphaRule : IStylePropertyRule
{
    /// <summary>
    /// This mask keeps the low 24 RGB bits and zeroes the alpha byte. For example, 0xFF888888 &amp;
    /// 0xFFFFFF = 0x888888.
    /// </summary>
    private const long AlphaZeroMask = 0xFFFFFF;
    
    /// <inheritdoc />
    public bool CanApply(ControlModel control, string propertyName)
        => control?.TryGetProperty("IsFilled") != null &&
           propertyName is "Color" or "ColorFalse";

    /// <inheritdoc />
    public object Apply(ControlModel control, string propertyName, object value)
    {
        if (value == null || !CanApply(control, propertyName))
        {
            return value;
        }

        // The IsFilled value must be a bool, or this cast throws.
        if (!(bool)control.TryGetProperty("IsFilled")!.Value)
        {
            // An unfilled figure gets a fully transparent fill color, returned as a long.
            return Convert.ToInt64(value) & AlphaZeroMask;
        }

        return value;
    }
}
