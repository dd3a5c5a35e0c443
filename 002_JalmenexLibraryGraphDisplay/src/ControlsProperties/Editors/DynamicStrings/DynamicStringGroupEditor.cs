/*
 * A concrete string-group editor whose variable type is read from the edited element's
 * "VariableType" property and whose rows are limited to 128. Its range validator accepts every
 * uint binding value.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public sealed class DynamicStringGroupEditor : BaseStringGroupEditor
{
    protected override IBindedVariableRangeValueValidator CreateValidator()
    {
        return new DynamicStringRangeValueValidator();
    }

    protected override GraphicInterfaces.VariableType GetVariableType()
    {
        // Throws InvalidOperationException if the decorator has no "VariableType" property or its
        // value is null.
        return (GraphicInterfaces.VariableType)(PropertyGridViewModelDecorator.GetProperty("VariableType")?.Value ??
                                                       throw new InvalidOperationException());
    }

    protected override int GetMaxCapacity()
    {
        return 128;
    }

    protected override string GetValueHeader()
    {
        return Resources.DynamicStringValueHeader;
    }
    
    protected override string GetNameHeader()
    {
        return Resources.Text;
    }
}

/// <summary>
/// Every uint lies between uint.MinValue and uint.MaxValue, so IsValid returns an empty string for
/// any input and the formatted error is never produced.
/// </summary>
internal class DynamicStringRangeValueValidator : IBindedVariableRangeValueValidator
{
    public string IsValid(uint value)
    {
        if ((uint.MinValue <= value) && (value <= uint.MaxValue))
            return string.Empty;
        return string.Format(Resources.ErrorValueRangeWithoutBold, uint.MinValue, uint.MaxValue);
    }
}
