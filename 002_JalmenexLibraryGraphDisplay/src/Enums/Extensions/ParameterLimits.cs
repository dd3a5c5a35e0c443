/*
 * Groups constant bounds for parameter precision and for integer and floating-point character
 * counts.
 */
namespace Jalmenex.LibraryGraphDisplay.Enums.Extensions;

internal static class ParameterLimits
{
    public const int MinPrecision = 0;
    public const int MaxPrecision = 7;
    public const int MinCharactersCount = 1;
    public const int MaxIntegerCharactersCount = 10;
    public const int MaxFloatCharactersCount = 10;
}
