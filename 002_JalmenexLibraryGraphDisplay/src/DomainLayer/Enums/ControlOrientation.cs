/*
 * Horizontal and vertical control orientation, each labeled through a localizable description key.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums
{
    public enum ControlOrientation
    {
        [LocalizableDescription("ToggleOrientationHorizontal")]
        Horizontal,

        [LocalizableDescription("ToggleOrientationVertical")]
        Vertical
    }
}
