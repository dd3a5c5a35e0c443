/*
 * Produces a fixed sample date or time string that matches the model's DateTimeStyle property,
 * read as a DateTimeExtendedStyle. A missing property, or a style not listed in the switch, gives
 * an empty string.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Enums;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters;

public sealed class TimeStringFormatter : ITextFormatter
{
    public string Format(IPropertyProvider model)
    {
        var prop = model.TryGetProperty("DateTimeStyle");
        if (prop is null)
        {
            return "";
        }

        // Enum.ToObject turns the stored underlying value into the enum so the switch can compare
        // named members; a value with no listed member falls to the default arm.
        var dateTimeStyle = Enum.ToObject(typeof(DateTimeExtendedStyle), prop.Value);
        return dateTimeStyle switch
        {
            DateTimeExtendedStyle.DayMonth => "01.01",
            DateTimeExtendedStyle.DayMonthYear => "01.01.2000",
            DateTimeExtendedStyle.MonthYear => "01.2000",
            DateTimeExtendedStyle.HourMinute => "00:00",
            DateTimeExtendedStyle.HourMinuteSecond => "00:00:00",
            DateTimeExtendedStyle.MinuteSecond => "00:00",
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => "01.01.2000 00:00:00",
            _ => ""
        };
    }
}
