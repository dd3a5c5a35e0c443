/*
 * Turns controls, their resources and source metadata into a string, and parses such a string back
 * into clipboard data bound to a visualization root.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.Editors;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

internal interface IGraphicControlsClipboardSerializer
{
    string Serialize(IEnumerable<ControlModel> controls,
        IEnumerable<VisualizationResourceData> resources,
        GraphicControlsSourceMetadata sourceContext);

    /// <summary>
    /// Nullable result: callers must handle a string that does not yield data.
    /// </summary>
    GraphicControlsClipboardData? Deserialize(string data, IVisualizationRoot visualizationRoot);
}
