/*
 * Accepts a description node unless its position in the given node list is one of the hidden
 * indexes. Both inputs are copied into lists by ToList when the specification is constructed.
 */
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ContainersVer2Module.DomainLayer
{
    internal class NotLinkedParameterSpecification : IDescriptionNodeSpecification
    {
        private readonly List<DescriptionItem> _nodesWithValue;
        private readonly List<int> _hiddenParameterIndexes;

        public NotLinkedParameterSpecification(IEnumerable<DescriptionItem> nodesWithValue,
            IEnumerable<int> hiddenParameterIndexes)
        {
            _nodesWithValue = nodesWithValue.ToList();
            _hiddenParameterIndexes = hiddenParameterIndexes.ToList();
        }

        public bool IsSatisfied(DescriptionItem node)
        {
            // A node that is not in the list gets index -1, so it is accepted unless -1 is among
            // the hidden indexes. Position is found with the list's equality check, not by
            // reference.
            var nodeIndex = _nodesWithValue.IndexOf(node);
            var isHidden = _hiddenParameterIndexes.Contains(nodeIndex);

            return !isHidden;
        }
    }

}
