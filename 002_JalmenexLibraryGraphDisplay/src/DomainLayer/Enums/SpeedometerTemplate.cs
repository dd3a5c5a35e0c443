/*
 * Speedometer shape templates (circle, sector and dial), labeled through localizable description
 * keys.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums
{
    public enum SpeedometerTemplate
    {
        [LocalizableDescription("Circle")]
        Circle,

        [LocalizableDescription("CircleSector")]
        Sector,

        [LocalizableDescription("CircleSector")]
        Dial,
    }
}
