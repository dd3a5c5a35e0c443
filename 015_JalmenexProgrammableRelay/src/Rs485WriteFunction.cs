namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Each value is the Modbus write function code (5, 6, 15 or 16); 0 means no write.
    /// </summary>
    public enum Rs485WriteFunction
    {
        [MyDescription("No")]
        No = 0,

        SingleCoil = OxO5, MultipleCoil = OxOf, // names 013 uses

        [MyDescription("Write_Func_OxO5")]
        OxO5 = 5,

        [MyDescription("Write_Func_OxO6")]
        OxO6 = 6,

        [MyDescription("Write_Func_OxOF")]
        OxOf = 15,

        [MyDescription("Write_Func_Ox1O")]
        Ox1O = 16,

        WriteNone = No,
        WriteAllNetworkFunctions = No,
        WriteSingleCoil = OxO5,
        WriteSingleRegister = OxO6,
        WriteMultipleCoils = OxOf,
        WriteMultipleRegisters = Ox1O
    }
}
