/*
 * Display formats for a parameter: decimal, list or tumbler, plus None, which has the value 0.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums
{
    public enum ParameterDisplayFormat
    {
        /// <summary>
        /// None has no description attribute, unlike the other members.
        /// </summary>
        None,
        [LocalizableDescription("ParameterFormatAsDecimal")]
        Decimal,
        [LocalizableDescription("ParameterFormatAsList")]
        List,
        [LocalizableDescription("ParameterFormatAsTumbler")]
        Tumbler
    }
}
