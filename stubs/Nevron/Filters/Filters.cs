// Stand-in for Nevron Filters: the type filter that node queries take.
using System;

namespace Nevron.Filters
{
    public interface INFilter
    {
        bool Filter(object obj);
    }

    [Serializable]
    public class NInstanceOfTypeFilter : INFilter
    {
        private readonly Type type;
        public NInstanceOfTypeFilter(Type type) { this.type = type; }
        public bool Filter(object obj) => obj != null && type.IsInstanceOfType(obj);
    }
}
