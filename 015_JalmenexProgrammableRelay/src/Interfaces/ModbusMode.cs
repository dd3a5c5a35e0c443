/*
 * Modbus modes: Off is -1, Slave is 0, Master is 1, and MasterModbus equals Master.
 */
namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public enum ModbusMode
    {
        Slave = 0,

        Off = -1, MasterModbus = Master, // names 013 uses

        Master = 1
    }
}
