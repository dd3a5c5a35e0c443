using Jalmenex.ProgrammableRelay.LowLevelStructures;

namespace Jalmenex.ProgrammableRelay.Structures
{
    class InstancesMap
    {
        /// <summary>
        /// Хранит массив инициализаторов блоков в одном входе.
        /// </summary>
        [BingoArray(LengthSizeOf = 2, OffsetSizeOf = 2)]
        public InstanceDescriptor[] instances;
    }
}
