/*
 * Shape of the legacy clipboard marker: a version, a visualization type, and control and image
 * lists that default to empty and whose element types have no members.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;

internal sealed class LegacyClipboardMarkerStoreModel
{
    public string Version { get; init; } = string.Empty;

    public string VisualizationType { get; init; } = string.Empty;

    public IReadOnlyList<LegacyControlStoreModel> Controls { get; init; } = Array.Empty<LegacyControlStoreModel>();

    public IReadOnlyList<LegacyImageStoreModel> Images { get; init; } = Array.Empty<LegacyImageStoreModel>();
}

internal sealed class LegacyControlStoreModel
{
}

internal sealed class LegacyImageStoreModel
{
}
