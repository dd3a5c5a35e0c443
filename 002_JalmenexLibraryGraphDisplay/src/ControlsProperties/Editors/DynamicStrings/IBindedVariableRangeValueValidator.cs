/*
 * Checks an unsigned value against a bound variable's range and returns the outcome as a string.
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings
{
    public interface IBindedVariableRangeValueValidator
    {
        string IsValid(uint value);
    }
}
