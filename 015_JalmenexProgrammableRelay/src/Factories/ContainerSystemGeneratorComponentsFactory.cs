/*
 * Generator factory variant that lets a custom variable factory be injected and builds the
 * optimized input/output variable source.
 */
namespace Jalmenex.ProgrammableRelay.Factories
{
public sealed class ContainerSystemGeneratorComponentsFactory : BaseGeneratorParametersFactory
{
public ContainerSystemGeneratorComponentsFactory(DeviceDescription deviceDescription,
IVariableFactory variableFactory = null) : base(deviceDescription)
{
// Null is stored as given, so CreateVariableFactory then falls back to the default factory.
VariableFactory = variableFactory;
}

public override InOutSourceVariables CreateIOVariablesSource(UniqueIdManager managerId)
{
return new InOutVariablesOptimizedSource(_deviceDescription, managerId);
}
}
}
