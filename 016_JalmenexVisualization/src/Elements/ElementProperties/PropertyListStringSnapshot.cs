/*
 * Immutable snapshot of a string-list property: the value or reference as a
 * PropertyValueObject<ushort>, and the list as two arrays that share indexes. ToArray copies both
 * sequences at construction, so later changes to the source dictionary do not alter the snapshot.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    public sealed class PropertyListStringSnapshot : BaseElementPropertySnapshot
    {
        public PropertyValueObject<ushort> PropertyValue { get; }

        public ushort[] StringListKeys { get; }

        public string[] StringlistValues { get; }

        public PropertyListStringSnapshot(ElementPropertySnapshot elementPropertySnapshot,
            PropertyValueObject<ushort> value, IEnumerable<ushort> stringListKeys, IEnumerable<string> stringlistValues) : base(elementPropertySnapshot)
        {
            PropertyValue = value;
            StringListKeys = stringListKeys.ToArray();
            StringlistValues = stringlistValues.ToArray();
        }
    }
}
