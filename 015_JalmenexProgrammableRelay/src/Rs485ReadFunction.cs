/*
 * RS-485 read function codes: No is 0, and OxO1 to OxO4 carry Modbus functions 1 to 4. Every other
 * name is an alias of these values.
 */
namespace Jalmenex.ProgrammableRelay
{
    public enum Rs485ReadFunction
    {
        [MyDescription("No")]
        No = 0,

        /// <summary>
        /// Coil and Discrete alias functions 1 and 2 but carry no MyDescription of their own.
        /// </summary>
        Coil = OxO1, Discrete = OxO2, // names 013 uses

        [MyDescription("ReadFunc_OxO1")]
        OxO1 = 1,

        [MyDescription("ReadFunc_OxO2")]
        OxO2 = 2,

        [MyDescription("ReadFunc_OxO3")]
        OxO3 = 3,

        [MyDescription("ReadFunc_OxO4")]
        OxO4 = 4,

        // Names the RS-485 validators (019) use for the same function codes.
        [MyDescription("No")]
        None = No,

        [MyDescription("No")]
        ReadNone = No,

        [MyDescription("No")]
        ReadAllNetworkFunctions = No,

        /// <summary>
        /// Per the Modbus standard, functions 1 to 4 read coils, discrete inputs, holding registers
        /// and input registers, which the alias names follow.
        /// </summary>
        [MyDescription("ReadFunc_OxO1")]
        ReadCoils = OxO1,

        [MyDescription("ReadFunc_OxO2")]
        ReadDiscreteInputs = OxO2,

        [MyDescription("ReadFunc_OxO3")]
        ReadHoldingRegisters = OxO3,

        [MyDescription("ReadFunc_OxO4")]
        ReadInputRegisters = OxO4
    }
}
