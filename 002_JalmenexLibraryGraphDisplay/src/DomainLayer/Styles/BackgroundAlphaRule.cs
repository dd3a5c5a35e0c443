/*
 * A style rule that makes a control's background color fully transparent when its
 * IsBackgroundVisible property is false.
 */
using System;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

public class BackgroundAlphaRule : IStylePropertyRule
{
    private const long AlphaZeroMask = 0x00FFFFFFL;

    public bool CanApply(ControlModel? control, string propertyName)
    {
        // Applies only to the BackgroundColor property of a control that has an
        // IsBackgroundVisible property.
        return control?.TryGetProperty("IsBackgroundVisible") != null
               && propertyName == "BackgroundColor";
    }

    public object? Apply(ControlModel control, string propertyName, object? value)
    {
        if (value is null || !CanApply(control, propertyName))
        {
            return value;
        }

        bool isBackgroundVisible = (bool)(control.TryGetProperty("IsBackgroundVisible")!).Value!;

        if (!isBackgroundVisible)
        {
            // The mask clears the top byte and keeps the low 24 bits. For example, 0xFF112233
            // becomes 0x00112233.
            return Convert.ToInt64(value) & AlphaZeroMask;
        }

        return value;
    }
}
