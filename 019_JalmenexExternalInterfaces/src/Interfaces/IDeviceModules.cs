/*
 * Contract that takes a module host through Initialize and enumerates device modules as IModule
 * instances.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IDeviceModules
    {
        void Initialize(ExternalInterfaces.Interfaces.IModuleHost moduleHost);

        IEnumerable<IModule> GetDeviceModules();
    }
}
