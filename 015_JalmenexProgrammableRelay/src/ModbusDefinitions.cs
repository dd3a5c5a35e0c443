namespace Jalmenex.ProgrammableRelay {
    /// <summary>
    /// Определения OpenModbusMaster
    /// </summary>
    public sealed class ModbusDefinitions {
        /// <summary>
        /// Only holds the protocol enum; the description attributes name the resource keys used to
        /// display each value.
        /// </summary>
        public ModbusDefinitions() { }

        /// <summary>
        /// Протоколы, поддерживаемые интерфейсами RS485, RS232, RS422
        /// </summary>
        public enum Rs485Protocol {
            /// <summary>
            /// Протокол Modbus RTU
            /// </summary>
            [MyDescription("ProtocolRTU")] Rtu,

            /// <summary>
            /// Протокол Modbus ASCII
            /// </summary>
            [MyDescription("ProtocolASCII")] Ascii,

            /// <summary>
            /// Автоматически определяемый протокол Modbus RTU/ASCII
            /// </summary>
            [MyDescription("ProtocolAuto")] Auto,

            ModbusRtu = Rtu, ModbusAscii = Ascii // names 013 uses
        } ;
    }
}
