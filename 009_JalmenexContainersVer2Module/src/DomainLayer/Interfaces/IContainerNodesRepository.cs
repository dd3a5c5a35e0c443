/*
 * Looks up description items in a named container: the nodes that carry a value, or the descriptor
 * for a parameter id given as a string.
 */
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2;

namespace Jalmenex.ContainersVer2Module.DomainLayer.Interfaces
{
    public interface IContainerNodesRepository
    {
        IEnumerable<DescriptionItem> GetNodesWithValueByContainerName(string containerName);

        DescriptionItem GetDescriptorByParameterId(string parameterId, string containerName);
    }
}
