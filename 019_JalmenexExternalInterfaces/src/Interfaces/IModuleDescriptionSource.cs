/*
 * Source of module device descriptions.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IModuleDescriptionSource
    {
        IEnumerable<DeviceDescription> GetModuleDescriptions();
    }
}
