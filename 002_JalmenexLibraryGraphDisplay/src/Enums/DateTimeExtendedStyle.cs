namespace Jalmenex.LibraryGraphDisplay.Enums;

/// <summary>
/// The DateTimeStyle layouts (same numbers) and the full date with time, for formatting values.
/// </summary>
public enum DateTimeExtendedStyle
{
    MonthYear,
    DayMonth,
    DayMonthYear,
    HourMinute,
    MinuteSecond,
    HourMinuteSecond,
    DayMonthYearHourMinuteSecond,
}
