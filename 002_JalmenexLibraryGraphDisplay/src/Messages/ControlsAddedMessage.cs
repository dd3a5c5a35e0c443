/*
 * Holds control Guids copied with ToArray at construction; a null sequence throws
 * ArgumentNullException there.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal sealed class ControlsAddedMessage
    {
        public IReadOnlyCollection<Guid> ControlIds { get; }

        public ControlsAddedMessage(IEnumerable<Guid> controlIds)
        {
            ControlIds = controlIds.ToArray();
        }
    }
}
