namespace Jalmenex.LibraryGraphDisplay.Compilation
{
    /// <summary>
    /// Память устройства, занятая визуализацией: ПЗУ и ОЗУ экранов, тип ОЗУ и ПЗУ ресурсов визуализации.
    /// </summary>
    public class CalculateDeviceMemoryUsageResult
    {
        public CalculateDeviceMemoryUsageResult(int romSize, int ramSize, MemoryType ramType, int resourcesRomSize)
        {
            RomSize = romSize;
            RamSize = ramSize;
            RamType = ramType;
            ResourcesRomSize = resourcesRomSize;
        }

        public int RomSize { get; }

        public int RamSize { get; }

        public MemoryType RamType { get; }

        public int ResourcesRomSize { get; }
    }
}
