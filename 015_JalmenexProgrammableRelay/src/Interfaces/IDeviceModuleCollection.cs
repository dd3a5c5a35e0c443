/*
 * Supplies ExtensionModuleInfo entries for device modules through one method.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.Helper;

namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public interface IDeviceModuleCollection
    {
        IEnumerable<ExtensionModuleInfo> GetDeviceModules();
    }
}
