/*
 * Gives the largest register count one request may carry for a function code.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    internal interface IModbusRegisterLimitByProtocol
    {
        ushort GetMaxRegisterCountByFunction(byte functionCode);
    }
}
