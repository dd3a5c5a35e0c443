/*
 * RS-485 variable that is both a descriptor container and a Modbus variable, and returns its
 * device.
 */
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IRs485VariableInfo : IVariableDescriptorContainer, IModbusDeviceVariable
    {

        IRs485DeviceInfo GetDeviceModelInfo();
    }
}
