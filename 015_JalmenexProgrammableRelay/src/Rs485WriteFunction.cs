/*
 * RS-485 write function codes: No is 0, and OxO5, OxO6, OxOf and Ox1O carry Modbus functions 5, 6,
 * 15 and 16. The other names alias these.
 */
namespace Jalmenex.ProgrammableRelay
{
    public enum Rs485WriteFunction
    {
        [MyDescription("No")]
        No = 0,

        /// <summary>
        /// SingleCoil is function 5 and MultipleCoil is function 15, without MyDescription keys.
        /// </summary>
        SingleCoil = OxO5, MultipleCoil = OxOf, // names 013 uses

        [MyDescription("Write_Func_OxO5")]
        OxO5 = 5,

        [MyDescription("Write_Func_OxO6")]
        OxO6 = 6,

        /// <summary>
        /// Decimal 15 and, below, 16 are the Modbus codes for writing multiple coils and multiple
        /// registers.
        /// </summary>
        [MyDescription("Write_Func_OxOF")]
        OxOf = 15,

        [MyDescription("Write_Func_Ox1O")]
        Ox1O = 16,

        // Names the RS-485 validators (019) use for the same function codes.
        [MyDescription("No")]
        None = No,

        [MyDescription("No")]
        WriteNone = No,

        [MyDescription("No")]
        WriteAllNetworkFunctions = No,

        [MyDescription("Write_Func_OxO5")]
        WriteSingleCoil = OxO5,

        [MyDescription("Write_Func_OxO6")]
        WriteSingleRegister = OxO6,

        [MyDescription("Write_Func_OxOF")]
        WriteMultipleCoils = OxOf,

        [MyDescription("Write_Func_Ox1O")]
        WriteMultipleRegisters = Ox1O
    }
}
