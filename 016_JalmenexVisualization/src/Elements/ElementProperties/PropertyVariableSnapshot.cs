/*
 * Immutable snapshot of a variable-or-boolean property: the shared element snapshot plus a
 * PropertyValueObject<bool> with the flag and an optional variable id.
 */
namespace Jalmenex.Visualization.Elements.ElementProperties
{
    public sealed class PropertyVariableSnapshot : BaseElementPropertySnapshot
    {
        public PropertyValueObject<bool> PropertyValue { get; }

        public PropertyVariableSnapshot(ElementPropertySnapshot elementPropertySnapshot, PropertyValueObject<bool> propertyValue) : base(elementPropertySnapshot)
        {
            PropertyValue = propertyValue;
        }
    }
}
