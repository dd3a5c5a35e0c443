/*
 * Creates an interface module from a BaseInterfaceDescription for the given interface host.
 */
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.LowLevelStructures;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IInterfaceModuleFactory
    {
        IInterfaceModule CreateInterfaceModule(BaseInterfaceDescription interfaceDescription, IModuleInterfaceHost host);
    }
}
