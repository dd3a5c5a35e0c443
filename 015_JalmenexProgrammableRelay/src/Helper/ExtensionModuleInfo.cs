/*
 * Immutable holder grouping an extension module's low-level structure, its device description and
 * its parameters, exposing each constructor argument through a read-only property; no validation
 * is done, so null arguments are kept.
 */
using Jalmenex.ProgrammableRelay.LowLevelStructures;

namespace Jalmenex.ProgrammableRelay.Helper
{
public sealed class ExtensionModuleInfo
{
public DeviceDescription Description => _moduleDescription;

public BaseModuleParameters Parameters => _moduleParameters;

public DeviceModuleStructure Structure => _moduleInfo;

public ExtensionModuleInfo(DeviceModuleStructure moduleInfo, DeviceDescription moduleDescription, BaseModuleParameters moduleParameters)
{
_moduleInfo = moduleInfo;
_moduleDescription = moduleDescription;
_moduleParameters = moduleParameters;
}

private readonly DeviceModuleStructure _moduleInfo;

private readonly BaseModuleParameters _moduleParameters;

private readonly DeviceDescription _moduleDescription;
}
}
