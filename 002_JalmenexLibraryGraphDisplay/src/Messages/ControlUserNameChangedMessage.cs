/*
 * An immutable message pairing a control's Guid with a title string, both fixed at construction.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class ControlUserNameChangedMessage
    {
        public Guid ControlId { get; }

        public string Title { get; }

        public ControlUserNameChangedMessage(Guid controlId, string title)
        {
            ControlId = controlId;
            Title = title;
        }
    }
}
