/*
 * Bit flags naming RS-485 parameters; values combine, e.g. Register | Bit = 12.
 */
using System;

namespace Jalmenex.ExternalInterfaces
{
    [Flags]
    public enum Rs485ValidatingParameter
    {
        InterfaceTimeout = 1,
        DeviceQty = 2,
        Register = 4,
        Bit = 8,
        Address = 16,
        DeviceName = 32,
        DeviceAddress = 64,
        DeviceAttempts = 128,
        DevicePolling = 256,
        DeviceTimeout = 512,
        ReadFunction = 1024,
        WriteFunction = 2048,
        RegistersPerRequestCount = 4096,
        /// <summary>
        /// Aliases share values above: Name 32, TimeOut 512, Time 1, Polling 256, DeviceModelQty 2,
        /// Attempt 128.
        /// </summary>
        Name = DeviceName, TimeOut = DeviceTimeout, Time = InterfaceTimeout, Polling = DevicePolling, DeviceModelQty = DeviceQty, Attempt = DeviceAttempts
    }
}
