/*
 * Maps the model's DateTimeStyle property to a fixed sample text laid out like that date or time
 * style. The property-based overload turns the raw value into the enum and hands it to the style
 * overload. A missing property yields an empty string.
 */
using System;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Enums;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters
{
    public sealed class TimeStringFormatter : ITextFormatter
    {
        public string Format(IPropertyProvider model)
        {
            var style = model.TryGetProperty("DateTimeStyle");

            if (style == null)
                return "";

            // Enum.ToObject accepts any underlying integer, including one with no named member;
            // such a value falls through to the discard arm.
            var value = (DateTimeExtendedStyle)Enum.ToObject(typeof(DateTimeExtendedStyle), style.Value);

            return Format(value);
        }

        public string Format(DateTimeExtendedStyle style)
        {
            // Undefined numbers and styles without an arm return an empty string, the same result
            // as a missing property.
            return style switch
            {
                DateTimeExtendedStyle.DayMonth => "01.01",
                DateTimeExtendedStyle.DayMonthYear => "01.01.2000",
                DateTimeExtendedStyle.MonthYear => "01.2000",
                DateTimeExtendedStyle.HourMinute => "00:00",
                DateTimeExtendedStyle.HourMinuteSecond => "00:00:00",
                DateTimeExtendedStyle.MinuteSecond => "00:00",
                DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => "01.01.2000 00:00:00",
                _ => "",
            };
        }
    }
}
