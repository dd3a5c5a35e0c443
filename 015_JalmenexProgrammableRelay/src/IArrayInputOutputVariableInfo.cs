using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay
{
    public interface IArrayInputOutputVariableInfo : IArrayVariableInfo
    {
        /// <summary>
        /// Returns elements of array in order given by ElementIndexes
        /// </summary>
        IEnumerable<IVariableDescriptor> GetElements();
    }
}
