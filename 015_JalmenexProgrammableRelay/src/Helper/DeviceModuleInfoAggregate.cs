/*
 * Bundles a device module's structure, description and parameters into one read-only holder: the
 * constructor stores the three references as given, and the properties return them unchanged, with
 * no null checks.
 */
using Jalmenex.ProgrammableRelay.LowLevelStructures;

namespace Jalmenex.ProgrammableRelay.Helper
{
	public sealed class DeviceModuleInfoAggregate
	{
		private readonly DeviceModuleStructure _moduleInfo;
		private readonly BaseModuleParameters _moduleParameters;
		private readonly DeviceDescription _moduleDescription;

		public DeviceDescription ModuleDescription => _moduleDescription;

		public BaseModuleParameters ModuleParameters => _moduleParameters;

		public DeviceModuleStructure ModuleInfo => _moduleInfo;

		public DeviceModuleInfoAggregate(DeviceModuleStructure moduleInfo, DeviceDescription moduleDescription,
			BaseModuleParameters moduleParameters)
		{
			_moduleInfo = moduleInfo;
			_moduleDescription = moduleDescription;
			_moduleParameters = moduleParameters;
		}
	}
}
