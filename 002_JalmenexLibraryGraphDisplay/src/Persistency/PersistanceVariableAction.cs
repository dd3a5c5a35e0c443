/*
 * Serializable action that carries the variable it acts on.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class PersistanceVariableAction : PersistenceAction
    {
        public PersistenceVariable Variable { get; set; }
    }
}
