/*
 * Serializable shape of a clipboard payload of graphic controls: a schema number, source metadata,
 * a version string, a resource id, and the controls and resources being copied.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;

internal sealed class ClipboardStoreModel
{
    public int SchemaVersion { get; init; }

    /// <summary>
    /// Null unless set; the default! only silences the nullable warning.
    /// </summary>
    public GraphicControlsSourceMetadata SourceMetadata { get; init; } = default!;

    public string Version { get; init; } = string.Empty;

    public string VisualObjectsResourceId { get; init; } = string.Empty;

    /// <summary>
    /// Both lists default to empty, so a payload that omits them reads as having no controls or
    /// resources.
    /// </summary>
    public IReadOnlyList<ControlStoreModel> Controls { get; init; } = Array.Empty<ControlStoreModel>();

    public IReadOnlyList<BaseResourceStoreModel> Resources { get; init; } = Array.Empty<BaseResourceStoreModel>();
}
