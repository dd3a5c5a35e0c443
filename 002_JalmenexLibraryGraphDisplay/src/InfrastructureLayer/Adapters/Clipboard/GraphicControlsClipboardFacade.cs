/*
 * Puts graphic controls on the clipboard in two formats at once and reads them back through a list
 * of readers. Write serializes the controls, resources and source metadata into the V2 format and
 * puts the legacy serializer's payload beside it. ContainsData and Read ask the readers in turn.
 * Read returns the result of the first reader that can read, or empty data when none can.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

internal sealed class GraphicControlsClipboardFacade : IGraphicControlsClipboardFacade
{
    /// <summary>
    /// Readers in the order they were injected; that order decides which format wins in Read when
    /// several are present on the clipboard.
    /// </summary>
    private readonly IReadOnlyCollection<IGraphicControlsClipboardReader> _readers;
    private readonly IGraphicControlsClipboardSerializer _graphicControlsClipboardSerializer;
    private readonly IGraphicControlsLegacyClipboardCompatibilitySerializer _legacyCompatibilitySerializer;
    private readonly IClipboardTool _clipboardTool;

    public GraphicControlsClipboardFacade(IEnumerable<IGraphicControlsClipboardReader> readers,
        IGraphicControlsClipboardSerializer graphicControlsClipboardSerializer,
        IGraphicControlsLegacyClipboardCompatibilitySerializer legacyCompatibilitySerializer,
        IClipboardTool clipboardTool)
    {
        if (readers == null)
            throw new ArgumentNullException(nameof(readers));

        // Copied once, so the injected sequence is enumerated a single time and the reader order
        // stays fixed for the facade's lifetime.
        _readers = readers.ToArray();
        _graphicControlsClipboardSerializer = graphicControlsClipboardSerializer ??
                                              throw new ArgumentNullException(
                                                  nameof(graphicControlsClipboardSerializer));
        _legacyCompatibilitySerializer = legacyCompatibilitySerializer ??
                                         throw new ArgumentNullException(
                                             nameof(legacyCompatibilitySerializer));
        _clipboardTool = clipboardTool ?? throw new ArgumentNullException(nameof(clipboardTool));
    }

    public void Write(IReadOnlyCollection<ControlModel> controls,
        IReadOnlyCollection<VisualizationResourceData> resources,
        GraphicControlsSourceMetadata sourceMetadata)
    {
        if (controls == null)
            throw new ArgumentNullException(nameof(controls));

        if (sourceMetadata == null)
            throw new ArgumentNullException(nameof(sourceMetadata));

        // Both keys go into one dictionary so a single SetData call places the V2 and legacy
        // formats on the clipboard together.
        var dataPortions = new Dictionary<string, object>
        {
            ["Jalmenex.GraphicalControlFormat.V2"] =
                _graphicControlsClipboardSerializer.Serialize(controls, resources, sourceMetadata),
            ["Jalmenex.GraphicalControlFormat"] = _legacyCompatibilitySerializer.Serialize()
        };

        _clipboardTool.SetData(dataPortions);
    }

    public bool ContainsData()
    {
        // True as soon as one reader reports its format; readers after it are not asked.
        return _readers.Any(reader => reader.CanRead());
    }

    public GraphicControlsClipboardData Read(Jalmenex.GraphicInterfaces.IVisualizationRoot visualizationRoot)
    {
        if (visualizationRoot == null)
            throw new ArgumentNullException(nameof(visualizationRoot));

        // First match wins: with both formats present, whichever reader comes earlier in _readers
        // does the read.
        foreach (var reader in _readers)
            if (reader.CanRead())
                return reader.Read(visualizationRoot);

        // No reader recognised the clipboard, so the caller gets empty data instead of an
        // exception.
        return GraphicControlsClipboardData.AsEmpty();
    }
}
