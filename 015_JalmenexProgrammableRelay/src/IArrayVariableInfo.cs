/*
 * Array variable info: its ArrayType and the references to its elements.
 */
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay;

public interface IArrayVariableInfo
{
    ArrayType ArrayType { get; }

    IEnumerable<BaseReferenceToVariableDescriptor> GetElementsReferences();
}
