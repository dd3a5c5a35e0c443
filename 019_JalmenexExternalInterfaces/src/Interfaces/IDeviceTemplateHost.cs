/*
 * Supplies an initial local directory and asynchronously runs a template converter over file
 * names, returning the resulting names.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IDeviceTemplateHost
{
	string GetInitialNetDeviceLocalDirectory();

	Task<IEnumerable<string>> RunDeviceTemplateConverter(IEnumerable<string> fileNames);
}
