/*
 * Contract for a variable that belongs to a device module and exposes that module's info.
 */
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay
{
    public interface IDeviceModuleVariable
    {
        IDeviceModuleInfo ModuleInfo { get; }
    }
}
