namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    /// Вычисляет максимальное кол-во регистров, которое вмещает в себя PDU часть ADU пакета для запроса Ascii протоколом
    /// </summary>
    internal sealed class ModbusRegisterLimitByAsciiProtocol : IModbusRegisterLimitByProtocol
    {
        /// <summary>
        /// Вычисляет максимальное кол-во регистров в зависимости от Modbus-функции
        /// </summary>
        public ushort GetMaxRegisterCountByFunction(byte functionCode)
        {
            // Per-function register limits for an ASCII frame; read-register functions get 61,
            // multi-register write gets 59, all other functions 125.
            switch (functionCode)
            {
                case (byte)Rs485ReadFunction.OxO3:
                case (byte)Rs485ReadFunction.OxO4:
                    // ASCII frames carry data as hex characters, so fewer registers fit than over
                    // RTU.
                    return 61;
                case (byte)Rs485WriteFunction.Ox1O:
                    return 59;
                default:
                    return 125;
            }
        }
    }
}
