/*
 * Builds, for each container, the list of parameter indexes that take part in links and saves it
 * by container name. The single LINKS node is validated first, then joined with the container name
 * pairs from the single CONTAINERS node. Each link's index is read either from a numeric string or
 * from the node repository. The result is grouped per container, filtered, and written to the
 * index repository, which later answers lookups by the lowercased name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ContainersVer2Module.DomainLayer.Interfaces;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Services;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
    internal class SelectLinkedParametersService
    {
        private readonly IContainerLinkedParametersIndexesRepository _linkedParametersIndexesRepository;
        private readonly IContainerNodesRepository _containerNodesRepository;
        private readonly LinkerEntriesValidator _linkerEntriesValidator;

        public SelectLinkedParametersService(IContainerLinkedParametersIndexesRepository linkedParametersIndexesRepository,
            IContainerNodesRepository containerNodesRepository)
        {
            _linkedParametersIndexesRepository = linkedParametersIndexesRepository;
            _containerNodesRepository = containerNodesRepository;
            _linkerEntriesValidator = new LinkerEntriesValidator();
        }

        internal void SelectByLinkFileDescriptionItems(IEnumerable<DescriptionItem> descriptionItems)
        {
            var descriptionItemList = descriptionItems.ToList();

            // Single throws if LINKS is missing or appears more than once; CONTAINERS has the same
            // rule below.
            var links = descriptionItemList.GetNodes("LINKS").Single();

            _linkerEntriesValidator.Validate(links);

            var childNodes = descriptionItemList.GetNodes("CONTAINERS").Single().GetAllPropertyValues();

            // Each pair's Item1 is used to look up links and Item2 names the target container.
            // Union merges links where the container is destination or source and drops
            // duplicates. A link value like "7" becomes index 7; any other value is resolved
            // through the node repository. That lookup runs lazily, so its exception surfaces
            // inside the foreach below.
            var containerDictionary = childNodes.SelectMany(containerNames =>
                links.GetContainerLinksAsDestination(containerNames.Item1)
                    .Union(links.GetContainerLinksAsSource(containerNames.Item1))
                    .Select(link => (DestinationContainerName: 
                        containerNames.Item2,
                        (SpbParamName: link.Item1, LinkParamIndex: int.TryParse(link.Item2, out int parameterIndex) ? parameterIndex : GetNodeIndexByValue(link.Item2, containerNames.Item2)))))
                .GroupBy(result =>
                    result.DestinationContainerName);

            foreach (var containerGroup in containerDictionary)
            {
                var containerName = containerGroup.Key.ToLowerInvariant();

                // Indexes are grouped so each appears once, and any index that has a "PARAM" entry
                // in any case is dropped, e.g. ("A",3), ("param",3), ("B",5) stores only [5].
                var indexes = containerGroup
                    .Select(group => (LinkParamIndex: group.Item2.LinkParamIndex, ContainerItemParamName: group.Item2.SpbParamName))
                    .GroupBy(result =>
                        result.LinkParamIndex)
                    .Where(group1 =>
                        !group1.Any(item1 => string.Equals(item1.ContainerItemParamName, "PARAM", StringComparison.InvariantCultureIgnoreCase)))
                    .Select(group => group.Key)
                    .ToList();

                _linkedParametersIndexesRepository.Store(containerName, indexes);
            }
        }

        /// <summary>
        /// Turns a missing node into InvalidOperationException, which aborts the whole selection.
        /// </summary>
        private int GetNodeIndexByValue(string value, string containerName)
        {
            int? nodeValue = _containerNodesRepository.GetNodeIndexByValue(value, containerName);

            if (!nodeValue.HasValue)
            {
                throw new InvalidOperationException();
            }
            return nodeValue.Value;
        }
    }
}
