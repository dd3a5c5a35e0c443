/*
 * Array element info: parent array id, element index or indexes, and access to the parent's real
 * variable and references.
 */
using System;
using System.Collections.Generic;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay;

public interface IArrayElementVariableInfo
{
    Guid ParentUniqueId { get; }

    int ElementIndex { get; }

    IReadOnlyList<int> ElementIndexes { get; }

    IRealVariable GetParentRealVariable(ProgramCode program);

    IEnumerable<BaseReferenceToVariableDescriptor> GetParentReferences();
}
