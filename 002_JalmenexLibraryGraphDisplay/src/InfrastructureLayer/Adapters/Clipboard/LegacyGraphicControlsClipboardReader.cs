/*
 * Reads the older clipboard format through the persistency model serializer, which rebuilds the
 * controls against the visualization root. This format carries controls only, so the result has no
 * resources and null source metadata. A payload with no controls becomes empty data.
 */
using System;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

internal sealed class LegacyGraphicControlsClipboardReader : IGraphicControlsClipboardReader
{
    private readonly IClipboardTool _clipboardTool;
    private readonly IPersistencyModelSerializer _persistencyModelSerializer;

    public LegacyGraphicControlsClipboardReader(IClipboardTool clipboardTool,
        IPersistencyModelSerializer persistencyModelSerializer)
    {
        _clipboardTool = clipboardTool ?? throw new ArgumentNullException(nameof(clipboardTool));
        _persistencyModelSerializer = persistencyModelSerializer ??
                                      throw new ArgumentNullException(
                                          nameof(persistencyModelSerializer));
    }

    public bool CanRead()
    {
        // Responds to the legacy key, which the facade's Write also fills, so a V2 copy makes this
        // check true as well.
        return _clipboardTool.ContainsData("Jalmenex.GraphicalControlFormat");
    }

    public GraphicControlsClipboardData Read(IVisualizationRoot visualizationRoot)
    {
        if (visualizationRoot == null)
            throw new ArgumentNullException(nameof(visualizationRoot));

        var data = (string)_clipboardTool.GetData("Jalmenex.GraphicalControlFormat");
        var controls = _persistencyModelSerializer.DeserializeControls(data, visualizationRoot)
            .Controls
            .ToList();

        // An empty control list maps to AsEmpty rather than to data holding zero controls.
        return controls.Count == 0
            ? GraphicControlsClipboardData.AsEmpty()
            : new GraphicControlsClipboardData(
                controls,
                Array.Empty<VisualizationResourceData>(),
                null);
    }
}
