/*
 * Immutable pair of the raw decimal-places value and the auto flag, where Auto holds the result of
 * PropertyDecimalPlaces.IsAuto at capture time.
 */
namespace Jalmenex.Visualization.Elements.ElementProperties
{
    public sealed class PropertyDecimalPlacesSnapshot : BaseElementPropertySnapshot
    {
        public object Value { get; }
        public bool Auto { get; }

        public PropertyDecimalPlacesSnapshot(ElementPropertySnapshot elementPropertySnapshot, object value, bool auto) : base(elementPropertySnapshot)
        {
            Value = value;
            Auto = auto;
        }
    }
}
