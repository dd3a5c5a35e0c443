/*
 * A string-group editor for toggle buttons that always uses ParamType_4, so rows can be added and
 * removed, with at most 32 rows. The element's "ToggleButtonsType" decides both the value column
 * header and the allowed range. The CheckBox type uses bit numbers from 0 to 31, and every other
 * type accepts any uint.
 */
using System;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public sealed class ToggleButtonStringGroupEditor : BaseStringGroupEditor
{
    protected override IBindedVariableRangeValueValidator CreateValidator()
    {
        // Throws InvalidOperationException if the element has no "ToggleButtonsType" property or
        // its value is null. GetValueHeader reads it the same way.
        var toggleButtonsType =
            (ToggleButtonsType) (PropertyGridViewModelDecorator.GetProperty("ToggleButtonsType")?.Value ??
                                 throw new InvalidOperationException());
        return new ToggleButtonStringRangeValueValidator(toggleButtonsType);
    }

    protected override GraphicInterfaces.VariableType GetVariableType()
    {
        return GraphicInterfaces.VariableType.ParamType_4;
    }

    protected override int GetMaxCapacity()
    {
        return 32;
    }

    protected override string GetValueHeader()
    {
        var toggleButtonsType =
            (ToggleButtonsType) (PropertyGridViewModelDecorator.GetProperty("ToggleButtonsType")?.Value ??
                                 throw new InvalidOperationException());
        return toggleButtonsType != ToggleButtonsType.CheckBox
            ? Resources.DynamicStringValueHeader
            : Resources.BitNumberHeader;
    }

    protected override string GetNameHeader()
    {
        return Resources.Text;
    }
}

internal class ToggleButtonStringRangeValueValidator : IBindedVariableRangeValueValidator
{
    /// <summary>
    /// The range 0 to 31 gives 32 distinct bit numbers, matching the 32-row limit, so each row can
    /// take its own bit.
    /// </summary>
    private const uint maxValueForCheckBox = 31;
    private readonly ToggleButtonsType _toggleButtonsType;

    internal ToggleButtonStringRangeValueValidator(ToggleButtonsType toggleButtonsType)
    {
        _toggleButtonsType = toggleButtonsType;
    }

    public string IsValid(uint value)
    {
        // For CheckBox, a value such as 40 yields the range message formatted with 0 and 31. For
        // other types every uint passes, so an empty string is returned.
        if (_toggleButtonsType == ToggleButtonsType.CheckBox)
        {
            return value is >= uint.MinValue and <= maxValueForCheckBox
                ? string.Empty
                : string.Format(Resources.ErrorValueRangeWithoutBold, uint.MinValue, maxValueForCheckBox);
        }
        
        return value is >= uint.MinValue and <= uint.MaxValue
            ? string.Empty
            : string.Format(Resources.ErrorValueRangeWithoutBold, uint.MinValue, uint.MaxValue);
    }
}
