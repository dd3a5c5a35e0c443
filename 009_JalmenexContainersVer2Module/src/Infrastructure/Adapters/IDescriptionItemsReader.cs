/*
 * Reads description items from the file with the given name.
 */
using Jalmenex.DeviceContainersVer2;
using System.Collections.Generic;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public interface IDescriptionItemsReader
    {
        IEnumerable<DescriptionItem> ReadFromFile(string fileName);
    }
}
