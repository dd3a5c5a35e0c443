using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    /// <summary>
    /// A variable read from or written to an RS-485 device.
    /// </summary>
    public interface IRs485VariableInfo : IVariableDescriptorContainer
    {
        System.Guid VariableId { get; set; }
        string Name { get; set; }
        Rs485ReadFunction ReadFunction { get; set; }
        Rs485WriteFunction WriteFunction { get; set; }
        VariableType Type { get; set; }
        /// <summary>
        /// Register and Bit give the address of the variable within the device.
        /// </summary>
        uint Register { get; set; }
        uint Bit { get; set; }
        string Comment { get; set; }

        /// <summary>
        /// Returns the device that owns this variable.
        /// </summary>
        IRs485DeviceInfo GetDeviceModelInfo();
        IModbusDevice DeviceModelInfo { get; set; }
        /// <summary>
        /// Number of registers the variable takes up, which depends on its type.
        /// </summary>
        int GetRegisterCount();
    }
}
