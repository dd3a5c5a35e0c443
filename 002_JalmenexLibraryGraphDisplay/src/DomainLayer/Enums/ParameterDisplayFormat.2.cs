/*
 * Lists the ways a parameter value can be shown, each real format tagged with a localization key.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

public enum ParameterDisplayFormat
{
    /// <summary>
    /// None is explicitly zero and has no description, so it is the default value and has no
    /// display text; Decimal, List and Tumbler follow as one, two and three.
    /// </summary>
    None = 0,
    [LocalizableDescription(nameof(LocalizationStrings.ParameterFormatAsDecimal))]
    Decimal,
    [LocalizableDescription(nameof(LocalizationStrings.ParameterFormatAsList))]
    List,
    [LocalizableDescription(nameof(LocalizationStrings.ParameterFormatAsTumbler))]
    Tumbler
}
