/*
 * Internal contract for an owner of variables that can list them and remove a batch by id.
 */
using System;
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ExternalVariables;

internal interface IVariableContainer
{
    IEnumerable<IVariable> Variables { get; }
    void RemoveVariables(IEnumerable<Guid> variablesToRemove);
}
