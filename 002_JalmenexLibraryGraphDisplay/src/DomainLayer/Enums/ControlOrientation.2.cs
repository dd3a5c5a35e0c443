/*
 * Lists the two control layout orientations, each tagged with a localization resource key that
 * supplies its display text.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

public enum ControlOrientation
{
    [LocalizableDescription(nameof(LocalizationStrings.ToggleOrientationHorizontal))]
    Horizontal,
    [LocalizableDescription(nameof(LocalizationStrings.ToggleOrientationVertical))]
    Vertical
}
