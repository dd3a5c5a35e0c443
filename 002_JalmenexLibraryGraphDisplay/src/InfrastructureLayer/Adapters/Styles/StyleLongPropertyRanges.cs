/*
 * Maps a control type and a property name to a minimum and maximum for integer style properties,
 * with a shared default for every other pair.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;

internal static class StyleLongPropertyRanges
{
    /// <summary>
    /// Both names must match exactly, case included; any other pair, nulls too, gets (0, 65535).
    /// ("SpeedometerModel", "MajorTicksCount") gives (2, 21), but ("SpeedometerModel",
    /// "CornerRadius") gets the default.
    /// </summary>
    public static (int MinValue, int MaxValue) Get(string controlType, string propertyName)
    {
        switch (controlType)
        {
            case "ButtonModel" when propertyName == "CornerRadius":
                return (0, 65535);
            case "PolygonModel" when propertyName == "RotateAngle":
                return (0, 359);
            case "SpeedometerModel" when propertyName == "MajorTicksLength":
                return (0, 100);
            case "SpeedometerModel" when propertyName == "MajorTicksCount":
                return (2, 21);
            case "SpeedometerModel" when propertyName == "AdditionalTicksCount":
                return (0, 10);
            // Both cell sizes share the lower bound 1 instead of the default 0.
            case "ToggleButtonsModel" when propertyName == "CellHeight":
            case "ToggleButtonsModel" when propertyName == "CellWidth":
                return (1, 65535);
            default:
                return (0, 65535);
        }
    }
}
