/*
 * Distinguishes a simulated push-button display from a touch screen display.
 */
namespace Jalmenex.LibraryGraphDisplay.Enums;

public enum SimulationDisplayType
{
    PushButtonDisplay,
    TouchScreenDisplay
}
