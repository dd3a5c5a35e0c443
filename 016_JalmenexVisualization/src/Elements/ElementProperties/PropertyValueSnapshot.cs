/*
 * Immutable snapshot of an integer property: the shared element snapshot plus one
 * PropertyValueObject<int> holding either the number or a variable id.
 */
namespace Jalmenex.Visualization.Elements.ElementProperties
{
    public sealed class PropertyValueSnapshot : BaseElementPropertySnapshot
    {
        public PropertyValueObject<int> PropertyValue { get; }

        public PropertyValueSnapshot(ElementPropertySnapshot elementPropertySnapshot, PropertyValueObject<int> propertyValue) : base(elementPropertySnapshot)
        {
            PropertyValue = propertyValue;
        }
    }
}
