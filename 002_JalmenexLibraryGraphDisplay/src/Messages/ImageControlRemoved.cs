/*
 * A public immutable message carrying one control Guid set in its constructor.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    public sealed class ImageControlRemoved
    {
        public Guid ControlId { get; }

        public ImageControlRemoved(Guid controlId)
        {
            ControlId = controlId;
        }
    }
}
