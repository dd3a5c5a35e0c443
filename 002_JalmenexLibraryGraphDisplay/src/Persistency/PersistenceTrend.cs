/*
 * Serializable trend line: the plotted variable, line colour stored as a long, line thickness, and
 * a variable that controls visibility.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    public class PersistenceTrend
    {
        public PersistenceVariable Variable { get; set; }
        public long LineColor { get; set; }
        public DomainLayer.Enums.TrendThickness LineThickness { get; set; }
        public PersistenceVariable VisibilityVariable { get; set; }
    }
}
