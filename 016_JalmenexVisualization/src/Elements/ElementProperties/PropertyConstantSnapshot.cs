/*
 * Immutable snapshot pairing the shared element snapshot with the raw constant value;
 * PropertyConstantValue builds it and accepts only this type back on restore.
 */
namespace Jalmenex.Visualization.Elements.ElementProperties
{
    public sealed class PropertyConstantSnapshot : BaseElementPropertySnapshot
    {
        public object Value { get; }

        public PropertyConstantSnapshot(ElementPropertySnapshot elementPropertySnapshot, object value) : base(
            elementPropertySnapshot)
        {
            Value = value;
        }
    }
}
