/*
 * Holds the top-level shape of a graphic-controls clipboard payload: a schema number, version
 * text, the visual-objects resource id, the copied controls, their resources and optional source
 * metadata.
 */
using System;
using System.Collections.Generic;

using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard
{
    internal sealed class ClipboardStoreModel
    {
        public int SchemaVersion { get; init; }
        public string Version { get; init; } = string.Empty;
        public string VisualObjectsResourceId { get; init; } = string.Empty;
        /// <summary>
        /// Both lists default to empty arrays, so a payload missing these keys gives empty lists
        /// rather than null.
        /// </summary>
        public IReadOnlyList<ControlStoreModel> Controls { get; init; } = Array.Empty<ControlStoreModel>();
        public IReadOnlyList<BaseResourceStoreModel> Resources { get; init; } = Array.Empty<BaseResourceStoreModel>();

        public LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard.GraphicControlsSourceMetadata? SourceMetadata { get; init; }
    }
}
