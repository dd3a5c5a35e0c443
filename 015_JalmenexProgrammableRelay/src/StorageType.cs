namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Memory kinds. The explicit values must stay unchanged because other code refers to them by
    /// value.
    /// </summary>
    public enum StorageType
    {
        /// <summary>
        /// Marks an unset storage kind.
        /// </summary>
        None = -1,

        MasterDevices_Settings = 15, // name 013 uses

        [MyDescription("String6")]
        Output = 0,

        [MyDescription("String7")]
        Input = 1,

        Temporal = 2,

        Retain = 3,

        Constant = 4,

        [MyDescription("String8")]
        Clock = 5,

        [MyDescription("String9")]
        NetInput = 6,

        [MyDescription("String10")]
        NetOutput = 7,

        Public = 8,

        SystemRetain = 9,

        /// <summary>
        /// Системная самая быстрая память
        /// </summary>
        SystemRam = 10,

        /// <summary>
        /// Separated pool of memory used for visualization
        /// </summary>
        VisualizationRam = 11,

        /// <summary>
        /// If this type will be set, then compiler will copy variables to CONST pool and 
        /// refer to them in visualization process
        /// </summary>
        VisualizationRom = 12,

        /// <summary>
        /// Resources that are used for visualization. Images, for example
        /// </summary>
        VisualizationResourcesRom = 13,

        /// <summary>
        /// Область памяти с назначенными имя и адресом для предачи/приёма значений регистров на прошивку
        /// </summary>
        Lora = 14,

        // Names the compiler (010) uses: RAM of the user program is Temporal (where Retain falls
        // back to), program memory is Constant (what a block's parameters use when not shared).
        Dram = Temporal,
        Ram = Temporal,
        RamUserProgram = Temporal,
        Retain2 = Constant,
        RamProgramMemory = Constant,
        Storage_0 = 15,

        // Names 016 uses for graphic displays: their resources' storage and the two RAM pools of their slots.
        ScreenResources = 16,
        DFblSlots = 17,
        DRelaySlots = 18
    }
}
