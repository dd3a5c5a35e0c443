/*
 * Creates OldInterfaceRs485Model instances with the same arguments as InterfaceRs485ModelFactory.
 * Rs485InterfaceModuleFactory falls back to it when an interface description names no factory.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;
using System;

namespace Jalmenex.InterfaceRs485.Factories;

[Serializable]
internal sealed class OldInterfaceRs485ModelFactory : IInterfaceRs485ModelFactory
{
    public BaseInterfaceRs485Model CreateInterfaceRs485Model(int slotNumber, IModuleInterfaceHost host, INodeContainerFactory nodeContainerFactory, IModelInfo parentModelInfo)
    {
        return new OldInterfaceRs485Model(slotNumber, host, nodeContainerFactory, parentModelInfo);
    }
}
