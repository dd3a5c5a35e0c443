/*
 * An immutable message holding one control Guid, settable only through the constructor.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal sealed class ImageSizeChangedMessage
    {
        public ImageSizeChangedMessage(Guid controlId)
        {
            ControlId = controlId;
        }

        public Guid ControlId { get; }
    }
}
