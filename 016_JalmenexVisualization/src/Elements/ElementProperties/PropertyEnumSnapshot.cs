/*
 * Immutable snapshot of an enum constant: the raw value plus the short name of the generic type
 * argument, for example DayOfWeek rather than System.DayOfWeek.
 */
namespace Jalmenex.Visualization.Elements.ElementProperties
{
    public sealed class PropertyEnumSnapshot : BaseElementPropertySnapshot
    {
        public object Value { get; }
        public string TypeName { get; }

        public PropertyEnumSnapshot(ElementPropertySnapshot elementPropertySnapshot, object value, string typeName) : base(elementPropertySnapshot)
        {
            Value = value;
            TypeName = typeName;
        }
    }
}
