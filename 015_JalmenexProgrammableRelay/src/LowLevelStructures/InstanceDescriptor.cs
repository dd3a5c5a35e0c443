/*
 * Empty base that lets InstancesMap hold either layout: a simple one with type and pointer
 * parameters, or an extended one that also carries a 16-bit parameter count.
 */
namespace Jalmenex.ProgrammableRelay.LowLevelStructures
{
    /// <summary>
    /// Описание блока
    /// </summary>
    public abstract class InstanceDescriptor
    {

    }

    class SimpleInstanceDescriptor : InstanceDescriptor
    {
        [BingoField(BingoFieldType.Instruction)]
        public int type;
        [BingoField(BingoFieldType.Pointer)]
        public int[] parameters;
    }
    class InstanceDescriptorEx : InstanceDescriptor
    {
        [BingoField(BingoFieldType.Instruction)]
        public int type;
        /// <summary>
        /// The count is an ordinary field set by whoever fills the descriptor; nothing here ties it
        /// to the parameters length.
        /// </summary>
        public ushort ParametersCount;
        [BingoField(BingoFieldType.Pointer)]
        public int[] parameters;
    }
}
