/*
 * Removes images from a control, given its id and the image hashes it uses.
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
