/*
 * Keeps linked parameter indexes in memory, in a dictionary keyed by container name. The
 * dictionary uses the default case-sensitive comparer, so callers must load with the same casing
 * they stored; the service stores lowercased names. Each name can be stored only once per
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ContainersVer2Module.DomainLayer.Interfaces;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public class ContainerLinkedParametersIndexesRepository : IContainerLinkedParametersIndexesRepository
    {
        private readonly Dictionary<string, IEnumerable<int>> _linkedParametersIndexes;

        public ContainerLinkedParametersIndexesRepository()
        {
            _linkedParametersIndexes = new Dictionary<string, IEnumerable<int>>();
        }

        public void Store(string containerName, IEnumerable<int> indexes)
        {
            // Null, empty or whitespace-only names are rejected with ArgumentNullException.
            if (string.IsNullOrWhiteSpace(containerName))
            {
                throw new ArgumentNullException("containerName");
            }

            // Add throws ArgumentException if the name is already stored. The given sequence is
            // kept by reference.
            _linkedParametersIndexes.Add(containerName, indexes);
        }

        public IEnumerable<int> LoadByContainerName(string containerName)
        {
            if (string.IsNullOrWhiteSpace(containerName))
            {
                throw new ArgumentNullException("containerName");
            }

            IEnumerable<int> indexes;
            
            // An unknown name yields an empty sequence instead of an error.
            if (!_linkedParametersIndexes.TryGetValue(containerName, out indexes))
            {
                return Enumerable.Empty<int>();
            }
            
            return indexes;
        }
    }
}
