/*
 * A style rule that limits a button's corner radius to half of its shorter side. For a circle-type
 * button, it forces the radius to that maximum.
 */
using System;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

public class ButtonCornerRadiusRule : IStylePropertyRule
{
    public bool CanApply(ControlModel? control, string propertyName)
    {
        return control is
               {
                   Type: "ButtonModel"
               } && propertyName == "CornerRadius";
    }

    public object? Apply(ControlModel control, string propertyName, object? value)
    {
        if (value is null || !CanApply(control, propertyName))
        {
            return value;
        }

        double width = GetSide(control, "Width");
        double height = GetSide(control, "Height");

        // For example, width 100 and height 60 give a maximum of 30, because the division result
        // is truncated to a whole number.
        long maxRadius = (long)(Math.Min(width, height) / 2);

        // Continuing the example, a requested radius of 40 becomes 30 and a radius of 10 stays 10.
        // A circle button gets 30 whatever was requested.
        return IsCircle(control)
            ? maxRadius
            : Math.Min(Convert.ToInt64(value), maxRadius);
    }

    private static double GetSide(ControlModel control, string propertyName)
    {
        // A missing side counts as 0, which makes the maximum radius 0.
        return Convert.ToDouble(control.TryGetProperty(propertyName)?.Value ?? 0d);
    }

    private static bool IsCircle(ControlModel control)
    {
        object? value = control.TryGetProperty("ButtonType")?.Value;
        // A ButtonType of 1 marks a circle. A missing value is not a circle.
        return value != null && Convert.ToInt32(value) == 1;
    }
}
