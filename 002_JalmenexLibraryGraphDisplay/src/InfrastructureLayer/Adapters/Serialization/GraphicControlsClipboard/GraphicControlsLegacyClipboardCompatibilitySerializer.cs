/*
 * Produces the indented JSON marker written for older clipboard readers. The marker carries the
 * serializer version and the display's visual objects resource name, with empty control and image
 * lists.
 */
using System.Text.Json;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;

internal sealed class GraphicControlsLegacyClipboardCompatibilitySerializer : IGraphicControlsLegacyClipboardCompatibilitySerializer
{
    private readonly IDisplayDescriptor _descriptor;
    private readonly Version _serializerVersion;

    public GraphicControlsLegacyClipboardCompatibilitySerializer(IDisplayDescriptor descriptor, Version serializerVersion)
    {
        _descriptor = descriptor ?? throw new ArgumentNullException(nameof(descriptor));
        _serializerVersion = serializerVersion ?? throw new ArgumentNullException(nameof(serializerVersion));
    }

    /// <summary>
    /// Uses plain options without the clipboard converters; for a serializer version of 1.2, the
    /// Version field reads "1.2", because Version.ToString prints only the components that were
    /// given.
    /// </summary>
    public string Serialize() => JsonSerializer.Serialize(new LegacyClipboardMarkerStoreModel
    {
        Version = _serializerVersion.ToString(),
        VisualizationType = _descriptor.ResourceVisualObjects
    }, new JsonSerializerOptions { WriteIndented = true });
}
