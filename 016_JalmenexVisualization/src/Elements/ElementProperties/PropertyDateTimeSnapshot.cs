/*
 * Immutable record of a date-time property's state: the raw value plus the date-time, display
 * format and date flag that PropertyDateTime keeps outside _value, each member mapping one to one
 * onto a field restored from it.
 */
using System;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    public sealed class PropertyDateTimeSnapshot : BaseElementPropertySnapshot
    {
        public object Value { get; }
        public DateTime DateTime { get; }
        public string DisplayFormat { get; }
        public bool DisplayDate { get; }

        public PropertyDateTimeSnapshot(ElementPropertySnapshot elementPropertySnapshot, object value, DateTime dateTime, string displayFormat, bool displayDate) : base(elementPropertySnapshot)
        {
            Value = value;
            DateTime = dateTime;
            DisplayFormat = displayFormat;
            DisplayDate = displayDate;
        }
    }
}
