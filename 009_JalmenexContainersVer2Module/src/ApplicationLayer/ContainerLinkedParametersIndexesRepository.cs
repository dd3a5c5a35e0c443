/*
 * Keeps an in-memory map from container name to that container's linked parameter indexes. Store
 * adds an entry and LoadByContainerName reads it back. Both reject null, empty or whitespace-only
 * names with ArgumentNullException.
 */
using Jalmenex.ContainersVer2Module.DomainLayer.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
    internal class ContainerLinkedParametersIndexesRepository : IContainerLinkedParametersIndexesRepository
    {
        private readonly Dictionary<string, IEnumerable<int>> _linkedParametersIndexes;

        public ContainerLinkedParametersIndexesRepository()
        {
            _linkedParametersIndexes = new Dictionary<string, IEnumerable<int>>();
        }

        public void Store(string containerName, IEnumerable<int> indexes)
        {
            if (string.IsNullOrWhiteSpace(containerName))
            {
                throw new ArgumentNullException("containerName");
            }

            // Dictionary.Add throws ArgumentException when the name is already present, so a
            // container can be stored only once. A null indexes value is accepted and later
            // returned as null.
            _linkedParametersIndexes.Add(containerName, indexes);
        }

        public IEnumerable<int> LoadByContainerName(string containerName)
        {
            if (string.IsNullOrWhiteSpace(containerName))
            {
                throw new ArgumentNullException("containerName");
            }

            IEnumerable<int> value;
            if (!_linkedParametersIndexes.TryGetValue(containerName, out value))
            {
                // An unknown container yields an empty sequence rather than null or an exception,
                // so callers can enumerate the result directly.
                return Enumerable.Empty<int>();
            }

            return value;
        }
    }
}
