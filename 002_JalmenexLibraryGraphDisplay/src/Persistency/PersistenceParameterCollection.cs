/*
 * Serializable wrapper that holds parameters in a fixed array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class PersistenceParameterCollection
    {
        private PersistenceParameter[] _parameters;

        public PersistenceParameterCollection(IEnumerable<PersistenceParameter> parameters)
        {
            // The elements are copied into a new array. A null sequence is not defaulted here, so
            // ToArray throws on it.
            _parameters = parameters.ToArray();
        }

        public IEnumerable<PersistenceParameter> Parameters => _parameters;
    }
}
