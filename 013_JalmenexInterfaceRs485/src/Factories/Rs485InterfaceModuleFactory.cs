using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Series200;
using System;

namespace Jalmenex.InterfaceRs485.Factories;

[Serializable]
internal sealed class Rs485InterfaceModuleFactory : IInterfaceModuleFactory
{
    public IInterfaceModule CreateInterfaceModule(BaseInterfaceDescription interfaceDescription, IModuleInterfaceHost host)
    {
        string modelType = interfaceDescription.ModelFactory;
        // An empty factory name falls back to the old factory; an unknown type name throws because
        // throwOnError is true. An assembly name after the type name is dropped: all types are in this one.
        Type modelTypeConverted = Type.GetType(string.IsNullOrEmpty(modelType) ? "Jalmenex.InterfaceRs485.Factories.OldInterfaceRs485ModelFactory" : modelType.Split(',')[0], true)!;

        var deviceFactory = new Rs485DevicePresenterFactory();
        // The named type must implement IInterfaceRs485ModelFactory and have a parameterless
        // constructor, or the cast or activation fails.
        return new Rs485ModuleInterface(
            (IInterfaceRs485ModelFactory)Activator.CreateInstance(modelTypeConverted),
            new InterfaceRs485PresenterFactory(), 
            deviceFactory,
            host)
        {
            CanAdd = interfaceDescription.CanAdd,
            CanRemove = interfaceDescription.CanRemove,
            ShouldAddByDefault = interfaceDescription.ShouldAddByDefault,
            HasFixedSlotNumber = interfaceDescription.HasFixedSlotNumber,
            FixedSlotNumber = (uint)interfaceDescription.FixedSlotNumber
        };
    }
}
