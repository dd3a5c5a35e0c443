/*
 * Exposes the Guids of the variables that belong to an implementing object.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    internal interface IVariableContainer
    {
        IEnumerable<Guid> Variables { get; }
    }
}
