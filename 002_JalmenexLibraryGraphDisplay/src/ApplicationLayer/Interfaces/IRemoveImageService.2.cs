/*
 * Contract that removes a control's images, given the control's Guid and its image hashes.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IRemoveImageService
    {
        void RemoveImage(Guid controlId, IEnumerable<string> controlImageHashes);
    }
}
