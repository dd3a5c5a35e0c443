/*
 * Holds a list of variables as event data. The constructor copies the sequence into an array, so
 * later changes to the source do not show through.
 */
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;

internal sealed class MultipleVariablesSelectedEventArgs : EventArgs
{
    public IReadOnlyList<IVariable> Variables { get; set; }

    public MultipleVariablesSelectedEventArgs(IEnumerable<IVariable> variables)
    {
        Variables = variables.ToArray();
    }
}
