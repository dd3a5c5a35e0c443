using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;

namespace Jalmenex.InterfaceRs485;

/// <summary>
/// Creates the interface model; the description's ModelFactory names the implementation.
/// </summary>
internal interface IInterfaceRs485ModelFactory
{
    BaseInterfaceRs485Model CreateInterfaceRs485Model(int slotNumber, IModuleInterfaceHost host, INodeContainerFactory nodeContainerFactory, IModelInfo parentModelInfo = null);
}
