/*
 * Keeps an in-memory set of linked parameter indexes for each container name. Both Store overloads
 * add to that name's set and create it on first use. Because the values are sets, duplicates
 * collapse: Store("A", [3, 5]) followed by Store("A", 5) leaves {3, 5}. LoadByContainerName reads
 * the set back.
 */
using Jalmenex.ContainersVer2Module.DomainLayer.Interfaces;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public class LinkerParameterIndexRepository : ILinkerParameterIndexRepository
    {
        private readonly Dictionary<string, HashSet<int>> _linkedParametersIndexes;

        public LinkerParameterIndexRepository()
        {
            _linkedParametersIndexes = new Dictionary<string, HashSet<int>>();
        }

        public void Store(string containerName, IEnumerable<int> indexes)
        {
            if (string.IsNullOrWhiteSpace(containerName))
            {
                // A name that is empty or only whitespace is rejected with ArgumentNullException,
                // the same as null.
                throw new ArgumentNullException(nameof(containerName));
            }

            // Materialising the sequence enumerates a lazy source exactly once. A null sequence
            // throws here, before the dictionary is touched.
            indexes = indexes.ToList();

            if (!_linkedParametersIndexes.ContainsKey(containerName))
            {
                _linkedParametersIndexes.Add(containerName, new HashSet<int>(indexes));
            }
            else
            {
                foreach (int index in indexes)
                {
                    _linkedParametersIndexes[containerName].Add(index);
                }
            }
        }

        public void Store(string containerName, int index)
        {
            if (string.IsNullOrWhiteSpace(containerName))
            {
                throw new ArgumentNullException(nameof(containerName));
            }

            if (_linkedParametersIndexes.ContainsKey(containerName))
            {
                _linkedParametersIndexes[containerName].Add(index);
            }
            else
            {
                // Starts a new set holding just this one index.
                _linkedParametersIndexes.Add(containerName, new HashSet<int>(Enumerable.Repeat(index, 1)));
            }
        }

        public IEnumerable<int> LoadByContainerName(string containerName)
        {
            if (string.IsNullOrWhiteSpace(containerName))
            {
                throw new ArgumentNullException(nameof(containerName));
            }

            // Returns the stored set itself, so later Store calls for the same name show up
            // through an earlier result. An unknown name gives an empty sequence rather than an
            // error.
            return _linkedParametersIndexes.TryGetValue(containerName, out HashSet<int> indexes)
                ? indexes
                : Enumerable.Empty<int>();
        }
    }
}
