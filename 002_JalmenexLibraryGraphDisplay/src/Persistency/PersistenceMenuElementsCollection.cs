/*
 * Serializable wrapper that holds menu elements in a fixed array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class PersistenceMenuElementsCollection
    {
        private PersistenceMenuElement[] _elements;

        public PersistenceMenuElementsCollection(IEnumerable<PersistenceMenuElement> elements)
        {
            // The elements are copied into a new array. A null sequence is not defaulted here, so
            // ToArray throws on it.
            _elements = elements.ToArray();
        }

        public IEnumerable<PersistenceMenuElement> Elements => _elements;
    }
}
