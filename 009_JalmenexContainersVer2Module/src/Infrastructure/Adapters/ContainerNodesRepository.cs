/*
 * Keeps parsed description-item trees in a dictionary, one tree per container, keyed by container
 * name. It answers two lookups against them: the value-carrying nodes of a container, and a single
 * parameter descriptor. The constructor materializes each input sequence once with ToList, so
 * later queries walk the stored lists and do not re-enumerate the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ContainersVer2Module.DomainLayer.Interfaces;
using Jalmenex.DeviceContainersVer2;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public class ContainerNodesRepository : IContainerNodesRepository
    {
        private readonly Dictionary<string, IEnumerable<DescriptionItem>> _containerNodes;

        public ContainerNodesRepository(IEnumerable<IEnumerable<DescriptionItem>> containersNodes)
        {
            _containerNodes = new Dictionary<string, IEnumerable<DescriptionItem>>();
            foreach (IEnumerable<DescriptionItem> descriptionItems in containersNodes)
            {
                var list = descriptionItems.ToList();
                // Dictionary.Add throws on a duplicate or null key, so two trees that report the
                // same container name abort construction.
                _containerNodes.Add(list.GetContainerName(), list);
            }
        }

        public IEnumerable<DescriptionItem> GetNodesWithValueByContainerName(string containerName)
        {
            // An unknown container name yields an empty sequence rather than null.
            return !_containerNodes.TryGetValue(containerName, out IEnumerable<DescriptionItem> nodes) ? 
                Enumerable.Empty<DescriptionItem>() : 
                nodes.GetItemWithChildren().WhereNodeContainsValue();
        }

        public DescriptionItem GetDescriptorByParameterId(string parameterId, string containerName)
        {
            if (!_containerNodes.TryGetValue(containerName, out IEnumerable<DescriptionItem> nodes))
            {
                return null;
            }
            // Only the first Descriptors node is searched. Null comes back for an unknown
            // container or when that node is missing.
            DescriptionItem descriptorsItem = nodes.GetNodes(Keywords.ContainerTypes.Descriptors)
                .FirstOrDefault();
            
            // SingleOrDefault returns null when no descriptor's DescriptionId equals parameterId
            // under ordinal, case-sensitive comparison, and throws if more than one does.
            return descriptorsItem == null ? 
                null : 
                descriptorsItem.Children.GetNodes(Keywords.DescriptorItemTypes.Descriptor)
                .SingleOrDefault(item => string.Equals(item.GetPropertyValue(PropertyCodes.DescriptionId), parameterId, StringComparison.Ordinal));
        }
    }
}
