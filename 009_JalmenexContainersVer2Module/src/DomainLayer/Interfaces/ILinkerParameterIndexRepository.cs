/*
 * Stores integer indexes per container name, either several at once or one at a time, and loads
 * them back by container name.
 */
using System.Collections.Generic;

namespace Jalmenex.ContainersVer2Module.DomainLayer.Interfaces
{
    public interface ILinkerParameterIndexRepository
    {
        void Store(string containerName, IEnumerable<int> indexes);

        void Store(string containerName, int index);

        IEnumerable<int> LoadByContainerName(string containerName);
    }
}
