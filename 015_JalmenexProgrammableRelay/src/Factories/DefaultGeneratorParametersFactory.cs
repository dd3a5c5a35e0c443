/*
 * Generator factory that uses the default input/output variable source and the base class's
 * default variable factory.
 */
namespace Jalmenex.ProgrammableRelay.Factories
{
public sealed class DefaultGeneratorParametersFactory : BaseGeneratorParametersFactory
{
public DefaultGeneratorParametersFactory(DeviceDescription deviceDescription) : base(deviceDescription)
{
}

public override InOutSourceVariables CreateIOVariablesSource(UniqueIdManager managerId)
{
return new InOutVariablesDefaultSource(_deviceDescription, managerId);
}
}
}
