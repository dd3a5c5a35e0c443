/*
 * One Modbus device: its name, register and byte order flags, whether it uses grouped requests and
 * how many registers each carries, and its RS-485 protocol and variables. Its status and
 * enable-polling variables are resolved through a builder facade.
 */
using System.Collections.Generic;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;

public interface IModbusDeviceInfo
{
    string Name { get; }
    
    bool IsElderRegForward { get; }

    bool IsElderByteForward { get; }

    bool UseGroupRequests { get; }

    ushort RegistersPerRequestCount { get; }
        
    ModbusDefinitions.Rs485Protocol GetProtocol();

    IEnumerable<IModbusVariableInfo> GetModbusVariables();
        
    IRealVariable GetStatusRealVariable(ISeries200BuilderFacade builderFacade);
        
    IRealVariable GetEnablePollingRealVariable(ISeries200BuilderFacade builderFacade);
}
