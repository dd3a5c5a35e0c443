/*
 * Serializable wrapper that holds trends in a fixed array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    public class PersistenceTrendCollection
    {
        private PersistenceTrend[] _trends;

        public PersistenceTrendCollection(IEnumerable<PersistenceTrend> trends)
        {
            // The elements are copied into a new array, so later changes to the source sequence
            // are not seen.
            _trends = trends.ToArray();
        }

        public IEnumerable<PersistenceTrend> Trends => _trends;
    }
}
