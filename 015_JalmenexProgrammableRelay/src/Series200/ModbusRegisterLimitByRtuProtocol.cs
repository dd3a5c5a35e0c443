namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    /// Вычисляет максимальное кол-во регистров, которое вмещает в себя PDU часть ADU пакета для запроса RTU протоколом
    /// </summary>
    internal sealed class ModbusRegisterLimitByRtuProtocol : IModbusRegisterLimitByProtocol
    {
        /// <summary>
        /// Вычисляет максимальное кол-во регистров в зависимости от Modbus-функции
        /// </summary>
        public ushort GetMaxRegisterCountByFunction(byte functionCode)
        {
            // Multi-register write carries a 5-byte header inside the PDU, so it fits 123
            // registers; every other function is limited to 125.
            ushort result;
            switch (functionCode)
            {
                case (byte)Rs485WriteFunction.Ox1O:
                    result = 123;
                    break;
                default:
                    result = 125;
                    break;
            }

            return result;
        }
    }
}
