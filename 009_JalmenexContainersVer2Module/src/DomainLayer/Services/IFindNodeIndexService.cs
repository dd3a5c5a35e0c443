/*
 * Finds a node's index among container nodes, either by value or by descriptor, and returns a
 * nullable index.
 */
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2;

namespace Jalmenex.ContainersVer2Module.DomainLayer.Services
{
    public interface IFindNodeIndexService
    {
        int? FindByValue(string value, IEnumerable<DescriptionItem> containerNodes);

        int? FindByDescriptor(DescriptionItem descriptor, IEnumerable<DescriptionItem> containerNodes);
    }
}
