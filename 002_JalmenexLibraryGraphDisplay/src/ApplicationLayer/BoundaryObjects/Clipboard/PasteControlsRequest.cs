/*
 * Bundles everything one paste of controls onto a screen needs: the control models, the resources
 * they use, the target screen id, a paste operation number and optional source metadata. The
 * constructor rejects null controls or resources but accepts empty collections. It stores the
 * metadata as given, so it may stay null.
 */
using Jalmenex.LibraryGraphDisplay.Editors;
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    internal sealed class PasteControlsRequest
    {
        public IReadOnlyCollection<VisualizationResourceData> Resources { get; }

        public IReadOnlyCollection<ControlModel> Controls { get; }

        public Guid TargetScreenId { get; }

        /// <summary>
        /// Stored exactly as passed; no range is checked here.
        /// </summary>
        public int PasteOperationNumber { get; }

        public GraphicControlsSourceMetadata SourceMetadata { get; }

        public PasteControlsRequest(
            IReadOnlyCollection<ControlModel> controls,
            IReadOnlyCollection<VisualizationResourceData> resources,
            Guid targetScreenId,
            int pasteOperationNumber,
            GraphicControlsSourceMetadata sourceMetadata = null)
        {
            Controls = controls ?? throw new ArgumentNullException(nameof(controls));
            Resources = resources ?? throw new ArgumentNullException(nameof(resources));
            TargetScreenId = targetScreenId;
            PasteOperationNumber = pasteOperationNumber;
            SourceMetadata = sourceMetadata;
        }
    }
}
