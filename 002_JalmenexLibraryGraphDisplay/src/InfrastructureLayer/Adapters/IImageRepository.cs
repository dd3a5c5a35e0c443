/*
 * Internal contract whose Initialize takes a read-only collection of persistence images and whose
 * LoadAllImages returns images as a sequence.
 */
using Jalmenex.LibraryGraphDisplay.Persistency;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters
{
    interface IImageRepository
    {
        void Initialize(IReadOnlyCollection<PersistenceImage> images);

        IEnumerable<PersistenceImage> LoadAllImages();
    }
}
