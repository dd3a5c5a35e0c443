namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public enum ModbusMode
    {
        Slave = 0,

        Master = 1
    }
}
