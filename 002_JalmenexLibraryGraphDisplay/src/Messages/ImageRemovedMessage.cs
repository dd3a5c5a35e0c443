/*
 * Pairs a control's Guid with a list of hash strings, copied to an array at construction so the
 * list cannot change afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal sealed class ImageRemovedMessage
    {
        public Guid RemovedControlId { get; }

        public IReadOnlyList<string> RemovedImageHash { get; }

        public ImageRemovedMessage(Guid removedControlId, IEnumerable<string> removedImageHash)
        {
            RemovedControlId = removedControlId;
            RemovedImageHash = removedImageHash.ToArray();
        }
    }
}
