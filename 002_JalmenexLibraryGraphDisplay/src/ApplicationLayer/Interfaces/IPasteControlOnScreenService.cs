/*
 * Carries out one paste request, placing its controls into the given control host.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IPasteControlOnScreenService
    {
        void Paste(PasteControlsRequest request, IControlHost controlHost);
    }
}
