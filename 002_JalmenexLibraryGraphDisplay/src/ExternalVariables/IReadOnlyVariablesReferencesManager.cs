/*
 * Exposes only the set of referenced variables, for callers that must not change bindings.
 */
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ExternalVariables;

public interface IReadOnlyVariablesReferencesManager
{
    IEnumerable<IVariable> Variables { get; }
}
