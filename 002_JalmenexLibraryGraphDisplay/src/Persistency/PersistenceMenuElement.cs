/*
 * Serializable menu data. Each element pairs its text with a screen action and a variable, and the
 * collection keeps its elements as an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class PersistenceMenuElement
    {
        public string Text { get; set; }

        public PersistanceScreenAction ScreenAction { get; set; }

        public PersistenceVariable Variable { get; set; }
    }

    [Serializable]
    internal class PersistenceMenuElementsCollection
    {
        private PersistenceMenuElement[] _elements;

        public PersistenceMenuElementsCollection(
            IEnumerable<PersistenceMenuElement> elements)
        {
            // The input is copied into an array. A null sequence throws here, unlike
            // PersistenceActionGroup, which accepts null.
            _elements = elements.ToArray();
        }

        public IEnumerable<PersistenceMenuElement> Elements
        {
            get { return _elements; }
        }
    }
}
