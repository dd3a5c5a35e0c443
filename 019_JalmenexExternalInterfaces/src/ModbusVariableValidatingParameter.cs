/*
 * Selects which Modbus variable field to validate; values are distinct powers of two.
 */
namespace Jalmenex.ExternalInterfaces;
public enum ModbusVariableValidatingParameter
{
    Register = 1,
    Bit = 2,
    Address = 4,
    ReadFunction = 8,
    WriteFunction = 16
}
