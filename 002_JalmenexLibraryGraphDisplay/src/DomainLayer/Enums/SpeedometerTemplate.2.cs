/*
 * Lists speedometer layouts, each named through a localization resource key.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

public enum SpeedometerTemplate
{
    [LocalizableDescription(nameof(LocalizationStrings.Circle))]
    Circle,
    [LocalizableDescription(nameof(LocalizationStrings.CircleSector))]
    Sector,
    /// <summary>
    /// Dial uses the same CircleSector key as Sector, so both show the same display text.
    /// </summary>
    [LocalizableDescription(nameof(LocalizationStrings.CircleSector))]
    Dial
}
