/*
 * Creates InterfaceRs485Model instances for an interface slot, passing the host, node container
 * factory and parent model info straight to the constructor.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;
using System;

namespace Jalmenex.InterfaceRs485.Factories;

[Serializable]
internal sealed class InterfaceRs485ModelFactory : IInterfaceRs485ModelFactory
{
    public BaseInterfaceRs485Model CreateInterfaceRs485Model(int slotNumber, IModuleInterfaceHost host, INodeContainerFactory nodeContainerFactory, IModelInfo parentModelInfo)
    {
        return new InterfaceRs485Model(slotNumber, host, nodeContainerFactory, parentModelInfo);
    }
}
