/*
 * Finds the apply-parameter unique ID of a device's Ethernet interface. Both public methods call
 * FindByFamily, which returns null when the family is not a ContainersVer2System or has no
 * Ethernet interface. It throws when the family has more than one Ethernet interface.
 */
using System.Linq;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;

namespace Jalmenex.ContainersVer2Module.DomainLayer.EthernetSettings;

internal class FindApplyParameterService
{
	public uint? FindByDeviceDescription(DeviceDescription deviceDescription)
	{
		return FindByFamily(deviceDescription.DeviceFamily);
	}

	public uint? FindByDeviceFamily(DeviceFamily deviceFamily)
	{
		return FindByFamily(deviceFamily);
	}

	private static uint? FindByFamily(DeviceFamily deviceFamily)
	{
		if (!(deviceFamily is ContainersVer2System containersVer2System))
		{
			return null;
		}

		return containersVer2System.DeviceInterfaces.OfType<EthernetInterfaceDescription>().SingleOrDefault()?.ApplyParameterUniqueId;
	}
}
