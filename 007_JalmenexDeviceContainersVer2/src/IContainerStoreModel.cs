/*
 * Contract for a named container store that lists its description node values and returns a store
 * model with another value concatenated.
 */
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.DeviceContainersVer2
{
    public interface IContainerStoreModel
    {
        string ContainerName { get; }
        IEnumerable<DescriptionNodeValue> GetValues();
        IContainerStoreModel ConcatenateNodeValues(DescriptionNodeValue descriptionNodeValue);
    }
}
