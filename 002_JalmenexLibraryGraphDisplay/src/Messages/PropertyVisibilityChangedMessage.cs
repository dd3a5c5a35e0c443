/*
 * Carries one control Guid, exposed as a public mutable field rather than a property.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class PropertyVisibilityChangedMessage
	{
        public Guid ControlId;

        public PropertyVisibilityChangedMessage(Guid controlId)
        {
            this.ControlId = controlId;
        }
    }
}
