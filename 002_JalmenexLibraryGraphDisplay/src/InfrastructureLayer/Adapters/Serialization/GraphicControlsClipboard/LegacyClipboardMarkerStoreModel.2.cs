/*
 * Defines the legacy clipboard marker: version and visualization type strings plus lists of legacy
 * controls and images. Those entry classes have no members, so each entry serializes as an empty
 * object.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard
{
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
}
