/*
 * Sets up the string group editor for toggle buttons. It reads the ToggleButtonsType property from
 * the grid's selected object to pick the range validator and the value column header. It also
 * marks the variable type as hardware button and reports a maximum capacity of 32. Check-box
 * toggles accept bound values 0 to 31, which is 32 values, the same as the capacity, and show a
 * bit-number header.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public sealed class ToggleButtonStringGroupEditor : BaseStringGroupEditor
{
    protected override IBindedVariableRangeValueValidator CreateValidator()
    {
        // The property is looked up by name on every call. A missing property or a null value
        // throws instead of falling back to a default.
        var toggleButtonsType = this.PropertyGridViewModelDecorator.GetProperty("ToggleButtonsType")?.Value;

        if (toggleButtonsType is null)
        {
            throw new InvalidOperationException();
        }

        return new ToggleButtonStringRangeValueValidator((ToggleButtonsType)toggleButtonsType);
    }

    protected override VariableType GetVariableType() => VariableType.HardwareButton;

    protected override int GetMaxCapacity() => 32;

    protected override string GetValueHeader()
    {
        var toggleButtonsType = this.PropertyGridViewModelDecorator.GetProperty("ToggleButtonsType")?.Value;

        if (toggleButtonsType is null)
        {
            throw new InvalidOperationException();
        }

        return (ToggleButtonsType)toggleButtonsType == ToggleButtonsType.CheckBox ? Resources.BitNumberHeader : Resources.DynamicStringValueHeader;
    }

    protected override string GetNameHeader() => Resources.Text;
}

internal class ToggleButtonStringRangeValueValidator : IBindedVariableRangeValueValidator
{
    /// <summary>
    /// With 0 included, this allows 32 values.
    /// </summary>
    private const uint maxValueForCheckBox = 31;

    private readonly ToggleButtonsType _toggleButtonsType;

    internal ToggleButtonStringRangeValueValidator(ToggleButtonsType toggleButtonsType)
    {
        _toggleButtonsType = toggleButtonsType;
    }

    /// <summary>
    /// Returns an empty string for a valid value and a formatted range message otherwise. The row
    /// view model treats any non-empty result as an error.
    /// </summary>
    public string IsValid(uint value)
    {
        // For check boxes, 31 passes, while 32 returns the range message formatted with bounds 0
        // and 31.
        if (_toggleButtonsType == ToggleButtonsType.CheckBox)
        {
            if (value <= maxValueForCheckBox) return string.Empty;

            // ReSharper disable once UseStringInterpolation
            return string.Format(Resources.ErrorValueRangeWithoutBold, 0u, maxValueForCheckBox);
        }
        if (value <= uint.MaxValue) return string.Empty;

        // ReSharper disable once UseStringInterpolation
        return string.Format(Resources.ErrorValueRangeWithoutBold, 0u, uint.MaxValue);
    }
}
