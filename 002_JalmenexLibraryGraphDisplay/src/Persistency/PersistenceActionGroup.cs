/*
 * Serializable wrapper that holds actions in a fixed array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class PersistenceActionGroup
    {
        private readonly PersistenceAction[] _actions;
        public PersistenceActionGroup(IEnumerable<PersistenceAction> actions)
        {
            // A null input becomes an empty array, so Actions never returns null. The elements are
            // copied, so later changes to the source sequence are not seen.
            _actions = actions?.ToArray() ?? new PersistenceAction[] { };
        }

        public IEnumerable<PersistenceAction> Actions => _actions;
    }
}
