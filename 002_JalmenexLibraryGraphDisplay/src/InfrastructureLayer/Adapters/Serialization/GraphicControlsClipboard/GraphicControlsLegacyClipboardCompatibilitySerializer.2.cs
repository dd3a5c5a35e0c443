/*
 * Produces an indented JSON marker in the legacy clipboard shape. It carries only the serializer
 * version text and the descriptor's visual-objects resource, and its Controls and Images come out
 * as empty arrays.
 */
using System;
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

    public string Serialize()
    {
        // Version.ToString gives only the defined parts, e.g. a Version of 1.2 is written as
        // "1.2".
        var model = new LegacyClipboardMarkerStoreModel
        {
            Version = _serializerVersion.ToString(),
            VisualizationType = _descriptor.ResourceVisualObjects
        };

        // Plain options are built on each call with none of the custom converters from
        // ClipboardJsonSerializerOptionsFactory.
        return System.Text.Json.JsonSerializer.Serialize(model, new JsonSerializerOptions
        {
            WriteIndented = true
        });
    }
}
