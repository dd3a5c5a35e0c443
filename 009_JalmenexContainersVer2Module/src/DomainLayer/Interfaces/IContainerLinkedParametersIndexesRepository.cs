/*
 * Stores and loads per-container lists of linked parameter indexes, keyed by container name.
 */
using System.Collections.Generic;

namespace Jalmenex.ContainersVer2Module.DomainLayer.Interfaces
{
    public interface IContainerLinkedParametersIndexesRepository
    {
        void Store(string containerName, IEnumerable<int> indexes);
        IEnumerable<int> LoadByContainerName(string containerName);
    }
}
