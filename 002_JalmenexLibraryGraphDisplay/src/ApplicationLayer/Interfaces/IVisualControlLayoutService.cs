/*
 * Reads and changes the geometry of visual control models: looking up bounds, shifting by X and Y
 * offsets, and scaling around an origin.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IVisualControlLayoutService
    {
        ControlBoundsData GetBounds(VisualControlModel control);

        void Align(VisualControlModel control, double shiftX, double shiftY);

        /// <summary>
        /// Coordinates and sizes take separate scale factors.
        /// </summary>
        void Scale(VisualControlModel control, double originX, double originY, double coordinateScale, double sizeScale);
    }
}
