/*
 * Modbus variable kinds Bit, Word and Dword, implicitly numbered 0, 1 and 2.
 */
namespace Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures
{
    internal enum ModbusVariableType
    {
        Bit,

        Word,

        Dword
    }
}
