/*
 * Device module model: name, hardwareDev, a settable slot number and the Guid lists of inputs and
 * outputs.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IDeviceModuleModelInfo
    {
        string Name { get; }
        string HardwareDev { get; }
        uint SlotNumber { get; set; }
        List<System.Guid> InputIdentificators { get; }
        List<System.Guid> OutputIdentificators { get; }
    }
}
