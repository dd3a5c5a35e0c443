using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Domain
{
    /// <summary>
    /// The MemoryAddressCalculator interface is a contract for classes
    /// that is responsible for finding a variable's memory address in device's RAM.
    /// </summary>
    public interface IMemoryAddressCalculator
    {
        /// <summary>
        /// Retrieves variable's offset in RAM.
        /// </summary>
        /// <param name="variable"> A variable whose offset you would like to retrieve. </param>
        ushort GetVariableOffset(IVariable variable);
    }
}
