/*
 * Reads the V2 clipboard format. CanRead checks for the V2 key. Read takes that entry as a string
 * and passes it, with the visualization root, to the injected serializer, which rebuilds the
 * controls, resources and metadata.
 */
using System;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

internal sealed class GraphicControlsClipboardReaderV2 : IGraphicControlsClipboardReader
{
    private readonly IClipboardTool _clipboardTool;
    private readonly IGraphicControlsClipboardSerializer _graphicControlsClipboardSerializer;

    public GraphicControlsClipboardReaderV2(IClipboardTool clipboardTool,
        IGraphicControlsClipboardSerializer graphicControlsClipboardSerializer)
    {
        _clipboardTool = clipboardTool ?? throw new ArgumentNullException(nameof(clipboardTool));
        _graphicControlsClipboardSerializer = graphicControlsClipboardSerializer ??
                                              throw new ArgumentNullException(
                                                  nameof(graphicControlsClipboardSerializer));
    }

    public bool CanRead()
    {
        // Only the key's presence is checked; the payload itself is not inspected until Read.
        return _clipboardTool.ContainsData("Jalmenex.GraphicalControlFormat.V2");
    }

    public GraphicControlsClipboardData Read(IVisualizationRoot visualizationRoot)
    {
        if (visualizationRoot == null)
            throw new ArgumentNullException(nameof(visualizationRoot));

        // The entry is cast straight to string, so a payload of another type throws
        // InvalidCastException here.
        var data = (string)_clipboardTool.GetData("Jalmenex.GraphicalControlFormat.V2");

        return _graphicControlsClipboardSerializer.Deserialize(data, visualizationRoot);
    }
}
