/*
 * Backlight timeout choices for the screen. Each member names a resource key for its displayed
 * text, and declaration order fixes the values 0 to 5 that are sent to the device as a byte.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.SymbolScreen.Properties;

namespace Jalmenex.SymbolScreen.Enums
{
    public enum BackLight
    {
        [MultilingualDescription("BacklightTurnOff")]
        TurnOff,
        [MultilingualDescription("Backlight10Sec")]
        Active10Sec,
        [MultilingualDescription("Backlight30Sec")]
        Active30Sec,
        [MultilingualDescription("Backlight1Min")]
        Active1Min,
        [MultilingualDescription("Backlight10Min")]
        Active10Min,
        [MultilingualDescription("BacklightAlwaysOn")]
        AlwaysOn
    }
}
