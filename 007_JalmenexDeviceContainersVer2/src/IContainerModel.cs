/*
 * Contract for a named container that lists its node values and takes one more value, returning a
 * model so that calls can be chained.
 */
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.DeviceContainersVer2
{
    public interface IContainerModel
    {
        string ContainerName { get; }

        IEnumerable<DescriptionNodeValue> GetValues();

        IContainerModel ConcatenateNodeValues(DescriptionNodeValue descriptionNodeValue);
    }
}
