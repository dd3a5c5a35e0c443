/*
 * Abstract factory holding the device description and supplying the pieces a generator needs: a
 * variable factory, a program descriptor for the device, and an input/output variable source
 * chosen by each subclass.
 */
using Jalmenex.ProgrammableRelay.Structures;

namespace Jalmenex.ProgrammableRelay.Factories
{
public abstract class BaseGeneratorParametersFactory
{
protected readonly DeviceDescription _deviceDescription;

protected IVariableFactory VariableFactory { get; set; }

public DeviceDescription DeviceDescription => _deviceDescription;

protected BaseGeneratorParametersFactory(DeviceDescription deviceDescription)
{
_deviceDescription = deviceDescription;
}

/// <summary>
/// Returns the configured factory, or a fresh default VariableFactory on every call when none was
/// set.
/// </summary>
public IVariableFactory CreateVariableFactory()
{
return VariableFactory ?? new VariableFactory();
}

internal ProgramDescriptor CreateProgramDescriptor()
{
return new ProgramDescriptor(_deviceDescription);
}

public abstract InOutSourceVariables CreateIOVariablesSource(UniqueIdManager managerId);
}
}
