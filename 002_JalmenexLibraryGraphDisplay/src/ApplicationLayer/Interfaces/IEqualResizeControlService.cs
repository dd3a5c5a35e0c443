/*
 * Auto-sizes a control from its changed side, the side that depends on it, and its X and Y
 * coordinate properties.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IEqualResizeControlService
    {
        void AutoSize(
            BasePropertyElement changedSide,
            BasePropertyElement dependedSide,
            BasePropertyElement coordinateX,
            BasePropertyElement coordinateY);
    }
}
