/*
 * Checks whether the clipboard holds readable control data and reads it for a visualization root;
 * the read result may be null.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

internal interface IGraphicControlsClipboardReader
{
    bool CanRead();

    GraphicControlsClipboardData? Read(IVisualizationRoot visualizationRoot);
}
