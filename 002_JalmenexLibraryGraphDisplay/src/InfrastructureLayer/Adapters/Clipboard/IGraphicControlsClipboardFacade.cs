/*
 * Copies controls with their resources and source metadata to the clipboard, and reads them back
 * against a visualization root.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.Editors;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

internal interface IGraphicControlsClipboardFacade
{
    void Write(
        IReadOnlyCollection<ControlModel> controls,
        IReadOnlyCollection<VisualizationResourceData> resources,
        GraphicControlsSourceMetadata sourceMetadata);

    bool ContainsData();

    /// <summary>
    /// Nullable result: callers must handle a paste that yields no data.
    /// </summary>
    GraphicControlsClipboardData? Read(IVisualizationRoot visualizationRoot);
}
