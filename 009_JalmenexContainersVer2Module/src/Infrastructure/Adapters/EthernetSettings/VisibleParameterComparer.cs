/*
 * Orders parameters by the position of their unique id in a given id list and places null
 * parameters first.
 */
using Jalmenex.DeviceContainersVer2.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters.EthernetSettings
{
    internal class VisibleParameterComparer : IComparer<Parameter>
    {
        private readonly Dictionary<int, int> _orders;

        public VisibleParameterComparer(IEnumerable<int> orderedParameterIds)
        {
            // Positions start at 0, so [5, 2, 9] maps 5 to 0, 2 to 1 and 9 to 2. A repeated id
            // makes ToDictionary throw.
            _orders = orderedParameterIds
                .Select((item, i) => (item, i))
                .ToDictionary(item => item.Item1, item => item.Item2);
        }

        public int Compare(Parameter x, Parameter y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (y == null)
            {
                return 1;
            }

            if (x == null)
            {
                return -1;
            }

            // An id that is not in the list takes position 0, so it ties with the first listed id.
            int xOrder = _orders.TryGetValue(x.UniqueId, out var xValue) ? xValue : 0;
            int yOrder = _orders.TryGetValue(y.UniqueId, out var yValue) ? yValue : 0;

            return xOrder.CompareTo(yOrder);
        }
    }
}
