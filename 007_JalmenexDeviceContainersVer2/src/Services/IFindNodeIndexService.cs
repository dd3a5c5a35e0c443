/*
 * Gives the descriptor's index among the container nodes as a nullable int, so callers must handle
 * null.
 */
using System.Collections.Generic;

namespace Jalmenex.DeviceContainersVer2.Services
{
    public interface IFindNodeIndexService
    {
        int? FindByDescriptor(DescriptionItem descriptor, IEnumerable<DescriptionItem> containerNodes);
    }
}
