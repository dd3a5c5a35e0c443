/*
 * One Modbus interface: unique id, Modbus mode, settable slot number, interface kind and the infos
 * of its Modbus devices.
 */
using System;
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;

namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public interface IModbusProtocolInterfaceInfo
    {
        Guid UniqueId { get; }

        ModbusMode ModbusMode { get; }
        
        int SlotNumber { get; set; }

        IReadOnlyList<IModbusDeviceInfo> GetDeviceInfos();

        InterfaceType InterfaceType { get; }
    }
}
